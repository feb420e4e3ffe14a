// Stand-in for OpenNETCF.WindowsCE time zones (not served by any package registry): the device's
// list of time zones, taken here from the machine's zone database through System.TimeZoneInfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace OpenNETCF.WindowsCE
{
    /// <summary>One time zone of the device list.</summary>
    public class TimeZoneInformation
    {
        private readonly TimeZoneInfo m_zone;

        public TimeZoneInformation(TimeZoneInfo zone)
        {
            m_zone = zone;
            // The zone database's own display name is often just an abbreviation, so a name short
            // enough for the zone buttons is built from the offset and the city of the zone id:
            // "-05 New York", "+05:30 Kolkata" (sorted as text, they stay in the order of offsets).
            TimeSpan offset = zone.BaseUtcOffset;
            DisplayName = string.Format(CultureInfo.InvariantCulture, offset.Minutes == 0 ? "{0}{1:hh} {2}" : "{0}{1:hh\\:mm} {2}",
                                        offset < TimeSpan.Zero ? "-" : "+", offset, zone.Id.Substring(zone.Id.LastIndexOf('/') + 1).Replace('_', ' '));
            StandardName = string.IsNullOrEmpty(zone.StandardName) ? zone.Id : zone.StandardName;
            DaylightName = string.IsNullOrEmpty(zone.DaylightName) ? StandardName : zone.DaylightName;
        }

        public string DisplayName { get; private set; }

        public string StandardName { get; private set; }

        public string DaylightName { get; private set; }

        /// <summary>The zone of the machine's database this entry was made from.</summary>
        public TimeZoneInfo SystemTimeZone
        {
            get { return m_zone; }
        }

        public override bool Equals(object obj)
        {
            TimeZoneInformation other = obj as TimeZoneInformation;
            return other != null && other.m_zone.Id == m_zone.Id;
        }

        public override int GetHashCode()
        {
            return m_zone.Id.GetHashCode();
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>The device's list of time zones.</summary>
    public class TimeZoneCollection : IEnumerable
    {
        private readonly List<TimeZoneInformation> m_zones = new List<TimeZoneInformation>();

        public TimeZoneCollection()
        {
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                m_zones.Add(new TimeZoneInformation(zone));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_zones.GetEnumerator();
        }
    }
}
