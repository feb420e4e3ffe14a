/*
 * Shows and edits the relay's mode and pulse duration, passing every change straight to the shared
 * AdminPresenter. OnActivated reads the presenter's RelayMode and RelayDurationSeconds into the
 * radio buttons and number selector, and the click handlers write user changes back to those same
 * properties. updateViewMode is the one place that ties the checked mode to which duration and
 * schedule controls are shown; both activation and each radio click use it. Handlers added in
 * InitializeControls are removed again in ReleaseResources.
 */
using System;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell {
    /// <summary>
    /// AdminSignalView
    ///     Handles the mode for the PC/R's GPIO relay
    /// </summary>
    public partial class AdminSignalView : BaseView {
        /// <summary>
        /// Fetched with GetOrAdd from the root service container, so this view works on the same
        /// presenter instance as any other view that asks for AdminPresenter the same way, such as
        /// AdminSignalScheduleView.
        /// </summary>
        private AdminPresenter Presenter;

        #region Constructor
        public AdminSignalView() {
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();
            InitializeComponent();
            InitializeView();
        }
        #endregion

        #region Private Initialization code
        /// <summary>
        /// Boot strap the initial state of the UI
        /// </summary>
        protected override void InitializeControls() {
            Watermark = null;
            // Relay operations
            lblRelayMode.Font = GraphicsService.Fonts.Normal20pt;
            // The group-header block further down assigns these two label fonts again, so
            // PunchListHeaders is the font that actually shows.
            lblDurationSecs.Font = lblSignalEvents.Font = GraphicsService.Fonts.Normal16pt;
            // Radio buttons
            rbtnDoorAccess.Font = rbtnOff.Font = rbtnSignal.Font = GraphicsService.Fonts.Normal16pt;
            // Push buttons
            btnSchedule.Font = btnTest.Font = GraphicsService.Fonts.Normal16pt;
            // Seconds
            secs.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            // Duration up/down
            secsUp.UpImage = GraphicsService.Images.General.UpOnBlack;
            secsDown.UpImage = GraphicsService.Images.General.DownOnBlack;
            secsUp.DownImage = GraphicsService.Images.General.UpOnTheme;
            secsDown.DownImage = GraphicsService.Images.General.DownOnTheme;
            secsDown.ActiveColor = secsUp.ActiveColor = GraphicsService.Colors.ThemeColor;
            // Both arrow buttons raise Click, which secsChange_Click turns into one ScrollDown or
            // ScrollUp step of the selector each time.
            secsDown.EnablePressAndHold = secsUp.EnablePressAndHold = true;

            // Number Selector
            secs.BorderColor = GraphicsService.Colors.TextColor;
            secs.BackColor = GraphicsService.Colors.ViewBack;
            secs.ForeColor = GraphicsService.Colors.TextColor;
            // The "00" format pads single digits, so a value of 5 is drawn as 05, matching the
            // 01-99 range written in lblDurationSecs by UpdateStrings.
            secs.FormatString = "00";
            secs.MinValue = 1; secs.MaxValue = 99;
            secs.AllowRollover = true;
            secs.AudibleClickEnabled = false;

            // Group headers
            lblSignalEvents.Font = lblDurationSecs.Font = GraphicsService.Fonts.PunchListHeaders;

            // Colors
            lblSignalEvents.BackColor = lblDurationSecs.BackColor =
                lblRelayMode.BackColor = GraphicsService.Colors.ViewBack;
            lblSignalEvents.ForeColor = lblDurationSecs.ForeColor =
                GraphicsService.Colors.ThemeColor;
            lblRelayMode.ForeColor = GraphicsService.Colors.TextColor;
            rbtnSignal.BackColor = rbtnOff.BackColor = rbtnDoorAccess.BackColor = GraphicsService.Colors.ViewBack;
            rbtnSignal.ForeColor = rbtnOff.ForeColor = rbtnDoorAccess.ForeColor = GraphicsService.Colors.TextColor;
            btnSchedule.BackColor = btnTest.BackColor = GraphicsService.Colors.ViewBack;
            btnSchedule.ForeColor = btnTest.ForeColor = GraphicsService.Colors.TextColor;
            btnSchedule.ActiveColor = btnTest.ActiveColor = GraphicsService.Colors.ThemeColor;

            // Text align
            lblDurationSecs.TextAlign = lblSignalEvents.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            // This view uses the header block
            HeaderBlock.Visible = true; NotificationBar.Visible = true;
            // Also hide the menu bar, since we now have our own back button
            MenuBar.Visible = false;

            // Register for press and holds
            secsDown.Click += new EventHandler(secsChange_Click);
            secsUp.Click += new EventHandler(secsChange_Click);
            // Register radio button events
            rbtnSignal.Click += new EventHandler(RadioButtonChanged);
            rbtnOff.Click += new EventHandler(RadioButtonChanged);
            rbtnDoorAccess.Click += new EventHandler(RadioButtonChanged);
            btnSchedule.Click += new EventHandler(onScheduleSignals);
            btnTest.Click += new EventHandler(onTest);
        }
        #endregion

        /// <summary>
        /// Each line builds a new delegate for the same method on this instance; delegate equality
        /// makes it remove the handler added in InitializeControls.
        /// </summary>
        protected override void ReleaseResources() {
            btnTest.Click -= new EventHandler(onTest);
            btnSchedule.Click -= new EventHandler(onScheduleSignals);
            rbtnDoorAccess.Click -= new EventHandler(RadioButtonChanged);
            rbtnOff.Click -= new EventHandler(RadioButtonChanged);
            rbtnSignal.Click -= new EventHandler(RadioButtonChanged);
            secsDown.Click -= new EventHandler(secsChange_Click);
            secsUp.Click -= new EventHandler(secsChange_Click);
            base.ReleaseResources();
        }

        public override void OnActivated() {
            // The layout is suspended so that changing the visibility of up to seven controls and
            // setting the selector value cause one layout pass at ResumeLayout.
            SuspendLayout();

            // Both values are read again on every activation, so the screen shows the presenter's
            // current state rather than what it showed last time.
            updateViewMode(Presenter.RelayMode);
            secs.CurrentValue = Presenter.RelayDurationSeconds;

            ResumeLayout();
            base.OnActivated();
        }

        #region Update
        /// <summary>
        /// Sets the three radio buttons' Checked values itself, so exactly one is checked
        /// afterwards, then shows or hides the dependent controls; SignalCtrls and AllCtrls list
        /// the same seven controls.
        /// </summary>
        private void updateViewMode(RelayMode rm) {
            Control[] SignalCtrls = new Control[] { lblDurationSecs, secs, secsDown, secsUp, btnTest, 
                                                    btnSchedule, lblSignalEvents};
            Control[] DoorAccessCtrls = new Control[] { lblDurationSecs, secs, secsDown, secsUp, btnTest};
            Control[] SignalOnlyCtrls = new Control[] { btnSchedule, lblSignalEvents};
            Control[] AllCtrls = new Control[] { lblDurationSecs, secs, secsDown, secsUp, btnTest,
                                                 btnSchedule, lblSignalEvents};
            // Example: moving from Signal to DoorAccess keeps the five duration and test controls
            // visible and hides btnSchedule and lblSignalEvents. A RelayMode value matching no
            // case leaves checks and visibility unchanged.
            switch (rm) {
                case RelayMode.Off:
                    rbtnDoorAccess.Checked = false;
                    rbtnSignal.Checked = false; rbtnOff.Checked = true;
                    foreach (Control c in AllCtrls)
                        c.Visible = false;
                    break;

                case RelayMode.Signal:
                    rbtnDoorAccess.Checked = false;
                    rbtnSignal.Checked = true; rbtnOff.Checked = false;
                    foreach (Control c in SignalCtrls)
                        c.Visible = true;
                    break;

                case RelayMode.DoorAccess:
                    rbtnDoorAccess.Checked = true;
                    rbtnSignal.Checked = false; rbtnOff.Checked = false;
                    foreach (Control c in DoorAccessCtrls)
                        c.Visible = true;
                    foreach (Control c in SignalOnlyCtrls)
                        c.Visible = false;
                    break;
            }
        }
        #endregion

        #region Button Handlers
        /// <summary>
        /// Fires the relay on demand, then calls DisableViewTimeout as the other input handlers
        /// here do.
        /// </summary>
        private void onTest(object sender, EventArgs e) {
            Presenter.FireRelay();
            NavigationService.DisableViewTimeout();
        }
        /// <summary>
        /// Opens the signal schedule screen through the presenter; unlike the other handlers this
        /// one does not call DisableViewTimeout.
        /// </summary>
        private void onScheduleSignals(object sender, EventArgs e) {
            Presenter.ShowRelaySignalSchedule();
        }

        /// <summary>
        /// The selector is stepped first and its CurrentValue is then copied to the presenter, so
        /// the presenter receives the value after the selector has applied its MinValue, MaxValue
        /// and rollover settings.
        /// </summary>
        private void secsChange_Click(object sender, EventArgs e) {
            if (sender == secsDown)
                secs.ScrollDown();
            else if (sender == secsUp)
                secs.ScrollUp();
            NavigationService.DisableViewTimeout();
            Presenter.RelayDurationSeconds = secs.CurrentValue;
        }

        /// <summary>
        /// Event handler for the relay mode radio buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonChanged(object sender, EventArgs e) {
            // Starts at Off, so a sender that is none of the three radio buttons ends up setting
            // the relay to Off.
            RelayMode rm = RelayMode.Off;
            NavigationService.DisableViewTimeout();
            if (sender == rbtnOff)
                rm = RelayMode.Off;
            else if (sender == rbtnDoorAccess)
                rm = RelayMode.DoorAccess;
            else if (sender == rbtnSignal)
                rm = RelayMode.Signal;
            // The view is updated before the presenter is assigned, so the visible controls match
            // the new mode even if the property setter is slow.
            updateViewMode(rm);

            Presenter.RelayMode = rm;
        }

        protected override void OnBackClick(object sender, EventArgs e) { Presenter.NavigateBack(); }

        #region Localize
        /// <summary>
        /// Tweaks the strings for this view
        /// </summary>
        protected override void UpdateStrings() {
            // The "(01-99)" text mirrors secs.MinValue and secs.MaxValue set in
            // InitializeControls; both need changing together.
            HeaderBlock.Text = "SIGNAL-DOOR ACCESS";
            lblRelayMode.Text = "Relay Mode";
            lblDurationSecs.Text = "DURATION SECONDS (01-99)";
            lblSignalEvents.Text = "SIGNAL EVENTS";
            btnTest.Text = "test";
            btnSchedule.Text = "schedule";
            rbtnDoorAccess.Text = "Door Access";
            rbtnOff.Text = "Off";
            rbtnSignal.Text = "Signal";
        }
        #endregion
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components is only disposed when disposing is true, that is, from an explicit
            // Dispose call rather than from finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
