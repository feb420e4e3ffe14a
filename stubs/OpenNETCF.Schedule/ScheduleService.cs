// Stand-in for OpenNETCF.Schedule's schedule service (not served by any package registry; on the
// device the events live in the system's notification database). Events and the on/off state are
// kept in an XML file named by the appSettings key "ScheduleDataFile" (default Schedule.xml beside
// the program). While enabled, each event fires at its time on its days: EventFired is raised on a
// timer thread.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace OpenNETCF.Schedule
{
    public interface IScheduleService
    {
        bool Enabled { get; set; }

        T[] GetAllEvents<T>() where T : ScheduleEvent;

        void AddEvent(ScheduleEvent scheduleEvent);

        void DeleteEvent(ScheduleEvent scheduleEvent);
    }

    public class ScheduleService : IScheduleService, IDisposable
    {
        private const int CheckIntervalMs = 1000;

        private readonly object m_lock = new object();
        private readonly List<ScheduleEvent> m_events = new List<ScheduleEvent>();
        private readonly Func<DateTime> m_clock;
        private readonly string m_path;
        private readonly Timer m_timer;
        private bool m_enabled;
        private DateTime m_lastCheck;

        public event EventHandler<GenericEventArgs<ScheduleEvent>> EventFired;

        /// <summary>A service whose events follow the given clock (the terminal's time).</summary>
        public ScheduleService(Func<DateTime> clock)
        {
            m_clock = clock;
            string path = ConfigurationManager.AppSettings["ScheduleDataFile"];
            if (string.IsNullOrEmpty(path))
            {
                path = "Schedule.xml";
            }
            m_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            Load();
            m_lastCheck = m_clock();
            m_timer = new Timer(delegate { CheckEvents(); }, null, CheckIntervalMs, CheckIntervalMs);
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                lock (m_lock)
                {
                    if (value && !m_enabled)
                    {
                        // Times that passed while disabled are not made up for.
                        m_lastCheck = m_clock();
                    }
                    m_enabled = value;
                    Save();
                }
            }
        }

        public T[] GetAllEvents<T>() where T : ScheduleEvent
        {
            lock (m_lock)
            {
                return m_events.OfType<T>().ToArray();
            }
        }

        public void AddEvent(ScheduleEvent scheduleEvent)
        {
            lock (m_lock)
            {
                scheduleEvent.Owner = this;
                m_events.Add(scheduleEvent);
                Save();
            }
        }

        public void DeleteEvent(ScheduleEvent scheduleEvent)
        {
            lock (m_lock)
            {
                if (m_events.Remove(scheduleEvent))
                {
                    scheduleEvent.Owner = null;
                    Save();
                }
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }

        /// <summary>Fires every enabled event whose time came since the last check.</summary>
        private void CheckEvents()
        {
            List<ScheduleEvent> due = new List<ScheduleEvent>();
            lock (m_lock)
            {
                DateTime now = m_clock();
                if (m_enabled && now > m_lastCheck)
                {
                    foreach (ScheduleEvent scheduleEvent in m_events)
                    {
                        if (scheduleEvent.OccurrencesBetween(m_lastCheck, now).Any())
                        {
                            due.Add(scheduleEvent);
                        }
                    }
                }
                m_lastCheck = now;
            }
            foreach (ScheduleEvent scheduleEvent in due)
            {
                EventFired.Fire(this, new GenericEventArgs<ScheduleEvent>(scheduleEvent));
            }
        }

        internal void Save()
        {
            lock (m_lock)
            {
                XElement root = new XElement("schedule", new XAttribute("enabled", m_enabled));
                foreach (RecurringEvent recurring in m_events.OfType<RecurringEvent>())
                {
                    root.Add(new XElement("recurringEvent",
                                          new XAttribute("start", recurring.Start.ToString("s", CultureInfo.InvariantCulture)),
                                          new XAttribute("duration", recurring.Duration),
                                          new XAttribute("days", (int)recurring.Days)));
                }
                new XDocument(root).Save(m_path);
            }
        }

        private void Load()
        {
            if (!File.Exists(m_path))
            {
                return;
            }
            XElement root = XDocument.Load(m_path).Root;
            m_enabled = (bool?)root.Attribute("enabled") ?? false;
            foreach (XElement element in root.Elements("recurringEvent"))
            {
                RecurringEvent recurring = new RecurringEvent();
                recurring.Start = DateTime.Parse((string)element.Attribute("start"), CultureInfo.InvariantCulture);
                recurring.Duration = (int)element.Attribute("duration");
                recurring.Days = (ScheduleDay)(int)element.Attribute("days");
                recurring.Owner = this;
                m_events.Add(recurring);
            }
        }
    }
}
