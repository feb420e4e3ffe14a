/*
 * Drives the Settings menu of the running program and checks what its screens change: the terminal
 * clock against the machine clock, the device info fields, the event log, relay events read back
 * from the device log, the factory reset, and update checks against a HostServer started on a data
 * file of its own. Each test opens the menu, clicks controls by name and waits for the view or
 * condition it expects. Shared state a test changes (the terminal clock, the relay settings,
 * TerminalDevice.Restart) is put back in a finally block, because the tests run one after another
 * against the same program.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CT7x.Device;
using CT7x.Fingerprint;
using CT7x.Shell;
using CT7x.Shell.Controls;
using Host;
using OpenNETCF.IoC;
using OpenNETCF.Schedule;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The Settings menu through the running program: the admin password opens it as the home
    /// view's Settings tile does, and its screens are driven through their buttons or the
    /// presenter calls they make.
    /// </summary>
    [Collection("Shell")]
    public class AdminTests : ShellTest
    {
        public AdminTests(ShellFixture shell) : base(shell)
        {
        }

        private AdminPresenter Admin
        {
            // Read through m_shell.Ui on each access; the relay test reads it once and keeps it in
            // a local for all its steps.
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<AdminPresenter>()); }
        }

        private static string DeviceLog
        {
            // Read anew on each access, so polling with Until sees lines written since the last
            // read; before the file exists it is empty, so Contains finds nothing and
            // Regex.Matches counts zero.
            get
            {
                string path = Setting("DeviceLogPath");
                return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            }
        }

        private string CurrentAlertText()
        {
            // Null when the current view is not an AlertView; otherwise title and text joined by
            // '|', so an alert with an empty title reads like "|The software is up to date".
            return m_shell.Ui(() =>
            {
                AlertView alert = m_shell.Navigation.CurrentView as AlertView;
                return alert == null ? null : alert.Title + "|" + alert.Text;
            });
        }

        [Fact]
        public void SettingTheTimeMovesTheTerminalClockAndTheHomeClockButNotTheMachineClock()
        {
            ITimeService time = RootWorkItem.Services.Get<ITimeService>();
            Click(OpenAdminMenu(), "dateTime");
            DateTime before = time.CurrentTime;
            Click(m_shell.WaitForView<DateTimeView>(), "time");
            TimeSelectView select = m_shell.WaitForView<TimeSelectView>();
            // Taken just before the clicks, so the check below bounds how far the machine clock
            // moved; more than 5 s would mean the machine clock was set as well.
            DateTime machineBefore = DateTime.Now;
            // Two hour steps from 23:40 give (23 + 2) % 24 = 1, so the expected time is 01:40 on
            // the same date; its seconds are zero.
            DateTime expected = before.Date + new TimeSpan((before.Hour + 2) % 24, before.Minute, 0);
            try
            {
                Click(select, "hourUp");
                Click(select, "hourUp");
                Click(select, "done");
                m_shell.WaitForView<DateTimeView>();

                // The view took the time a moment after "before": a minute may have begun since.
                Assert.InRange(time.CurrentTime - expected, TimeSpan.Zero, TimeSpan.FromSeconds(65));
                Assert.InRange(DateTime.Now - machineBefore, TimeSpan.Zero, TimeSpan.FromSeconds(5));
                m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
                HomeView home = m_shell.WaitForView<HomeView>();
                // The home clock label is found by the shape of its text (one or two hour digits,
                // a colon, two minute digits), not by name.
                string shown = m_shell.Ui(() => home.Controls.OfType<Label>().Select(l => l.Text).First(t => Regex.IsMatch(t, @"^\d{1,2}:\d\d$")));
                // Either the 12-hour or the 24-hour form is accepted, since either clock setting
                // may be in force.
                Assert.Contains(shown, new[] { time.CurrentTime.ToString("h:mm"), time.CurrentTime.ToString("HH:mm") });
            }
            finally
            {
                // Takes back only the hours added, so the time that passed during the test is
                // kept; from 23:40 the offset is -22 h, and subtracting it moves the clock 22 h
                // forward again.
                time.CurrentTime = time.CurrentTime - (expected - before);
            }
        }

        [Fact]
        public void DeviceInfoShowsTheCompanySerialNumberAndVersion()
        {
            Click(OpenAdminMenu(), "deviceInfo");
            DeviceInfoView info = m_shell.WaitForView<DeviceInfoView>();

            // Each field is found by control name among all descendants; Single fails the test
            // when the name is missing or appears twice.
            Assert.Equal(Store.GetCompany().CompanyName, m_shell.Ui(() => info.Controls.Find("company", true).Single().Text));
            Assert.Equal(Store.GetSystemInfo().DeviceSerialNumber, m_shell.Ui(() => info.Controls.Find("serial", true).Single().Text));
            Assert.Equal(typeof(AdminMenuView).Assembly.GetName().Version.ToString(), m_shell.Ui(() => info.Controls.Find("version", true).Single().Text));
        }

        [Fact]
        public void TheSupportMenusEventLogShowsAnEntryTheProgramLogged()
        {
            // The GUID makes the text unique, so the first row matches only this entry and not an
            // older one logged the same way.
            string detail = "Logged " + Guid.NewGuid();
            RootWorkItem.Services.Get<ILogService>().Log(LogZone.Warning, detail);

            Click(OpenAdminMenu(), "supportButton");
            Click(m_shell.WaitForView<AdminSupportMenuView>(), "errorLogButton");
            // The rows are read from the view's private m_buttons array through Field.
            EventLogView log = m_shell.WaitForView<EventLogView>();

            // The newest entry is on the first row.
            Assert.Equal(detail, m_shell.Ui(() => Field<LogItem[]>(log, "m_buttons")[0].Item.EventDetail));
        }

        [Fact]
        public void InSignalModeADueEventPulsesTheRelayForTheSetDurationAndInOffModeNoneFires()
        {
            AdminPresenter admin = Admin;
            ITimeService time = RootWorkItem.Services.Get<ITimeService>();
            // The current duration and mode are saved here so the finally block can restore them.
            int duration = m_shell.Ui(() => admin.RelayDurationSeconds);
            RelayMode mode = m_shell.Ui(() => admin.RelayMode);
            // The two events fall due 2 s and 6 s after the terminal's current time, so both come
            // up while the test waits.
            var signal = new RecurringEvent { Start = time.CurrentTime.AddSeconds(2), Days = (ScheduleDay)127 };
            var off = new RecurringEvent { Start = time.CurrentTime.AddSeconds(6), Days = (ScheduleDay)127 };
            try
            {
                m_shell.Ui(() =>
                {
                    admin.RelayMode = RelayMode.Signal;
                    admin.AddRelayEvent(signal);
                    // Set after the event exists: the existing events take the new length.
                    admin.RelayDurationSeconds = 7;
                });
                // Polls the device log for a tab-separated relay line with 7 s; the 7 here and the
                // 8 below keep the two phases apart.
                Until(() => DeviceLog.Contains("relay\t7 s"), "the signal pulsed the relay for 7 s");

                m_shell.Ui(() =>
                {
                    admin.RelayMode = RelayMode.Off;
                    admin.DeleteRelayEvent(signal);
                    admin.RelayDurationSeconds = 8;
                    admin.AddRelayEvent(off);
                });
                // A missing line cannot be polled for, so the test sleeps past the off event's due
                // time, 6 s after creation, before checking that no 8 s pulse was logged.
                Thread.Sleep(7000);
                Assert.DoesNotContain("relay\t8 s", DeviceLog);
            }
            finally
            {
                m_shell.Ui(() =>
                {
                    // Both events are deleted again so the cleanup also covers a failure before
                    // the signal event was removed.
                    admin.DeleteRelayEvent(signal);
                    admin.DeleteRelayEvent(off);
                    admin.RelayDurationSeconds = duration;
                    admin.RelayMode = mode;
                });
            }
        }

        [Fact]
        public void FactoryResetRestoresTheFactorySettingsRemovesTheFingerprintsAndHardResetsTheDevice()
        {
            IEmployee employee = AddEmployee("Reset", UserValidationTypes.None);
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, Now, 0, TransactionTypes.PunchClock));
            RootWorkItem.Services.Get<ConfigurationService>().SetUserValue("Use24HourClock", "true");
            // 256 values fill a grid of 16 columns by 16 rows, the size the Fmd XML declares for
            // each of Cos2, Sin2 and Frequency.
            string blocks = string.Join(" ", Enumerable.Repeat("0.5", 256));
            DPUruNet.Fmd fmd = DPUruNet.Fmd.DeserializeXml("<Fmd Format=\"ANSI\" Columns=\"16\" Rows=\"16\"><Cos2>" + blocks
                + "</Cos2><Sin2>" + blocks + "</Sin2><Frequency>" + blocks + "</Frequency></Fmd>");
            var storage = RootWorkItem.Services.Get<FingerprintStorageService>();
            storage.StoreFingerprintFMD(employee.GetID(), 0, 2, fmd);
            storage.StoreFingerprintFMD(employee.GetID(), 1, 7, fmd);
            // With two templates known to be stored, the empty checks after the reset show that
            // they were removed.
            Assert.Equal(2, storage.Templates.Count());

            Action restart = TerminalDevice.Restart;
            // Hard resets already in the log are counted so the wait below needs exactly one more,
            // and a reset logged by an earlier test cannot satisfy it.
            int resets = Regex.Matches(DeviceLog, "reset\thard").Count;
            // Restart becomes a no-op for the test; the saved delegate is put back in finally.
            TerminalDevice.Restart = delegate { };
            try
            {
                AdminMenuView menu = OpenAdminMenu();
                ClickAndGoOn(menu, "reset");
                Yes(m_shell.WaitForView<FactoryResetConfirmAlertView>());

                Until(() => Regex.Matches(DeviceLog, "reset\thard").Count == resets + 1, "the device was hard reset");
                Assert.Empty(Store.GetAllFingerprintFMDs());
                Assert.Empty(storage.Templates);
                // The next start finds a new terminal.
                var restarted = new DataService(Setting("DataStorePath"));
                Assert.Empty(restarted.GetEmployeeList());
                Assert.Empty(restarted.GetUnsentPunches());
                Assert.False(File.Exists(Setting("UserSettingsFile")));
            }
            finally
            {
                TerminalDevice.Restart = restart;
            }
        }

        // The host stand-in's data (read again at each request) offers a version of the program.
        private static void Offer(string dataFile, int revisionsLater)
        {
            Version version = typeof(AdminMenuView).Assembly.GetName().Version;
            version = new Version(version.Major, version.Minor, version.Build, version.Revision + revisionsLater);
            // The file holds only LatestVersion, so the server lists no terminals and, with no
            // UpdatePackage, answers GET /update with 404.
            File.WriteAllText(dataFile, "<Host><LatestVersion>" + version + "</LatestVersion></Host>");
        }

        // Check for Updates from the Settings menu with the host stand-in offering a newer version
        // from a data file of its own; the test goes on from the offer with the menu and that file.
        private void OnUpdateOffered(Action<AdminMenuView, string> test)
        {
            // A new file name for each call keeps every test's offer separate from the others.
            string dataFile = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N") + ".xml");
            Offer(dataFile, 1);
            HostServer host = HostTests.StartHost(dataFile);
            try
            {
                AdminMenuView menu = OpenAdminMenu();
                ClickAndGoOn(menu, "updates");
                // A critical update and a normal update are worded differently, and either one
                // counts as an offer.
                Until(() => Regex.IsMatch(CurrentAlertText() ?? string.Empty, "(Critical update|Software update) available"), "an update is offered");
                test(menu, dataFile);
            }
            finally
            {
                // The server is stopped and its file removed even when the test fails.
                host.Stop();
                File.Delete(dataFile);
            }
        }

        [Fact]
        public void TheUpdateCheckReportsANewerHostVersionAndNoUpdateForTheSameVersion()
        {
            OnUpdateOffered((menu, dataFile) =>
            {
                // A tap on the header counts as No: back to the menu.
                Click(m_shell.Ui(() => m_shell.Navigation.CurrentView.HeaderBlock));
                m_shell.WaitForView<AdminMenuView>();

                // The server reads the file again for each request, so the same version is offered
                // on the next check without a restart.
                Offer(dataFile, 0);
                ClickAndGoOn(menu, "updates");
                Until(() => CurrentAlertText() == "|The software is up to date", "no update is offered");
            });
        }

        [Fact]
        public void AnUpdateWhosePackageTheHostCannotServeEndsInTheUpdateError()
        {
            OnUpdateOffered((menu, dataFile) =>
            {
                // Yes (or OK for a critical update) installs it.
                Yes(m_shell.Ui(() => m_shell.Navigation.CurrentView));
                // Since the host answers 404 for the package, the test waits for this error text.
                Until(() => CurrentAlertText() == "|Unable to check for updates", "the update error is shown");
            });
        }
    }
}
