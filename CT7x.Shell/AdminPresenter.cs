/*
 * Backs the device's administration screens: it opens settings views, reads and writes the
 * persisted system settings, and triggers device actions such as reboot, factory reset, relay
 * firing and software updates. The logging, update, device and schedule services are looked up in
 * the root work item's service collection on first use and cached in fields. DataService,
 * TimeService, NavigationService and the other services are used directly. Most setters read the
 * system info record, change fields, write it back and push the same change to a live service such
 * as the time or schedule service. The software update check runs on a thread-pool thread while
 * the UI thread keeps pumping messages until the check finishes.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OpenNETCF.IoC;
using OpenNETCF.Net;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.Schedule;
using OpenNETCF.Windows.Forms;
using OpenNETCF.WindowsCE;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using ResetCommon;

#endregion

namespace CT7x.Shell
{
    internal class AdminPresenter : PresenterBase
    {
        /// <summary>
        /// Relay pulse length in seconds. Every read of RelayDurationSeconds reloads it from the
        /// stored SignalDuration, and every write sets it to the clamped value.
        /// </summary>
        private int m_relayDuration = 1;
        /// <summary>
        /// Starts at DateTime.MinValue, so an interval measured against it before anything has been
        /// recorded is very large.
        /// </summary>
        private DateTime mLastMetricsSent = DateTime.MinValue;

        private IDeviceService m_deviceService;
        private TimeZoneInformation[] m_zones;
        private IUpdateService mUpdateService;
        private IScheduleService mScheduleService;
        private ILogService mLogService;

        /// <summary>
        /// Both thresholds are compared with &gt;= against MemoryManagement.MemoryLoad. They are
        /// read once in the constructor, so later configuration changes are not seen by this
        /// instance.
        /// </summary>
        private int MemoryUsageWarning;
        private int MemoryUsageError;

        public AdminPresenter()
        {
            var config = ConfigurationService.GetEnvironmentConfiguration();
            MemoryUsageError = config.MemUsageError;
            MemoryUsageWarning = config.MemUsageWarning;
        }

        [EventPublication("event:FactoryResetRequested")]
        public event EventHandler FactoryResetRequested;

        /// <summary>
        /// The lookup repeats on each access while the cached field is still null. A service that
        /// is not yet registered is therefore tried again on the next access instead of staying
        /// absent.
        /// </summary>
        private ILogService LogService
        {
            get
            {
                if (mLogService == null)
                {
                    mLogService = RootWorkItem.Services.Get<ILogService>();
                }
                return mLogService;
            }
        }

        private IUpdateService UpdateService
        {
            get
            {
                if (mUpdateService == null)
                {
                    mUpdateService = RootWorkItem.Services.Get<IUpdateService>();
                }
                return mUpdateService;
            }
        }

        private IDeviceService DeviceService
        {
            get
            {
                if (m_deviceService == null)
                {
                    m_deviceService = RootWorkItem.Services.Get<IDeviceService>();
                }
                return m_deviceService;
            }
        }

        private IScheduleService ScheduleService
        {
            get
            {
                if (mScheduleService == null)
                {
                    mScheduleService = RootWorkItem.Services.Get<IScheduleService>();
                }

                return mScheduleService;
            }
        }

        // Navigation
        public void ShowNetworksConfig()
        {
            // The adapter type must be passed to the constructor, so this view is built here
            // rather than through the generic NavigateForward.
            var networkSettingsView = new NetworkSettingsView(AdapterType.LAN);
            NavigateForward(networkSettingsView);
        }

        public void ShowWiFiNetworks()
        {
            NavigateForward<WiFiNetworkListView>();
        }

        public void ShowLocalOnline()
        {
            NavigateForward<ConnectionTypeView>();
        }

        public void ShowDateTimeSettings()
        {
            NavigateForward<DateTimeView>();
        }

        public void ShowRelayConfig()
        {
            NavigateForward<AdminSignalView>();
        }

        public void ShowRelaySignalSchedule()
        {
            NavigateForward<AdminSignalScheduleView>();
        }

        /// <summary>
        /// Editing goes through the navigation service with the chosen event, while adding a new
        /// event uses an empty edit view.
        /// </summary>
        public void ShowRelayEdit(RecurringEvent re)
        {
            NavigationService.ShowRelayEventEdit(re);
        }

        public void ShowRelayAdd()
        {
            NavigateForward<AdminSignalEditView>();
        }

        public void Reboot()
        {
            DeviceService.SoftReset();
        }


        /// <summary>
        /// Each read samples the memory load again and writes a warning log entry whenever the load
        /// is at or above the threshold. For example, with a threshold of 80 and a load of 85 it
        /// returns true and logs once per read.
        /// </summary>
        public bool IsMemoryUsageInWarningMode
        {
            get
            {
                int MemPercent = MemoryManagement.MemoryLoad;

                if (MemPercent >= MemoryUsageWarning)
                {
                    // When no log service is registered, logging is skipped but the threshold
                    // result is still returned.
                    if (LogService != null)
                    {
                        LogService.Log(LogZone.Warning, "Memory Usage in Warning : " + MemPercent);
                    }
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Works like the warning check but against the error threshold, and it logs at error
        /// level.
        /// </summary>
        public bool IsMemoryUsageInErrorMode
        {
            get
            {
                int MemPercent = MemoryManagement.MemoryLoad;

                if (MemPercent >= MemoryUsageError)
                {
                    if (LogService != null)
                    {
                        LogService.Log(LogZone.Error, "Memory Usage in Error : " + MemPercent);
                    }
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Order matters: the metrics check, the log entry and the low-memory screen all happen
        /// before the soft reset, because the reset ends the running program.
        /// </summary>
        public void RebootDueToMemoryUsage()
        {
            MetricsSendCheck(true);

            if (LogService != null)
            {
                LogService.Log(LogZone.Error, "Rebooting due to memory usage");
            }
            NavigationService.ShowRebootForLowMemoryScreen();
            Reboot();
        }

        /// <summary>
        /// The setter writes only when the mode actually changes. The scheduler is then enabled
        /// only for RelayMode.Both, so switching to any other mode turns scheduled relay events
        /// off.
        /// </summary>
        public RelayMode RelayMode
        {
            get { return DataService.GetSystemInfo().RelayMode; }
            set
            {
                ISystemInfo info = DataService.GetSystemInfo();
                if (info.RelayMode != value)
                {
                    info.RelayMode = value;
                    DataService.UpdateSystemInfo(info);

                    SchedulerEnabled = (info.RelayMode == RelayMode.Both);
                }
            }
        }

        public RecurringEvent SelectedEvent { get; set; }

        /// <summary>
        /// The stored value is in seconds, while event and schedule durations are in milliseconds.
        /// Setting 3 gives each recurring event a Duration of 3000, calls SetScheduleDuration(3000)
        /// and stores SignalDuration 3.
        /// </summary>
        public int RelayDurationSeconds
        {
            get
            {
                m_relayDuration = DataService.GetSystemInfo().SignalDuration;
                return m_relayDuration;
            }
            set
            {
                // Values below one second are clamped. Setting 0 or -5 both store 1 and give
                // events 1000 ms.
                if (value < 1)
                {
                    value = 1;
                }

                m_relayDuration = value;
                // The existing recurring events are updated first, then the schedule-wide
                // duration, and finally the seconds value in the system info record.
                foreach (RecurringEvent e in ScheduleService.GetAllEvents<RecurringEvent>())
                {
                    e.Duration = value*1000;
                }

                DataService.SetScheduleDuration(value*1000);
                var info = DataService.GetSystemInfo();
                info.SignalDuration = value;
                DataService.UpdateSystemInfo(info);
            }
        }

        public RecurringEvent[] GetRelayEvents()
        {
            // Events are returned sorted by StartTime in ascending order, so list views show them
            // in time order.
            return ScheduleService.GetAllEvents<RecurringEvent>().OrderBy(e => e.StartTime).ToArray();
        }

        public void DeleteRelayEvent(RecurringEvent re)
        {
            ScheduleService.DeleteEvent(re);
        }

        public void AddRelayEvent(RecurringEvent re)
        {
            // Any duration the caller set on the event is replaced by the current stored setting,
            // converted to milliseconds, before the event is added.
            re.Duration = RelayDurationSeconds*1000;
            ScheduleService.AddEvent(re);
        }

        public int GetRelayEventCount()
        {
            return ScheduleService.GetAllEvents<RecurringEvent>().Count();
        }

        /// <summary>
        /// Write-only: the enabled state lives in the schedule service and is not kept here.
        /// </summary>
        public bool SchedulerEnabled
        {
            set { ScheduleService.Enabled = value; }
        }

        public void FireRelay()
        {
            // The stored SignalDuration is passed to the relay as is, with no multiplication by
            // 1000 as the event durations get.
            DeviceService.ActivateRelay(DataService.GetSystemInfo().SignalDuration);
        }

        public void ShowDeviceInfo()
        {
            NavigateForward<DeviceInfoView>();
        }

        public void ShowErrorLog()
        {
            NavigateForward<EventLogView>();
        }

        #region Software Updates

        public void ShowAvailableUpdates()
        {
            // The update service is initialized before the check runs.
            UpdateService.Initialize();
            ShowCheckForUpdatesView();
        }

        public void ShowFactoryReset()
        {
            // Nothing happens unless the user confirms. The network registry reset is skipped
            // while a debugger is attached.
            if (NavigationService.ConfirmFactoryReset())
            {
                if (!Debugger.IsAttached)
                {
                    Common.ResetNetworkRegistryEntries();
                }

                // The event is raised before HardReset is called.
                FactoryResetRequested.Fire(this, EventArgs.Empty);
                DeviceService.HardReset();
            }
        }

        #endregion

        public string CompanyName
        {
            get
            {
                // Without a company record both properties return the localized "Unknown" string.
                // The record is fetched a second time when it exists.
                if (DataService.GetCompany() == null)
                {
                    return StringService.GetString("Unknown");
                }
                return DataService.GetCompany().CompanyName;
            }
        }

        public string LicenseID
        {
            get
            {
                if (DataService.GetCompany() == null)
                {
                    return StringService.GetString("Unknown");
                }
                return DataService.GetCompany().LicenseCode;
            }
        }

        public int MemoryLoadPercent
        {
            get { return MemoryManagement.MemoryLoad; }
        }

        public int UsedStorageSpace
        {
            get { return MemoryManagement.SystemStorageMemory; }
        }

        public string DeviceID
        {
            get { return DataService.GetSystemInfo().DeviceSerialNumber; }
        }

        public string AppVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
            }
        }

        public int TotalLogItems
        {
            get { return DataService.GetEventLogItems().Count(); }
        }

        /// <summary>
        /// A count of zero or less means everything from first onward. For example, first 20 and
        /// count 10 yield items 20 to 29, while first 20 and count 0 yield item 20 to the end.
        /// </summary>
        public IEnumerable<IEventLogItem> GetLogItems(int first, int count)
        {
            if (count > 0)
            {
                return DataService.GetEventLogItems().Skip(first).Take(count);
            }
            return DataService.GetEventLogItems().Skip(first);
        }

        public void MetricsSendCheck(bool force)
        {
            DateTime _now = DateTime.Now;

            TimeSpan _interval = _now.Subtract(mLastMetricsSent);
        }

        public bool AutoDST
        {
            // The getter reads the live time service, and the setter updates both the time service
            // and the persisted DST flag.
            get { return TimeService.AutoDST; }
            set
            {
                TimeService.AutoDST = value;
                DataService.DSTModeEnabled = value;
            }
        }


        public void SetTimeZone(TimeZoneInformation tzi, string tzDisplay)
        {
            // The zone is applied to the system first, then its display name is converted by
            // TimeZoneNameToStore and saved.
            TimeService.SetTimeZone(tzi);
            DataService.UpdateDatabaseTimeZone(StringService.TimeZoneNameToStore(tzDisplay));
        }

        /// <summary>
        /// Set the timezone via the display name for the timezone
        /// </summary>
        /// <param name="tzDisplay"></param>
        public void SetTimeZone(string tzDisplay)
        {
            // The current AutoDST choice is passed along, so the zone is applied with or without
            // daylight saving to match it.
            TimeService.SetTimeZone(tzDisplay, AutoDST);
            DataService.UpdateDatabaseTimeZone(StringService.TimeZoneNameToStore(tzDisplay));
        }

        public TimeZoneInformation CurrentTZ
        {
            get
            {
                // The stored zone name is looked up first. If it is empty or TimeService.FindTZI
                // finds no match, the zone the time service currently reports is used instead.
                TimeZoneInformation result = null;
                string timezone = DataService.GetSystemInfo().TimeZone;

                if (!string.IsNullOrEmpty(timezone))
                {
                    TimeZoneInformation currTz = TimeService.FindTZI(timezone);
                    if (currTz != null)
                    {
                        result = currTz;
                    }
                }
                if (result == null)
                {
                    result = TimeService.CurrentTZ;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the display name for the current time zone.
        /// </summary>
        /// <returns>The name to display.</returns>
        public string GetTimeZoneDisplay()
        {
            return GetTimeZoneDisplay(CurrentTZ);
        }

        /// <summary>
        /// Gets the display name for the current time zone.
        /// </summary>
        /// <param name="zone">Time zone.</param>
        /// <returns>The display name for the current time zone.</returns>
        public string GetTimeZoneDisplay(TimeZoneInformation zone)
        {
            string result = String.Empty;

            // The zone must not be null. When it has no DisplayName, the daylight name is shown if
            // AutoDST is on and the standard name if it is off.
            if (string.IsNullOrEmpty(zone.DisplayName))
            {
                result = (AutoDST
                              ? StringService.TimeZoneNameToDisplay(zone.DaylightName)
                              : StringService.TimeZoneNameToDisplay(zone.StandardName));
            }
            else
            {
                result = StringService.TimeZoneNameToDisplay(zone.DisplayName);
            }
            // The word "Coordinated" is removed and the result trimmed, so "Coordinated Universal
            // Time" becomes "Universal Time".
            return result.Replace("Coordinated", string.Empty).Trim();
        }

        public bool IsCurrentNICWiFi()
        {
            // Wi-Fi is detected only by the runtime type of the current network interface.
            return (DeviceService.GetCurrentNIC()) is WirelessZeroConfigNetworkInterface;
        }

        public string GetHostAddress()
        {
            // The entry dialog starts from the current host address. A null result means the user
            // cancelled, and null is returned.
            IPAddress current = HostIP;
            string userInput = NavigationService.ShowNetworkAddressEntry("IP ADDRESS", current);

            if (userInput == null)
            {
                return null;
            }

            try
            {
                // If parsing fails, the exception is caught before the assignment happens, so
                // HostIP keeps its old value and null is returned.
                HostIP = IPAddress.Parse(userInput);
            }
            catch (Exception)
            {
                return null;
            }

            // On success the parsed address is returned rendered back to text, not the raw user
            // input.
            return HostIP.ToString();
        }

        public TimeSource TimeSyncType
        {
            get { return TimeService.TimeSource; }
            set
            {
                // Setting the current source does nothing. Otherwise the time service changes
                // right away, and the record is saved only when it exists.
                if (value == TimeSyncType) return;

                TimeService.TimeSource = value;
                ISystemInfo info = DataService.GetSystemInfo();
                if (info != null)
                {
                    info.TimeSyncMode = (int) value;
                    DataService.UpdateSystemInfo(info, true);
                }
            }
        }

        public IPAddress HostIP
        {
            get { return (ConnectivityService.HostIP ?? IPAddress.Any); }
            set { ConnectivityService.HostIP = value; }
        }

        public bool HostedModeEnabled
        {
            get
            {
                var info = DataService.GetSystemInfo();
                // A missing system info record reads as not hosted.
                return ((info != null) && (info.IsHostedMode));
            }
            set
            {
                // The context flag is set before the comparison, which checks against the stored
                // record and not the context.
                Context.HostedMode = value;
                if (value == HostedModeEnabled) return;

                // The user can cancel here. In that case nothing is persisted, and the context
                // flag above goes back to the stored mode.
                if (!NavigationService.VerifyServerConnectionTypeChange())
                {
                    Context.HostedMode = !value;
                    return;
                }

                // Both branches set communication mode CDMA and raise the reconnect flag. Hosted
                // mode uses an 8000 availability timeout with local time sync, while non-hosted
                // mode uses 5000 with NTP. TimeSyncMode is written only into the record, so
                // TimeService.TimeSource is not changed here.
                if (value)
                {
                    ISystemInfo info = DataService.GetSystemInfo(true);
                    info.CommunicationMode = (int) ConnectionMode.CDMA;
                    info.IsAvailableTimeout = 8000;
                    info.TimeSyncMode = (int) TimeSource.Local;
                    info.IsHostedMode = true;

                    // set this flag so the client can reconnect
                    HostedModeHelper.HostedModeChanged = true;

                    DataService.UpdateSystemInfoNow(info);
                }
                else
                {
                    ISystemInfo info = DataService.GetSystemInfo(true);
                    info.CommunicationMode = (int) ConnectionMode.CDMA;
                    info.IsAvailableTimeout = 5000;
                    info.TimeSyncMode = (int) TimeSource.ntp;
                    info.IsHostedMode = false;

                    // set this flag so the client can reconnect
                    HostedModeHelper.HostedModeChanged = true;

                    DataService.UpdateSystemInfoNow(info);
                }
            }
        }

        public bool LiveSyncEnabled
        {
            get
            {
                ISystemInfo info = DataService.GetSystemInfo();
                // Live sync counts as on exactly when the stored communication mode is CDMA.
                return (info.CommunicationMode == (int) ConnectionMode.CDMA);
            }
            set
            {
                ISystemInfo info = DataService.GetSystemInfo();
                if (info != null)
                {
                    // Turning live sync off first forces local time sync through TimeSyncType,
                    // which saves its own record update. After that, the context and the record
                    // are both set to Automatic.
                    if (!value)
                    {
                        TimeSyncType = TimeSource.Local;
                    }

                    Context.ConnectionMode = value ? ConnectionMode.CDMA : ConnectionMode.Automatic;
                    info.CommunicationMode = value ? (int) ConnectionMode.CDMA : (int) ConnectionMode.Automatic;
                    DataService.UpdateSystemInfo(info, true);
                }
            }
        }

        [EventPublication("HostSyncImmediate")]
        public event EventHandler<EventArgs> DoHostSyncImmediate;

        /// <summary>
        /// The immediate sync event is raised first, then the downloading view is shown.
        /// </summary>
        public void DoHostSync()
        {
            DoHostSyncImmediate.Fire(this, EventArgs.Empty);
            NavigationService.ShowDownloadingHostDataView();
        }

        /// <summary>
        /// ThreadOption.UserInterface makes the handler run on the UI thread, which the navigation
        /// call needs.
        /// </summary>
        [EventSubscription("event:HostConnectionError", ThreadOption.UserInterface)]
        public void OnHostConnectionError(object sender, EventArgs e)
        {
            NavigationService.ShowConnectionError();
        }

        /// <summary>
        /// A software update whose download failed ends in the update error.
        /// </summary>
        [EventSubscription("event:UpdateFailed", ThreadOption.UserInterface)]
        public void OnUpdateFailed(object sender, EventArgs e)
        {
            NavigationService.ShowCheckUpdateError("The update could not be downloaded");
        }

        public void ChangeCurrentDate(DateTime newDate)
        {
            // Only the chosen day is kept. The current time of day from the clock is added to it,
            // so picking a new day keeps the clock's hour and minute.
            newDate = newDate.Date;
            DateTime current = TimeService.CurrentTime;
            newDate = newDate.Add(current.TimeOfDay);
            TimeService.CurrentTime = newDate;
            CurrentTime = newDate;
        }

        public void ShowCheckForUpdatesView()
        {
            UpdateAvailableStatus updateStatus = UpdateAvailableStatus.NoUpdate;
            NavigationService.ShowCheckingForUpdates();

            // The check runs on a pool thread while this thread waits in 100 ms steps, calling
            // DoEvents so the "checking" screen stays responsive. updateStatus is shared with the
            // worker and is read only after the handle is set.
            var checkForUpdateHandle = new AutoResetEvent(false);
            ThreadPool.QueueUserWorkItem(delegate
                                             {
                                                 updateStatus = CheckForSoftwareUpdates();
                                                 checkForUpdateHandle.Set();
                                             }
                );

            while (!checkForUpdateHandle.WaitOne(100))
            {
                Application2.DoEvents();
            }

            // Critical and UpdateAvailable both ask the user. Yes shows the starting screen and No
            // goes back. OK shows the restart screen, and Yes and OK both begin the update. Other
            // dialog results do nothing.
            switch (updateStatus)
            {
                case UpdateAvailableStatus.Critical:
                case UpdateAvailableStatus.UpdateAvailable:

                    DialogResult result = NavigationService.ShowUpdatesAvailable(updateStatus);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            NavigationService.ShowCheckUpdateStarting();
                            UpdateService.BeginUpdate();
                            break;
                        case DialogResult.No:
                            NavigateBack();
                            break;
                        case DialogResult.OK:
                            NavigationService.ShowCheckUpdateRestart();
                            UpdateService.BeginUpdate();
                            break;
                    }
                    break;
                case UpdateAvailableStatus.NoUpdate:
                    // NavigateBack is passed as the callback for the up-to-date screen.
                    NavigationService.ShowUpdatesUpToDate(NavigateBack);
                    break;
                case UpdateAvailableStatus.UnableToCheck:
                    NavigationService.ShowCheckUpdateError("Update server is unreachable");
                    break;
            }
        }

        public void ShowChangeDate()
        {
            NavigateForward<DateSelectView>();
        }

        public void ShowChangeTime()
        {
            NavigateForward<TimeSelectView>();
        }

        public void ShowChangeTimezone()
        {
            NavigateForward<TimezoneSelectView>();
        }

        /// <summary>
        /// The list is built once and cached in m_zones. Zones are sorted by display text and then
        /// drop any whose DisplayName contains "Coordinated". The sort uses the AutoDST value in
        /// effect when the list is first built, and later changes do not re-sort it.
        /// </summary>
        protected TimeZoneInformation[] TimeZoneInformationFiltered
        {
            get
            {
                if (m_zones == null)
                {
                    m_zones =
                        TimeService.TimeZoneCollection.Cast<TimeZoneInformation>().OrderBy(z => GetTimeZoneDisplay(z)).Where(
                            z => !z.DisplayName.Contains("Coordinated")).ToArray();
                }
                return m_zones;
            }
        }

        public int TotalTimeZones
        {
            get { return TimeZoneInformationFiltered.Count(); }
        }

        /// <summary>
        /// Paging follows the same rules as GetLogItems: a count of zero or less returns everything
        /// from first onward.
        /// </summary>
        public TimeZoneInformation[] GetTimeZones(int first, int count)
        {
            if (count > 0)
            {
                return TimeZoneInformationFiltered.Skip(first).Take(count).ToArray();
            }
            return TimeZoneInformationFiltered.Skip(first).ToArray();
        }

        /// <summary>
        /// A null zone is ignored. Otherwise the zone is applied and its raw DisplayName is
        /// converted and stored.
        /// </summary>
        public void SetTimezone(TimeZoneInformation zone)
        {
            if (zone == null)
            {
                return;
            }
            TimeService.SetTimeZone(zone);
            DataService.UpdateDatabaseTimeZone(StringService.TimeZoneNameToStore(zone.DisplayName));
        }

        public void SetCurrentTime(TimeSpan time)
        {
            // The date of the current time is kept and the chosen TimeSpan is added to midnight. A
            // span past 24 hours rolls over, so 25:00 gives 01:00 on the following day.
            DateTime current = CurrentTime;
            DateTime newTime = current.Date.Add(time);
            TimeService.CurrentTime = newTime;
            CurrentTime = newTime;
        }

        private UpdateAvailableStatus CheckForSoftwareUpdates()
        {
            // A normal available update becomes Critical once uptime reaches 15 minutes. At 20
            // minutes of uptime it is Critical, and at 10 minutes it stays UpdateAvailable. Other
            // statuses pass through unchanged.
            UpdateAvailableStatus available = UpdateService.IsUpdateAvailable();
            if (available == UpdateAvailableStatus.UpdateAvailable)
            {
                // Environment.TickCount counts milliseconds since boot and becomes negative after
                // about 24.9 days, which gives a negative span and no promotion.
                TimeSpan uptime = TimeSpan.FromMilliseconds(Environment.TickCount);
                if (uptime >= TimeSpan.FromMinutes(15))
                {
                    return UpdateAvailableStatus.Critical;
                }
            }

            return available;
        }

        /// <summary>
        /// Opens the connection test screen. Like the other navigation methods, it only pushes a
        /// view.
        /// </summary>
        public void RequestTestConnectionView()
        {
            NavigateForward<AdminTestConnectionView>();
        }

        public void RequestSupportMenuView()
        {
            NavigateForward<AdminSupportMenuView>();
        }
    }
}
