/*
 * Edits the IP settings of one network adapter, LAN or WiFi, through a NetworkPresenter kept per
 * adapter type in RootWorkItem.Items. With DHCP on, the address, subnet and gateway buttons show
 * the live values and are disabled; with it off they show proposed or current values and each
 * click asks the presenter for a new one. Nothing is applied while the page is open: OnDeactivated
 * applies any DHCP change and commits on a thread-pool thread. For WiFi, losing AC power hides
 * every setting and shows a battery message, and that state stays for the life of the view.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;
using System.Drawing;
using System.ComponentModel;
using PC600.Services;
using CT7x.Shell.Controls;
using System.Net;

namespace CT7x.Shell
{
    public partial class NetworkSettingsView : BaseView
    {
        /// <summary>
        /// Null when only the parameterless constructor is used; every other member here
        /// dereferences it.
        /// </summary>
        private NetworkPresenter Presenter;
        /// <summary>
        /// Chooses the header text, the presenter key, and whether the AC power check in DrawScreen
        /// applies.
        /// </summary>
        private AdapterType m_adapterType;

        public NetworkSettingsView() : base()
        {
            InitializeComponent();
            InitializeView();
        }

        /// <summary>
        /// this() has already built and initialized the controls while m_adapterType still held its
        /// default, so the strings are refreshed now that the adapter is known.
        /// </summary>
        public NetworkSettingsView(AdapterType adapterType) : this()
        {
            m_adapterType = adapterType;
            UpdateStrings();
            // Any adapter type other than LAN shares the WiFi presenter key.
            string presenterKey = adapterType == AdapterType.LAN ? "LANPresenter" : "WIFIPresenter";
            Presenter = RootWorkItem.Items.Get<NetworkPresenter>(presenterKey);

            // The first view for an adapter creates and registers the presenter; later views reuse
            // it together with any values it still holds.
            if (Presenter == null)
            {
                Presenter = new NetworkPresenter(adapterType);
                RootWorkItem.Items.Add(Presenter, presenterKey);
            }

            Presenter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
        }

        protected override void ReleaseResources()
        {
            Presenter.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
            base.ReleaseResources();
        }

        /// <summary>
        /// Only changes in AC power affect this view; other property names are ignored.
        /// </summary>
        void Presenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ACPowerPresent":
                    DrawScreen();
                    break;
            }
        }

        /// <summary>
        /// LAN pages are left unchanged. On WiFi, no AC power, or a block set earlier, hides all
        /// settings controls and shows the battery message; nothing in this class makes them
        /// visible again, so for example power returning after a loss still leaves the message
        /// shown.
        /// </summary>
        private void DrawScreen()
        {
            this.SuspendLayout();
            if (m_adapterType != AdapterType.WiFi)
            {
                this.ResumeLayout();
                return;
            }
            if (!Presenter.ACPowerPresent || blockChanges)
            {
                // No AC power AFTER first activation & without user intervention
                // then hide all contorls with a batter message shown.
                blockChanges = true;
                dhcpLabel.Visible = false;
                dhcpOnOff.Visible = false;
                addressLabel.Visible = false;
                address.Visible = false;
                subnet.Visible = false;
                subnetLabel.Visible = false;
                gatewayLabel.Visible = false;
                gateway.Visible = false;
                dhcp.Visible = false;
                batteryMessageLabel.Visible = true;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// The DHCP state read here is kept as m_dhcpInitial so OnDeactivated can tell whether the
        /// user toggled it.
        /// </summary>
        public override void OnActivated()
        {
            DrawScreen();
            this.SuspendLayout();
            m_dhcpInitial = Presenter.DHCPIsEnabled();
            DHCP = m_dhcpInitial;
            UpdateBasedOnDHCPValue();
            this.ResumeLayout();
        }

        public override void OnDeactivated()
        {
            // Runs on a thread-pool thread, so OnDeactivated returns before the settings are
            // applied and committed.
            System.Threading.ThreadPool.QueueUserWorkItem((d) =>
                {
                    // SetDHCP is called only when the toggle differs from its state at activation,
                    // while CommitNetworkChanges is called every time.
                    if (DHCP != m_dhcpInitial)
                    {
                        Presenter.SetDHCP(DHCP);
                    }
                    Presenter.CommitNetworkChanges();
            
                    return;
                }
            );
        }

        /// <summary>
        /// Rebuilds the three address buttons and the toggle from DHCP; IPAddress.None is shown as
        /// the presenter's no-IP text instead of an address.
        /// </summary>
        private void UpdateBasedOnDHCPValue()
        {
            this.SuspendLayout();
            IPAddress tmp;
            if (DHCP)
            {
                tmp = Presenter.GetCurrentIPAddress();
                address.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();

                tmp = Presenter.GetCurrentSubnet();
                subnet.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();

                tmp = Presenter.GetCurrentGateway();
                gateway.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();
                // Under DHCP the addresses are read-only, so the buttons are disabled and drawn in
                // the disabled color.
                address.Enabled = subnet.Enabled = gateway.Enabled = false;
                address.BackColor = subnet.BackColor = gateway.BackColor = 
                    this.GraphicsService.Colors.Disabled;
                dhcpOnOff.Text = "On";
                dhcp.Checked = true;
            }
            else
            {
                // With DHCP off, a value proposed by the user wins over the adapter's current
                // value.
                tmp = Presenter.GetProposedOrCurrentIPAddress();
                address.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();

                tmp = Presenter.GetProposedOrCurrentSubnet();
                subnet.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();

                tmp = Presenter.GetProposedOrCurrentGateway();
                gateway.Text = (tmp == IPAddress.None) ? Presenter.StringForNoIP : tmp.ToString();
                address.Enabled = subnet.Enabled = gateway.Enabled = true;
                
                address.BackColor = subnet.BackColor = gateway.BackColor
                    = this.GraphicsService.Colors.ViewBack;

                dhcpOnOff.Text = "Off";
                dhcp.Checked = false;
            }
            this.ResumeLayout();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();

            // No watermark on this page. The buttons are used instead.
            Watermark = null;

            // labels

            addressLabel.Font = subnetLabel.Font = gatewayLabel.Font
                = this.GraphicsService.Fonts.Normal16pt;

            // The captions above the buttons use the disabled color as their text color.
            addressLabel.ForeColor = subnetLabel.ForeColor
                = gatewayLabel.ForeColor = this.GraphicsService.Colors.Disabled;

            addressLabel.BackColor = subnetLabel.BackColor
                = gatewayLabel.BackColor = this.GraphicsService.Colors.ViewBack;

            // buttons

            address.Font = subnet.Font
                = gateway.Font = this.GraphicsService.Fonts.Normal20pt;

            address.ForeColor = subnet.ForeColor
                = gateway.ForeColor = this.GraphicsService.Colors.TextColor;

            address.BackColor = subnet.BackColor
                = gateway.BackColor = this.GraphicsService.Colors.ViewBack;

            address.ActiveColor = subnet.ActiveColor
                = gateway.ActiveColor = this.GraphicsService.Colors.ThemeColor;

            address.TextAlign = subnet.TextAlign
                = gateway.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            address.Click += new EventHandler(address_Click);
            subnet.Click += new EventHandler(subnet_Click);
            gateway.Click += new EventHandler(gateway_Click);


            // DHCP
            dhcpLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            dhcpLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            dhcpLabel.Font = this.GraphicsService.Fonts.Normal20pt;
            dhcpOnOff.ForeColor = this.GraphicsService.Colors.TextColor;
            dhcpOnOff.BackColor = this.GraphicsService.Colors.ViewBack;
            dhcpOnOff.Font = this.GraphicsService.Fonts.Normal28pt;
            dhcp.ForeColor = this.GraphicsService.Colors.TextColor;
            dhcp.BackColor = this.GraphicsService.Colors.ViewBack;
            dhcp.ThemeColor = this.GraphicsService.Colors.ThemeColor;
            // dhcp.Checked is not set here; OnActivated sets it through UpdateBasedOnDHCPValue.
            dhcp.CheckedChanged += new EventHandler(dhcp_CheckedChanged);

            batteryMessageLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            batteryMessageLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            batteryMessageLabel.Font = this.GraphicsService.Fonts.Normal28pt;
            batteryMessageLabel.TextAlign = ContentAlignment.TopCenter;
            // header ----------------------------------- //
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            // Menu List -------------------------------- //
            MenuBar.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// After the presenter's prompt, the text is read back so it shows the new proposal if one
        /// was made, else the current value.
        /// </summary>
        void gateway_Click(object sender, EventArgs e)
        {
            Presenter.GetNewGateway();
            gateway.Text = Presenter.GetProposedOrCurrentGateway().ToString();
        }

        void subnet_Click(object sender, EventArgs e)
        {
            Presenter.GetNewSubnet();
            subnet.Text = Presenter.GetProposedOrCurrentSubnet().ToString();
        }

        void address_Click(object sender, EventArgs e)
        {
            Presenter.GetNewIPAddress();
            address.Text = Presenter.GetProposedOrCurrentIPAddress().ToString();
        }

        /// <summary>
        /// Turning DHCP off clears the presenter's network settings before the fields are redrawn
        /// from its proposed or current values.
        /// </summary>
        void dhcp_CheckedChanged(object sender, EventArgs e)
        {
            DHCP = dhcp.Checked;
            if (!dhcp.Checked) // Clear
            {
                // Revert to curretn value
                Presenter.ClearNetworkSettings();
            }
            // Update values right away
            UpdateBasedOnDHCPValue();
        }

        /// <summary>
        /// The toggle state as the user left it; compared with m_dhcpInitial when the page is
        /// deactivated.
        /// </summary>
        bool DHCP { get; set; }
        /// <summary>
        /// Set in DrawScreen and never cleared in this class.
        /// </summary>
        private bool blockChanges;
        private bool m_dhcpInitial;

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack(1);
        }

        /// <summary>
        /// Only LAN and WiFi set a header; any other adapter type leaves it unchanged.
        /// </summary>
        protected override void UpdateStrings()
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    HeaderBlock.Text = "NETWORK SETUP";
                    break;
                case AdapterType.WiFi:
                    HeaderBlock.Text = "WIFI SETUP";
                    break;
            }
            dhcpLabel.Text = "DHCP";
            addressLabel.Text = "IP Address";
            subnetLabel.Text = "Subnet Mask";
            gatewayLabel.Text = "Gateway";
            batteryMessageLabel.Text = "WiFi is OFF when on battery. Go back.";
        }
    }
}
