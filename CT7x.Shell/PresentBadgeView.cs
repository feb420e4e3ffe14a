/*
 * Collects a new badge number for the supervised employee, typed on the keypad or taken from a
 * presented badge. Typed characters are echoed into pinDisplay through OnPINChanged. A completed
 * entry goes to the supervisor presenter to confirm the badge replacement. Going back stops the
 * badge wait, and releasing the view ends it.
 */
using System;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using System.Drawing;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class PresentBadgeView : PINEntryBaseView
    {
        private SupervisorPresenter Presenter;

        public PresentBadgeView() {
            // Caps keypad entry at ten characters; it is set in the constructor, before any
            // control setup runs.
            this.MaxPINLength = 10;
        }

        protected override void InitializeControls() {
            // The presenter and the designer controls are created here rather than in the
            // constructor; InitializeComponent must run before the styling below touches
            // badgeLabel, pinDisplay and badgePicture.
            Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            InitializeComponent();
            base.InitializeControls();

            // setup fonts
            this.badgeLabel.Font = GraphicsService.Fonts.SettingsText;
            this.badgeLabel.ForeColor = GraphicsService.Colors.TextColor;
            this.badgeLabel.BackColor = GraphicsService.Colors.ViewBack;
			this.Watermark = null;
            pinDisplay.Font = GraphicsService.Fonts.PinDisplay10;
            pinDisplay.ForeColor = GraphicsService.Colors.TextColor;
            pinDisplay.BackColor = Color.Black;
            pinDisplay.BorderColor = GraphicsService.Colors.ThemeColor;
            pinDisplay.BorderWidth = 2;
            pinDisplay.TextOffset = new Point(-1, -7);
            pinDisplay.TextAlign = HorizontalAlignment.Center;

            this.badgePicture.Image = GraphicsService.Images.Settings.PresentBadge;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

		public override void OnPINChanged(string pin)
        {
            // Mirrors each change of the typed entry straight into the bordered display.
            pinDisplay.Text = pin;
        }

        public override void OnPinEntered(string pin) {
            // The entered number is passed on as typed; the presenter decides whether the badge is
            // replaced.
            Presenter.ConfirmReplaceEmployeeBadge(pin);
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Back only tells the presenter to stop waiting; ReleaseResources still ends the wait
            // separately.
            Presenter.StopWaitingForBadge();
        }

        /// <summary>
        /// However the screen is left (back, a timeout, home), the badge wait ends with it.
        /// </summary>
        protected override void ReleaseResources()
        {
            Presenter.EndBadgeWait();
            base.ReleaseResources();
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "ADD BADGE";
            HeaderBlock.SecondaryText = Presenter.SupervisedEmployee.GetDisplayableName();
            this.badgeLabel.Text = "Enter new badge number\r\nwith keypad or present badge";
        }
    }
}
