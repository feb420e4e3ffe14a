using System;
using System.Net;
using OpenNETCF;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.WindowsCE;
using PC600.Infrastructure.Constants;

namespace PC600.Infrastructure.Services
{
	/// <summary>The terminal clock and its time zone.</summary>
	public interface ITimeService
	{
		bool AutoDST { get; set; }
		void SetTimeZone(TimeZoneInformation zone);
		void SetTimeZone(string displayName, bool autoDst);
		TimeZoneInformation FindTZI(string name);
		TimeZoneInformation CurrentTZ { get; }
		TimeZoneCollection TimeZoneCollection { get; }
		TimeSource TimeSource { get; set; }
		DateTime CurrentTime { get; set; }
		DateTime GetCurrentTime();
		DateTime GetLocalTime(DateTime utc);
	}

	/// <summary>The connection to the host.</summary>
	public interface IConnectivityService
	{
		ConnectionMode ConnectionMode { get; set; }
		ConnectionState ConnectionState { get; }
		IPAddress HostIP { get; set; }
		bool IsTerminalInDatabase { get; }
		bool IsHostedMode { get; }
		void RefreshConnectionState();
		event EventHandler<GenericEventArgs<ConnectionMode>> ConnectionModeChanged;
		event EventHandler<GenericEventArgs<ConnectionState>> ConnectionStateChanged;
		event EventHandler<GenericEventArgs<bool>> HostedModeChanged;
		event EventHandler<GenericEventArgs<bool>> TerminalInDbChanged;
	}

	/// <summary>The terminal hardware: resets, relay, buzzer, battery, memory and network adapter.</summary>
	public interface IDeviceService
	{
		void SoftReset();
		void HardReset();
		void ActivateRelay(int seconds);
		void PlayBadgeBuzzer();
		INetworkInterface GetCurrentNIC();
		/// <summary>Starts watching the program's memory load (percent).</summary>
		void StartMemoryCheck(int threshold);
		int BatteryPercent { get; }
		double GetBatteryVoltage();
		/// <summary>The terminal runs on mains power, not on its battery.</summary>
		bool ACPowerPresent { get; }
	}

	public interface IAudioService
	{
		void PlayPunchAudio(string filename);
	}

	public interface ILogService
	{
		void Log(LogZone zone, string message);
	}

	public interface IUpdateService
	{
		void Initialize();
		UpdateAvailableStatus IsUpdateAvailable();
		void BeginUpdate();
	}
}
