// Stand-in for OpenNETCF.Threading.EventWaitHandle (not served by any package registry): a named
// system event. Named events are not shared between processes here, so instances of one name are
// shared within the program.
using System.Collections.Generic;

namespace OpenNETCF.Threading
{
    public enum EventResetMode
    {
        AutoReset,
        ManualReset
    }

    public class EventWaitHandle
    {
        private static readonly Dictionary<string, System.Threading.EventWaitHandle> s_named =
            new Dictionary<string, System.Threading.EventWaitHandle>();

        private readonly System.Threading.EventWaitHandle m_handle;

        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
        {
            System.Threading.EventResetMode systemMode = mode == EventResetMode.AutoReset
                                                             ? System.Threading.EventResetMode.AutoReset
                                                             : System.Threading.EventResetMode.ManualReset;
            if (string.IsNullOrEmpty(name))
            {
                m_handle = new System.Threading.EventWaitHandle(initialState, systemMode);
                return;
            }
            lock (s_named)
            {
                if (!s_named.TryGetValue(name, out m_handle))
                {
                    m_handle = new System.Threading.EventWaitHandle(initialState, systemMode);
                    s_named.Add(name, m_handle);
                }
            }
        }

        /// <summary>Signals the event; an auto-reset event releases one waiter.</summary>
        public bool Set()
        {
            return m_handle.Set();
        }

        /// <summary>Waits for the event to be signalled; false when the time ran out.</summary>
        public bool WaitOne(int millisecondsTimeout)
        {
            return m_handle.WaitOne(millisecondsTimeout);
        }
    }
}
