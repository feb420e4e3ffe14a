/*
 * Provides an on-screen numeric keypad that derived views use to build PIN entry screens. The ten
 * digit buttons share one click handler, which appends the button's Tag digit to PIN up to
 * MaxPINLength. The delete button trims the last character, and the OK button passes the current
 * PIN to the virtual OnPinEntered. Within this class m_pin is assigned only by the PIN setter,
 * which calls the virtual OnPINChanged so a subclass such as ChangePINView can redraw its display.
 * OnActivated clears the PIN each time the view is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CT7x.Shell.Controls;

namespace CT7x.Shell
{
	public class PINEntryBaseView : BaseView
	{
		/// <summary>
		/// The parameterless form always shows the phone-style letters under the digits;
		/// ChangePINView uses the other constructor with true, which gives the same result.
		/// </summary>
		public PINEntryBaseView()
		{
			ShowLetters = true;

			InitializeComponent();

			this.InitializeView();

			// The limit is set after the controls are built; ChangePINView assigns 8 again after
			// this constructor returns, so a subclass that wants another limit must set it in its
			// own constructor.
			MaxPINLength = 8;
		}

		public PINEntryBaseView(bool showLetters)
		{
			ShowLetters = showLetters;

			InitializeComponent();

			this.InitializeView();

			MaxPINLength = 8;
		}

		/// <summary>
		/// Initializes anything specific to this view
		/// </summary>
		protected override void InitializeControls()
		{
			//Setting up pins
			pin1.Tag = pin1.Text = "1";
			if(ShowLetters)
				pin0.SecondaryText = String.Empty;

			pin1.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin1.BackColor = GraphicsService.Colors.PINButtonBack;
			pin1.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin1.Font = GraphicsService.Fonts.PINButtonPrimary;

			// Letter captions are assigned only when ShowLetters is true; when it is false,
			// SecondaryText keeps the button's default.
			pin2.Tag = pin2.Text = "2";
			if(ShowLetters)
				pin2.SecondaryText = "ABC";

			pin2.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin2.BackColor = GraphicsService.Colors.PINButtonBack;
			pin2.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin2.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin2.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin3.Tag = pin3.Text = "3";
			if (ShowLetters)
				pin3.SecondaryText = "DEF";

			pin3.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin3.BackColor = GraphicsService.Colors.PINButtonBack;
			pin3.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin3.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin3.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin4.Tag = pin4.Text = "4";
			if (ShowLetters)
				pin4.SecondaryText = "GHI";

			pin4.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin4.BackColor = GraphicsService.Colors.PINButtonBack;
			pin4.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin4.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin4.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin5.Tag = pin5.Text = "5";
			if (ShowLetters)
				pin5.SecondaryText = "JKL";

			pin5.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin5.BackColor = GraphicsService.Colors.PINButtonBack;
			pin5.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin5.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin5.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin6.Tag = pin6.Text = "6";
			if (ShowLetters)
				pin6.SecondaryText = "MNO";

			pin6.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin6.BackColor = GraphicsService.Colors.PINButtonBack;
			pin6.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin6.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin6.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin7.Tag = pin7.Text = "7";
			if (ShowLetters)
				pin7.SecondaryText = "PQRS";

			pin7.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin7.BackColor = GraphicsService.Colors.PINButtonBack;
			pin7.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin7.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin7.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin8.Tag = pin8.Text = "8";
			if (ShowLetters)
				pin8.SecondaryText = "TUV";
			
			pin8.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin8.BackColor = GraphicsService.Colors.PINButtonBack;
			pin8.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin8.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin8.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			pin9.Tag = pin9.Text = "9";
			if (ShowLetters)
				pin9.SecondaryText = "WXYZ";

			pin9.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin9.BackColor = GraphicsService.Colors.PINButtonBack;
			pin9.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin9.Font = GraphicsService.Fonts.PINButtonPrimary;
			pin9.SecondaryFont = GraphicsService.Fonts.PINButtonSecondary;

			// Tag holds the digit string that pinNumber_Click appends, so Tag and Text must stay
			// equal for the button to type what it shows.
			pin0.Tag = pin0.Text = "0";
			if (ShowLetters)
				pin0.SecondaryText = String.Empty;

			pin0.ForeColor = GraphicsService.Colors.PINButtonFore;
			pin0.BackColor = GraphicsService.Colors.PINButtonBack;
			pin0.ActiveColor = GraphicsService.Colors.ThemeColor;

			pin0.Font = GraphicsService.Fonts.PINButtonPrimary;

			// The OK and delete buttons get no Tag and are wired to their own handlers, so they
			// never reach pinNumber_Click.
			pinSpecialRight.Text = "OK";
			pinSpecialRight.ForeColor = GraphicsService.Colors.PINButtonFore;
			pinSpecialRight.BackColor = GraphicsService.Colors.PINButtonBack;
			pinSpecialRight.ActiveColor = GraphicsService.Colors.ThemeColor;

			pinSpecialRight.Font = GraphicsService.Fonts.PINButtonPrimary;

			pinSpecialLeft.Image = GraphicsService.Images.General.DeleteUp;
			pinSpecialLeft.DownImage = GraphicsService.Images.General.DeleteDown;
			pinSpecialLeft.ForeColor = GraphicsService.Colors.PINButtonFore;
			pinSpecialLeft.BackColor = GraphicsService.Colors.PINButtonBack;
			pinSpecialLeft.ActiveColor = GraphicsService.Colors.ThemeColor;

			//Other events
			pin1.Click += new EventHandler(pinNumber_Click);
			pin2.Click += new EventHandler(pinNumber_Click);
			pin3.Click += new EventHandler(pinNumber_Click);
			pin4.Click += new EventHandler(pinNumber_Click);
			pin5.Click += new EventHandler(pinNumber_Click);
			pin6.Click += new EventHandler(pinNumber_Click);
			pin7.Click += new EventHandler(pinNumber_Click);
			pin8.Click += new EventHandler(pinNumber_Click);
			pin9.Click += new EventHandler(pinNumber_Click);
			pin0.Click += new EventHandler(pinNumber_Click);

			pinSpecialLeft.Click += new EventHandler(pinSpecialLeft_Click);
			pinSpecialRight.Click += new EventHandler(pinSpecialRight_Click);

			//Header block
			HeaderBlock.Visible = true;

			//Notification bar
			NotificationBar.Visible = true;

			//Menu bar
			MenuBar.Visible = false;
		}

		/// <summary>
		/// Called whenever the view is shown.
		/// </summary>
		public override void OnActivated()
		{
			// The value goes through the setter, so a non-empty PIN left from an earlier visit
			// fires OnPINChanged with "" and the subclass display is cleared.
			PIN = String.Empty;
		}

		/// <summary>
		/// Helper method for handling the end of a pin.
		/// </summary>
		/// <param name="pin">The pin that was entered.</param>
		public virtual void OnPinEntered(String pin)
		{
		}

		/// <summary>
		/// Helper method for any code that needs to execute on pin change
		/// </summary>
		/// <param name="pin">The pin that was entered.</param>
		public virtual void OnPINChanged(String pin)
		{
		}

		/// <summary>
		/// The PIN is handed over as is, with no length check and without being cleared, so an
		/// empty string can reach OnPinEntered.
		/// </summary>
		private void pinSpecialRight_Click(Object sender, EventArgs e)
		{
			OnPinEntered(PIN);
		}

		void pinSpecialLeft_Click(object sender, EventArgs e)
		{
			// Without this guard, Substring(0, -1) on an empty PIN would throw
			// ArgumentOutOfRangeException.
			if (PIN.Length == 0)
				return;

			// For example, "1234" becomes "123", and the setter then reports the shorter value.
			PIN = PIN.Substring(0, PIN.Length - 1);
		}

		/// <summary>
		/// Backing field for PIN property.
		/// </summary>
		String m_pin;

		/// <summary>
		/// The displayable pin.
		/// </summary>
		public String PIN
		{
			get
			{
				// Callers see "" before the first assignment, while the setter compares against
				// the raw field, so the first assignment of "" still counts as a change.
				return m_pin ?? String.Empty;
			}
			set
			{
				if (m_pin == value)
					return;

				m_pin = value;
				// The getter is passed rather than value, so assigning null reports "" to
				// OnPINChanged.
				OnPINChanged(PIN);
			}
		}

		/// <summary>
		/// Whether letters are shown or not on the pin buttons
		/// </summary>
		private Boolean ShowLetters { get; set; }

		/// <summary>
		/// All ten digit buttons share this handler and are told apart only by their Tag.
		/// </summary>
		private void pinNumber_Click(Object sender, EventArgs e)
		{
			// With MaxPINLength 8, a press at length 7 appends the eighth digit and a press at
			// length 8 is ignored.
			if (PIN.Length + 1 <= MaxPINLength)
				PIN += (sender as Control).Tag as String;
		}

		/// <summary>
		/// The maximum allowed length of the pin
		/// </summary>
		protected Int32 MaxPINLength { get; set; }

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
			// Standard dispose pattern: the designer container is released only on an explicit
			// Dispose, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a 3 by 4 grid of 100x75 buttons, with columns at x 417, 529 and 641 (112 apart)
		/// and rows at y 74, 161, 248 and 335 (87 apart). The bottom row is delete, 0 and OK, and
		/// TabIndex runs 0 to 11 in reading order.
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
			// PINEntryBaseView
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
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
			this.Name = "PINEntryBaseView";
			this.Size = new Size(800, 480);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The fields are declared in designer creation order; focus order comes from TabIndex, not
		/// from this order.
		/// </summary>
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
	}
}
