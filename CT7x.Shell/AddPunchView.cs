/*
 * Shows an hour and minute picker for adding a punch for the presenter's supervised employee on
 * one day, and passes the chosen time to the presenter. The presenter is fetched before the
 * designer and view setup calls, and InitializeControls later reads its 24-hour clock setting. A
 * caller sets PunchDate to fill the day caption and preset both selectors. The arrow buttons
 * scroll the selectors, done sends the picked time to ConfirmAddPunch, and cancel or the back
 * button leave through NavigateBack.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class AddPunchView : BaseView
    {
        /// <summary>
        /// Obtained through GetOrAdd on the root work item's services rather than constructed by
        /// this view.
        /// </summary>
        private SupervisorPresenter Presenter;

        public AddPunchView()
        {
            this.Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            InitializeComponent();
            this.InitializeView();
        }

        /// <summary>
        /// Write-only: the date part feeds the caption, and only Hour and Minute preset the
        /// selectors, so seconds are dropped.
        /// </summary>
        public DateTime PunchDate
        {
            set
            {
                // The localized day name is followed by a two-digit month, day and year, so a
                // Tuesday punch reads as that day's name and then something like "03/04/25".
                this.instructions.Text = string.Format("{0} {1}", StringService.GetDayOfWeekString(value.DayOfWeek), value.ToString("MM/dd/yy"));

                this.hour.CurrentValue = value.Hour;
                this.minute.CurrentValue = value.Minute;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
        }

        protected override void InitializeControls()
        {
            this.Watermark = null;

            this.hour.Font = base.GraphicsService.Fonts.NumericSelectorPrimary;
            this.hour.AMPMFont = base.GraphicsService.Fonts.NumericSelectorSecondary;
            this.hour.BorderColor = base.GraphicsService.Colors.TextColor;
            this.hour.BackColor = Color.Black;
            this.hour.ForeColor = base.GraphicsService.Colors.TextColor;
            // The hour selector shows AM and PM only when the presenter does not use a 24-hour
            // clock.
            this.hour.UseAMPM = !this.Presenter.Use24HourClock;

            this.minute.Font = base.GraphicsService.Fonts.NumericSelectorPrimary;
            this.minute.BorderColor = base.GraphicsService.Colors.TextColor;
            this.minute.BackColor = Color.Black;
            this.minute.ForeColor = base.GraphicsService.Colors.TextColor;
            // With the range 0 to 59 and the "00" format, a minute of 5 shows as "05".
            this.minute.FormatString = "00";
            this.minute.MinValue = 0;
            this.minute.MaxValue = 59;

            this.minuteUp.BackColor = Color.Black;
            this.minuteUp.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.minuteUp.ForeColor = base.GraphicsService.Colors.TextColor;
            this.minuteUp.UpImage = base.GraphicsService.Images.General.UpOnBlack;
            this.minuteUp.DownImage = base.GraphicsService.Images.General.UpOnTheme;
            // Press and hold is turned on for the four arrow buttons but not for cancel or done.
            this.minuteUp.EnablePressAndHold = true;
            this.minuteUp.Click += new EventHandler(minuteUp_Click);

            this.minuteDown.BackColor = Color.Black;
            this.minuteDown.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.minuteDown.ForeColor = base.GraphicsService.Colors.TextColor;
            this.minuteDown.UpImage = base.GraphicsService.Images.General.DownOnBlack;
            this.minuteDown.DownImage = base.GraphicsService.Images.General.DownOnTheme;
            this.minuteDown.EnablePressAndHold = true;
            this.minuteDown.Click += new EventHandler(minuteDown_Click);

            this.hourUp.BackColor = Color.Black;
            this.hourUp.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.hourUp.ForeColor = base.GraphicsService.Colors.TextColor;
            this.hourUp.UpImage = base.GraphicsService.Images.General.UpOnBlack;
            this.hourUp.DownImage = base.GraphicsService.Images.General.UpOnTheme;
            this.hourUp.EnablePressAndHold = true;
            this.hourUp.Click += new EventHandler(hourUp_Click);

            this.hourDown.BackColor = Color.Black;
            this.hourDown.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.hourDown.ForeColor = base.GraphicsService.Colors.TextColor;
            this.hourDown.UpImage = base.GraphicsService.Images.General.DownOnBlack;
            this.hourDown.DownImage = base.GraphicsService.Images.General.DownOnTheme;
            this.hourDown.EnablePressAndHold = true;
            this.hourDown.Click += new EventHandler(hourDown_Click);

            this.instructions.Font = base.GraphicsService.Fonts.PageInstructions;
            this.instructions.ForeColor = base.GraphicsService.Colors.TextColor;
            
            this.cancel.BackColor = Color.Black;
            this.cancel.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.cancel.ForeColor = base.GraphicsService.Colors.TextColor;
            this.cancel.Font = base.GraphicsService.Fonts.Normal14pt;
            this.cancel.Click += new EventHandler(cancel_Click);

            this.done.BackColor = Color.Black;
            this.done.ActiveColor = base.GraphicsService.Colors.ThemeColor;
            this.done.ForeColor = base.GraphicsService.Colors.TextColor;
            this.done.Font = base.GraphicsService.Fonts.Normal14pt;
            this.done.Click += new EventHandler(done_Click);

            this.hourLabel.Font = base.GraphicsService.Fonts.PunchListHeaders;
            this.hourLabel.ForeColor = base.GraphicsService.Colors.ThemeColor;

            this.minuteLabel.Font = base.GraphicsService.Fonts.PunchListHeaders;
            this.minuteLabel.ForeColor = base.GraphicsService.Colors.ThemeColor;

            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

        private void done_Click(object sender, EventArgs e)
        {
            // Only a time of day is built here, with seconds fixed at zero, so hour 14 and minute
            // 5 give 14:05:00. The date given through PunchDate is not part of this value.
            TimeSpan newTime = new TimeSpan(hour.CurrentValue, minute.CurrentValue, 0);
            Presenter.ConfirmAddPunch(newTime);
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves without calling ConfirmAddPunch, the same way the back button does.
            this.Presenter.NavigateBack();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.Presenter.NavigateBack();
        }

        private void hourDown_Click(object sender, EventArgs e)
        {
            this.hour.ScrollDown();
        }

        private void hourUp_Click(object sender, EventArgs e)
        {
            this.hour.ScrollUp();
        }

        private void minuteDown_Click(object sender, EventArgs e)
        {
            this.minute.ScrollDown();
        }

        private void minuteUp_Click(object sender, EventArgs e)
        {
            this.minute.ScrollUp();
        }

        protected override void UpdateStrings()
        {
            // This depends on the presenter already having a supervised employee when strings are
            // refreshed.
            this.HeaderBlock.Text = this.Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
            this.HeaderBlock.SecondaryText = "Add Punch";
            this.hourLabel.Text = "HOUR";
            this.minuteLabel.Text = "MINUTE";

            this.done.Text = "add";
            this.cancel.Text = "cancel";

            // The AM and PM designators come from StringService on every string refresh, so the
            // hour selector follows the current language.
            this.hour.AMString = StringService.AMDesignator;
            this.hour.PMString = StringService.PMDesignator;
        }
    }
}
