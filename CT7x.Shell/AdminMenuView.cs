/*
 * Shows an administrator menu of nine buttons in a three-by-three grid, each passing its click to
 * a shared AdminPresenter. The constructor fetches the presenter first, then InitializeComponent
 * creates and places the buttons, and then InitializeView runs. InitializeControls styles the
 * buttons from GraphicsService and wires each Click to a handler that makes a single presenter
 * call. UpdateStrings supplies fixed English labels. The view keeps no state beyond the presenter
 * reference and its controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public class AdminMenuView : BaseView
    {
        /// <summary>
        /// The Presenter instance
        /// </summary>
        private AdminPresenter Presenter;
        
        public AdminMenuView()
        {
            // A direct reference to the Presenter
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            // Runs before InitializeView so the button fields exist before any later setup touches
            // them.
            InitializeComponent();
            InitializeView();
        }

        protected override void InitializeControls()
        {
            Watermark = null;

            // setup controls
            network.Font = wireless.Font = syncNow.Font = dateTime.Font = doorAccess.Font = deviceInfo.Font = supportButton.Font = updates.Font = reset.Font = GraphicsService.Fonts.Normal14pt;
            // Each chained assignment gives all nine buttons the same value. A button added to
            // this menu must also join each of these four chains and get its own Click wiring
            // below; otherwise it keeps default styling or does nothing when pressed.
            network.BackColor = wireless.BackColor = syncNow.BackColor = dateTime.BackColor = doorAccess.BackColor = deviceInfo.BackColor = supportButton.BackColor = updates.BackColor = reset.BackColor = GraphicsService.Colors.ViewBack;
            network.ForeColor = wireless.ForeColor = syncNow.ForeColor = dateTime.ForeColor = doorAccess.ForeColor = deviceInfo.ForeColor = supportButton.ForeColor = updates.ForeColor = reset.ForeColor = GraphicsService.Colors.TextColor;
            network.ActiveColor = wireless.ActiveColor = syncNow.ActiveColor = dateTime.ActiveColor = doorAccess.ActiveColor = deviceInfo.ActiveColor = supportButton.ActiveColor = updates.ActiveColor = reset.ActiveColor = GraphicsService.Colors.ThemeColor;

            network.Click += new System.EventHandler(network_Click);
            wireless.Click += new System.EventHandler(wireless_Click);
            syncNow.Click += new System.EventHandler(syncNow_Click);
            dateTime.Click += new System.EventHandler(dateTime_Click);
            doorAccess.Click += new System.EventHandler(doorAccess_Click);
            deviceInfo.Click += new System.EventHandler(deviceInfo_Click);
            supportButton.Click += new System.EventHandler(supportButton_Click);
            updates.Click += new System.EventHandler(updates_Click);
            reset.Click += new System.EventHandler(reset_Click);


            // visibility
            doorAccess.Visible = true;
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            // The menu bar is hidden, so leaving this view goes through the buttons or
            // OnBackClick.
            MenuBar.Visible = false;
        }


        #region visual elements events
        private void reset_Click(object sender, EventArgs e)
        {
            Presenter.ShowFactoryReset();
        }

        private void updates_Click(object sender, EventArgs e)
        {
            Presenter.ShowAvailableUpdates();
        }

        private void supportButton_Click(object sender, EventArgs e)
        {
            Presenter.RequestSupportMenuView();
        }

        private void deviceInfo_Click(object sender, EventArgs e)
        {
            Presenter.ShowDeviceInfo();
        }

        private void doorAccess_Click(object sender, EventArgs e)
        {
            Presenter.ShowRelayConfig();
        }

        private void dateTime_Click(object sender, EventArgs e)
        {
            Presenter.ShowDateTimeSettings();
        }

        private void syncNow_Click(object sender, EventArgs e)
        {
            Presenter.DoHostSync();
        }

        private void network_Click(object sender, EventArgs e)
        {
            Presenter.ShowNetworksConfig();
        }

        private void wireless_Click(object sender, EventArgs e)
        {
            Presenter.ShowWiFiNetworks();
        }

        #endregion


        #region ui events

        protected override void OnBackClick(object sender, System.EventArgs e)
        {
            // Back goes straight to the home view through ShowHomeView, whereas the
            // connection-type view uses NavigateBack.
            Presenter.ShowHomeView();
        }

        #endregion
        #region localization

        protected override void UpdateStrings()
        {
            // Labels are fixed English literals set here rather than in the designer code, so text
            // changes belong in this method.
            HeaderBlock.Text = "ADMINISTRATOR MENU";

            network.Text = "Network";
            wireless.Text = "Wireless";
            syncNow.Text = "Sync Now";
            dateTime.Text = "Date & Time";
            doorAccess.Text = "Signal-Door Access";
            deviceInfo.Text = "Device Info";
            supportButton.Text = "Support";
            updates.Text = "Check for Updates";
            reset.Text = "Factory Reset";

        }
        #endregion
        #region controls

        private System.ComponentModel.IContainer components;

        CT7x.Shell.Controls.MetroButton network;
        CT7x.Shell.Controls.MetroButton wireless;
        CT7x.Shell.Controls.MetroButton syncNow;
        CT7x.Shell.Controls.MetroButton dateTime;
        CT7x.Shell.Controls.MetroButton supportButton;
        CT7x.Shell.Controls.MetroButton doorAccess;
        CT7x.Shell.Controls.MetroButton updates;
        CT7x.Shell.Controls.MetroButton deviceInfo;
        CT7x.Shell.Controls.MetroButton reset;

        #endregion

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            // The null check lets disposal go on when no component container was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the nine buttons out on an 800 by 480 surface, each 206 by 88. Columns start at x =
        /// 78, 297 and 516 (78 + 206 + 13 gap = 297), and rows start at y = 88, 190 and 292 (88 +
        /// 88 + 14 gap = 190). The last column ends at 516 + 206 = 722, which leaves a 78-pixel
        /// margin on both sides.
        /// </summary>
        private void InitializeComponent()
        {
            this.network = new CT7x.Shell.Controls.MetroButton();
            this.wireless = new CT7x.Shell.Controls.MetroButton();
            this.syncNow = new CT7x.Shell.Controls.MetroButton();
            this.dateTime = new CT7x.Shell.Controls.MetroButton();
            this.supportButton = new CT7x.Shell.Controls.MetroButton();
            this.doorAccess = new CT7x.Shell.Controls.MetroButton();
            this.updates = new CT7x.Shell.Controls.MetroButton();
            this.deviceInfo = new CT7x.Shell.Controls.MetroButton();
            this.reset = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // network
            // 
            this.network.Location = new System.Drawing.Point(78, 88);
            this.network.Name = "network";
            this.network.Size = new System.Drawing.Size(206, 88);
            this.network.TabIndex = 5;
            // 
            // wireless
            // 
            this.wireless.Location = new System.Drawing.Point(297, 88);
            this.wireless.Name = "wireless";
            this.wireless.Size = new System.Drawing.Size(206, 88);
            this.wireless.TabIndex = 6;
            // 
            // syncNow
            // 
            this.syncNow.Location = new System.Drawing.Point(516, 88);
            this.syncNow.Name = "syncNow";
            this.syncNow.Size = new System.Drawing.Size(206, 88);
            this.syncNow.TabIndex = 7;
            // 
            // dateTime
            // 
            this.dateTime.Location = new System.Drawing.Point(78, 190);
            this.dateTime.Name = "dateTime";
            this.dateTime.Size = new System.Drawing.Size(206, 88);
            this.dateTime.TabIndex = 8;
            // 
            // supportButton
            // 
            this.supportButton.Location = new System.Drawing.Point(78, 292);
            this.supportButton.Name = "supportButton";
            this.supportButton.Size = new System.Drawing.Size(206, 88);
            this.supportButton.TabIndex = 9;
            // 
            // doorAccess
            // 
            this.doorAccess.Location = new System.Drawing.Point(297, 190);
            this.doorAccess.Name = "doorAccess";
            this.doorAccess.Size = new System.Drawing.Size(206, 88);
            this.doorAccess.TabIndex = 10;
            // 
            // updates
            // 
            this.updates.Location = new System.Drawing.Point(297, 292);
            this.updates.Name = "updates";
            this.updates.Size = new System.Drawing.Size(206, 88);
            this.updates.TabIndex = 11;
            // 
            // deviceInfo
            // 
            this.deviceInfo.Location = new System.Drawing.Point(516, 190);
            this.deviceInfo.Name = "deviceInfo";
            this.deviceInfo.Size = new System.Drawing.Size(206, 88);
            this.deviceInfo.TabIndex = 12;
            // 
            // reset
            // 
            this.reset.Location = new System.Drawing.Point(516, 292);
            this.reset.Name = "reset";
            this.reset.Size = new System.Drawing.Size(206, 88);
            this.reset.TabIndex = 13;
            // 
            // AdminMenuView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.reset);
            this.Controls.Add(this.deviceInfo);
            this.Controls.Add(this.updates);
            this.Controls.Add(this.doorAccess);
            this.Controls.Add(this.supportButton);
            this.Controls.Add(this.dateTime);
            this.Controls.Add(this.syncNow);
            this.Controls.Add(this.wireless);
            this.Controls.Add(this.network);
            this.Name = "AdminMenuView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
