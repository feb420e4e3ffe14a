using System;
using System.Linq;
using System.Threading;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;

namespace CT7x.Shell
{
    /// <summary>
    /// Backs the WiFi network list: scans the networks in range while the list is on screen
    /// (announcing "VisibleNetworks" when they change), turns WiFi on or off, and joins a network,
    /// asking for its passcode first when it is secured.
    /// </summary>
    internal class WiFiPresenter : PresenterBase
    {
        private const int ScanInterval = 3000;
        private const int SuccessShownTime = 2000;

        private readonly object m_lock = new object();
        private System.Threading.Timer m_scanTimer;
        private IAccessPoint[] m_networks = new IAccessPoint[0];

        private IWiFiService WiFiService
        {
            get { return RootWorkItem.Services.Get<IWiFiService>(); }
        }

        /// <summary>
        /// The user's choice to keep WiFi off.
        /// </summary>
        public bool WiFiDisabled_UserSetting
        {
            get { return ConfigurationService.WiFiDisabled; }
            set
            {
                IWiFiService wifi = WiFiService;
                if (wifi != null)
                {
                    wifi.WiFiEnabled = !value;
                }
                else
                {
                    ConfigurationService.WiFiDisabled = value;
                }
                Scan(null);
            }
        }

        /// <summary>
        /// Name of the network the terminal is joined to, or empty.
        /// </summary>
        public string ConnectedNetwork
        {
            get
            {
                IWiFiService wifi = WiFiService;
                return (wifi != null) ? wifi.ConnectedNetwork : string.Empty;
            }
        }

        public int TotalNetworks
        {
            get
            {
                lock (m_lock)
                {
                    return m_networks.Length;
                }
            }
        }

        /// <summary>
        /// A page of the networks found by the last scan, strongest first.
        /// </summary>
        public IAccessPoint[] GetNetworks(int first, int count)
        {
            lock (m_lock)
            {
                return m_networks.Skip(Math.Max(first, 0)).Take(Math.Max(count, 0)).ToArray();
            }
        }

        /// <summary>
        /// Scans now and then every few seconds until StopScanning.
        /// </summary>
        public void StartScanning()
        {
            lock (m_lock)
            {
                if (m_scanTimer == null)
                {
                    m_scanTimer = new System.Threading.Timer(Scan, null, 0, ScanInterval);
                }
            }
        }

        public void StopScanning()
        {
            lock (m_lock)
            {
                if (m_scanTimer != null)
                {
                    m_scanTimer.Dispose();
                    m_scanTimer = null;
                }
            }
        }

        private void Scan(object state)
        {
            IWiFiService wifi = WiFiService;
            IAccessPoint[] found = (wifi != null) ? wifi.GetAccessPoints() : new IAccessPoint[0];

            lock (m_lock)
            {
                if (found.Select(ap => ap.Name).SequenceEqual(m_networks.Select(ap => ap.Name)))
                {
                    return;
                }
                m_networks = found;
            }
            RaisePropertyChanged("VisibleNetworks");
        }

        /// <summary>
        /// The address settings of the WiFi adapter.
        /// </summary>
        public void ShowWiFiNetworkConfig()
        {
            NavigateForward(new NetworkSettingsView(AdapterType.WiFi));
        }

        /// <summary>
        /// Joins the network. A secured one first asks for its passcode (back cancels). The result
        /// is shown as the success or the error alert.
        /// </summary>
        public void GetPasscodeAndConnectToNetwork(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                return;
            }

            if (!IsSecured(accessPoint))
            {
                ConnectToNetwork(accessPoint.Name, string.Empty);
                return;
            }

            TextEntryView entry = new TextEntryView();
            entry.Title = accessPoint.Name.ToUpper();
            entry.Accepted += delegate
            {
                string passcode = entry.Text;
                NavigateBack();
                ConnectToNetwork(accessPoint.Name, passcode);
            };
            entry.Cancelled += delegate { NavigateBack(); };
            NavigateForward(entry);
        }

        private static bool IsSecured(IAccessPoint accessPoint)
        {
            if (accessPoint.AuthenticationMode != AuthenticationMode.Open)
            {
                return true;
            }
            return accessPoint.Privacy != WEPStatus.Disabled && accessPoint.Privacy != WEPStatus.NoKeyMaterial;
        }

        /// <summary>
        /// The connecting alert shows while the adapter joins on a worker thread; the success or
        /// error alert then takes its place.
        /// </summary>
        private void ConnectToNetwork(string networkName, string passcode)
        {
            NavigateForward(new ConnectingAlertView());
            ThreadPool.QueueUserWorkItem(delegate
            {
                IWiFiService wifi = WiFiService;
                bool joined = wifi != null && wifi.Connect(networkName, passcode);
                OnUIThread(() =>
                {
                    if (joined)
                    {
                        // The success alert has no buttons: it goes back to the list by itself.
                        WiFiSuccessAlertView success = new WiFiSuccessAlertView(networkName);
                        NavigationService.ShowAlert(success, null, null);
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = SuccessShownTime;
                        timer.Tick += delegate
                        {
                            timer.Dispose();
                            if (NavigationService.CurrentView == success)
                            {
                                NavigateBack();
                            }
                        };
                        timer.Start();
                    }
                    else
                    {
                        NavigationService.ShowAlert(new WiFiErrorAlertView(networkName), null, null);
                    }
                });
                RaisePropertyChanged("VisibleNetworks");
            });
        }
    }
}
