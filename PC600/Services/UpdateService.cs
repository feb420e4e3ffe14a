using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>
	/// Software updates from the host: GET {host}/version answers the latest version as text and
	/// GET {host}/update the package of that version. The package is saved in the folder named by the
	/// appSettings key "UpdateFolder" and the terminal restarts to install it.
	/// </summary>
	public class UpdateService : IUpdateService
	{
		private readonly IDataService m_dataService;
		private readonly IDeviceService m_deviceService;
		private readonly ILogService m_logService;
		private readonly Version m_programVersion;
		private Version m_latestVersion;

		/// <param name="programVersion">The version of the running program.</param>
		public UpdateService(IDataService dataService, IDeviceService deviceService, ILogService logService, Version programVersion)
		{
			m_dataService = dataService;
			m_deviceService = deviceService;
			m_logService = logService;
			m_programVersion = programVersion;
		}

		/// <summary>Forgets the version found by an earlier check.</summary>
		public void Initialize()
		{
			m_latestVersion = null;
		}

		public UpdateAvailableStatus IsUpdateAvailable()
		{
			Version latest;
			try
			{
				if (!Version.TryParse(Encoding.UTF8.GetString(GetFromHost("version")).Trim(), out latest))
				{
					return UpdateAvailableStatus.UnableToCheck;
				}
			}
			catch (WebException)
			{
				return UpdateAvailableStatus.UnableToCheck;
			}
			catch (UriFormatException)
			{
				return UpdateAvailableStatus.UnableToCheck;
			}
			m_latestVersion = latest;
			return latest > m_programVersion ? UpdateAvailableStatus.UpdateAvailable : UpdateAvailableStatus.NoUpdate;
		}

		/// <summary>A download that failed (published on the worker thread).</summary>
		[EventPublication("event:UpdateFailed")]
		public event EventHandler UpdateFailed;

		/// <summary>
		/// Downloads the package on a worker thread, then restarts the terminal. A failed download is
		/// logged and published, and the terminal keeps running.
		/// </summary>
		public void BeginUpdate()
		{
			ThreadPool.QueueUserWorkItem(delegate { DownloadAndRestart(); });
		}

		private void DownloadAndRestart()
		{
			string name = m_latestVersion == null ? "update.pkg" : "update-" + m_latestVersion + ".pkg";
			try
			{
				byte[] package = GetFromHost("update");
				string folder = DataService.SettingPath("UpdateFolder", "Update");
				Directory.CreateDirectory(folder);
				File.WriteAllBytes(Path.Combine(folder, name), package);
			}
			catch (Exception e)
			{
				if (!(e is WebException || e is IOException || e is UriFormatException)) throw;
				m_logService.Log(LogZone.Error, "Software update failed: " + e.Message);
				UpdateFailed.Fire(this, EventArgs.Empty);
				return;
			}
			m_logService.Log(LogZone.Warning, "Software update " + name + " downloaded, restarting");
			m_deviceService.SoftReset();
		}

		private byte[] GetFromHost(string relativeUrl)
		{
			using (WebResponse response = HostSyncService.Request(m_dataService, relativeUrl, "GET", null))
			using (Stream stream = response.GetResponseStream())
			using (MemoryStream content = new MemoryStream())
			{
				stream.CopyTo(content);
				return content.ToArray();
			}
		}
	}
}
