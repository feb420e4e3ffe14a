using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC;

using CT7x.Shell.Controls;

namespace CT7x.Shell
{
	/// <summary>
	/// Supervisor screen that shows the typed digits and submits them as the chosen employee's new
	/// PIN.
	/// </summary>
	public class ChangePINView : PINEntryBaseView
	{
		/// <summary>
		/// Shows letter captions on the digit keys and keeps the 8-digit limit.
		/// </summary>
		public ChangePINView()
			: base(true)
		{
			MaxPINLength = 8;
		}

		SupervisorPresenter Presenter;

		/// <summary>
		/// Initializes anything specific to this view
		/// </summary>
		protected override void InitializeControls()
		{
			// Resolves the presenter first, since UpdateStrings and the OK and back handlers
			// dereference it. This view's labels are created before they are styled below.
			Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
			this.InitializeComponent();
			base.InitializeControls();

			pinLabel.Font = GraphicsService.Fonts.SettingsText;
			pinLabel.ForeColor = GraphicsService.Colors.TextColor;
			pinLabel.BackColor = GraphicsService.Colors.ViewBack;
			Watermark = null;

			pinDisplay.Font = GraphicsService.Fonts.PinDisplay10;
			pinDisplay.ForeColor = GraphicsService.Colors.TextColor;
			pinDisplay.BackColor = Color.Black;
			pinDisplay.BorderColor = GraphicsService.Colors.ThemeColor;
			pinDisplay.BorderWidth = 2;
			pinDisplay.TextOffset = new Point(-1, -7);
			pinDisplay.TextAlign = HorizontalAlignment.Center;

			//Header block
			HeaderBlock.Visible = true;

			//Notification bar
			NotificationBar.Visible = true;

			//Menu bar
			MenuBar.Visible = false;
		}

		/// <summary>
		/// Helper method for any code that needs to execute on pin change
		/// </summary>
		/// <param name="pin">The pin that was entered.</param>
		public override void OnPINChanged(String pin)
		{
			// Shows the digits unmasked.
			this.pinDisplay.Text = pin;
		}

		public override void OnPinEntered(String pin)
		{
			// Sends whatever was typed, including an empty PIN.
			Presenter.ConfirmReplaceEmployeePIN(pin);
		}

		protected override void OnBackClick(Object sender, EventArgs e)
		{
			// Back tells the presenter to stop waiting for a PIN.
			Presenter.StopWaitingForPIN();
		}

		/// <summary>
		/// Updates language strings
		/// </summary>
		protected override void UpdateStrings()
		{
			HeaderBlock.Text = "ADD PIN";
			// Needs a supervised employee already set; a null one would throw here.
			HeaderBlock.SecondaryText = Presenter.SupervisedEmployee.GetDisplayableName();
			pinLabel.Text = "Enter new PIN";
		}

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
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pinLabel = new Label();
			this.pinDisplay = new MetroLabel();
			this.SuspendLayout();
			// 
			// pinLabel
			// 
			this.pinLabel.ForeColor = Color.White;
			this.pinLabel.Location = new Point(56, 306);
			this.pinLabel.Name = "pinLabel";
			this.pinLabel.Size = new Size(344, 64);
			this.pinLabel.Text = "enter pin";
			this.pinLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// pinDisplay
			// 
			this.pinDisplay.Location = new Point(56, 192);
			this.pinDisplay.Name = "pinDisplay";
			this.pinDisplay.Size = new Size(344, 98);
			this.pinDisplay.TabIndex = 16;
			// 
			// ChangePINView
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
			this.Controls.Add(this.pinDisplay);
			this.Controls.Add(this.pinLabel);
			this.Name = "ChangePINView";
			this.Size = new Size(800, 480);
			this.ResumeLayout(false);
		}

		private Label pinLabel;
		private MetroLabel pinDisplay;
	}
}
