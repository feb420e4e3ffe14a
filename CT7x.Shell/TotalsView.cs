/*
 * Shows hours and benefit totals for one employee: the active user when reached from the employee
 * menu, otherwise the supervised employee. Control styling is done once at setup. Each activation
 * picks the employee, then loads the portrait, totals and last punch through the supervisor
 * presenter, all inside a suspended layout. Back navigates BackCount steps. In the supervisor
 * menu, timeouts are counted, so only the third and later ones reach the base handling.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.Windows.Forms;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class TotalsView : BaseView
    {
        private SupervisorPresenter Presenter;

        /// <summary>
        /// Incremented only in the supervisor-menu branch of OnScreenTimeout.
        /// </summary>
        int m_timeoutCount;
        /// <summary>
        /// Number of steps passed to NavigateBack; 1 unless a caller changes it.
        /// </summary>
        public int BackCount { get; set; }

        public TotalsView()
        {
            this.Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            InitializeComponent();
            InitializeView();
            BackCount = 1;
        }

        public override void OnActivated()
        {
            this.SuspendLayout();
            this.UpdateStrings();

            IEmployee employee;
            // The same navigation-type test as UpdateStrings, so the header name and the totals
            // belong to the same employee.
            if (Presenter.Context.CurrentNavigationType == PC600.Infrastructure.Constants.NavigationType.EmployeeMenu)
            {
                employee = Presenter.Context.ActiveUser;
            }
            else
            {
                employee = Presenter.SupervisedEmployee;
            }

            // With no employee the view goes home; ResumeLayout must still run here to balance the
            // SuspendLayout above.
            if (employee == null)
            {
                Presenter.ShowHomeView();
                this.ResumeLayout();
                return;
            }

            employeePicture.Image = employee.GetEmployeePortrait();

            var inquiry = Presenter.GetEmployeeTotals(employee);

            benefitsBox.Benefits = inquiry.EmployeeBenefits;

            // DateTime.MinValue means no punch was found, and the "NotFound" string is shown in
            // place of a time.
            if(inquiry.LastPunchTime.Equals(DateTime.MinValue))
            {
                lastPunch.Text = string.Format("last punched at\r\n{0}", StringService.GetString("NotFound"));
            }
            else
            {
                // The first line holds the time, formatted with AM/PM when the 24-hour clock is
                // off. The second line holds the date, formatted as month/day/four-digit year.
                lastPunch.Text = string.Format("last punched at\r\n{0}\r\n{1:MM/dd/yyyy}",
                                                   StringService.GetFormattedTime(
                                                           inquiry.LastPunchTime,
                                                           !Presenter.Use24HourClock),
                                                   inquiry.LastPunchTime);
            }



            this.hoursTile.HoursLabel = StringService.GetString("TotalHours");
            // When WorkedHours is null, only the label is set, and the tile's hours and as-of time
            // stay as they were.
            if (inquiry.WorkedHours != null)
            {
                this.hoursTile.TotalHours = (double)inquiry.WorkedHours.HoursThisPeriod;
                // The presenter converts the stored as-of time to local time before it is shown.
                this.hoursTile.AsOf = Presenter.GetLocalTime(inquiry.WorkedHours.AsOf);
            }

            this.ResumeLayout();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();
            this.Watermark = null;

            lastPunch.Font = GraphicsService.Fonts.Normal16pt;
            lastPunch.ForeColor = GraphicsService.Colors.TextColor;
            lastPunch.BackColor = GraphicsService.Colors.ViewBack;

            hoursTile.StringService = StringService;
            // The tile's AM/PM setting is the inverse of the 24-hour flag and is read only once,
            // at setup.
            hoursTile.UseAMPM = !Presenter.Use24HourClock;
            hoursTile.HoursFont = GraphicsService.Fonts.Bold48pt;
            hoursTile.HoursLabelFont = GraphicsService.Fonts.Bold24pt;
            hoursTile.AsOfFont = GraphicsService.Fonts.Normal16pt;
            hoursTile.ForeColor = GraphicsService.Colors.TextColor;
            hoursTile.BackColor = GraphicsService.Colors.ThemeColor;

            benefitsBox.StringService = StringService;
            benefitsBox.ForeColor = GraphicsService.Colors.TextColor;
            benefitsBox.BackColor = GraphicsService.Colors.ViewBack;
            benefitsBox.Font = GraphicsService.Fonts.Normal24pt;

            HeaderBlock.Visible = true;
            HeaderBlock.SendToBack();
            NotificationBar.Visible = true;
            MenuBar.Visible = false;

            // The header was sent to the back, so these three are raised to be drawn over it.
            benefitsBox.BringToFront();
            hoursTile.BringToFront();
            employeePicture.BringToFront();

            this.ResumeLayout();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
			Presenter.NavigateBack(BackCount);
        }

        protected override void UpdateStrings()
        {
            if (Presenter.Context.CurrentNavigationType == PC600.Infrastructure.Constants.NavigationType.EmployeeMenu)
            {
                // The null-conditional leaves the header text null rather than throwing when there
                // is no active user.
                HeaderBlock.Text = Presenter.Context.ActiveUser?.GetDisplayableName().ToUpper();
            }
            else
            {
                // Without a supervised employee OnActivated falls back to the home view.
                HeaderBlock.Text = Presenter.SupervisedEmployee?.GetDisplayableName().ToUpper();
            }
            HeaderBlock.SecondaryText = StringService.GetString("Totals");
        }

        public override void OnScreenTimeout()
		{
			if (Presenter.Context.CurrentNavigationType == PC600.Infrastructure.Constants.NavigationType.SupervisorMenu)
			{
				// Pre-increment: the first two timeouts raise the count to 1 and 2 and are
				// ignored. The third reaches 3 and passes to the base, and every later one passes
				// as the count keeps rising.
				if (++m_timeoutCount >= 3)
				{
					base.OnScreenTimeout();
				}
			}
			else
			{
				// Outside the supervisor menu, every timeout goes straight to the base handling.
				base.OnScreenTimeout();
			}
        }
    }
}
