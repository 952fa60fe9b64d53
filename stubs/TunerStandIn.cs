// Stand-in for the iTuner ActiveX control ITunerX and the impedance tuner it drives: neither runs here
// (a Windows COM server and a device). It is not the control; it lets the library's callers and its
// event path run. Moves are immediate. Return codes: 0 when done, -1 when refused, after ErrorEvent
// names the fault.
// Model: axes 1 (carriage, x) and 2 (probe, y), each 0 to 10000 steps. At (x, y), |Γ| = 0.95·y/10000 and
// its phase is 360·x/10000 − 180 degrees; Loss_dB = −10·log10(1 − |Γ|²); the tuner is a lossless
// two-port with S11 = S22 = Γ and S12 = S21 = √(1 − |Γ|²) at 0°; VSWR = (1 + |Γ|)/(1 − |Γ|).
// Events are joined as the runtime joins them for the real control: through the event provider named
// by [ComEventInterface] on _DITunerXEvents_Event, with this object as its connection point.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ITUNERXLib.Stubs
{
    public class TunerStandIn : ITunerX, IConnectionPointContainer, IConnectionPoint
    {
        private const int MaxSteps = 10000;

        private const double MaxGamma = 0.95;

        public TunerStandIn(params (short id, double f0GHz)[] calibrations)
        {
            m_Calibrations = calibrations;
            m_Open = true;
            ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
                typeof(_DITunerXEvents_Event), typeof(ComEventInterfaceAttribute));
            m_EventProvider = (_DITunerXEvents_Event)Activator.CreateInstance(events.EventProvider, this);
        }

        public event _DITunerXEvents_ErrorEventEventHandler ErrorEvent
        {
            add { m_EventProvider.ErrorEvent += value; }
            remove { m_EventProvider.ErrorEvent -= value; }
        }

        public event _DITunerXEvents_DisconnectEventHandler Disconnect
        {
            add { m_EventProvider.Disconnect += value; }
            remove { m_EventProvider.Disconnect -= value; }
        }

        public void CloseConnection()
        {
            m_Open = false;
            foreach (_DITunerXEvents sink in m_Sinks.Values)
                sink.Disconnect(0, "Connection closed");
        }

        public short SendCmd(string Command, ref string Acknowledge)
        {
            short result = Send(Command);
            if (result == 0)
                Acknowledge = m_LastReply;
            return result;
        }

        public short GetStatus()
        {
            return (short)(m_Open ? 0 : -1);
        }

        public short Send(string Command)
        {
            if (string.IsNullOrEmpty(Command))
                return Refuse("Empty command");
            m_LastReply = Command;
            return 0;
        }

        public string GetLastReply()
        {
            return m_LastReply;
        }

        public int GetPosition(short Axis)
        {
            if (Axis != 1 && Axis != 2)
                return Refuse("Unknown axis " + Axis);
            return m_Position[Axis];
        }

        public short SetPosition(int Position, short Axis)
        {
            if (Axis != 1 && Axis != 2)
                return Refuse("Unknown axis " + Axis);
            if (!m_Initialized[Axis])
                return Refuse("Axis " + Axis + " not initialized");
            if (Position < 0 || Position > MaxSteps)
                return Refuse("Position " + Position + " out of range");
            m_Position[Axis] = Position;
            return 0;
        }

        public short SetGamma(double Magnitude, double Phase)
        {
            if (!m_CalibrationLoaded)
                return Refuse("No calibration loaded");
            if (GetInit() == 0)
                return Refuse("Axes not initialized");
            if (Magnitude < 0 || Magnitude > MaxGamma)
                return Refuse("Magnitude " + Magnitude + " out of range");
            double turns = (Phase + 180) / 360 % 1;
            if (turns < 0)
                turns += 1;
            m_Position[1] = (int)Math.Round(turns * MaxSteps);
            m_Position[2] = (int)Math.Round(Magnitude / MaxGamma * MaxSteps);
            return 0;
        }

        public short GetGamma(ref double Magnitude, ref double Phase, ref double Loss_dB)
        {
            return GetGammaAt((short)m_Position[1], (short)m_Position[2], ref Magnitude, ref Phase, ref Loss_dB);
        }

        public short Initialize(short Axis)
        {
            if (Axis != 1 && Axis != 2)
                return Refuse("Unknown axis " + Axis);
            m_Position[Axis] = 0;
            m_Initialized[Axis] = true;
            return 0;
        }

        public short GetVSWR(ref double Magnitude, ref double Phase, ref double Loss_dB)
        {
            return GetVSWRAt((short)m_Position[1], (short)m_Position[2], ref Magnitude, ref Phase, ref Loss_dB);
        }

        public short GetInit()
        {
            return (short)(m_Initialized[1] && m_Initialized[2] ? 1 : 0);
        }

        public short SetVSWR(double Magnitude, double Phase)
        {
            if (Magnitude < 1)
                return Refuse("VSWR " + Magnitude + " below 1");
            return SetGamma((Magnitude - 1) / (Magnitude + 1), Phase);
        }

        public short OPC(short maxWaitSec)
        {
            return GetStatus();
        }

        public short GetNbCalibrations(ref short nbCalibrations)
        {
            nbCalibrations = (short)m_Calibrations.Length;
            return 0;
        }

        public short GetCalibrationInfo(short calIdx, ref short calId, ref double F0GHz)
        {
            if (calIdx < 0 || calIdx >= m_Calibrations.Length)
                return Refuse("Calibration index " + calIdx + " out of range");
            calId = m_Calibrations[calIdx].id;
            F0GHz = m_Calibrations[calIdx].f0GHz;
            return 0;
        }

        public short LoadCalibration(short calId)
        {
            if (Array.FindIndex(m_Calibrations, calibration => calibration.id == calId) < 0)
                return Refuse("Unknown calibration " + calId);
            m_CalibrationLoaded = true;
            return 0;
        }

        public short GetSpar(ref double s11_mag, ref double s11_ang, ref double s12_mag, ref double s12_ang,
                             ref double s21_mag, ref double s21_ang, ref double s22_mag, ref double s22_ang)
        {
            return GetSparAt((short)m_Position[1], (short)m_Position[2], ref s11_mag, ref s11_ang,
                             ref s12_mag, ref s12_ang, ref s21_mag, ref s21_ang, ref s22_mag, ref s22_ang);
        }

        public short GetSparAt(short x, short y, ref double s11_mag, ref double s11_ang, ref double s12_mag,
                               ref double s12_ang, ref double s21_mag, ref double s21_ang, ref double s22_mag,
                               ref double s22_ang)
        {
            double loss_dB = 0;
            short result = GetGammaAt(x, y, ref s11_mag, ref s11_ang, ref loss_dB);
            if (result != 0)
                return result;
            s22_mag = s11_mag;
            s22_ang = s11_ang;
            s12_mag = s21_mag = Math.Sqrt(1 - s11_mag * s11_mag);
            s12_ang = s21_ang = 0;
            return 0;
        }

        public short GetGammaAt(short x, short y, ref double Magnitude, ref double Phase, ref double Loss_dB)
        {
            if (x < 0 || x > MaxSteps || y < 0 || y > MaxSteps)
                return Refuse("Position (" + x + ", " + y + ") out of range");
            Magnitude = MaxGamma * y / MaxSteps;
            Phase = 360.0 * x / MaxSteps - 180;
            Loss_dB = 10 * Math.Log10(1 / (1 - Magnitude * Magnitude));
            return 0;
        }

        public short GetVSWRAt(short x, short y, ref double Magnitude, ref double Phase, ref double Loss_dB)
        {
            short result = GetGammaAt(x, y, ref Magnitude, ref Phase, ref Loss_dB);
            if (result == 0)
                Magnitude = (1 + Magnitude) / (1 - Magnitude);
            return result;
        }

        public short SetAdapter(double s11_mag, double s11_ang, double s12_mag, double s12_ang,
                                double s21_mag, double s21_ang, double s22_mag, double s22_ang)
        {
            m_Adapter = new double[] { s11_mag, s11_ang, s12_mag, s12_ang, s21_mag, s21_ang, s22_mag, s22_ang };
            return 0;
        }

        public short SetTermination(double gamma_mag, double gamma_ang)
        {
            m_Termination = new double[] { gamma_mag, gamma_ang };
            return 0;
        }

        public short GetAdapter(ref double s11_mag, ref double s11_ang, ref double s12_mag, ref double s12_ang,
                                ref double s21_mag, ref double s21_ang, ref double s22_mag, ref double s22_ang)
        {
            s11_mag = m_Adapter[0];
            s11_ang = m_Adapter[1];
            s12_mag = m_Adapter[2];
            s12_ang = m_Adapter[3];
            s21_mag = m_Adapter[4];
            s21_ang = m_Adapter[5];
            s22_mag = m_Adapter[6];
            s22_ang = m_Adapter[7];
            return 0;
        }

        public short GetTermination(ref double gamma_mag, ref double gamma_ang)
        {
            gamma_mag = m_Termination[0];
            gamma_ang = m_Termination[1];
            return 0;
        }

        /// <summary>
        /// Throws here, whereas a COM IConnectionPointContainer hands back an enumerator over its
        /// connection points.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // An interface it does not serve gives null here, whereas a COM connection point
            // container fails the call with CONNECT_E_NOCONNECTION.
            ppCP = riid == typeof(_DITunerXEvents).GUID ? this : null;
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            // Throws here, whereas IConnectionPoint reports the IID of its outgoing interface.
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            // Throws here, whereas IConnectionPoint hands back the container that owns it.
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++m_LastCookie;
            // A sink that does not implement _DITunerXEvents throws InvalidCastException here,
            // whereas the COM contract fails Advise with CONNECT_E_CANNOTCONNECT.
            m_Sinks.Add(pdwCookie, (_DITunerXEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            // An unknown cookie is silently ignored here, whereas COM's Unadvise fails with
            // CONNECT_E_NOCONNECTION.
            m_Sinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            // Throws here, whereas IConnectionPoint hands back an enumerator over its current
            // connections.
            throw new NotImplementedException();
        }

        private short Refuse(string description)
        {
            foreach (_DITunerXEvents sink in m_Sinks.Values)
                sink.ErrorEvent(description);
            return -1;
        }

        private readonly (short id, double f0GHz)[] m_Calibrations;

        private readonly _DITunerXEvents_Event m_EventProvider;

        private readonly Dictionary<int, _DITunerXEvents> m_Sinks = new Dictionary<int, _DITunerXEvents>();

        private readonly int[] m_Position = new int[3];

        private readonly bool[] m_Initialized = new bool[3];

        private double[] m_Adapter = new double[8];

        private double[] m_Termination = new double[2];

        private bool m_CalibrationLoaded;

        private bool m_Open;

        private int m_LastCookie;

        private string m_LastReply = "";
    }
}
