/*
 * Joins the control's COM event interface to .NET events: adding or removing an ErrorEvent or
 * Disconnect handler through _DITunerXEvents_Event goes to the matching add_ or remove_ method,
 * and Finalize ends the link by unadvising every sink helper's cookie on the stored connection
 * point and then releasing it.
 */
using System.Runtime.InteropServices;

namespace ITUNERXLib
{
    internal sealed partial class _DITunerXEvents_EventProvider
    {
        event _DITunerXEvents_ErrorEventEventHandler _DITunerXEvents_Event.ErrorEvent
        {
            add { add_ErrorEvent(value); }
            remove { remove_ErrorEvent(value); }
        }

        event _DITunerXEvents_DisconnectEventHandler _DITunerXEvents_Event.Disconnect
        {
            add { add_Disconnect(value); }
            remove { remove_Disconnect(value); }
        }

        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DITunerXEvents_SinkHelper sinkHelper =
                            (_DITunerXEvents_SinkHelper)
                            m_aEventSinkHelpers[i];
                        m_ConnectionPoint.
                            Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // Clearing both fields makes a later Finalize skip the block instead of
                    // unadvising the cookies a second time.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
