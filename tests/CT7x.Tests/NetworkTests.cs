using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using Host;
using OpenNETCF.IoC;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The admin screens that reach the network stand-in and the host stand-in, opened from the
    /// Settings tile with the admin password, and the status bar's battery.
    /// </summary>
    [Collection("Shell")]
    public class NetworkTests : IDisposable
    {
        private readonly ShellFixture m_shell;

        public NetworkTests(ShellFixture shell)
        {
            m_shell = shell;
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        public void Dispose()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        private static IDataService Store
        {
            get { return RootWorkItem.Services.Get<IDataService>(); }
        }

        // As the Settings tile and the PIN view's OK key do with the admin password.
        private AdminMenuView OpenAdminMenu()
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = NavigationType.AdminMenu;
                m_shell.Navigation.NavigateForward<PINEntryView>();
                RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered("1234", UserValidationTypes.Individual);
            });
            return m_shell.WaitForView<AdminMenuView>();
        }

        private static Control Field(Control view, string name)
        {
            return (Control)view.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // A touch on the named control of the view, on the UI thread.
        private void Touch(Control view, string name)
        {
            m_shell.Ui(() => Click(Field(view, name)));
        }

        // A touch whose handler waits for an answer on a view of its own.
        private void TouchAndGoOn(Control view, string name)
        {
            m_shell.Shell.BeginInvoke(new Action(() => Click(Field(view, name))));
        }

        private static void WaitUntil(Func<bool> condition, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < 100, what);
                Thread.Sleep(100);
            }
        }

        private static HostServer StartHost()
        {
            var host = new HostServer();
            host.Start(new Uri(ConfigurationManager.AppSettings["HostAddress"]).Port,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostData.xml"));
            return host;
        }

        [Fact]
        public void StaticAddressSetOnTheNetworkScreenIsReadBackByTheNetworkService()
        {
            Touch(OpenAdminMenu(), "network");
            NetworkSettingsView settings = m_shell.WaitForView<NetworkSettingsView>();
            m_shell.Ui(() => ((MetroToggle)Field(settings, "dhcp")).Checked = false);
            TouchAndGoOn(settings, "address");
            NetworkAddressEntryView entry = m_shell.WaitForView<NetworkAddressEntryView>();
            m_shell.Ui(() => entry.Text = "10.20.30.40");
            Touch(entry, "ok");
            m_shell.WaitForView<NetworkSettingsView>();

            // Leaving the screen commits the settings.
            m_shell.Ui(() => m_shell.Navigation.NavigateBack());
            INetworkService network = RootWorkItem.Services.Get<INetworkService>();
            WaitUntil(() => network.GetLANAddress().Equals(IPAddress.Parse("10.20.30.40")), "address not set");
            Assert.False(network.GetLANDHCP());
        }

        [Fact]
        public void APasscodeTheNetworkRefusesEndsInTheErrorAlert()
        {
            Touch(OpenAdminMenu(), "wireless");
            WiFiNetworkListView list = m_shell.WaitForView<WiFiNetworkListView>();
            NetworkButton office = null;
            WaitUntil(() => (office = m_shell.Ui(() => new[] { "network0", "network1", "network2", "network3" }
                .Select(n => (NetworkButton)Field(list, n)).FirstOrDefault(b => b.Visible && b.NetworkName == "Office"))) != null,
                "Office not listed");

            m_shell.Ui(() => Click(office));
            TextEntryView entry = m_shell.WaitForView<TextEntryView>();
            m_shell.Ui(() => entry.Text = "not-the-passcode");
            Touch(entry, "ok");

            m_shell.WaitForView<WiFiErrorAlertView>();
            Assert.NotEqual("Office", RootWorkItem.Services.Get<IWiFiService>().ConnectedNetwork);
        }

        [Fact]
        public void SyncNowFromTheAdminMenuStoresTheHostsEmployees()
        {
            HostServer host = StartHost();
            try
            {
                AdminMenuView menu = OpenAdminMenu();
                Touch(menu, "syncNow");
                // The downloading view closes when the sync has finished.
                WaitUntil(() => m_shell.Ui(() => m_shell.Navigation.CurrentView) == menu, "the sync did not finish");
            }
            finally
            {
                host.Stop();
            }
            Assert.Equal("Baker", Store.GetEmployeeByPIN("1011").Single().LastName);
        }

        [Fact]
        public void SyncNowWithoutTheHostShowsTheConnectionError()
        {
            Touch(OpenAdminMenu(), "syncNow");

            m_shell.WaitForView<HostConnectErrorAlertView>();
        }

        [Fact]
        public void TestConnectionWithoutTheHostFailsAtThePortsAndOffersRetry()
        {
            Touch(OpenAdminMenu(), "supportButton");
            Touch(m_shell.WaitForView<AdminSupportMenuView>(), "testConnectionButton");
            AdminTestConnectionView test = m_shell.WaitForView<AdminTestConnectionView>();

            WaitUntil(() => m_shell.Ui(() => Field(test, "retryButton").Visible), "the test did not end");
            Assert.StartsWith("Port ", m_shell.Ui(() => Field(test, "portCheckLabel").Text));
            Assert.Equal("Pass", m_shell.Ui(() => Field(test, "internetCheckLabel").Text));
        }

        [Fact]
        public void ChoosingHostedOnTheConnectionTypeScreenStoresItAndOffersSyncNow()
        {
            ISystemInfo saved = Store.GetSystemInfo(true);
            int mode = saved.CommunicationMode, timeout = saved.IsAvailableTimeout, timeSync = saved.TimeSyncMode;
            try
            {
                m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<AdminPresenter>().ShowLocalOnline());
                ConnectionTypeView view = m_shell.WaitForView<ConnectionTypeView>();
                TouchAndGoOn(view, "online");
                Touch(m_shell.WaitForView<ChangeConnectionModeConfirmAlertView>(), "button2");

                m_shell.WaitForView<ConnectionTypeView>();
                Assert.True(Store.GetSystemInfo().IsHostedMode);
                Assert.True(m_shell.Ui(() => Field(view, "sync").Visible));
            }
            finally
            {
                ISystemInfo info = Store.GetSystemInfo(true);
                info.IsHostedMode = false;
                info.CommunicationMode = mode;
                info.IsAvailableTimeout = timeout;
                info.TimeSyncMode = timeSync;
                Store.UpdateSystemInfoNow(info);
                RootWorkItem.Services.GetOrAdd<Context>().HostedMode = false;
            }
        }

        [Fact]
        public void TheStatusBarShowsALowBatteryWhileTheTerminalRunsOnIt()
        {
            string battery = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["BatteryStatePath"]);
            NotificationPresenter status = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            try
            {
                File.WriteAllText(battery, "ac=0\npercent=40\n");
                WaitUntil(() => m_shell.Ui(() => status.BatteryState) == NotificationPresenter.eBattState.Low, "no low battery");
            }
            finally
            {
                File.Delete(battery);
                WaitUntil(() => m_shell.Ui(() => status.ACPowerPresent), "still on battery");
            }
            Assert.Equal(NotificationPresenter.eBattState.NotShown, m_shell.Ui(() => status.BatteryState));
        }
    }
}
