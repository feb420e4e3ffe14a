/*
 * Lets the user pick one of ten fingers to enroll for the employee being managed. The ten nail
 * buttons sit in an array whose position equals the FingerID value, so a click, a template's
 * finger index and the selection all use the same number. Clicks go through SelectedFinger, which
 * marks one free button Selected and resets any other Selected one. On activation, the presenter's
 * templates mark taken fingers InUse and may propose a default. The painted caption names the
 * chosen finger, and Next hands it to the presenter to start enrollment.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
	class FingerprintSelectionView : BaseView
	{
		private System.ComponentModel.IContainer components;
		private PictureBox fpLeftHand;
		private PictureBox fpRightHand;
		private MetroButton btnNext;
		private FingerNailButton nail0;
		private FingerNailButton nail1;
		private FingerNailButton nail2;
		private FingerNailButton nail3;
		private FingerNailButton nail4;
		private FingerNailButton nail7;
		private FingerNailButton nail5;
		private FingerNailButton nail6;
		private FingerNailButton nail8;
		private FingerNailButton nail9;

		private FingerprintPresenter Presenter { get; set; }
		/// <summary>
		/// Slot i holds the button for FingerID i. The constructor fills it in numeric order, not
		/// field order, since nail7 is declared before nail5.
		/// </summary>
		FingerNailButton[] nailButtons = new FingerNailButton[10];
		private FingerID selectedFinger = FingerID.Unknown;

		public FingerprintSelectionView()
		{
			Presenter = RootWorkItem.Services.GetOrAdd <FingerprintPresenter>();
			InitializeComponent();

			// InitializeControls loops over this array to wire clicks, so every slot has to be
			// filled before that code runs, or it meets a null entry.
			nailButtons[0] = nail0;
			nailButtons[1] = nail1;
			nailButtons[2] = nail2;
			nailButtons[3] = nail3;
			nailButtons[4] = nail4;
			nailButtons[5] = nail5;
			nailButtons[6] = nail6;
			nailButtons[7] = nail7;
			nailButtons[8] = nail8;
			nailButtons[9] = nail9;

			InitializeView();

			this.Font = this.GraphicsService.Fonts.Normal16pt;
		}

		protected override void OnBackClick(object sender, EventArgs e)
		{
			Presenter.NavigateBack();
		}

		protected override void InitializeControls()
		{
			this.SuspendLayout();

			#region View.Stylize
			this.Watermark = null;
			this.HeaderBlock.Visible = true;
			this.NotificationBar.Visible = true;
			this.MenuBar.Visible = false;

            btnNext.Font = this.GraphicsService.Fonts.Normal14pt;
            btnNext.BackColor = this.GraphicsService.Colors.ViewBack;
            btnNext.ForeColor = this.GraphicsService.Colors.TextColor;
            btnNext.ActiveColor = this.GraphicsService.Colors.ThemeColor;

           
			#endregion

			#region InitializeControls
			btnNext.Click += new System.EventHandler(this.btnNext_Click);
			
			fpLeftHand.Image = this.GraphicsService.Images.Fingerprints.LeftHand;
			fpRightHand.Image = this.GraphicsService.Images.Fingerprints.RightHand;

			foreach (var nb in nailButtons)
			{
				// Every nail starts Empty and shares one handler that finds its index by
				// reference.
				nb.Content = FingerNailButton.ButtonContent.Empty;
				nb.Click += new EventHandler(nail_Click);
			}
			#endregion

			this.ResumeLayout();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
		
			// SelectedFinger can still be Unknown here, for example when two or more live
			// templates exist and no nail was tapped.
			Presenter.BeginEnrollment(false, SelectedFinger);
		}

		public override void OnActivated()
		{
            var fingerTemplates = Presenter.GetFingerprintsForManagedEmployee().ToArray();

            // In re-enrollment the finger being replaced is proposed first. Only the other
            // non-deleted templates with a known index are then marked InUse, so the replaced
            // finger stays selectable. The early return skips the default rules below.
            if (Presenter.ReenrollTemplate != null)
            {
                FingerID reenrollID = (FingerID)Presenter.ReenrollTemplate.FingerIndex;
                SelectedFinger = reenrollID;
                
                for (int i = 0; i < fingerTemplates.Count(); i++)
                {
                    if (fingerTemplates[i].FingerID != Presenter.ReenrollTemplate.FingerID && !fingerTemplates[i].IsDeleted)
                    {
                        FingerID index = (FingerID)fingerTemplates[i].FingerIndex;
                        
                        if (index != FingerID.Unknown)
                        {
                            int ftn = (int)index;
                            nailButtons[ftn].Content = FingerNailButton.ButtonContent.InUse;
                        }
                    }
                }

                return;
            }

		    // Deleted templates stay in the array but are ignored for counting and marking.
		    int savedFingerprints = 0;
            foreach (IFingerprintFMD ftemplate in fingerTemplates)
            {
                if (ftemplate.IsDeleted == false)
                {
                    savedFingerprints++;
                }
            }
            
            // No live templates means RightIndex is proposed. With two or more, each is marked in
            // use and no default is chosen.
            if (savedFingerprints == 0)
            {
                SelectedFinger = FingerID.RightIndex;
            }
            else if (savedFingerprints == 1)
            {
                // The single live finger is marked InUse and its mirror, 9 - index, is proposed.
                // For example, index 6 proposes 3 and index 0 proposes 9.
                FingerID index = (FingerID)fingerTemplates.First(t => !t.IsDeleted).FingerIndex;
                if (index != FingerID.Unknown)
                {
                    int ftn = (int)index;
                    nailButtons[ftn].Content = FingerNailButton.ButtonContent.InUse;
                    SelectedFinger = (FingerID)(9 - ftn);
                }
            }
            else
            {
                // The filter drops Unknown indices, because they cannot address a slot in
                // nailButtons.
                foreach (IFingerprintFMD ftemplate in fingerTemplates.Where(t => !t.IsDeleted && (FingerID)t.FingerIndex != FingerID.Unknown))
                {
                    nailButtons[ftemplate.FingerIndex].Content = FingerNailButton.ButtonContent.InUse;
                }
            }
		}

		public FingerID SelectedFinger
		{
			get { return selectedFinger; }
			set 
			{ 
				// Setting the current value does nothing. If the target button is InUse,
				// selectedFinger keeps its old value, but other Selected buttons are still reset
				// to Empty.
				if(value == selectedFinger)
					return;

				this.SuspendLayout();

				for (int i = 0; i < nailButtons.Length; i++)
				{
					if ((int)value == i)
					{
						if (nailButtons[i].Content != FingerNailButton.ButtonContent.InUse)
						{
							nailButtons[i].Content = FingerNailButton.ButtonContent.Selected;
							selectedFinger = value;
						}
					}
					else
					{
						if(nailButtons[i].Content == FingerNailButton.ButtonContent.Selected)
							nailButtons[i].Content = FingerNailButton.ButtonContent.Empty;
					}
				}

				this.ResumeLayout();
				// Refresh repaints the view, so OnPaint redraws the caption for the new finger.
				this.Refresh();
			}
		}

		void nail_Click(object sender, EventArgs e)
		{
			
			for (int i = 0; i < nailButtons.Length; i++)
			{
			    // The loop matches the sender against each slot, so the slot index becomes the
			    // FingerID.
			    if (sender != nailButtons[i]) continue;
			    SelectedFinger = (FingerID) i;
			    return;
			}
		}

		/// <summary>
		/// The caption sits centred in a 206-pixel-wide box at x 580, the same column and width as
		/// the Next button at y 382, and is drawn only when a finger is chosen.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			using (SolidBrush sb = new SolidBrush(Color.White))
			{
				e.Graphics.DrawString("Select finger to register", 
					GraphicsService.Fonts.Bold24pt, sb, 78, 62);

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				RectangleF rectangle = new RectangleF(580,210,206,130);

				if (SelectedFinger != FingerID.Unknown)
				{
                    string fingerDescription = EnumHelper.GetDescription(SelectedFinger);
                    // Thumb descriptions get no trailing "Finger" line. Every other finger gets a
                    // third line.
                    if (SelectedFinger == FingerID.LeftThumb || SelectedFinger == FingerID.RightThumb)
                    {
                        e.Graphics.DrawString("Registering\r\n" + fingerDescription, GraphicsService.Fonts.Normal24pt, sb,
                                          rectangle, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString("Registering\r\n" + fingerDescription + "\r\nFinger", GraphicsService.Fonts.Normal24pt, sb,
                        rectangle, sf);
                    }
				}
			}
		}

		protected override void UpdateStrings()
		{
			// The header shows the presenter's managed employee, so that employee must be set
			// before the strings are updated.
			HeaderBlock.Text = Presenter.EmployeeBeingManaged.GetDisplayableName();
			HeaderBlock.SecondaryText = "Fingerprint";
			btnNext.Text = "next";
		}

		protected override void Dispose(bool disposing)
		{
			// Only designer-owned components are disposed here. The base class handles the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout on an 800 by 480 surface. The nails are placed over the two hand
		/// pictures, nail0 to nail4 on the left and nail5 to nail9 on the right.
		/// </summary>
		private void InitializeComponent()
		{
			this.fpLeftHand = new PictureBox();
			this.fpRightHand = new PictureBox();
			this.btnNext = new MetroButton();
			this.nail0 = new FingerNailButton();
			this.nail1 = new FingerNailButton();
			this.nail2 = new FingerNailButton();
			this.nail3 = new FingerNailButton();
			this.nail4 = new FingerNailButton();
			this.nail7 = new FingerNailButton();
			this.nail5 = new FingerNailButton();
			this.nail6 = new FingerNailButton();
			this.nail8 = new FingerNailButton();
			this.nail9 = new FingerNailButton();
			this.SuspendLayout();
			// 
			// fpLeftHand
			// 
			this.fpLeftHand.BackColor = Color.DimGray;
			this.fpLeftHand.Location = new Point(54, 173);
			this.fpLeftHand.Name = "fpLeftHand";
			this.fpLeftHand.Size = new Size(242, 275);
			// 
			// fpRightHand
			// 
			this.fpRightHand.BackColor = Color.DimGray;
			this.fpRightHand.Location = new Point(316, 173);
			this.fpRightHand.Name = "fpRightHand";
			this.fpRightHand.Size = new Size(242, 275);
			// 
			// btnNext
			// 
			this.btnNext.Location = new Point(580, 382);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new Size(206, 48);
			this.btnNext.TabIndex = 19;
			// 
			// nail0
			// 
			this.nail0.Location = new Point(54, 161);
			this.nail0.Name = "nail0";
			this.nail0.Size = new Size(36, 51);
			this.nail0.TabIndex = 22;
			// 
			// nail1
			// 
			this.nail1.Location = new Point(102, 133);
			this.nail1.Name = "nail1";
			this.nail1.Size = new Size(36, 51);
			this.nail1.TabIndex = 25;
			// 
			// nail2
			// 
			this.nail2.Location = new Point(149, 115);
			this.nail2.Name = "nail2";
			this.nail2.Size = new Size(36, 51);
			this.nail2.TabIndex = 26;
			// 
			// nail3
			// 
			this.nail3.Location = new Point(196, 138);
			this.nail3.Name = "nail3";
			this.nail3.Size = new Size(36, 51);
			this.nail3.TabIndex = 27;
			// 
			// nail4
			// 
			this.nail4.Location = new Point(257, 256);
			this.nail4.Name = "nail4";
			this.nail4.Size = new Size(38, 51);
			this.nail4.TabIndex = 28;
			// 
			// nail7
			// 
			this.nail7.Location = new Point(427, 115);
			this.nail7.Name = "nail7";
			this.nail7.Size = new Size(36, 51);
			this.nail7.TabIndex = 29;
			// 
			// nail5
			// 
			this.nail5.Location = new Point(317, 256);
			this.nail5.Name = "nail5";
			this.nail5.Size = new Size(38, 51);
			this.nail5.TabIndex = 30;
			// 
			// nail6
			// 
			this.nail6.Location = new Point(380, 138);
			this.nail6.Name = "nail6";
			this.nail6.Size = new Size(36, 51);
			this.nail6.TabIndex = 31;
			// 
			// nail8
			// 
			this.nail8.Location = new Point(474, 133);
			this.nail8.Name = "nail8";
			this.nail8.Size = new Size(36, 51);
			this.nail8.TabIndex = 32;
			// 
			// nail9
			// 
			this.nail9.Location = new Point(522, 161);
			this.nail9.Name = "nail9";
			this.nail9.Size = new Size(36, 51);
			this.nail9.TabIndex = 33;
			// 
			// FingerprintSelectionView
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
			this.Controls.Add(this.nail9);
			this.Controls.Add(this.nail8);
			this.Controls.Add(this.nail6);
			this.Controls.Add(this.nail5);
			this.Controls.Add(this.nail7);
			this.Controls.Add(this.nail4);
			this.Controls.Add(this.nail3);
			this.Controls.Add(this.nail2);
			this.Controls.Add(this.nail1);
			this.Controls.Add(this.nail0);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.fpLeftHand);
			this.Controls.Add(this.fpRightHand);
			this.Name = "FingerprintSelectionView";
			this.Size = new Size(800, 480);
			this.ResumeLayout(false);
		}
	}
}
