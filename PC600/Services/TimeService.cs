using System;
using System.Globalization;
using System.IO;
using System.Linq;
using OpenNETCF.WindowsCE;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>
	/// The terminal clock: the machine clock plus an offset, shown in the terminal's time zone. Setting
	/// CurrentTime changes only the offset (kept in the file named by the appSettings key
	/// "ClockOffsetPath", so it outlasts a restart); the machine clock is never set. The zone and the
	/// daylight-saving choice start from the store (system info TimeZone, DSTModeEnabled).
	/// </summary>
	public class TimeService : ITimeService
	{
		private readonly object m_lock = new object();
		private readonly IDataService m_dataService;
		private readonly string m_offsetPath;
		private TimeZoneCollection m_zones;
		private TimeZoneInformation m_zone;
		private bool m_autoDst;
		private TimeSpan m_offset;

		public TimeService(IDataService dataService)
		{
			m_dataService = dataService;
			m_offsetPath = DataService.SettingPath("ClockOffsetPath", "ClockOffset.txt");
			m_offset = LoadOffset();
			m_autoDst = dataService.DSTModeEnabled;

			string stored = dataService.GetSystemInfo().TimeZone;
			if (!string.IsNullOrEmpty(stored))
			{
				m_zone = FindTZI(stored);
			}
			if (m_zone == null)
			{
				m_zone = FindZone(z => z.SystemTimeZone.Id == TimeZoneInfo.Local.Id)
				         ?? new TimeZoneInformation(TimeZoneInfo.Local);
			}
		}

		private TimeSpan LoadOffset()
		{
			long ticks;
			if (File.Exists(m_offsetPath)
			    && long.TryParse(File.ReadAllText(m_offsetPath).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
			{
				return TimeSpan.FromTicks(ticks);
			}
			return TimeSpan.Zero;
		}

		/// <summary>Daylight saving time is followed (true) or the zone's standard offset is kept all year.</summary>
		public bool AutoDST
		{
			get { lock (m_lock) return m_autoDst; }
			set { lock (m_lock) m_autoDst = value; }
		}

		public TimeZoneCollection TimeZoneCollection
		{
			get
			{
				lock (m_lock)
				{
					if (m_zones == null)
					{
						m_zones = new TimeZoneCollection();
					}
					return m_zones;
				}
			}
		}

		public TimeZoneInformation CurrentTZ
		{
			get { lock (m_lock) return m_zone; }
		}

		public void SetTimeZone(TimeZoneInformation zone)
		{
			lock (m_lock) m_zone = zone;
		}

		/// <summary>A name that matches no zone leaves the zone as it is.</summary>
		public void SetTimeZone(string displayName, bool autoDst)
		{
			TimeZoneInformation zone = FindTZI(displayName);
			lock (m_lock)
			{
				if (zone != null)
				{
					m_zone = zone;
				}
				m_autoDst = autoDst;
			}
		}

		/// <summary>The zone with this display, standard, daylight or database name, or null.</summary>
		public TimeZoneInformation FindTZI(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			name = name.Trim();
			return FindZone(z => Same(z.DisplayName, name) || Same(z.DisplayName.Replace(' ', '_'), name) || Same(z.StandardName, name) || Same(z.DaylightName, name)
			                     || Same(z.SystemTimeZone.Id, name) || Same(z.SystemTimeZone.Id.Replace('_', ' '), name));
		}

		private static bool Same(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		private TimeZoneInformation FindZone(Func<TimeZoneInformation, bool> match)
		{
			return TimeZoneCollection.Cast<TimeZoneInformation>().FirstOrDefault(match);
		}

		public TimeSource TimeSource
		{
			get { return (TimeSource)m_dataService.GetSystemInfo().TimeSyncMode; }
			set
			{
				var info = m_dataService.GetSystemInfo();
				info.TimeSyncMode = (int)value;
				m_dataService.UpdateSystemInfo(info);
			}
		}

		/// <summary>The terminal's time now; setting it moves the terminal clock, not the machine's.</summary>
		public DateTime CurrentTime
		{
			get { return GetCurrentTime(); }
			set
			{
				lock (m_lock)
				{
					m_offset = ToUtc(value) - DateTime.UtcNow;
					File.WriteAllText(m_offsetPath, m_offset.Ticks.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		public DateTime GetCurrentTime()
		{
			lock (m_lock) return ToLocal(DateTime.UtcNow + m_offset);
		}

		/// <summary>A UTC time in the terminal's zone.</summary>
		public DateTime GetLocalTime(DateTime utc)
		{
			lock (m_lock) return ToLocal(utc);
		}

		private DateTime ToLocal(DateTime utc)
		{
			utc = DateTime.SpecifyKind(utc, DateTimeKind.Utc);
			TimeZoneInfo zone = m_zone.SystemTimeZone;
			TimeSpan offset = m_autoDst ? zone.GetUtcOffset(utc) : zone.BaseUtcOffset;
			return DateTime.SpecifyKind(utc + offset, DateTimeKind.Unspecified);
		}

		private DateTime ToUtc(DateTime local)
		{
			local = DateTime.SpecifyKind(local, DateTimeKind.Unspecified);
			TimeZoneInfo zone = m_zone.SystemTimeZone;
			TimeSpan offset = m_autoDst ? zone.GetUtcOffset(local) : zone.BaseUtcOffset;
			return DateTime.SpecifyKind(local - offset, DateTimeKind.Utc);
		}
	}
}
