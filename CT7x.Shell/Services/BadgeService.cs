using System;
using CT7x.Device;
using OpenNETCF;
using OpenNETCF.IoC;

namespace CT7x.Shell.Services
{
    /// <summary>
    /// Publishes each badge the reader reads as event:BadgePresented; every presenter takes it on
    /// the UI thread in OnBadgePresented.
    /// </summary>
    internal class BadgeService : IDisposable
    {
        private readonly BadgeReader m_reader;

        [EventPublication("event:BadgePresented")]
        public event EventHandler<GenericEventArgs<string>> BadgePresented;

        public BadgeService(BadgeReader reader)
        {
            m_reader = reader;
            m_reader.BadgeRead += delegate(object sender, GenericEventArgs<string> e) { BadgePresented.Fire(this, e); };
            m_reader.Start();
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }
}
