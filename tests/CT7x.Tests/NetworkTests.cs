/*
 * Drives the running shell through the admin screens: network settings, the Wi-Fi list, sync, the
 * connection test and the connection type. It then checks each result through the services and the
 * store, not only the screens. Each test opens the admin menu with the stored admin password
 * through the ShellTest helpers. Every class in the Shell collection shares one running shell and
 * store. So a test that changes the system info, the Context or the battery file restores it in
 * finally.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The admin screens that reach the network stand-in and the host stand-in, opened from the
    /// Settings tile with the admin password, and the status bar's battery.
    /// </summary>
    [Collection("Shell")]
    public class NetworkTests : ShellTest
    {
        public NetworkTests(ShellFixture shell) : base(shell)
        {
        }

        [Fact]
        public void StaticAddressSetOnTheNetworkScreenIsReadBackByTheNetworkService()
        {
            Click(OpenAdminMenu(), "network");
            NetworkSettingsView settings = m_shell.WaitForView<NetworkSettingsView>();
            // DHCP is turned off so the address typed next is a static one, which GetLANDHCP must
            // then report as false.
            m_shell.Ui(() => Field<MetroToggle>(settings, "dhcp").Checked = false);
            // The click is posted because its handler waits for the address entry view to be
            // answered. A plain Click would block the test inside the UI-thread call.
            ClickAndGoOn(settings, "address");
            NetworkAddressEntryView entry = m_shell.WaitForView<NetworkAddressEntryView>();
            m_shell.Ui(() => entry.Text = "10.20.30.40");
            Click(entry, "ok");
            m_shell.WaitForView<NetworkSettingsView>();

            // Leaving the screen commits the settings.
            m_shell.Ui(() => m_shell.Navigation.NavigateBack());
            INetworkService network = RootWorkItem.Services.Get<INetworkService>();
            // Polls for up to 10 seconds, because the new address may reach the network service
            // only after the view has changed.
            Until(() => network.GetLANAddress().Equals(IPAddress.Parse("10.20.30.40")), "address not set");
            Assert.False(network.GetLANDHCP());
        }

        [Fact]
        public void APasscodeTheNetworkRefusesEndsInTheErrorAlert()
        {
            Click(OpenAdminMenu(), "wireless");
            WiFiNetworkListView list = m_shell.WaitForView<WiFiNetworkListView>();
            NetworkButton office = null;
            // Looks among the four list buttons for a visible one named Office. It polls because
            // the list can fill after the view opens; the assignment inside the lambda keeps the
            // found button for the click.
            Until(() => (office = m_shell.Ui(() => new[] { "network0", "network1", "network2", "network3" }
                .Select(n => Field<NetworkButton>(list, n)).FirstOrDefault(b => b.Visible && b.NetworkName == "Office"))) != null,
                "Office not listed");

            Click(office);
            TextEntryView entry = m_shell.WaitForView<TextEntryView>();
            m_shell.Ui(() => entry.Text = "not-the-passcode");
            Click(entry, "ok");

            m_shell.WaitForView<WiFiErrorAlertView>();
            // The refused passcode must not leave Office as the connected network.
            Assert.NotEqual("Office", RootWorkItem.Services.Get<IWiFiService>().ConnectedNetwork);
        }

        [Fact]
        public void LeavingTheWiFiListRightAfterTurningTheWiFiOffAndOnLeavesNoScanRunning()
        {
            Click(OpenAdminMenu(), "wireless");
            WiFiNetworkListView list = m_shell.WaitForView<WiFiNetworkListView>();
            // Off, on and leaving the view run in one UI-thread call, so nothing else on that
            // thread runs between them.
            m_shell.Ui(() =>
            {
                MetroToggle power = Field<MetroToggle>(list, "power");
                power.Checked = false;
                power.Checked = true;
                m_shell.Navigation.ShowHomeView();
            });

            // The toggle's two-second pause has passed.
            System.Threading.Thread.Sleep(2500);
            // A null m_scanTimer on the presenter after the pause means no scan timer is left
            // running.
            Assert.Null(Field<object>(RootWorkItem.Services.GetOrAdd<WiFiPresenter>(), "m_scanTimer"));
        }

        [Fact]
        public void SyncNowFromTheAdminMenuStoresTheHostsEmployeesAndSendsTheStoredPunches()
        {
            IEmployee employee = AddEmployee("Sync", UserValidationTypes.PIN);
            // A punch is stored first, so the empty unsent list afterwards shows that the sync
            // sent it.
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, Now, 0, TransactionTypes.PunchClock));
            SyncNow();

            // PIN 1011 with last name Baker is expected from the host's sample data, so finding it
            // proves the sync stored the host's employees.
            Assert.Equal("Baker", Store.GetEmployeeByPIN("1011").Single().LastName);
            Assert.Empty(Store.GetUnsentPunches());
        }

        [Fact]
        public void SyncNowWithoutTheHostShowsTheConnectionError()
        {
            // No host is started here, so the sync cannot connect.
            Click(OpenAdminMenu(), "syncNow");

            m_shell.WaitForView<HostConnectErrorAlertView>();
        }

        [Fact]
        public void TestConnectionWithoutTheHostFailsAtThePortsAndOffersRetry()
        {
            Click(OpenAdminMenu(), "supportButton");
            Click(m_shell.WaitForView<AdminSupportMenuView>(), "testConnectionButton");
            AdminTestConnectionView test = m_shell.WaitForView<AdminTestConnectionView>();

            // The retry button becoming visible is taken as the end of the test run.
            Until(() => m_shell.Ui(() => Field<Control>(test, "retryButton").Visible), "the test did not end");
            // Without a host, the internet check passes but the port check fails, so the port
            // label starts with "Port ".
            Assert.StartsWith("Port ", m_shell.Ui(() => Field<Control>(test, "portCheckLabel").Text));
            Assert.Equal("Pass", m_shell.Ui(() => Field<Control>(test, "internetCheckLabel").Text));
        }

        [Fact]
        public void ChoosingHostedOnTheConnectionTypeScreenStoresItAndOffersSyncNow()
        {
            ISystemInfo saved = Store.GetSystemInfo(true);
            // The mode settings are saved before the change so finally can put them back for the
            // other tests in the shared shell.
            int mode = saved.CommunicationMode, timeout = saved.IsAvailableTimeout, timeSync = saved.TimeSyncMode;
            try
            {
                m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<AdminPresenter>().ShowLocalOnline());
                ConnectionTypeView view = m_shell.WaitForView<ConnectionTypeView>();
                // The online click's handler waits on the confirm alert, hence ClickAndGoOn. Yes
                // then answers the alert with button2.
                ClickAndGoOn(view, "online");
                Yes(m_shell.WaitForView<ChangeConnectionModeConfirmAlertView>());

                m_shell.WaitForView<ConnectionTypeView>();
                Assert.True(Store.GetSystemInfo().IsHostedMode);
                Assert.True(m_shell.Ui(() => Field<Control>(view, "sync").Visible));
            }
            finally
            {
                ISystemInfo info = Store.GetSystemInfo(true);
                info.IsHostedMode = false;
                info.CommunicationMode = mode;
                info.IsAvailableTimeout = timeout;
                info.TimeSyncMode = timeSync;
                Store.UpdateSystemInfoNow(info);
                // Context keeps its own HostedMode, so it is reset as well as the stored value.
                RootWorkItem.Services.GetOrAdd<Context>().HostedMode = false;
            }
        }

        [Fact]
        public void CancellingAConnectionTypeChangeKeepsTheStoredModeEverywhere()
        {
            m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<AdminPresenter>().ShowLocalOnline());
            ConnectionTypeView view = m_shell.WaitForView<ConnectionTypeView>();
            ClickAndGoOn(view, "online");
            // button1 is the alert's button other than Yes, so the mode change is cancelled.
            Click(m_shell.WaitForView<ChangeConnectionModeConfirmAlertView>(), "button1");

            m_shell.WaitForView<ConnectionTypeView>();
            Assert.False(Store.GetSystemInfo().IsHostedMode);
            // Both the store and the Context must still say local mode.
            Assert.False(m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<Context>().HostedMode));
        }

        [Fact]
        public void TheStatusBarShowsALowBatteryWhileTheTerminalRunsOnIt()
        {
            string battery = Setting("BatteryStatePath");
            NotificationPresenter status = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            try
            {
                // ac=0 marks the terminal as off AC power. The test expects 40 percent to show as
                // Low.
                File.WriteAllText(battery, "ac=0\npercent=40\n");
                // Polls, since the presenter sees the file only on its next read.
                Until(() => m_shell.Ui(() => status.BatteryState) == NotificationPresenter.eBattState.Low, "no low battery");
            }
            finally
            {
                // With the file gone, the test waits for ACPowerPresent again before checking that
                // the battery icon is hidden.
                File.Delete(battery);
                Until(() => m_shell.Ui(() => status.ACPowerPresent), "still on battery");
            }
            Assert.Equal(NotificationPresenter.eBattState.NotShown, m_shell.Ui(() => status.BatteryState));
        }
    }
}
