// Stand-in for OpenNETCF.Threading.EventWaitHandle (not served by any package registry): a named
// system event. Named events are not shared between processes here, so the event is the
// program's own.
namespace OpenNETCF.Threading
{
    public enum EventResetMode
    {
        AutoReset
    }

    public class EventWaitHandle
    {
        private readonly System.Threading.EventWaitHandle m_handle;

        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
        {
            m_handle = new System.Threading.EventWaitHandle(initialState, System.Threading.EventResetMode.AutoReset);
        }

        /// <summary>Signals the event; it releases one waiter.</summary>
        public bool Set()
        {
            return m_handle.Set();
        }
    }
}
