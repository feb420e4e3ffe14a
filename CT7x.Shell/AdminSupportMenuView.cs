/*
 * A support menu screen with two buttons that hand work off to the shared AdminPresenter: one asks
 * it to show the error log, the other asks it to open the connection-test view, and the back
 * action asks it to navigate back. InitializeComponent builds and positions the buttons.
 * InitializeControls then themes them and attaches their click handlers. UpdateStrings sets the
 * header and button captions as fixed English text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell
{
    using CT7x.Shell.Controls;
    using OpenNETCF.IoC;

    public class AdminSupportMenuView : BaseView
    {
        /// <summary>
        /// Resolved from the root service container, so this view and ConnectionTypeView work
        /// against the same registered AdminPresenter instance.
        /// </summary>
        private AdminPresenter Presenter;
        private MetroButton testConnectionButton;
        private MetroButton errorLogButton;

        public AdminSupportMenuView()
            : base()
        {
            // GetOrAdd returns the AdminPresenter already registered, or creates and registers
            // one. The presenter is therefore available before any button handler can fire.
            this.Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            // The buttons are created here. InitializeControls dereferences them, so it fails if
            // it runs before this call.
            InitializeComponent();

            this.InitializeView();
        }

        #region InitializePersonalizedGraphicsAndLanguage

        protected override void InitializeControls()
        {
            this.Watermark = null;

            // The chained assignments give both buttons the same font and colours from the
            // graphics service, so the two menu entries always look alike.
            this.testConnectionButton.Font = this.errorLogButton.Font = this.GraphicsService.Fonts.Normal14pt;
            this.testConnectionButton.BackColor = this.errorLogButton.BackColor = this.GraphicsService.Colors.ViewBack;
            this.testConnectionButton.ForeColor = this.errorLogButton.ForeColor = this.GraphicsService.Colors.TextColor;
            this.testConnectionButton.ActiveColor = this.errorLogButton.ActiveColor = this.GraphicsService.Colors.ThemeColor;

            this.testConnectionButton.Click += new System.EventHandler(this.testConnection_Click);
            this.errorLogButton.Click += new System.EventHandler(this.errorLog_Click);
            // The header and notification bar are shown and the menu bar is hidden. Navigation
            // from this screen goes only through its two buttons and the back action.
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }
        #endregion

        void errorLog_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowErrorLog();
        }

        void testConnection_Click(object sender, EventArgs e)
        {
            this.Presenter.RequestTestConnectionView();
        }

        /// <summary>
        /// Calls NavigateBack with no argument, whereas ConnectionTypeView passes 1.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.Presenter.NavigateBack();
        }

        protected override void UpdateStrings()
        {
            // These captions are literals rather than StringService lookups, so they do not change
            // with the string service.
            this.HeaderBlock.Text = "SUPPORT MENU";

            this.testConnectionButton.Text = "Test Connection";
            this.errorLogButton.Text = "Error Log";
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
            // runs in both cases.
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
            this.testConnectionButton = new CT7x.Shell.Controls.MetroButton();
            this.errorLogButton = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            //
            // testConnectionButton
            //
            this.testConnectionButton.Location = new System.Drawing.Point(78, 88);
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Size = new System.Drawing.Size(206, 88);
            this.testConnectionButton.TabIndex = 5;
            // 
            // errorLogButton
            // 
            this.errorLogButton.Location = new System.Drawing.Point(78, 190);
            this.errorLogButton.Name = "errorLogButton";
            this.errorLogButton.Size = new System.Drawing.Size(206, 88);
            this.errorLogButton.TabIndex = 8;
            // 
            // AdminSupportMenuView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.errorLogButton);
            this.Controls.Add(this.testConnectionButton);
            this.Name = "AdminSupportMenuView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
