/*
 * An on-screen keypad for typing a network address. Keypad characters and the period button append
 * to the text shown in enteredText, and backspace removes the last character. That label's text,
 * read and written through Text, is the only copy of the entry. OK raises Accepted and the back
 * action raises Cancelled. The view neither checks nor stores the address; the handlers of those
 * events read Text themselves.
 */
using System;
using System.Windows.Forms;


namespace CT7x.Shell
{
    public partial class NetworkAddressEntryView : BaseView
    {
        public NetworkAddressEntryView()
        {
            //If you are using the designer, put the designer calls in a separate method
            // from the constructor. If you put calls to the designer methods in the 
            // constructor the designer will not operate correctly.
            InitializeComponent();

            //Initialize the view (called in a separate method from se the designer methods do not 
            // operate incorrectly by getting called repeatedly
            InitializeView();
        }

        #region Initializers

        /// <summary>
        /// Wires the keypad, period, OK and backspace handlers, then calls Reset so that editing
        /// starts from an empty entry.
        /// </summary>
        protected override void InitializeControls()
        {
            Watermark = null;

            //Configure the entered text box
            enteredText.Font = GraphicsService.Fonts.Normal24pt;
            enteredText.ForeColor = GraphicsService.Colors.TextColor;
            enteredText.BackColor = GraphicsService.Colors.ViewBack;
            enteredText.BorderColor = GraphicsService.Colors.ThemeColor;
            enteredText.BorderWidth = 2;
            enteredText.TextAlign = HorizontalAlignment.Center;
            
            numberKeypad.ForeColor = GraphicsService.Colors.TextColor;
            numberKeypad.BackColor = GraphicsService.Colors.ViewBack;
            numberKeypad.ActiveColor = GraphicsService.Colors.ThemeColor;
            numberKeypad.Font = GraphicsService.Fonts.Normal20pt;
            numberKeypad.Visible = true;
            numberKeypad.KeyPress += Keypad_KeyPress;

            //Configure the period button
            period.Font = GraphicsService.Fonts.Normal16pt;
            period.ForeColor = GraphicsService.Colors.TextColor;
            period.BackColor = GraphicsService.Colors.ViewBack;
            period.ActiveColor = GraphicsService.Colors.ThemeColor;
            period.Text = ".";
            period.Click += period_Click;

            //Configure the OK button
            ok.Font = GraphicsService.Fonts.Normal16pt;
            ok.ForeColor = GraphicsService.Colors.TextColor;
            ok.BackColor = GraphicsService.Colors.ViewBack;
            ok.ActiveColor = GraphicsService.Colors.ThemeColor;
            ok.Text = "OK";
            ok.Click += ok_Click;

            backspace.Image = GraphicsService.Images.General.DeleteUp;
            backspace.DownImage = GraphicsService.Images.General.DeleteDown;
            backspace.ForeColor = GraphicsService.Colors.TextColor;
            backspace.BackColor = GraphicsService.Colors.ViewBack;
            backspace.ActiveColor = GraphicsService.Colors.ThemeColor;
            backspace.Click += backspace_Click;

            //Clear out the entered text
            Reset();
            //Configure common shell elements
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        /// <summary>
        /// Periods are appended without the 15-character check that Keypad_KeyPress applies to
        /// keypad input.
        /// </summary>
        private void period_Click(object sender, EventArgs e)
        {
            Text = Text + '.';
        }

        /// <summary>
        /// The empty check is needed because Substring(0, -1) would throw. For example, "10.1"
        /// becomes "10.".
        /// </summary>
        private void backspace_Click(object sender, EventArgs e)
        {
            if(Text.Length == 0)
                return;

            Text = Text.Substring(0, Text.Length - 1);
        }

        /// <summary>
        /// The view is the sender, so a handler can read the entered address from its Text
        /// property.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            Accepted.Fire(this, EventArgs.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads and writes enteredText directly, so whatever is assigned here is what the user
        /// sees and edits.
        /// </summary>
        public String Text
        {
            get
            {
                return enteredText.Text;
            }

            set
            {
                enteredText.Text = value;
            }
        }

        /// <summary>
        /// Empties the entry. A caller reusing the view for a new address has to call this itself,
        /// since only InitializeControls calls it here.
        /// </summary>
        public void Reset()
        {
            Text = String.Empty;
        }

        /// <summary>
        /// Keypad characters are appended only while Text is shorter than 15 characters. Once it
        /// holds 15, further key presses are dropped.
        /// </summary>
        private void Keypad_KeyPress(object sender, OpenNETCF.GenericEventArgs<char> e)
        {
            if (Text.Length < 15)
            {
                Text = Text + e.Value;
            }
        }

        #endregion

        #region overrides
        /// <summary>
        /// Backing out does not clear Text, so the entry stays as typed until Reset is called.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            Cancelled.Fire(this, EventArgs.Empty);
        }
        #endregion

        #region Localization Implementation
        /// <summary>
        /// Left empty: the period and OK captions are fixed in InitializeControls, and the header
        /// text comes from whoever sets Title.
        /// </summary>
        protected override void UpdateStrings()
        {
        }
        #endregion
    }
}
