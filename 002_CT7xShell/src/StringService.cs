using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace CT7x.Shell
{
    /// <summary>
    /// The shell's display strings. Texts come from the string table shipped with the program
    /// (StringService.resx, in plain English); dates, times, month and day names follow the
    /// program's English formats. Every instance reads the same table.
    /// </summary>
    public class StringService
    {
        private static readonly DateTimeFormatInfo s_format = CultureInfo.InvariantCulture.DateTimeFormat;

        /// <summary>
        /// The prefix "(GMT+hh:mm) " that the device list puts before a zone name.
        /// </summary>
        private const string ZoneOffsetPrefix = "(GMT";

        private static readonly ResourceManager Table = new ResourceManager("CT7x.Shell.StringService", typeof(StringService).Assembly);

        /// <summary>
        /// The text stored under key. A key missing from the table comes back as the key itself,
        /// so a screen shows a readable word rather than nothing.
        /// </summary>
        public string GetString(string key)
        {
            return Lookup(key);
        }

        internal static string Lookup(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string value = Table.GetString(key, CultureInfo.InvariantCulture);
            return value ?? key;
        }

        public string AMDesignator
        {
            get { return s_format.AMDesignator; }
        }

        public string PMDesignator
        {
            get { return s_format.PMDesignator; }
        }

        public string GetDayOfWeekString(DayOfWeek day)
        {
            return s_format.GetDayName(day);
        }

        public string GetAbbreviatedDayOfWeekString(DayOfWeek day)
        {
            return s_format.GetAbbreviatedDayName(day);
        }

        /// <summary>
        /// English month name for month 1..12.
        /// </summary>
        public string GetMonthName(int month)
        {
            return s_format.GetMonthName(month);
        }

        /// <summary>
        /// The date as 03/14/2015.
        /// </summary>
        public string GetFormattedShortDate(DateTime date)
        {
            return date.ToString("MM/dd/yyyy", s_format);
        }

        /// <summary>
        /// The time as 2:05 PM with useAmPm, or 14:05 without.
        /// </summary>
        public string GetFormattedTime(DateTime time, bool useAmPm)
        {
            return time.ToString(useAmPm ? "h:mm tt" : "HH:mm", s_format);
        }

        /// <summary>
        /// The name a time zone is shown under: zone names are stored with underscores for spaces
        /// ("America/New_York"), the screens show them with spaces.
        /// </summary>
        public string TimeZoneNameToDisplay(string zoneName)
        {
            if (string.IsNullOrEmpty(zoneName))
            {
                return string.Empty;
            }
            return zoneName.Replace('_', ' ').Trim();
        }

        /// <summary>
        /// The name a time zone is stored under: the offset prefix of the device list is dropped
        /// and spaces become underscores, so "(GMT-05:00) America/New York" is stored as
        /// "America/New_York", the zone's name in the zone database.
        /// </summary>
        public string TimeZoneNameToStore(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
            {
                return string.Empty;
            }
            string name = displayName.Trim();
            if (name.StartsWith(ZoneOffsetPrefix, StringComparison.Ordinal))
            {
                int end = name.IndexOf(')');
                if (end > 0)
                {
                    name = name.Substring(end + 1).Trim();
                }
            }
            return name.Replace(' ', '_');
        }
    }

    /// <summary>
    /// Reads a string-table key straight from the key: "Settings".GetString().
    /// </summary>
    public static class StringTableExtensions
    {
        public static string GetString(this string key)
        {
            return StringService.Lookup(key);
        }
    }
}
