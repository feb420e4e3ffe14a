/*
 * Shows device status for a notification area: WiFi signal level, battery state and voltage,
 * host-update progress, and connection mode and state. The constructor takes the WiFi and
 * connectivity services from the root work item, subscribes to their change events and sets the
 * first signal level. Each handler turns an event into a property change, and that raises a change
 * notification by name. Battery state is polled by a 3-second timer that only runs while on
 * battery power. RefreshState re-reads the voltage and asks the connectivity service to refresh.
 */
using System;
using OpenNETCF.Net;
using System.Windows.Forms;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.IoC;
using OpenNETCF;
using System.Windows.Forms.Design;

namespace CT7x.Shell
{
    class NotificationPresenter : PresenterBase
    {
        /// <summary>
        /// Low and Full are only chosen when there is no AC power; with AC present the state is
        /// NotShown.
        /// </summary>
        public enum eBattState
        {
            Low,
            Full,
            NotShown
        }

        private IWiFiService m_wifi;
        private PC600.Infrastructure.Services.IConnectivityService m_connectivity;

        /// <summary>
        /// -1 means WiFi is off or unsupported, 0 means no signal, and 1 to 5 rise with signal
        /// strength, as mapped in WifiSignalChanged.
        /// </summary>
        private int m_signal;
        private double m_voltage;
        private eBattState mBattState;

        private Timer m_tmrCheckBattery = new Timer();

        public NotificationPresenter()
        {
            m_wifi = RootWorkItem.Services.Get<IWiFiService>();
            m_wifi.SignalChanged += new EventHandler<OpenNETCF.GenericEventArgs<StrengthType>>(WifiSignalChanged);
            m_wifi.WiFiEnabledChanged += new EventHandler(WiFiEnabledChanged);
            // Subtracting one from the service's enum value shifts the level down by one. A
            // negative result is clamped to 0 below unless WiFi is unsupported or disabled, which
            // gives -1.
            int sigNumber = (int)m_wifi.CurrentSignalStrength - 1;
            if (!m_wifi.WiFiSupported || !m_wifi.WiFiEnabled)
            {
                SignalStrength = -1;
            }
            else if (sigNumber < 0)
            {
                SignalStrength = 0;
            }
            else
            {
                SignalStrength = sigNumber;
            }

            m_tmrCheckBattery.Interval = 3000;             // on 10 seconds changes can miss so look lots
            m_tmrCheckBattery.Tick += new EventHandler(tmr_CheckBattery);
            // The timer starts off; only the ACPowerPresent setter turns it on or off.
            m_tmrCheckBattery.Enabled = false;
            m_connectivity = RootWorkItem.Services.Get<PC600.Infrastructure.Services.IConnectivityService>();
            m_connectivity.ConnectionModeChanged += new EventHandler<GenericEventArgs<PC600.Infrastructure.Constants.ConnectionMode>>(m_connectivity_ConnectionModeChanged);
            m_connectivity.ConnectionStateChanged += new EventHandler<GenericEventArgs<PC600.Infrastructure.Constants.ConnectionState>>(m_connectivity_ConnectionStateChanged);
            m_connectivity.HostedModeChanged += new EventHandler<GenericEventArgs<bool>>(m_connectivity_HostedModeChanged);
            m_connectivity.TerminalInDbChanged += new EventHandler<GenericEventArgs<bool>>(m_connectivity_TerminalInDbChanged);
            // Called after the handlers are attached, so any events this refresh raises reach
            // them.
            m_connectivity.RefreshConnectionState();
        }
        #region Properties
        public double Voltage
        {
            get
            {
                return m_voltage;
            }
            set
            {
                // Returning early on an equal value stops repeated notifications when the same
                // voltage is read again.
                if (value == Voltage) return;
                m_voltage = value;
                RaisePropertyChanged("Voltage");
            }
        }

        public int SignalStrength
        {
            get
            {
                return m_signal;
            }
            set
            {
                // Whatever the caller passes, a disabled radio is stored as -1. For example, a
                // late Good reading (3) that arrives after WiFi is turned off still stores -1.
                if (!m_wifi.WiFiEnabled)
                {
                    value = -1;
                }

                if (m_signal == value) return;
                m_signal = value;

                RaisePropertyChanged("SignalStrength");
            }
        }

        public bool HostUpdateInProgress { get; private set; }

        #endregion

        #region event handlers

        /// <summary>
        /// The IoC framework calls this on the UI thread, so listeners can update controls
        /// directly.
        /// </summary>
        [EventSubscription("event:HostUpdateSyncStarted", ThreadOption.UserInterface)]
        public void HostUpdateSync_HostUpdateSyncStarted(object sender, EventArgs e)
        {
            HostUpdateInProgress = true;
            RaisePropertyChanged("HostUpdateInProgress");
        }

        [EventSubscription("event:HostUpdateSyncFinished", ThreadOption.UserInterface)]
        public void HostUpdateSync_HostUpdateSyncFinished(object sender, EventArgs e)
        {
            HostUpdateInProgress = false;
            RaisePropertyChanged("HostUpdateInProgress");
        }

        /// <summary>
        /// The getter works out the state from AC power and battery percent, then stores it through
        /// the setter. Any read, including the timer's, can therefore raise BatteryState when the
        /// state changes.
        /// </summary>
        public eBattState BatteryState
        {
            get
            {
                eBattState newstate = eBattState.NotShown;
                int percent = BatteryPercentage;

                if (!ACPowerPresent)
                {
                    // On battery, 70% or more gives Full and 69% gives Low.
                    if (percent >= 70)
                    {
                        newstate = eBattState.Full;
                    }
                    else
                    {
                        newstate = eBattState.Low;
                    }
                }
                // Goes through the setter rather than the field so a change is announced; an
                // unchanged state raises nothing.
                BatteryState = newstate;
                return newstate;
            }
            set
            {
                eBattState state = mBattState;

                if (state != value)
                {
                    mBattState = value;
                    RaisePropertyChanged("BatteryState");
                }
            }
        }

        public int BatteryPercentage
        {
            get { return DeviceService.BatteryPercent; }
        }
       
        private void tmr_CheckBattery(object sender, EventArgs e)
        {
           // The value is thrown away; the read exists only for the getter's side effect of
           // storing the state and announcing it.
           var s= this.BatteryState;
        }

        public override bool ACPowerPresent
        {
            get
            {
                return base.ACPowerPresent;
            }
            set
            {
                base.ACPowerPresent = value;
                // Polling is needed only on battery. Setting AC present stops the timer, and
                // losing AC starts it.
                m_tmrCheckBattery.Enabled = !value;
            }
        }

        #endregion

        public override void RefreshState()
        {
            base.RefreshState();
            Voltage = DeviceService.GetBatteryVoltage();
            // Guards the refresh in case the connectivity service was not found.
            if (m_connectivity != null)
            {
                m_connectivity.RefreshConnectionState();
            }
        }

        #region connection bits
        public PC600.Infrastructure.Constants.ConnectionState ConnectionState
        {
            get
            {
                return m_connectivity.ConnectionState;
            }
        }

        public bool IsTerminalInDb
        {
            get
            {
                return m_connectivity.IsTerminalInDatabase;
            }
        }

        public bool IsHostedMode
        {
            get
            {
                return m_connectivity.IsHostedMode;
            }
        }

        public PC600.Infrastructure.Constants.ConnectionMode ConnectionMode
        {
            get
            {
                return m_connectivity.ConnectionMode;
            }
        }

        /// <summary>
        /// The connectivity handlers ignore the event payload. They only raise a notification, and
        /// listeners then read the matching property, which asks the service.
        /// </summary>
        private void m_connectivity_HostedModeChanged(object sender, GenericEventArgs<bool> e)
        {
            RaisePropertyChanged("IsHostedMode");
        }

        private void m_connectivity_ConnectionStateChanged(object sender, GenericEventArgs<PC600.Infrastructure.Constants.ConnectionState> e)
        {
            RaisePropertyChanged("ConnectionState");
        }

        private void m_connectivity_TerminalInDbChanged(object sender, GenericEventArgs<bool> e)
        {
            RaisePropertyChanged("TerminalInDbState");
        }

        private void m_connectivity_ConnectionModeChanged(object sender, GenericEventArgs<PC600.Infrastructure.Constants.ConnectionMode> e)
        {
            RaisePropertyChanged("ConnectionMode");
        }
        #endregion

        void WiFiEnabledChanged(object sender, EventArgs e)
        {
            if (m_wifi.WiFiEnabled)
            {
                // Turning WiFi on shows no signal (0) until the next SignalChanged event supplies
                // a real level.
                SignalStrength = 0;
            }
            else
            {
                SignalStrength = -1;
            }
        }

        void WifiSignalChanged(object sender, OpenNETCF.GenericEventArgs<StrengthType> e)
        {
            // Maps the service's strength onto the 0 to 5 scale, with -1 for a missing wireless
            // adapter. Values not listed leave the current level unchanged.
            switch (e.Value)
            {
                case StrengthType.NotAWirelessAdapter:
                    if (m_wifi.WiFiSupported)
                    {
                        SignalStrength = -1;
                    }
                    else
                    {
                        SignalStrength = -1;
                    }
                    break;
                case StrengthType.NoSignal:
                    SignalStrength = 0;
                    break;
                case StrengthType.VeryLow:
                    SignalStrength = 1;
                    break;
                case StrengthType.Low:
                    SignalStrength = 2;
                    break;
                case StrengthType.Good:
                    SignalStrength = 3;
                    break;
                case StrengthType.VeryGood:
                    SignalStrength = 4;
                    break;
                case StrengthType.Excellent:
                    SignalStrength = 5;
                    break;
                default:
                    break;
            }
        }
    }
}
