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
        /// The name a time zone is stored under: its display name with underscores for spaces, so
        /// "-05 New York" is stored as "-05_New_York".
        /// </summary>
        public string TimeZoneNameToStore(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
            {
                return string.Empty;
            }
            return displayName.Trim().Replace(' ', '_');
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
