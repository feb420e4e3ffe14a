/*
 * Shows one supervised employee as a portrait with four tiles and a settings button, and each
 * click hands off to the shared SupervisorPresenter, which also supplies the employee, the name
 * and the time used for punches. The view also listens to the shared NotificationPresenter and
 * enables or disables the settings button whenever ConnectionState or ConnectionMode changes, and
 * again on each activation. The handler attached in the constructor is detached in
 * ReleaseResources, so the two must stay paired.
 */
namespace CT7x.Shell
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CT7x.Shell.Controls;
    using OpenNETCF.IoC;
    using PC600.Infrastructure.Constants;

    public partial class EmployeeDetailsView : BaseView
    {
        /// <summary>
        /// Shared presenter from the root services. Every click handler and most labels in this
        /// view read from it or call into it.
        /// </summary>
        SupervisorPresenter Presenter;
        NotificationPresenter notifyPresenter;

        public EmployeeDetailsView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            // Alert us like anyone else who's showing the online/offline icon
            notifyPresenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            // InitializeComponent must run before the PropertyChanged handler is attached, because
            // that handler sets settings.Enabled and settings exists only once the designer code
            // has created it.
            InitializeComponent();

            // ReleaseResources must remove this or the shared service keeps the view alive.
            notifyPresenter.PropertyChanged += new PropertyChangedEventHandler(notifyPresenter_PropertyChanged);
            
            InitializeView();
        }

        protected override void ReleaseResources()
        {
            // A new delegate instance still removes the earlier subscription, since delegates
            // compare equal when their target and method match.
            notifyPresenter.PropertyChanged -= new PropertyChangedEventHandler(notifyPresenter_PropertyChanged);

            base.ReleaseResources();
        }

        /// <summary>
        /// OnActivated applies the same rule, so both paths must be changed together if the
        /// condition changes.
        /// </summary>
        private void UpdateViewBasedOnConnectionState()
        {
            // Only allow this menu if connected to the server
            settings.Enabled = Presenter.IsLiveAndConnected;
        }

        void notifyPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // connection mode or state changed?
            if (e.PropertyName == @"ConnectionState" || e.PropertyName == @"ConnectionMode")
            {
                UpdateViewBasedOnConnectionState();
            }
        }

        protected override void InitializeControls()
        {
            punches.ForeColor = GraphicsService.Colors.TextColor;
            punches.BackColor = GraphicsService.Colors.EmployeeDetailTile;
            punches.BorderColor = Color.Black;
            punches.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            punches.Image = GraphicsService.Images.Tiles.EmployeePunches;
            punches.Click += new EventHandler(punches_Click);

            totals.ForeColor = GraphicsService.Colors.TextColor;
            totals.BackColor = GraphicsService.Colors.EmployeeDetailTile;
            totals.BorderColor = Color.Black;
            totals.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            totals.Image = GraphicsService.Images.Tiles.EmployeeTotals;
            totals.Click += new EventHandler(totals_Click);

            messaging.ForeColor = GraphicsService.Colors.TextColor;
            messaging.BackColor = GraphicsService.Colors.EmployeeDetailTile;
            messaging.BorderColor = Color.Black;
            messaging.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            messaging.Image = GraphicsService.Images.Tiles.EmployeeMessaging;
            messaging.Click += new EventHandler(messaging_Click);

            lockout.ForeColor = GraphicsService.Colors.TextColor;
            lockout.BackColor = GraphicsService.Colors.EmployeeDetailTile;
            lockout.BorderColor = Color.Black;
            lockout.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            lockout.Image = GraphicsService.Images.Tiles.EmployeeLockout;
            lockout.Click += new EventHandler(lockout_Click);

            settings.ForeColor = GraphicsService.Colors.TextColor;
            settings.BackColor = Color.Black;
            settings.ActiveColor = GraphicsService.Colors.ThemeColor;
            settings.DisabledForeColor = GraphicsService.Colors.Disabled;
            settings.Font = GraphicsService.Fonts.EmployeeDetailsButton;
            settings.BorderWidth = 2;
            settings.Click += new EventHandler(settings_Click);

            Watermark = null;

            // The portrait is read only here, not in OnActivated, so it shows the employee who was
            // supervised when the controls were set up.
            employeePicture.Image = Presenter.SupervisedEmployee.GetEmployeePortrait();

            HeaderBlock.Visible = true;
            // SendToBack puts the header at the bottom of the z-order, so any control overlapping
            // it draws on top.
            HeaderBlock.SendToBack();

            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        public override void OnActivated()
        {
            settings.Enabled = Presenter.IsLiveAndConnected;
        }

        void settings_Click(object sender, EventArgs e)
        {
            Presenter.ShowSupervisedEmployeeSettings();
        }

        void lockout_Click(object sender, EventArgs e)
        {
            Presenter.ConfirmAndSetOverrideForEmployeesNextPunch();
        }

        void messaging_Click(object sender, EventArgs e)
        {
            Presenter.ShowMessagingMenu();
        }

        void totals_Click(object sender, EventArgs e)
        {
            Presenter.ShowEmployeeTotals();
        }

        void punches_Click(object sender, EventArgs e)
        {
            // Opens the punch list for the day of the presenter's current time, not for a day
            // chosen in this view.
            Presenter.ShowPunchesForDay(Presenter.CurrentTime);
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName();
            // Punches, Messaging and Override Lockout are fixed English text, while Totals and
            // Settings are looked up through StringService.
            punches.Text = "Punches";
            totals.Text = StringService.GetString("Totals");
            messaging.Text = "Messaging";
            lockout.Text = "Override Lockout";
            // The settings label is lowercased after lookup, so a lookup returning "Settings"
            // shows as "settings".
            settings.Text = StringService.GetString("Settings").ToLower();
        }
    }
}
