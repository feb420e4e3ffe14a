/*
 * Lets the user pick a month, day and year with up and down buttons, then hands the date to the
 * AdminPresenter. OnActivated loads the three selectors from Presenter.CurrentTime. Each month or
 * year step calls UpdateMaxDay, so the day selector's upper bound follows the chosen month. OK
 * builds a DateTime, passes it to ChangeCurrentDate and navigates back; cancel and the back button
 * only navigate back, so the presenter's date stays as it was.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class DateSelectView : BaseView
    {
        /// <summary>
        /// Assigned before InitializeComponent and InitializeView run in the constructor, so it is
        /// set before any control is configured or any handler is attached.
        /// </summary>
        private AdminPresenter Presenter;
        public DateSelectView()
        {
            // Returns the AdminPresenter already registered in the root work item's services, or
            // creates and registers one, so this view works on the same presenter instance as
            // other users of that service.
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            //If you are using the designer, put the designer calls in a separate method
            // from the constructor. If you put calls to the designer methods in the 
            // constructor the designer will not operate correctly.
            InitializeComponent();

            //Initialize the view (called in a separate method from se the designer methods do not 
            // operate incorrectly by getting called repeatedly
            InitializeView();
        }

        /// <summary>
        /// Reloads the selectors from the presenter's current time on each activation, so a
        /// cancelled edit is not shown again. UpdateMaxDay must run after month and year are set,
        /// because it reads both of them, and before the day is set, so the day is not held to the
        /// limit of the month shown before.
        /// </summary>
        public override void OnActivated()
        {
            SuspendLayout();
            var now = Presenter.CurrentTime;
            month.CurrentValue = now.Month;
            year.CurrentValue = now.Year;
            UpdateMaxDay();
            day.CurrentValue = now.Day;
            ResumeLayout();
        }

        #region Initializers

        /// <summary>
        /// Sets each selector's range as well as its styling. Month runs 1 to 12 and day 1 to 31,
        /// and both allow rollover. Year runs 2014 to 2050 without rollover. The day's 31 is only a
        /// starting bound; UpdateMaxDay replaces it whenever the month or year changes.
        /// </summary>
        protected override void InitializeControls()
        {
            Watermark = null;

            //Configure the month control
            month.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            month.BorderColor = GraphicsService.Colors.TextColor;
            month.BackColor = GraphicsService.Colors.ViewBack;
            month.ForeColor = GraphicsService.Colors.TextColor;
            month.FormatString = "00";
            month.MinValue = 1;
            month.MaxValue = 12;
            month.AllowRollover = true;

            //Configure the day control
            day.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            day.BorderColor = GraphicsService.Colors.TextColor;
            day.BackColor = GraphicsService.Colors.ViewBack;
            day.ForeColor = GraphicsService.Colors.TextColor;
            day.FormatString = "00";
            day.MinValue = 1;
            day.MaxValue = 31;
            day.AllowRollover = true;

            //Configure the year control
            year.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            year.BorderColor = GraphicsService.Colors.TextColor;
            year.BackColor = GraphicsService.Colors.ViewBack;
            year.ForeColor = GraphicsService.Colors.TextColor;
            year.FormatString = "00";
            // These bounds also limit what OnActivated can show. A CurrentTime year outside 2014
            // to 2050 is assigned to a selector whose range does not include it.
            year.MinValue = 2014;
            year.MaxValue = 2050;
            year.AllowRollover = false;

            //Configure the up buttons
            monthUp.BackColor = dayUp.BackColor = yearUp.BackColor = GraphicsService.Colors.ViewBack;
            monthUp.ActiveColor = dayUp.ActiveColor = yearUp.ActiveColor = GraphicsService.Colors.ThemeColor;
            monthUp.ForeColor = dayUp.ForeColor = yearUp.ForeColor = GraphicsService.Colors.TextColor;
            monthUp.UpImage = dayUp.UpImage = yearUp.UpImage = GraphicsService.Images.General.UpOnBlack;
            monthUp.DownImage = dayUp.DownImage = yearUp.DownImage = GraphicsService.Images.General.UpOnTheme;
            monthUp.EnablePressAndHold = dayUp.EnablePressAndHold = yearUp.EnablePressAndHold = true;

            //Configure the down buttons
            monthDown.BackColor = dayDown.BackColor = yearDown.BackColor = GraphicsService.Colors.ViewBack;
            monthDown.ActiveColor = dayDown.ActiveColor = yearDown.ActiveColor = GraphicsService.Colors.ThemeColor;
            monthDown.ForeColor = dayDown.ForeColor = yearDown.ForeColor = GraphicsService.Colors.TextColor;
            monthDown.UpImage = dayDown.UpImage = yearDown.UpImage = GraphicsService.Images.General.DownOnBlack;
            monthDown.DownImage = dayDown.DownImage = yearDown.DownImage = GraphicsService.Images.General.DownOnTheme;
            monthDown.EnablePressAndHold = dayDown.EnablePressAndHold = yearDown.EnablePressAndHold = true;

            //Configure the labels
            monthLabel.Font = dayLabel.Font = yearLabel.Font = GraphicsService.Fonts.PunchListHeaders;
            monthLabel.ForeColor = dayLabel.ForeColor = yearLabel.ForeColor = GraphicsService.Colors.ThemeColor;
            monthLabel.BackColor = dayLabel.BackColor = yearLabel.BackColor = GraphicsService.Colors.ViewBack;

            //Configure the Cancel button
            cancel.BackColor = GraphicsService.Colors.ViewBack;
            cancel.ActiveColor = GraphicsService.Colors.ThemeColor;
            cancel.ForeColor = GraphicsService.Colors.TextColor;
            cancel.Font = GraphicsService.Fonts.GeneralButton;

            //Configure the OK button
            done.BackColor = GraphicsService.Colors.ViewBack;
            done.ActiveColor = GraphicsService.Colors.ThemeColor;
            done.ForeColor = GraphicsService.Colors.TextColor;
            done.Font = GraphicsService.Fonts.GeneralButton;

            //Attach event handlers
            monthUp.Click += monthUp_Click;
            monthDown.Click += monthDown_Click;
            dayUp.Click += dayUp_Click;
            dayDown.Click += dayDown_Click;
            yearUp.Click +=yearUp_Click;
            yearDown.Click +=yearDown_Click;
            cancel.Click +=cancel_Click;
            done.Click +=done_Click;
            //Configure common shell elements
            HeaderBlock.Visible = true;
            NotificationBar.Visible = false;
            MenuBar.Visible = false;
        }

        private void done_Click(object sender, EventArgs e)
        {
         // DateTime's constructor throws ArgumentOutOfRangeException when the day is past the end
         // of the month, so this depends on the day selector staying within the bound UpdateMaxDay
         // last set.
         var date=   new DateTime(year.CurrentValue, month.CurrentValue, day.CurrentValue);
            // The new date is handed over before navigating back, so the view returned to can
            // already see the changed date.
            Presenter.ChangeCurrentDate(date);
            Presenter.NavigateBack();
        }

        /// <summary>
        /// Nothing is written back. The next OnActivated reloads all three selectors from
        /// CurrentTime, so the abandoned values are not shown again.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        /// <summary>
        /// Stepping the year matters for the day limit only when February is selected, since that
        /// is the only case in UpdateMaxDay that reads the year.
        /// </summary>
        private void yearDown_Click(object sender, EventArgs e)
        {
            year.ScrollDown();
            UpdateMaxDay();
        }

        private void yearUp_Click(object sender, EventArgs e)
        {
            year.ScrollUp();
            UpdateMaxDay();
        }

        private void dayDown_Click(object sender, EventArgs e)
        {
            day.ScrollDown();
        }

        private void dayUp_Click(object sender, EventArgs e)
        {
            day.ScrollUp();
        }

        private void monthDown_Click(object sender, EventArgs e)
        {
            month.ScrollDown();
            UpdateMaxDay();
        }

        private void monthUp_Click(object sender, EventArgs e)
        {
            month.ScrollUp();
            UpdateMaxDay();
        }

        /// <summary>
        /// Sets only the day selector's MaxValue from the current month and year. Months 1, 3, 5,
        /// 7, 8, 10 and 12 get 31. February gets 29 when the year divides by 4 and 28 otherwise:
        /// 2016 % 4 == 0 gives 29, and 2015 % 4 == 3 gives 28. Months 4, 6, 9 and 11 fall to the
        /// default of 30.
        /// </summary>
        private void UpdateMaxDay()
        {
            switch (month.CurrentValue)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    day.MaxValue = 31;
                    break;
                case 2:
                    if ((year.CurrentValue % 4) == 0)
                    {
                        day.MaxValue = 29;
                    }
                    else
                    {
                        day.MaxValue = 28;
                    }
                    break;
                default:
                    day.MaxValue = 30;
                    break;
            }

        }

        #endregion

        #region overrides
        /// <summary>
        /// The hardware or header back action behaves like Cancel: the presenter's date is not
        /// changed.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        #endregion

        #region Localization Implementation
        /// <summary>
        /// The header text is a fixed string that is not looked up through StringService. The field
        /// labels are upper-cased and the button captions lower-cased after lookup, so the case is
        /// the same whatever case the string table returns.
        /// </summary>
        protected override void UpdateStrings()
        {
            //Update header
            HeaderBlock.Text = "SET DATE";

            monthLabel.Text = StringService.GetString("Month").ToUpper();
            dayLabel.Text = StringService.GetString("Day").ToUpper();
            yearLabel.Text = StringService.GetString("Year").ToUpper();
            

            done.Text = StringService.GetString("OK").ToLower();
            cancel.Text = StringService.GetString("Cancel").ToLower();


        }
        #endregion
    }
}
