/*
 * Lets the user switch between a hosted online mode and a standalone local mode, and in local mode
 * edit the host address, live sync and internet time source. Every change is written straight to
 * the shared AdminPresenter. UpdateBasedOnType is the single place that maps the presenter's
 * HostedModeEnabled flag onto the radio buttons and control visibility. It runs when the view is
 * activated and after each mode click. The toggle handlers write LiveSyncEnabled and TimeSyncType
 * on each CheckedChanged and keep their On/Off labels in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
    using CT7x.Shell.Controls;
    using OpenNETCF.IoC;

    public class ConnectionTypeView : BaseView
    {
        /// <summary>
        /// The same presenter instance obtained through GetOrAdd. It holds every setting this view
        /// reads and writes.
        /// </summary>
        private AdminPresenter Presenter;
        /// <summary>
        /// The online and local radio buttons are kept mutually exclusive by code: both click
        /// handlers and UpdateBasedOnType set both Checked values explicitly.
        /// </summary>
        private MetroRadioButton online;
        private MetroRadioButton local;
        private MetroToggle liveSync;
        private System.Windows.Forms.Label liveSyncOnOff;
        private System.Windows.Forms.Label liveSyncLabel;
        private System.Windows.Forms.Label ntpLabel;
        private System.Windows.Forms.Label ntpOnOff;
        private MetroToggle ntp;
        private System.Windows.Forms.Label addressLabel;
        /// <summary>
        /// A button whose text shows the host IP. Clicking it asks the presenter for a new address.
        /// </summary>
        private MetroButton address;
        private MetroButton sync;


        public ConnectionTypeView()
            : base()
        {
            this.Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            InitializeComponent();

            this.InitializeView();
        }

        #region HookUps

        /// <summary>
        /// The view is refreshed from the presenter on every activation, so values changed
        /// elsewhere appear on screen.
        /// </summary>
        public override void OnActivated()
        {
            UpdateBasedOnType();
        }

        /// <summary>
        /// Example: with HostedModeEnabled true, online is checked, sync is shown and the eight
        /// local-mode controls are hidden. With it false, local is checked, sync is hidden, and the
        /// address, live sync and time source controls are shown and filled from the presenter.
        /// </summary>
        private void UpdateBasedOnType()
        {
            // Suspending layout around the visibility changes lets them be applied in one layout
            // pass.
            this.SuspendLayout();

            if (this.Presenter.HostedModeEnabled) // hosted online
            {
                this.online.Checked = true;
                this.local.Checked = false;

                this.sync.Visible = true;
                this.addressLabel.Visible = this.address.Visible = this.liveSyncLabel.Visible = this.liveSyncOnOff.Visible = this.liveSync.Visible =
                this.ntpLabel.Visible = this.ntpOnOff.Visible = this.ntp.Visible = false;
            }
            else // standalone local
            {
                this.online.Checked = false;
                this.local.Checked = true;

                this.sync.Visible = false;
                this.addressLabel.Visible = this.address.Visible = this.liveSyncLabel.Visible = this.liveSyncOnOff.Visible = this.liveSync.Visible =
                this.ntpLabel.Visible = this.ntpOnOff.Visible = this.ntp.Visible = true;

                // HostIP is read only in local mode. In hosted mode the address text keeps
                // whatever it held before.
                this.address.Text = this.Presenter.HostIP.ToString();

                // Setting Checked here may raise CheckedChanged. Its handler would only write the
                // same value back to the presenter and set the same label text.
                this.liveSync.Checked = this.Presenter.LiveSyncEnabled;
                this.liveSyncOnOff.Text = (this.liveSync.Checked) ? "On" : "Off";
                // The toggle is on only when TimeSyncType equals TimeSource.ntp. Any other value
                // shows Off.
                this.ntp.Checked = (this.Presenter.TimeSyncType == TimeSource.ntp);
                this.ntpOnOff.Text = (this.ntp.Checked) ? "On" : "Off";
            }

            this.ResumeLayout();
        }

        #endregion

        #region InitializePersonalizedGraphicsAndLanguage

        protected override void InitializeControls()
        {
            this.Watermark = null;

            this.local.ForeColor = this.online.ForeColor = this.GraphicsService.Colors.TextColor;
            this.local.BackColor = this.online.BackColor = this.GraphicsService.Colors.ViewBack;
            this.local.Font = this.online.Font = this.GraphicsService.Fonts.Normal20pt;

            this.address.Font = this.GraphicsService.Fonts.Normal20pt;
            this.sync.Font = this.GraphicsService.Fonts.Normal14pt;
 
            this.address.BackColor = this.GraphicsService.Colors.Disabled;
            this.sync.BackColor = this.GraphicsService.Colors.ViewBack;

            this.address.ForeColor = this.sync.ForeColor = this.GraphicsService.Colors.TextColor;
            this.address.ActiveColor = this.sync.ActiveColor = this.GraphicsService.Colors.ThemeColor;

            this.ntpLabel.ForeColor = this.liveSyncLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            this.ntpLabel.BackColor = this.liveSyncLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            this.ntpLabel.Font = this.liveSyncLabel.Font = this.GraphicsService.Fonts.Normal20pt;

            this.ntpOnOff.ForeColor = this.liveSyncOnOff.ForeColor = this.GraphicsService.Colors.TextColor;
            this.ntpOnOff.BackColor = this.liveSyncOnOff.BackColor = this.GraphicsService.Colors.ViewBack;
            this.ntpOnOff.Font = this.liveSyncOnOff.Font = this.GraphicsService.Fonts.Normal28pt;

            this.ntp.ForeColor = this.liveSync.ForeColor = this.GraphicsService.Colors.TextColor;
            this.ntp.BackColor = this.liveSync.BackColor = this.GraphicsService.Colors.ViewBack;
            this.ntp.ThemeColor = this.liveSync.ThemeColor = this.GraphicsService.Colors.ThemeColor;
 
            this.address.Click += new System.EventHandler(this.address_Click);
            this.sync.Click += new System.EventHandler(this.sync_Click);

            // The toggles use CheckedChanged rather than Click, so the presenter is updated on
            // every change of state.
            this.liveSync.CheckedChanged += new System.EventHandler(this.liveSync_CheckedChanged);
            this.ntp.CheckedChanged += new System.EventHandler(this.ntp_CheckedChanged);

            this.local.Click += new EventHandler(local_Click);
            this.online.Click += new EventHandler(online_Click);
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }
        #endregion

        /// <summary>
        /// The radios are set first, then the flag is written, and UpdateBasedOnType then
        /// re-derives the radios from that flag. The final state therefore follows the presenter's
        /// value.
        /// </summary>
        void online_Click(object sender, EventArgs e)
        {
            this.online.Checked = true;
            this.local.Checked = false;

            // This must precede UpdateBasedOnType, which reads HostedModeEnabled. Reversing the
            // two lines would redraw the old mode.
            this.Presenter.HostedModeEnabled = true;
            UpdateBasedOnType();
        }

        void local_Click(object sender, EventArgs e)
        {
            this.online.Checked = false;
            this.local.Checked = true;

            this.Presenter.HostedModeEnabled = false;
            UpdateBasedOnType();
        }

        /// <summary>
        /// Shown only in hosted mode. The sync request is delegated entirely to the presenter.
        /// </summary>
        void sync_Click(object sender, EventArgs e)
        {
            this.Presenter.DoHostSync(); 
        }

        void address_Click(object sender, EventArgs e)
        {
            // The button text changes only when ip.IsNullOrEmpty() is false. Otherwise the
            // previously shown address stays on screen.
            string ip = this.Presenter.GetHostAddress();
            if (!ip.IsNullOrEmpty())
            {
                this.address.Text = ip;
            }
        }

        /// <summary>
        /// Toggling off stores TimeSource.time. Together with UpdateBasedOnType, this gives the
        /// round trip on to ntp and off to time, where only ntp reads back as On.
        /// </summary>
        void ntp_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ntp.Checked)
            {
                this.Presenter.TimeSyncType = TimeSource.ntp;
                this.ntpOnOff.Text = "On";
            }
            else
            {
                this.Presenter.TimeSyncType = TimeSource.time;
                this.ntpOnOff.Text = "Off";
            }
        }

        /// <summary>
        /// The toggle state is copied directly into LiveSyncEnabled, and the label mirrors it.
        /// </summary>
        void liveSync_CheckedChanged(object sender, EventArgs e)
        {
            if (this.liveSync.Checked)
            {
                this.Presenter.LiveSyncEnabled = true;
                this.liveSyncOnOff.Text = "On";
            }
            else
            {
                this.Presenter.LiveSyncEnabled = false;
                this.liveSyncOnOff.Text = "Off";
            }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Passes 1 to NavigateBack, unlike the support menu, which calls it with no argument.
            this.Presenter.NavigateBack(1);
        }

        protected override void UpdateStrings()
        {
            // Most captions are literals, while the LiveSync and SyncNow texts come from
            // StringService lookups.
            this.HeaderBlock.Text = "CONNECTION TYPE";

            this.local.Text = "PayClock Local";
            this.online.Text = "PayClock Online";

            this.addressLabel.Text = "Host IP Address";
            this.liveSyncLabel.Text = this.StringService.GetString("LiveSync");
            this.ntpLabel.Text = "Internet Time Source";
                
            this.sync.Text = this.StringService.GetString("SyncNow");
        }

        #region Designer code

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, but base disposal
            // always runs.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.online = new CT7x.Shell.Controls.MetroRadioButton();
            this.local = new CT7x.Shell.Controls.MetroRadioButton();
            this.liveSync = new CT7x.Shell.Controls.MetroToggle();
            this.liveSyncOnOff = new System.Windows.Forms.Label();
            this.liveSyncLabel = new System.Windows.Forms.Label();
            this.ntpLabel = new System.Windows.Forms.Label();
            this.ntpOnOff = new System.Windows.Forms.Label();
            this.ntp = new CT7x.Shell.Controls.MetroToggle();
            this.addressLabel = new System.Windows.Forms.Label();
            this.address = new CT7x.Shell.Controls.MetroButton();
            this.sync = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // online
            // 
            this.online.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.online.Location = new System.Drawing.Point(442, 87);
            this.online.Name = "online";
            this.online.Size = new System.Drawing.Size(258, 40);
            this.online.TabIndex = 19;
            // 
            // local
            // 
            this.local.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.local.Location = new System.Drawing.Point(80, 87);
            this.local.Name = "local";
            this.local.Size = new System.Drawing.Size(258, 40);
            this.local.TabIndex = 17;
            // 
            // liveSync
            // 
            this.liveSync.Location = new System.Drawing.Point(171, 302);
            this.liveSync.Name = "liveSync";
            this.liveSync.Size = new System.Drawing.Size(91, 40);
            this.liveSync.TabIndex = 18;
            // 
            // liveSyncOnOff
            // 
            this.liveSyncOnOff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.liveSyncOnOff.Location = new System.Drawing.Point(80, 289);
            this.liveSyncOnOff.Name = "liveSyncOnOff";
            this.liveSyncOnOff.Size = new System.Drawing.Size(89, 53);
            this.liveSyncOnOff.Text = "label1";
            // 
            // liveSyncLabel
            // 
            this.liveSyncLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.liveSyncLabel.Location = new System.Drawing.Point(80, 255);
            this.liveSyncLabel.Name = "liveSyncLabel";
            this.liveSyncLabel.Size = new System.Drawing.Size(258, 34);
            this.liveSyncLabel.Text = "live sync";
            // 
            // ntpLabel
            // 
            this.ntpLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ntpLabel.Location = new System.Drawing.Point(80, 364);
            this.ntpLabel.Name = "ntpLabel";
            this.ntpLabel.Size = new System.Drawing.Size(258, 34);
            this.ntpLabel.Text = "time source";
            // 
            // ntpOnOff
            // 
            this.ntpOnOff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ntpOnOff.Location = new System.Drawing.Point(80, 398);
            this.ntpOnOff.Name = "ntpOnOff";
            this.ntpOnOff.Size = new System.Drawing.Size(89, 53);
            this.ntpOnOff.Text = "label1";
            // 
            // ntp
            // 
            this.ntp.Location = new System.Drawing.Point(171, 411);
            this.ntp.Name = "ntp";
            this.ntp.Size = new System.Drawing.Size(91, 40);
            this.ntp.TabIndex = 26;
            //
            // addressLabel
            //
            this.addressLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.addressLabel.Location = new System.Drawing.Point(80, 139);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(416, 33);
            this.addressLabel.Text = "label1";
            //
            // address
            //
            this.address.Location = new System.Drawing.Point(80, 175);
            this.address.Name = "address";
            this.address.Size = new System.Drawing.Size(314, 48);
            this.address.TabIndex = 30;
            //
            // sync
            //
            this.sync.Location = new System.Drawing.Point(407, 175);
            this.sync.Name = "sync";
            this.sync.Size = new System.Drawing.Size(314, 48);
            this.sync.TabIndex = 32;
            // 
            // ConnectionTypeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.sync);
            this.Controls.Add(this.addressLabel);
            this.Controls.Add(this.address);
            this.Controls.Add(this.ntpLabel);
            this.Controls.Add(this.ntpOnOff);
            this.Controls.Add(this.ntp);
            this.Controls.Add(this.liveSyncLabel);
            this.Controls.Add(this.liveSyncOnOff);
            this.Controls.Add(this.online);
            this.Controls.Add(this.local);
            this.Controls.Add(this.liveSync);
            this.Name = "ConnectionTypeView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
