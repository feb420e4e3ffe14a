/*
 * Lets the user pick between a local and an online connection mode, and saves the pick to the
 * presenter's LiveSyncEnabled flag only when ok is pressed. OnActivated seeds the pending mode
 * from the flag. The two image buttons change only the pending mode and their checked state, and
 * ok writes the flag back before navigating back. Cancel and the back action navigate back without
 * writing, so the flag keeps its earlier value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
  
    public class ConnectionTypeView_old : BaseView
    {
        /// <summary>
        /// The Presenter instance
        /// </summary>
        private AdminPresenter Presenter;

        /// <summary>
        /// The pending selection, and the only state this view keeps; between a tile click and ok
        /// it can differ from LiveSyncEnabled.
        /// </summary>
        private ConnectionMode m_mode;


        public ConnectionTypeView_old()
        {
            // A direct reference to the Presenter
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            InitializeComponent();
            InitializeView();
        }


        protected override void InitializeControls()
        {
            Watermark = null;

            // Style controls
            //
            local.BackColor = GraphicsService.Colors.ViewBack;
            local.ActiveColor = GraphicsService.Colors.ThemeColor;
            local.ForeColor = GraphicsService.Colors.TextColor;
            local.Font = GraphicsService.Fonts.Normal20pt;
            local.Image = GraphicsService.Images.Connection.LocalNotSelected;
            local.CheckedImage = GraphicsService.Images.Connection.LocalSelected;
            local.Click += new System.EventHandler(local_Click);

            online.BackColor = GraphicsService.Colors.ViewBack;
            online.ActiveColor = GraphicsService.Colors.ThemeColor;
            online.ForeColor = GraphicsService.Colors.TextColor;
            online.Font = GraphicsService.Fonts.Normal20pt;
            online.Image = GraphicsService.Images.Connection.OnlineNotSelected;
            online.CheckedImage = GraphicsService.Images.Connection.OnlineSelected;
            online.Click += new System.EventHandler(online_Click);

            // Cancel and ok sit on plain black rather than on the view background the tiles use.
            cancel.BackColor = Color.Black;
            cancel.ActiveColor = GraphicsService.Colors.ThemeColor;
            cancel.ForeColor = GraphicsService.Colors.TextColor;
            cancel.Font = GraphicsService.Fonts.GeneralButton;
            cancel.Click += new System.EventHandler(cancel_Click);

            ok.BackColor = Color.Black;
            ok.ActiveColor = GraphicsService.Colors.ThemeColor;
            ok.ForeColor = GraphicsService.Colors.TextColor;
            ok.Font = GraphicsService.Fonts.GeneralButton;
            ok.Click += new System.EventHandler(ok_Click);

            // visibility
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        public override void OnActivated()
        {
            // True maps to online and false to local. For example, LiveSyncEnabled = true checks
            // the online tile and unchecks local, discarding any selection left from an earlier
            // visit.
            m_mode = (Presenter.LiveSyncEnabled) ? ConnectionMode.PayClockOnline : ConnectionMode.PayClockLocal;
            UpdateForMode();
        }

        private void UpdateForMode()
        {
            // Layout is suspended while both tiles change and resumed once at the end.
            SuspendLayout();

            // Only the two listed modes change the tiles; any other ConnectionMode value leaves
            // both Checked states as they were. In each case the other tile is unchecked before
            // the chosen one is checked.
            switch (m_mode)
            {
                case ConnectionMode.PayClockOnline:
                    {
                        local.Checked = false;
                        online.Checked = true;
                    }
                    break;
                case ConnectionMode.PayClockLocal:
                    {
                        online.Checked = false;
                        local.Checked = true;
                    }
                    break;
            }
            

            ResumeLayout();
        }

        private void online_Click(object sender, EventArgs e)
        {
            m_mode = ConnectionMode.PayClockOnline;
            UpdateForMode();
        }

        private void local_Click(object sender, EventArgs e)
        {
            m_mode = ConnectionMode.PayClockLocal;
            UpdateForMode();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Writes true only when online is pending; this is the one place in the view that
            // changes the presenter's setting.
            Presenter.LiveSyncEnabled = (m_mode == ConnectionMode.PayClockOnline);
            Presenter.NavigateBack();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            // Leaves LiveSyncEnabled untouched, so the next OnActivated reloads the saved mode.
            Presenter.NavigateBack();
        }

        #region required overrides

        protected override void OnBackClick(object sender, System.EventArgs e)
        {
            Presenter.NavigateBack();
        }

        #endregion
        #region localization

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "CONNECTION TYPE";
            cancel.Text = "cancel";
            ok.Text = "ok";
            local.Text = "PayClock Local";
            online.Text = "PayClock Online";
        }
        #endregion
        #region controls

        private System.ComponentModel.IContainer components;

        private CT7x.Shell.Controls.MetroButton cancel;
        private CT7x.Shell.Controls.MetroButton ok;

        private CT7x.Shell.Controls.CheckedImageButton local;
        private CT7x.Shell.Controls.CheckedImageButton online;

        #endregion

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two 305 by 293 tiles at x = 89 and 407 cover y = 90 to 383, with cancel and ok (each 206
        /// by 48) at y = 403 beneath them. Cancel ends at 188 + 206 = 394, level with the local
        /// tile's right edge at 89 + 305 = 394, and ok starts at 407, under the online tile.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancel = new CT7x.Shell.Controls.MetroButton();
            this.ok = new CT7x.Shell.Controls.MetroButton();
            this.local = new CT7x.Shell.Controls.CheckedImageButton();
            this.online = new CT7x.Shell.Controls.CheckedImageButton();
            this.SuspendLayout();
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(188, 403);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(206, 48);
            this.cancel.TabIndex = 12;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(407, 403);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(206, 48);
            this.ok.TabIndex = 13;
            // 
            // local
            // 
            this.local.Location = new System.Drawing.Point(89, 90);
            this.local.Name = "local";
            this.local.Size = new System.Drawing.Size(305, 293);
            this.local.TabIndex = 13;
            // 
            // online
            // 
            this.online.Location = new System.Drawing.Point(407, 90);
            this.online.Name = "online";
            this.online.Size = new System.Drawing.Size(305, 293);
            this.online.TabIndex = 14;
            // 
            // ConnectionTypeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.online);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.local);
            this.Name = "ConnectionTypeView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
