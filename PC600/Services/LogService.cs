using System;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>Writes the terminal's event log: each entry is kept in the store, stamped with the terminal time.</summary>
	public class LogService : ILogService
	{
		private readonly IDataService m_dataService;
		private readonly ITimeService m_timeService;

		public LogService(IDataService dataService, ITimeService timeService)
		{
			m_dataService = dataService;
			m_timeService = timeService;
		}

		public void Log(LogZone zone, string message)
		{
			m_dataService.AddEventLogItem(zone, message, m_timeService.GetCurrentTime());
		}
	}
}
