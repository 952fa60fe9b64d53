/*
 * Lets .NET code drive a COM tuner object and receive its events. ITunerXClass and the dispatch
 * interface _DITunerX forward every method call to the COM object by DispId. Handlers added to the
 * ErrorEvent or Disconnect events go to _DITunerXEvents_EventProvider. For each handler it makes
 * one _DITunerXEvents_SinkHelper and registers that helper on the object's connection point for
 * _DITunerXEvents. The COM object then calls the helper, and the helper invokes the stored
 * delegate. The provider finds the connection point lazily on the first add and releases it when
 * the last handler is removed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ITUNERXLib
{
    /// <summary>
    /// Receives calls from the COM event source through _DITunerXEvents. Each instance carries
    /// exactly one delegate, either for errors or for disconnects, plus the cookie from its own
    /// Advise call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DITunerXEvents_SinkHelper : _DITunerXEvents
    {
        /// <summary>
        /// The cookie stays 0 until the provider stores the value returned by Advise. Both
        /// delegates start null, and the provider sets only one of them.
        /// </summary>
        internal _DITunerXEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ErrorEventDelegate = null;
            m_DisconnectDelegate = null;
        }

        /// <summary>
        /// A helper created by add_Disconnect has a null error delegate, so error calls reaching it
        /// are ignored. Each handler gets its own helper, so one error raised by the object calls
        /// every registered error handler once.
        /// </summary>
        public void ErrorEvent(string description)
        {
            if (m_ErrorEventDelegate != null)
                m_ErrorEventDelegate(description);
        }

        /// <summary>
        /// A helper created by add_ErrorEvent has no disconnect delegate, so it drops this call.
        /// The short code and the text are passed on unchanged.
        /// </summary>
        public void Disconnect(short errorCode, string description)
        {
            if (m_DisconnectDelegate != null)
                m_DisconnectDelegate(errorCode, description);
        }

        /// <summary>
        /// Set by add_ErrorEvent. remove_ErrorEvent compares this field with Equals to find which
        /// helper to drop.
        /// </summary>
        public _DITunerXEvents_ErrorEventEventHandler m_ErrorEventDelegate;

        public _DITunerXEvents_DisconnectEventHandler m_DisconnectDelegate;

        /// <summary>
        /// Identifies this helper's connection. remove_* passes it to Unadvise, so it must match
        /// what Advise returned for this helper.
        /// </summary>
        public int m_dwCookie;
    }

    internal sealed partial class _DITunerXEvents_EventProvider : _DITunerXEvents_Event, IDisposable
    {
        /// <summary>
        /// The cast throws InvalidCastException if the runtime-callable wrapper does not support
        /// IConnectionPointContainer. The connection point itself is not looked up until the first
        /// handler is added.
        /// </summary>
        public _DITunerXEvents_EventProvider(object RCW)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCW;
        }

        /// <summary>
        /// Called only with the lock held, and only while m_ConnectionPoint is null. It gets the
        /// connection point and starts a fresh list, so the list and the connection point are
        /// always created together.
        /// </summary>
        private void Init()
        {
            // The GUID of the event interface selects which of the object's connection points to
            // use.
            Guid guid = typeof(_DITunerXEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_ErrorEvent(_DITunerXEvents_ErrorEventEventHandler handler)
        {
            // Locking on this serializes every add and remove. The list, the connection point and
            // the cookies then change together and never run in parallel.
            lock (this)
            {
                // This path is taken on the first add, and again on the first add after the last
                // handler was removed, when both fields were set to null.
                if (m_ConnectionPoint == null)
                    Init();
                _DITunerXEvents_SinkHelper
                    sinkHelper = new _DITunerXEvents_SinkHelper();
                int dwCookie = 0;
                // Registers the helper with the COM source. From this point the object can call
                // the helper even though the handler is not yet stored on the next lines.
                m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                sinkHelper.m_dwCookie = dwCookie;
                sinkHelper.m_ErrorEventDelegate = handler;
                // The list keeps the helper alive and is the only way the remove methods can find
                // its cookie.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Stops at the first helper whose error delegate equals the handler. If the same handler
        /// was added twice, two helpers exist, and each call removes only one of them.
        /// </summary>
        public void remove_ErrorEvent(_DITunerXEvents_ErrorEventEventHandler handler)
        {
            lock (this)
            {
                // The list is null before any add and after the last remove, so removing in those
                // states does nothing.
                if (m_aEventSinkHelpers != null)
                {
                    // Count is read once, before any removal. This is safe because the loop ends
                    // at once after RemoveAt, so the stale count is never used as an index.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DITunerXEvents_SinkHelper sinkHelper =
                            (_DITunerXEvents_SinkHelper)
                            m_aEventSinkHelpers[i];
                        // Helpers added through add_Disconnect have a null error delegate here.
                        // They are skipped, so a disconnect handler is never dropped by this
                        // method.
                        if (sinkHelper.m_ErrorEventDelegate != null &&
                            sinkHelper.m_ErrorEventDelegate.
                            Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the stored cookie and ends only this helper's
                            // connection. Other helpers stay connected.
                            m_ConnectionPoint.
                                Unadvise(sinkHelper.m_dwCookie);
                            // Count is the size before removal, so a value of 1 means the list is
                            // now empty. For example, with one helper, count is 1 and the list
                            // becomes empty. The connection point is released and both fields are
                            // set to null, so the next add runs Init again.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as add_ErrorEvent but fills the disconnect delegate. Helpers of both
        /// kinds share one list and one connection point.
        /// </summary>
        public void add_Disconnect(_DITunerXEvents_DisconnectEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DITunerXEvents_SinkHelper
                    sinkHelper = new _DITunerXEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                sinkHelper.m_dwCookie = dwCookie;
                sinkHelper.m_DisconnectDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches only helpers whose disconnect delegate equals the handler. Because the list is
        /// shared, removing the last disconnect handler also releases the connection point only
        /// when no error handler remains, since count counts helpers of both kinds.
        /// </summary>
        public void remove_Disconnect(_DITunerXEvents_DisconnectEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DITunerXEvents_SinkHelper sinkHelper =
                            (_DITunerXEvents_SinkHelper)
                            m_aEventSinkHelpers[i];
                        if (sinkHelper.m_DisconnectDelegate != null &&
                            sinkHelper.m_DisconnectDelegate.
                            Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.
                                Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After Finalize runs, SuppressFinalize keeps the garbage collector from putting this
        /// object on the finalization queue as well.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set once by the constructor and used only by Init to find the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper for each added handler, in the order they were added. It is null
        /// whenever no handler is registered.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means no handlers are connected. The add methods check this field to decide whether
        /// Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
    }

    /// <summary>
    /// A COM-imported class. Creating it makes the runtime create the COM object with this GUID.
    /// The ComSourceInterfaces string is a null-separated list that names one source interface,
    /// _DITunerXEvents.
    /// </summary>
    [Guid( // 2890B39B-AE6B-46C9-BCBC-240C31321A26
        "2890B39B-AE6B-46C9-BCBC-240C31321A26")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(
        "ITUNERXLib._DITunerXEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
    public class ITunerXClass : _DITunerX, ITunerX, _DITunerXEvents_Event
    {
        /// <summary>
        /// The extern InternalCall members have no managed body. The runtime routes each call
        /// through the wrapper to the COM object, matched by the DispId shared with _DITunerX.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public extern virtual void CloseConnection();

        /// <summary>
        /// Acknowledge is passed by reference as a BSTR, so the string the caller passes in can be
        /// replaced by the one the COM side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public extern virtual short SendCmd(
          [MarshalAs(UnmanagedType.BStr)] string Command,
          [MarshalAs(UnmanagedType.BStr)] ref string Acknowledge);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public extern virtual short GetStatus();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public extern virtual short Send(
          [MarshalAs(UnmanagedType.BStr)] string Command);

        /// <summary>
        /// The BSTR returned by the COM object is marshaled into a managed string for the caller.
        /// </summary>
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual string GetLastReply();

        /// <summary>
        /// This is the only call in the class that returns an int. Every other value-returning
        /// method returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public extern virtual int GetPosition(short Axis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public extern virtual short SetPosition(int Position, short Axis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public extern virtual short SetGamma(double Magnitude, double Phase);

        /// <summary>
        /// The three ref doubles are filled by the COM call, so the caller must supply variables to
        /// receive Magnitude, Phase and Loss_dB.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public extern virtual short GetGamma(ref double Magnitude,
                                             ref double Phase,
                                             ref double Loss_dB);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public extern virtual short Initialize(short Axis);

        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetVSWR(ref double Magnitude,
                                            ref double Phase,
                                            ref double Loss_dB);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public extern virtual short GetInit();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public extern virtual short SetVSWR(double Magnitude, double Phase);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public extern virtual short OPC(short maxWaitSec);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public extern virtual short GetNbCalibrations(
          ref short nbCalibrations);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public extern virtual short GetCalibrationInfo(
          short calIdx,
          ref short calId,
          ref double F0GHz);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public extern virtual short LoadCalibration(short calId);

        /// <summary>
        /// The eight outputs come in magnitude and angle pairs in the order s11, s12, s21, s22.
        /// GetSparAt, SetAdapter and GetAdapter use the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public extern virtual short GetSpar(ref double s11_mag,
                                            ref double s11_ang,
                                            ref double s12_mag,
                                            ref double s12_ang,
                                            ref double s21_mag,
                                            ref double s21_ang,
                                            ref double s22_mag,
                                            ref double s22_ang);

        /// <summary>
        /// Takes the same eight outputs as GetSpar, with x and y added in front.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public extern virtual short GetSparAt(short x,
                                              short y,
                                              ref double s11_mag,
                                              ref double s11_ang,
                                              ref double s12_mag,
                                              ref double s12_ang,
                                              ref double s21_mag,
                                              ref double s21_ang,
                                              ref double s22_mag,
                                              ref double s22_ang);

        /// <summary>
        /// Takes the same three outputs as GetGamma, with x and y added in front. GetVSWRAt follows
        /// the same pattern relative to GetVSWR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public extern virtual short GetGammaAt(short x,
                                               short y,
                                               ref double Magnitude,
                                               ref double Phase,
                                               ref double Loss_dB);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public extern virtual short GetVSWRAt(short x,
                                              short y,
                                              ref double Magnitude,
                                              ref double Phase,
                                              ref double Loss_dB);

        /// <summary>
        /// The argument order matches the ref outputs of GetAdapter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public extern virtual short SetAdapter(double s11_mag,
                                               double s11_ang,
                                               double s12_mag,
                                               double s12_ang,
                                               double s21_mag,
                                               double s21_ang,
                                               double s22_mag,
                                               double s22_ang);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public extern virtual short SetTermination(double gamma_mag,
                                                   double gamma_ang);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        public extern virtual short GetAdapter(ref double s11_mag,
                                               ref double s11_ang,
                                               ref double s12_mag,
                                               ref double s12_ang,
                                               ref double s21_mag,
                                               ref double s21_ang,
                                               ref double s22_mag,
                                               ref double s22_ang);

        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetTermination(ref double gamma_mag,
                                                   ref double gamma_ang);

        /// <summary>
        /// Both events have extern accessors. The ComEventInterface attribute on
        /// _DITunerXEvents_Event names _DITunerXEvents_EventProvider, and the runtime sends add and
        /// remove calls to its matching add_ and remove_ methods.
        /// </summary>
        public extern virtual event _DITunerXEvents_ErrorEventEventHandler ErrorEvent;

        public extern virtual event _DITunerXEvents_DisconnectEventHandler Disconnect;
    }

    /// <summary>
    /// A dispatch-only interface, so calls are bound by DispId through IDispatch and not by their
    /// order in the declaration. Changing a DispId changes which COM member is called.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid( // 5C18030C-FB98-41FE-A2C1-6226C8E84A9F
        "5C18030C-FB98-41FE-A2C1-6226C8E84A9F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface _DITunerX
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void CloseConnection();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short SendCmd(
          [MarshalAs(UnmanagedType.BStr)] string Command,
          [MarshalAs(UnmanagedType.BStr)] ref string Acknowledge);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetStatus();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        short Send(
          [MarshalAs(UnmanagedType.BStr)] string Command);

        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string GetLastReply();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetPosition(short Axis);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short SetPosition(int Position, short Axis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        short SetGamma(double Magnitude, double Phase);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        short GetGamma(ref double Magnitude, ref double Phase,
                       ref double Loss_dB);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short Initialize(short Axis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        short GetVSWR(ref double Magnitude, ref double Phase,
                      ref double Loss_dB);

        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetInit();

        [DispId(18)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short SetVSWR(double Magnitude, double Phase);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        short OPC(short maxWaitSec);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        short GetNbCalibrations(ref short nbCalibrations);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        short GetCalibrationInfo(short calIdx, ref short calId,
                                 ref double F0GHz);

        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short LoadCalibration(short calId);

        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetSpar(ref double s11_mag, ref double s11_ang,
                      ref double s12_mag, ref double s12_ang,
                      ref double s21_mag, ref double s21_ang,
                      ref double s22_mag, ref double s22_ang);

        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetSparAt(short x, short y, ref double s11_mag,
                        ref double s11_ang, ref double s12_mag,
                        ref double s12_ang, ref double s21_mag,
                        ref double s21_ang, ref double s22_mag,
                        ref double s22_ang);

        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetGammaAt(short x, short y, ref double Magnitude,
                         ref double Phase, ref double Loss_dB);

        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetVSWRAt(short x, short y, ref double Magnitude,
                        ref double Phase, ref double Loss_dB);

        [DispId(27)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short SetAdapter(double s11_mag, double s11_ang, double s12_mag,
                         double s12_ang, double s21_mag, double s21_ang,
                         double s22_mag, double s22_ang);

        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short SetTermination(double gamma_mag, double gamma_ang);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short GetAdapter(ref double s11_mag, ref double s11_ang,
                         ref double s12_mag, ref double s12_ang,
                         ref double s21_mag, ref double s21_ang,
                         ref double s22_mag, ref double s22_ang);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        short GetTermination(ref double gamma_mag, ref double gamma_ang);
    }

    /// <summary>
    /// Has the same GUID as _DITunerX. The CoClass attribute lets C# code write new ITunerX(),
    /// which creates ITunerXClass. Through this one type, callers get both the methods and the
    /// events.
    /// </summary>
    [Guid( // 5C18030C-FB98-41FE-A2C1-6226C8E84A9F
        "5C18030C-FB98-41FE-A2C1-6226C8E84A9F")]
    [CoClass(typeof(ITunerXClass))]
    [ComImport]
    public interface ITunerX : _DITunerX, _DITunerXEvents_Event
    {
    }

    /// <summary>
    /// The outgoing interface that the COM object calls on each advised sink. DispIds 1 and 2
    /// select ErrorEvent and Disconnect on _DITunerXEvents_SinkHelper.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid( // 66F8E6CD-6A98-40C6-AD5D-5066218AEA19
        "66F8E6CD-6A98-40C6-AD5D-5066218AEA19")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DITunerXEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void ErrorEvent(
          [MarshalAs(UnmanagedType.BStr)] string Description);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Disconnect(short errorCode,
                        [MarshalAs(UnmanagedType.BStr)] string Description);
    }

    /// <summary>
    /// Links the source interface to the provider class. The runtime then creates the provider for
    /// a COM object and sends event add and remove calls on that object to it.
    /// </summary>
    [ComEventInterface(typeof(_DITunerXEvents),
                       typeof(_DITunerXEvents_EventProvider))]
    public interface _DITunerXEvents_Event
    {
        event _DITunerXEvents_ErrorEventEventHandler ErrorEvent;

        event _DITunerXEvents_DisconnectEventHandler Disconnect;
    }

    /// <summary>
    /// Has the same parameters as _DITunerXEvents.ErrorEvent, so the sink helper can pass the
    /// description straight through.
    /// </summary>
    [ComVisible(false)]
    public delegate void
    _DITunerXEvents_ErrorEventEventHandler(
    [MarshalAs(UnmanagedType.BStr)] string Description);

    /// <summary>
    /// Has the same parameters as _DITunerXEvents.Disconnect: a short code followed by a BSTR
    /// description.
    /// </summary>
    [ComVisible(false)]
    public delegate void
    _DITunerXEvents_DisconnectEventHandler(short errorCode,
                                           [MarshalAs(UnmanagedType.BStr)]
                                           string Description);
}
