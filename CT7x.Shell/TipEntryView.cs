/*
 * Captures a money amount as a string of digits through the PIN entry base view and shows it with
 * an implied decimal point. OnPINChanged reformats the display after each change. OnPinEntered
 * turns the final digits into a decimal scaled by AmountDecimals and hands it to the presenter
 * together with that digit count.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;


namespace CT7x.Shell
{
    /// <summary>
    /// Capture an amount
    /// </summary>
    public partial class TipEntryView : PINEntryBaseView, INonStackableView
    {
        HomePresenter Presenter;
        public int AmountDecimals { get; set; }

        public TipEntryView()
            : base(false)
        {
            // Up to eight digits; with two decimals the largest amount is 999999.99.
            MaxPINLength = 8;
            BackCount = 1;
            AmountDecimals = 2;
        }

        public int BackCount { get; set; }


        public override void OnActivated()
        {
            if (Presenter.Context.ActiveUser == null)
            {
                Presenter.ShowHomeView();
            }
        }

        protected override void InitializeControls()
        {
            // The presenter is fetched here rather than in the constructor, so it stays null until
            // InitializeControls has run; the designer controls are created before the styling
            // below touches them.
            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();

            InitializeComponent();
            base.InitializeControls();
            pinLabel.Font = GraphicsService.Fonts.SettingsText;
            pinLabel.ForeColor = GraphicsService.Colors.TextColor;
            pinLabel.BackColor = GraphicsService.Colors.ViewBack;

            Watermark = null;

            pinDisplay.Font = GraphicsService.Fonts.PinDisplay10;
            pinDisplay.ForeColor = GraphicsService.Colors.TextColor;
            pinDisplay.BackColor = System.Drawing.Color.Black;
            pinDisplay.BorderColor = GraphicsService.Colors.ThemeColor;
            pinDisplay.BorderWidth = 2;
            pinDisplay.TextOffset = new System.Drawing.Point(-1, -7);

            pinDisplay.TextAlign = HorizontalAlignment.Right;

            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        /// <summary>
        /// When Changed, change the display
        /// </summary>
        /// <param name="Pin"></param>
        public override void OnPINChanged(string Pin)
        {
            // Null or empty input leaves the display blank rather than showing a zero amount.
            string newPin = string.Empty;
            if (!string.IsNullOrEmpty(Pin))
            {
                // Example with two decimals: "12345" shows as "123.45" and "5" shows as ".05",
                // because input no longer than the decimals gives an empty whole part and a
                // fraction filled with leading zeros.
                string pin1 = Pin.Length > AmountDecimals ? Pin.Substring(0, Pin.Length - AmountDecimals) : "";
                string pin2 = Pin.Length > AmountDecimals ? Pin.Substring(Pin.Length - AmountDecimals, AmountDecimals) : Pin.PadLeft(AmountDecimals, '0');
                // With AmountDecimals 0 the whole input becomes pin1, pin2 is empty and no point
                // is added, so "123" shows as "123".
                newPin = string.Format("{0}{2}{1}", pin1, pin2, AmountDecimals > 0 ? "." : "");
            }
            pinDisplay.Text = newPin;
        }

        /// <summary>
        /// When entered, add the amount
        /// </summary>
        /// <param name="pin"></param>
        public override void OnPinEntered(string pin)
        {
            // The digits are parsed as a whole number and then scaled, so "1250" with two decimals
            // becomes 12.50, and "12500" with three becomes 12.500.
            var pinValue = Convert.ToDecimal(pin);
            switch (AmountDecimals) 
            {
                case 1:
                    pinValue /= 10;
                    break;
                case 2:
                    pinValue /= 100;
                    break;
                case 0:
                    break;
                default:
                    // Other counts divide by a power of ten, so three decimals divide by 1000.
                    pinValue /= (decimal)Math.Pow(10, AmountDecimals);
                    break;
            }

            Presenter.AddAmount(pinValue, AmountDecimals);
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Back returns home without adding any amount.
            Presenter.ShowHomeView();
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "AMOUNT ENTRY";
            // Reads the active user's name; OnActivated sends the view home when there is no
            // active user.
            HeaderBlock.SecondaryText = Presenter.Context.ActiveUser.GetDisplayableName();
            pinLabel.Text = "Enter Amount";
        }
    }
}
