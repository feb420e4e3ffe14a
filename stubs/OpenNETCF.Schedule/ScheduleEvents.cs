// Stand-in for OpenNETCF.Schedule (not served by any package registry): scheduled events and the
// service that keeps them (ScheduleService.cs).
using System;
using System.Collections.Generic;

namespace OpenNETCF.Schedule
{
    [Flags]
    public enum ScheduleDay
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    /// <summary>An event kept by the schedule service; a change to it is saved by the service.</summary>
    public abstract class ScheduleEvent
    {
        private DateTime m_start;
        private int m_duration;

        internal ScheduleService Owner { get; set; }

        /// <summary>First occurrence (its time of day is when the event fires).</summary>
        public DateTime Start
        {
            get { return m_start; }
            set
            {
                m_start = value;
                OnChanged();
            }
        }

        /// <summary>Length of the event in milliseconds.</summary>
        public int Duration
        {
            get { return m_duration; }
            set
            {
                m_duration = value;
                OnChanged();
            }
        }

        /// <summary>Times the event falls in (from, to].</summary>
        internal abstract IEnumerable<DateTime> OccurrencesBetween(DateTime from, DateTime to);

        protected void OnChanged()
        {
            if (Owner != null)
            {
                Owner.Save();
            }
        }
    }

    /// <summary>An event that fires at the time of day of Start on each of its days.</summary>
    public class RecurringEvent : ScheduleEvent
    {
        private ScheduleDay m_days;

        public ScheduleDay Days
        {
            get { return m_days; }
            set
            {
                m_days = value;
                OnChanged();
            }
        }

        public TimeSpan StartTime
        {
            get { return Start.TimeOfDay; }
        }

        internal override IEnumerable<DateTime> OccurrencesBetween(DateTime from, DateTime to)
        {
            for (DateTime day = from.Date; day <= to.Date; day = day.AddDays(1))
            {
                DateTime occurrence = day + StartTime;
                ScheduleDay flag = (ScheduleDay)(1 << (int)day.DayOfWeek);
                if (occurrence > from && occurrence <= to && occurrence >= Start && (Days & flag) == flag)
                {
                    yield return occurrence;
                }
            }
        }
    }
}
