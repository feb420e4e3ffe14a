/*
 * Shows the settings screen for a supervised employee: a portrait, plus tiles that lead to PIN,
 * badge and fingerprint setup. Both presenters are resolved first, then the designer controls are
 * built, then the base view setup runs. InitializeControls styles the tiles and attaches their
 * click handlers. UpdateStrings puts the employee's name in the header. Each tile click forwards
 * to a presenter method, and fingerprints go to a separate presenter.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Shared;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class EmployeeSettingsView : BaseView
    {
        private SupervisorPresenter Presenter;
        private FingerprintPresenter FingerprintPresenter; 

        public EmployeeSettingsView()
        {
            // GetOrAdd returns the registered instance or registers a new one, so this view shares
            // its SupervisorPresenter and SupervisedEmployee with other views that resolve it.
            // InitializeControls and UpdateStrings read both presenters, so the presenters must be
            // assigned before the view is set up.
            this.Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            this.FingerprintPresenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();

            InitializeComponent();

            InitializeView();
        }

        protected override void InitializeControls() {
            this.pin.ForeColor = GraphicsService.Colors.TextColor;
            this.pin.BackColor = GraphicsService.Colors.SettingsTheme;
            this.pin.BorderColor = Color.Black;
            this.pin.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            this.pin.Image = GraphicsService.Images.Tiles.SettingsPIN;
            this.pin.Click += new EventHandler(pin_Click);

            this.badge.ForeColor = GraphicsService.Colors.TextColor;
            this.badge.BackColor = GraphicsService.Colors.SettingsTheme;
            this.badge.BorderColor = Color.Black;
            this.badge.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            this.badge.Image = GraphicsService.Images.Tiles.SettingsBadge;
            this.badge.Click += new EventHandler(badge_Click);

            this.fingerprint.ForeColor = GraphicsService.Colors.TextColor;
            this.fingerprint.BackColor = GraphicsService.Colors.SettingsTheme;
            this.fingerprint.BorderColor = Color.Black;
            this.fingerprint.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            this.fingerprint.Image = GraphicsService.Images.Tiles.SettingsFingerprint;
            this.fingerprint.Click += new EventHandler(fingerprint_Click);
            // The fingerprint tile is hidden when the presenter reports no fingerprint hardware;
            // the flag is read only here, during control setup.
            this.fingerprint.Visible = this.FingerprintPresenter.HardwareAvailable;

            this.Watermark = null;
            employeePicture.Image = Presenter.SupervisedEmployee.GetEmployeePortrait();
            this.HeaderBlock.Visible = true;
            // Sending the header to the back keeps the tiles and the portrait drawn over it.
            this.HeaderBlock.SendToBack();
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

		private void fingerprint_Click(object sender, EventArgs e)
		{
			// The employee is read from the supervisor presenter at click time and passed to the
			// fingerprint presenter.
			this.FingerprintPresenter.ShowFingerprintsForEmployee(Presenter.SupervisedEmployee);
		}

        private void badge_Click(object sender, EventArgs e) {
            Presenter.ShowBadgeSettings();
        }

        private void pin_Click(object sender, EventArgs e) {
            Presenter.ShowPINSettings();
        }

        protected override void OnBackClick( object sender, EventArgs e ) {
            Presenter.NavigateBack();
        }

        protected override void UpdateStrings() {
            // The header shows the supervised employee's name, with "Settings" beneath it.
            HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName();
            HeaderBlock.SecondaryText = "Settings";
            pin.Text = "PIN";
            badge.Text = StringService.GetString("Badge");
            fingerprint.Text = "Fingerprint";
        }
    }
}
