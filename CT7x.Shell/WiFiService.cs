/*
 * Keeps one cached signal reading, compared and replaced under m_lock, and raises SignalChanged
 * only when a fresh reading differs from it. Fresh readings come from a thread-pool timer and, at
 * once, after a WiFi switch or a join attempt. The adapter is looked up again on every access, and
 * every query first checks both that an adapter exists and that the user's setting allows WiFi.
 */
using System;
using System.Threading;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;

namespace CT7x.Shell
{
    /// <summary>
    /// IWiFiService over the terminal's wireless adapter (the first WirelessZeroConfig adapter).
    /// The signal of the joined network is checked every few seconds and SignalChanged is raised
    /// when it changes. Turning WiFi off is the user's setting, kept by the ConfigurationService;
    /// while it is off the service reports no networks and no signal.
    /// </summary>
    public class WiFiService : IWiFiService, IDisposable
    {
        /// <summary>
        /// Milliseconds between signal readings; also the timer's first delay, since the
        /// constructor takes the first reading itself.
        /// </summary>
        private const int SignalCheckInterval = 5000;

        /// <summary>
        /// Guards m_signal, which timer callbacks and callers on other threads read and replace.
        /// </summary>
        private readonly object m_lock = new object();
        private Timer m_signalTimer;
        private StrengthType m_signal;

        public event EventHandler<GenericEventArgs<StrengthType>> SignalChanged;
        public event EventHandler WiFiEnabledChanged;

        public WiFiService()
        {
            m_signal = ReadSignalStrength();
            m_signalTimer = new Timer(CheckSignal, null, SignalCheckInterval, SignalCheckInterval);
        }

        private ConfigurationService ConfigurationService
        {
            get { return RootWorkItem.Services.GetOrAdd<ConfigurationService>(); }
        }

        /// <summary>
        /// The wireless adapter, or null when the terminal has none.
        /// </summary>
        private WirelessZeroConfigNetworkInterface Adapter
        {
            get
            {
                // Enumerates every interface on each access, so the methods below read Adapter
                // once into a local.
                foreach (INetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    WirelessZeroConfigNetworkInterface wireless = adapter as WirelessZeroConfigNetworkInterface;
                    if (wireless != null)
                    {
                        return wireless;
                    }
                }
                return null;
            }
        }

        public bool WiFiSupported
        {
            get { return Adapter != null; }
        }

        public bool WiFiEnabled
        {
            get { return WiFiSupported && !ConfigurationService.WiFiDisabled; }
            set
            {
                // Compares with the stored setting, not with WiFiEnabled, so the setting can
                // change on a terminal without an adapter. For example, with the setting off and
                // value false, the setting turns on and WiFiEnabledChanged fires.
                if (value == !ConfigurationService.WiFiDisabled)
                {
                    return;
                }
                ConfigurationService.WiFiDisabled = !value;
                WiFiEnabledChanged.Fire(this, EventArgs.Empty);
                // Reads the signal now, so turning WiFi off reports NoSignal without waiting up to
                // five seconds for the timer.
                CheckSignal(null);
            }
        }

        public StrengthType CurrentSignalStrength
        {
            get
            {
                lock (m_lock)
                {
                    return m_signal;
                }
            }
        }

        public string ConnectedNetwork
        {
            get
            {
                WirelessZeroConfigNetworkInterface adapter = Adapter;
                return (adapter != null && WiFiEnabled) ? adapter.AssociatedAccessPoint : string.Empty;
            }
        }

        public IAccessPoint[] GetAccessPoints()
        {
            WirelessZeroConfigNetworkInterface adapter = Adapter;
            if (adapter == null || !WiFiEnabled)
            {
                return new IAccessPoint[0];
            }
            return adapter.NearbyAccessPoints;
        }

        public bool Connect(string networkName, string passcode)
        {
            WirelessZeroConfigNetworkInterface adapter = Adapter;
            if (adapter == null || !WiFiEnabled)
            {
                return false;
            }
            // A null passcode is passed on as an empty one.
            bool joined = adapter.ConnectToNetwork(networkName, passcode ?? string.Empty);
            // Refreshes the signal after every join attempt, whether it succeeded or failed.
            CheckSignal(null);
            return joined;
        }

        private StrengthType ReadSignalStrength()
        {
            WirelessZeroConfigNetworkInterface adapter = Adapter;
            if (adapter == null)
            {
                // A missing adapter is reported before the setting is checked, so a terminal
                // without one never reports NoSignal.
                return StrengthType.NotAWirelessAdapter;
            }
            if (!WiFiEnabled)
            {
                return StrengthType.NoSignal;
            }
            return adapter.SignalStrength.Strength;
        }

        private void CheckSignal(object state)
        {
            StrengthType signal = ReadSignalStrength();
            lock (m_lock)
            {
                // An unchanged reading raises nothing.
                if (signal == m_signal)
                {
                    return;
                }
                m_signal = signal;
            }
            // Raised outside the lock, on the timer's thread-pool thread or the caller's thread.
            SignalChanged.Fire(this, new GenericEventArgs<StrengthType>(signal));
        }

        public void Dispose()
        {
            // Clearing the field makes a second Dispose do nothing.
            if (m_signalTimer != null)
            {
                m_signalTimer.Dispose();
                m_signalTimer = null;
            }
        }
    }
}
