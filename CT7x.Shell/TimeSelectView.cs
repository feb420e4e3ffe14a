/*
 * Lets the user pick an hour and minute and passes the result to the shared AdminPresenter as the
 * current time. Each activation loads the presenter's CurrentTime into the hour and minute
 * selectors and applies its 12/24-hour setting. The four arrow buttons only scroll those
 * selectors. Done builds a TimeSpan from the two selected values, passes it to SetCurrentTime and
 * navigates back, while Cancel and the header back button navigate back without saving.
 */
using CT7x.Shell.Controls;
using PC600.Infrastructure.Services;
using PC600.Infrastructure.Shared;
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
	public partial class TimeSelectView : BaseView
	{
		AdminPresenter Presenter;
		public TimeSelectView()
		{
			Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<AdminPresenter>();

			InitializeComponent();            
			InitializeView();            
		}

		public override void OnActivated()
		{
			// Layout is suspended while both selectors and the AM/PM mode change, then resumed
			// once.
			this.SuspendLayout();
			// Reloaded on each activation, so reopening the view shows the presenter's time at
			// that moment, not an earlier unsaved pick.
			var t = Presenter.CurrentTime;
			hour.CurrentValue = t.Hour;            
			minute.CurrentValue = t.Minute;
			// Also set in InitializeControls; repeating it here picks up a clock-format change
			// made after the view was built.
			hour.UseAMPM = !Presenter.Use24HourClock;
			this.ResumeLayout();
		}

		protected override void InitializeControls()
		{
			Watermark = null;

			hour.Font = this.GraphicsService.Fonts.NumericSelectorPrimary;
			hour.AMPMFont = this.GraphicsService.Fonts.NumericSelectorSecondary;
			hour.BorderColor = this.GraphicsService.Colors.TextColor;
			hour.BackColor = System.Drawing.Color.Black;
			hour.ForeColor = this.GraphicsService.Colors.TextColor;
			hour.UseAMPM = !Presenter.Use24HourClock;

			minute.Font = this.GraphicsService.Fonts.NumericSelectorPrimary;
			minute.BorderColor = this.GraphicsService.Colors.TextColor;
			minute.BackColor = System.Drawing.Color.Black;
			minute.ForeColor = this.GraphicsService.Colors.TextColor;
			// Minutes are limited to 0 through 59 and shown with a two-digit format string.
			minute.FormatString = "00";
			minute.MinValue = 0;
			minute.MaxValue = 59;

			minuteUp.BackColor = System.Drawing.Color.Black;
			minuteUp.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			minuteUp.ForeColor = this.GraphicsService.Colors.TextColor;
			minuteUp.UpImage = this.GraphicsService.Images.General.UpOnBlack;
			minuteUp.DownImage = this.GraphicsService.Images.General.UpOnTheme;
			// Press-and-hold is enabled on all four arrow buttons; each Click handler calls
			// ScrollUp or ScrollDown on its own selector.
			minuteUp.EnablePressAndHold = true;
			minuteUp.Click += minuteUp_Click;

			minuteDown.BackColor = System.Drawing.Color.Black;
			minuteDown.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			minuteDown.ForeColor = this.GraphicsService.Colors.TextColor;
			minuteDown.UpImage = this.GraphicsService.Images.General.DownOnBlack;
			minuteDown.DownImage = this.GraphicsService.Images.General.DownOnTheme;
			minuteDown.EnablePressAndHold = true;
			minuteDown.Click += minuteDown_Click;

			hourUp.BackColor = System.Drawing.Color.Black;
			hourUp.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			hourUp.ForeColor = this.GraphicsService.Colors.TextColor;
			hourUp.UpImage = this.GraphicsService.Images.General.UpOnBlack;
			hourUp.DownImage = this.GraphicsService.Images.General.UpOnTheme;
			hourUp.EnablePressAndHold = true;
			hourUp.Click += hourUp_Click;

			hourDown.BackColor = System.Drawing.Color.Black;
			hourDown.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			hourDown.ForeColor = this.GraphicsService.Colors.TextColor;
			hourDown.UpImage = this.GraphicsService.Images.General.DownOnBlack;
			hourDown.DownImage = this.GraphicsService.Images.General.DownOnTheme;
			hourDown.EnablePressAndHold = true;
			hourDown.Click += hourDown_Click;

			cancel.BackColor = System.Drawing.Color.Black;
			cancel.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			cancel.ForeColor = this.GraphicsService.Colors.TextColor;
			cancel.Font = this.GraphicsService.Fonts.Normal14pt;
			cancel.Click += cancel_Click;

			done.BackColor = System.Drawing.Color.Black;
			done.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			done.ForeColor = this.GraphicsService.Colors.TextColor;
			done.Font = this.GraphicsService.Fonts.Normal14pt;
			done.Click += done_Click;

			HeaderBlock.Visible = true;
			NotificationBar.Visible = true;
			MenuBar.Visible = false;
		}

		void done_Click(object sender, EventArgs e)
		{
			// Seconds are always zero; hour 14 and minute 5, for example, give 14:05:00. The hour
			// is used exactly as the selector reports it.
			var t = new TimeSpan(hour.CurrentValue, minute.CurrentValue, 0);

			Presenter.SetCurrentTime(t);

			Presenter.NavigateBack();
		}

		void cancel_Click(object sender, EventArgs e)
		{
			// Nothing is saved, the same as the back button.
			Presenter.NavigateBack();
		}

		protected override void OnBackClick(object sender, EventArgs e)
		{
			Presenter.NavigateBack();
		}

		void hourDown_Click(object sender, EventArgs e)
		{
			hour.ScrollDown();
		}

		void hourUp_Click(object sender, EventArgs e)
		{
			hour.ScrollUp();
		}

		void minuteDown_Click(object sender, EventArgs e)
		{
			minute.ScrollDown();
		}

		void minuteUp_Click(object sender, EventArgs e)
		{
			minute.ScrollUp();
		}

		protected override void UpdateStrings()
		{
			HeaderBlock.Text = "SET TIME";
			// OK and Cancel come from the string service in lower case, and the AM/PM text uses
			// its designators.
			done.Text = StringService.GetString("OK").ToLower();
			cancel.Text = StringService.GetString("Cancel").ToLower();

			hour.AMString = StringService.AMDesignator;
			hour.PMString = StringService.PMDesignator;
		}
	}
}
