/*
 * A touch keypad screen collects a numeric PIN, shows it masked with asterisks, and on OK hands it
 * to a shared presenter for individual user validation. The constructor gets the presenter, builds
 * the designer controls, then runs InitializeView. InitializeControls styles the buttons, binds
 * the clock labels to presenter properties and wires one handler for all ten digits, plus delete
 * and OK handlers. Before validation, the entered code is compared with reserved codes. A match
 * shuts the shell down, creates sample data, changes mode or toggles idle detection instead of
 * validating. OnActivated clears the entry and refreshes the clock labels each time the view is
 * shown.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Fingerprint;
using CT7x.Shell.Controls;
using PC600.Infrastructure.Constants;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;

namespace CT7x.Shell
{
    /// <summary>
    /// The keypad view keeps the entered digits in one private string. Its masked display, the
    /// length limit and the reserved-code checks all work from that string.
    /// </summary>
    public class PINEntryView : BaseView
    {
        #region SecretKeys
        /// <summary>
        /// The length of the entered PIN string can never be greater
        /// than this length. Prevents keypad entry of ridiculously
        /// long PIN codes
        /// </summary>
        private const int MAX_PIN_LENGTH = 8;

        /// <summary>
        /// Performs a process explorer start followed by a shutdown of the shell. The code is the
        /// "SecretExitPIN" setting; without one there is no such exit.
        /// </summary>
        private static readonly string PIN_SECRET_EXIT = ConfigurationManager.AppSettings["SecretExitPIN"] ?? string.Empty;

        /// <summary>
        /// Debug only PIN to create sample data
        /// </summary>
        private const string PIN_CREATE_DATA = "55555";

        /// <summary>
        /// Debug only PIN to change the active mode
        /// </summary>
        private const string PIN_CHANGE_MODE = "55554";

        private const string WIFI_MODE = "9434";
        #endregion

        #region Controls
        private MetroPINButton pin1;
        private MetroPINButton pin2;
        private MetroPINButton pin3;
        private MetroPINButton pin6;
        private MetroPINButton pin5;
        private MetroPINButton pin4;
        private MetroPINButton pinSpecialRight;
        private MetroPINButton pin0;
        private MetroPINButton pinSpecialLeft;
        private MetroPINButton pin9;
        private MetroPINButton pin8;
        private MetroPINButton pin7;
        private MetroLabel timeLabel;
        private Label ampmLabel;
        private MetroLabel pinDisplay;
        private Label credentialPrompt;
        #endregion
        #region Private props

        /// <summary>
        /// GetOrAdd returns the presenter already registered in the root work item's services, or
        /// creates and registers one. Every view built this way therefore shares one presenter and
        /// its state.
        /// </summary>
        private PINPresenter Presenter { get; set; }

        #endregion

        #region Constructor
        public PINEntryView()
        {
            // The presenter is assigned before anything else, because the label bindings and the
            // handlers read this.Presenter.
            this.Presenter = RootWorkItem.Services.GetOrAdd<PINPresenter>();
            // The controls must exist before InitializeControls dereferences every button and
            // label field.
            InitializeComponent();
            this.InitializeView();
        }

        /// <summary>
        /// Each digit button's Tag and Text are set to the same digit string. pinNumber_Click
        /// appends the Tag, so the shown label and the entered digit cannot drift apart.
        /// </summary>
        protected override void InitializeControls()
        {
            this.SuspendLayout();

            // The chained assignment stores "1" in Text and then the same string in Tag.
            this.pin1.Tag = this.pin1.Text = "1";
            this.pin1.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin1.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin1.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin1.Font = this.GraphicsService.Fonts.PINButtonPrimary;

            this.pin2.Tag = this.pin2.Text = "2";
            this.pin2.SecondaryText = "ABC";
            this.pin2.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin2.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin2.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin2.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin2.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin3.Tag = this.pin3.Text = "3";
            this.pin3.SecondaryText = "DEF";
            this.pin3.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin3.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin3.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin3.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin3.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin4.Tag = this.pin4.Text = "4";
            this.pin4.SecondaryText = "GHI";
            this.pin4.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin4.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin4.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin4.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin4.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin5.Tag = this.pin5.Text = "5";
            this.pin5.SecondaryText = "JKL";
            this.pin5.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin5.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin5.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin5.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin5.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin6.Tag = this.pin6.Text = "6";
            this.pin6.SecondaryText = "MNO";
            this.pin6.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin6.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin6.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin6.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin6.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin7.Tag = this.pin7.Text = "7";
            this.pin7.SecondaryText = "PQRS";
            this.pin7.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin7.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin7.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin7.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin7.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin8.Tag = this.pin8.Text = "8";
            this.pin8.SecondaryText = "TUV";
            this.pin8.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin8.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin8.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin8.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin8.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin9.Tag = this.pin9.Text = "9";
            this.pin9.SecondaryText = "WXYZ";
            this.pin9.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin9.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin9.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin9.Font = this.GraphicsService.Fonts.PINButtonPrimary;
            this.pin9.SecondaryFont = this.GraphicsService.Fonts.PINButtonSecondary;

            this.pin0.Tag = this.pin0.Text = "0";
            this.pin0.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pin0.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pin0.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pin0.Font = this.GraphicsService.Fonts.PINButtonPrimary;

            // this button is used for the PIN special mode key            
            this.pinSpecialRight.Text = "OK";
            this.pinSpecialRight.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pinSpecialRight.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pinSpecialRight.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.pinSpecialRight.Font = this.GraphicsService.Fonts.PINButtonPrimary;

            // this button is used for the PIN clear button.
            this.pinSpecialLeft.Image = this.GraphicsService.Images.General.DeleteUp;
            this.pinSpecialLeft.DownImage = this.GraphicsService.Images.General.DeleteDown;
            this.pinSpecialLeft.ForeColor = this.GraphicsService.Colors.PINButtonFore;
            this.pinSpecialLeft.BackColor = this.GraphicsService.Colors.PINButtonBack;
            this.pinSpecialLeft.ActiveColor = this.GraphicsService.Colors.ThemeColor;

            // Time Label. Use the Presenter string properties to localize format
            this.ampmLabel.Font = this.GraphicsService.Fonts.PinEntryAMPM;
            this.ampmLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            // A binding keeps the label in step with the presenter's AMPMString property whenever
            // the presenter reports a change.
            this.ampmLabel.DataBindings.Add("Text", this.Presenter, "AMPMString");
            this.timeLabel.Font = this.GraphicsService.Fonts.PinEntryTime;
            this.timeLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            this.timeLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            this.timeLabel.TextOffset = new Point(-5, -39);
            this.timeLabel.TextAlign = HorizontalAlignment.Left;
            // TimeString is bound the same way. OnActivated also sets both labels directly, so
            // they are current when the view appears.
            this.timeLabel.DataBindings.Add("Text", this.Presenter, "TimeString");

            // pin entry display
            this.pinDisplay.Font = this.GraphicsService.Fonts.PinDisplay8;
            this.pinDisplay.ForeColor = this.GraphicsService.Colors.TextColor;
            this.pinDisplay.BackColor = this.GraphicsService.Colors.ViewBack;
            this.pinDisplay.BorderColor = this.GraphicsService.Colors.ThemeColor;
            this.pinDisplay.BorderWidth = 2;
            this.pinDisplay.TextOffset = new Point(-1, -7);
            this.pinDisplay.TextAlign = HorizontalAlignment.Center;

            // All ten digit buttons share one handler, which tells them apart by the sender's Tag.
            this.pin1.ButtonPressed += this.pinNumber_Click;
            this.pin2.ButtonPressed += this.pinNumber_Click;
            this.pin3.ButtonPressed += this.pinNumber_Click;
            this.pin4.ButtonPressed += this.pinNumber_Click;
            this.pin5.ButtonPressed += this.pinNumber_Click;
            this.pin6.ButtonPressed += this.pinNumber_Click;
            this.pin7.ButtonPressed += this.pinNumber_Click;
            this.pin8.ButtonPressed += this.pinNumber_Click;
            this.pin9.ButtonPressed += this.pinNumber_Click;
            this.pin0.ButtonPressed += this.pinNumber_Click;
            // Delete and OK have their own handlers. They carry no Tag, so they never reach the
            // digit handler.
            this.pinSpecialLeft.ButtonPressed += this.pinSpecialLeft_Click;
            this.pinSpecialRight.ButtonPressed += this.pinSpecialRight_Click;            
            
            this.credentialPrompt.Font = this.GraphicsService.Fonts.PinCredentialPrompt;
            this.credentialPrompt.ForeColor = this.GraphicsService.Colors.TextColor;
            // This screen shows the header and the notification bar but hides the menu bar.
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;

            this.ResumeLayout();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.Presenter.NavigateBack();
        }


        /// <summary>
        /// Runs each time the view becomes active. It resets the entry so no digits from an earlier
        /// visit remain.
        /// </summary>
        public override void OnActivated()
        {
            this.SuspendLayout();

            //Call this after activating the view so the buffers are cleared from the last navigation message
            this.NotificationBar.ResetBuffers();

            // This goes through the PIN setter, so the asterisk display is cleared too. If PIN is
            // already empty, the setter returns early and leaves the display as it is.
            this.PIN = String.Empty;
            // In 24-hour mode the AM/PM label is hidden. Otherwise it is shown and filled from the
            // presenter.
            if (this.Presenter.Use24HourClock)
            {
                this.ampmLabel.Visible = false;
            }
            else
            {
                this.ampmLabel.Visible = true;
                this.ampmLabel.Text = this.Presenter.AMPMString;
            }

            this.timeLabel.Text = this.Presenter.TimeString;
            this.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// These fixed strings replace the designer's placeholder text. The placeholder is "PM" on
        /// credentialPrompt.
        /// </summary>
        protected override void UpdateStrings()
        {
            // header bar
            this.HeaderBlock.Text = "IDENTIFICATION";

            // credential prompt
            this.credentialPrompt.Text = "Enter PIN or present credentials";
        }

        /// <summary>
        /// OK first tests the reserved codes. When one matches, it is acted on and no validation
        /// happens. The entered PIN is not cleared here.
        /// </summary>
        private void pinSpecialRight_Click(object sender)
        {
            if (CheckSpecialCode()) { return; }

            // The whole entry is passed as an individual validation, even when it is empty.
            this.Presenter.PINEntered(this.PIN, UserValidationTypes.Individual);
        }

        /// <summary>
        /// Removes the last digit, for example "1234" becomes "123".
        /// </summary>
        private void pinSpecialLeft_Click(object sender)
        {
            // With an empty entry, Substring(0, -1) would throw ArgumentOutOfRangeException, so
            // the press is ignored.
            if (this.PIN.Length == 0) return;

            this.PIN = this.PIN.Substring(0, this.PIN.Length - 1);
        }

        /// <summary>
        /// m_pin is the backing string for the entered digits and starts empty, never null.
        /// </summary>
        private string m_pin = string.Empty;
        /// <summary>
        /// The display is only redrawn when the value really changes. It always shows one asterisk
        /// per digit, for example "4821" appears as "****".
        /// </summary>
        private string PIN
        {
            get { return this.m_pin; }
            set
            {
                if (this.m_pin == value)
                {
                    return;
                }
                this.m_pin = value;

                this.pinDisplay.Text = new string('*', this.PIN.Length);
            }
        }

        /// <summary>
        /// Appends the pressed button's digit. At most MAX_PIN_LENGTH digits are accepted, with one
        /// exception for the configured exit code.
        /// </summary>
        private void pinNumber_Click(object sender)
        {
            // The sender is cast to Control and its Tag read as the digit string set in
            // InitializeControls.
            var senderTag = ((Control)sender).Tag as String;

            // For example, with 7 digits entered, 7 + 1 = 8 <= 8, so the digit is added. With 8
            // digits, 9 > 8, so it falls to the else branch.
            if (this.PIN.Length + 1 <= MAX_PIN_LENGTH)
            {
                this.PIN += senderTag;
            }
            else
            {
                // only allow characters when they could produce the SecretKeys key sequence.
                // Prevents PIN from becoming too long and never evaluating
                if (this.Presenter.CurrentNavigationType == NavigationType.TakeHomeUpload
                    && PIN_SECRET_EXIT.StartsWith(PIN + senderTag))
                {
                    this.PIN += senderTag;
                }
            }
        }

        /// <summary>
        /// Returns true when the current PIN matched a reserved code and was acted on, so the
        /// caller skips validation. The debugger-only codes are checked first, then the configured
        /// exit code, then the idle-detection code.
        /// </summary>
        private bool CheckSpecialCode()
        {
            // These three codes are only recognised while a debugger is attached. Otherwise they
            // fall through and may be validated as ordinary PINs.
            if (Debugger.IsAttached)
            {
                if (this.PIN == "8675309")
                {
                    // The shutdown flag is set and the fingerprint service is disposed before the
                    // exit. The ?. operator covers the case where no FingerprintService is
                    // registered and Get returns null.
                    this.Presenter.Context.ShutdownRequested = true;
                    var fp = RootWorkItem.Services.Get<FingerprintService>();
                    fp?.Dispose();
                    Application2.Exit();

                    return true;
                }
                if (PIN == PIN_CREATE_DATA)
                {
                    this.Presenter.PopulateSampleData();
                    return true;
                }
                if (PIN == PIN_CHANGE_MODE)
                {
                    this.Presenter.ChangeActiveMode();
                    return true;
                }
            }

            // The length test means an empty setting can never match, not even an empty entry.
            if (PIN_SECRET_EXIT.Length > 0 && PIN == PIN_SECRET_EXIT)
            {
                try
                {
                    // Any failure to start explorer is swallowed, and the shutdown below still
                    // goes ahead.
                    Process.Start(@"\windows\explorer.exe", null);
                }
                catch
                {
                    // ignore errors
                }
                // This blocks the UI thread for one second before the shutdown flag is set and the
                // application exits.
                System.Threading.Thread.Sleep(1000);
                this.Presenter.Context.ShutdownRequested = true;
                Application2.Exit();
                return true;
            }


            // This code is checked whether or not a debugger is attached. Each match flips the
            // presenter's idle detection between its two states.
            if (PIN == "528436")
            {
                this.Presenter.ToggleScreenIdleDetection();
                return true;
            }


            // no special code match was found
            return false;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit Dispose call. It
            // may be null if no components were added.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base class always gets its own cleanup, whatever the value of disposing.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer method - required to support the designer
        /// It must contain the same contents as the old InitializeComponent()
        /// </summary>
        private void InitializeComponent()
        {
            this.pin1 = new MetroPINButton();
            this.pin2 = new MetroPINButton();
            this.pin3 = new MetroPINButton();
            this.pin6 = new MetroPINButton();
            this.pin5 = new MetroPINButton();
            this.pin4 = new MetroPINButton();
            this.pinSpecialRight = new MetroPINButton();
            this.pin0 = new MetroPINButton();
            this.pinSpecialLeft = new MetroPINButton();
            this.pin9 = new MetroPINButton();
            this.pin8 = new MetroPINButton();
            this.pin7 = new MetroPINButton();
            this.timeLabel = new MetroLabel();
            this.ampmLabel = new Label();
            this.pinDisplay = new MetroLabel();
            this.credentialPrompt = new Label();
            this.SuspendLayout();
            // 
            // pin1
            // 
            this.pin1.Location = new Point(417, 74);
            this.pin1.Name = "pin1";
            this.pin1.Size = new Size(100, 75);
            this.pin1.TabIndex = 0;
            // 
            // pin2
            // 
            this.pin2.Location = new Point(529, 74);
            this.pin2.Name = "pin2";
            this.pin2.Size = new Size(100, 75);
            this.pin2.TabIndex = 1;
            // 
            // pin3
            // 
            this.pin3.Location = new Point(641, 74);
            this.pin3.Name = "pin3";
            this.pin3.Size = new Size(100, 75);
            this.pin3.TabIndex = 2;
            // 
            // pin6
            // 
            this.pin6.Location = new Point(641, 161);
            this.pin6.Name = "pin6";
            this.pin6.Size = new Size(100, 75);
            this.pin6.TabIndex = 5;
            // 
            // pin5
            // 
            this.pin5.Location = new Point(529, 161);
            this.pin5.Name = "pin5";
            this.pin5.Size = new Size(100, 75);
            this.pin5.TabIndex = 4;
            // 
            // pin4
            // 
            this.pin4.Location = new Point(417, 161);
            this.pin4.Name = "pin4";
            this.pin4.Size = new Size(100, 75);
            this.pin4.TabIndex = 3;
            // 
            // pinSpecialRight
            // 
            this.pinSpecialRight.Location = new Point(641, 335);
            this.pinSpecialRight.Name = "pinSpecialRight";
            this.pinSpecialRight.Size = new Size(100, 75);
            this.pinSpecialRight.TabIndex = 11;
            // 
            // pin0
            // 
            this.pin0.Location = new Point(529, 335);
            this.pin0.Name = "pin0";
            this.pin0.Size = new Size(100, 75);
            this.pin0.TabIndex = 10;
            // 
            // pinSpecialLeft
            // 
            this.pinSpecialLeft.Location = new Point(417, 335);
            this.pinSpecialLeft.Name = "pinSpecialLeft";
            this.pinSpecialLeft.Size = new Size(100, 75);
            this.pinSpecialLeft.TabIndex = 9;
            // 
            // pin9
            // 
            this.pin9.Location = new Point(641, 248);
            this.pin9.Name = "pin9";
            this.pin9.Size = new Size(100, 75);
            this.pin9.TabIndex = 8;
            // 
            // pin8
            // 
            this.pin8.Location = new Point(529, 248);
            this.pin8.Name = "pin8";
            this.pin8.Size = new Size(100, 75);
            this.pin8.TabIndex = 7;
            // 
            // pin7
            // 
            this.pin7.Location = new Point(417, 248);
            this.pin7.Name = "pin7";
            this.pin7.Size = new Size(100, 75);
            this.pin7.TabIndex = 6;
            // 
            // timeLabel
            // 
            this.timeLabel.Location = new Point(107, 89);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new Size(288, 108);
            this.timeLabel.TabIndex = 13;
            // 
            // ampmLabel
            // 
            this.ampmLabel.Font = new Font("Segoe WP", 24F, FontStyle.Regular);
            this.ampmLabel.ForeColor = Color.White;
            this.ampmLabel.Location = new Point(51, 158);
            this.ampmLabel.Name = "ampmLabel";
            this.ampmLabel.Size = new Size(64, 42);
            this.ampmLabel.Text = "PM";
            // 
            // pinDisplay
            // 
            this.pinDisplay.Location = new Point(51, 203);
            this.pinDisplay.Name = "pinDisplay";
            this.pinDisplay.Size = new Size(344, 98);
            this.pinDisplay.TabIndex = 15;
            // 
            // credentialPrompt
            // 
            this.credentialPrompt.Font = new Font("Segoe WP", 24F, FontStyle.Regular);
            this.credentialPrompt.ForeColor = Color.White;
            this.credentialPrompt.Location = new Point(51, 304);
            this.credentialPrompt.Name = "credentialPrompt";
            this.credentialPrompt.Size = new Size(344, 42);
            this.credentialPrompt.Text = "PM";
            // 
            // PINEntryView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Controls.Add(this.credentialPrompt);
            this.Controls.Add(this.pinDisplay);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.ampmLabel);
            this.Controls.Add(this.pinSpecialRight);
            this.Controls.Add(this.pin0);
            this.Controls.Add(this.pinSpecialLeft);
            this.Controls.Add(this.pin9);
            this.Controls.Add(this.pin8);
            this.Controls.Add(this.pin7);
            this.Controls.Add(this.pin6);
            this.Controls.Add(this.pin5);
            this.Controls.Add(this.pin4);
            this.Controls.Add(this.pin3);
            this.Controls.Add(this.pin2);
            this.Controls.Add(this.pin1);
            this.Name = "PINEntryView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);           
        }

        #endregion
    }
}
