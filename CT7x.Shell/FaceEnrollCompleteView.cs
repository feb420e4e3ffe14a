/*
 * Shown after a face scan is saved, it lets the user enroll another employee or finish. The "Sync
 * to All Clocks" checkbox sets the template's locked status on the shared FaceIdPresenter:
 * activation checks it and unlocks, and each click flips both. Leaving the view by any route saves
 * the face template through OnDeactivated with whatever status was chosen last. "Enroll Another
 * Employee" and Back pop two or three views depending on how enrollment started, while "Enrollment
 * Complete" goes to the home view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
	internal class FaceEnrollCompleteView : BaseView
	{
		#region Attributes
		FaceIdPresenter Presenter { get; set; }
		#endregion

		#region Construction
		public FaceEnrollCompleteView()
		{
			// The same shared presenter holds the employee being managed and the template that
			// this view saves.
			Presenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();
			
			InitializeComponent();
			
			InitializeView();
		}
		#endregion

		protected override void ReleaseResources()
		{
			base.ReleaseResources();
		}

		#region Rendering
		protected override void InitializeControls()
		{
			SuspendLayout();

			// background
			MenuBar.Visible = false;
			button1.Click += button1_Click;
			button2.Click += button2_Click;

			// set fonts
			button1.Font = button2.Font = GraphicsService.Fonts.Normal18pt;
			label1.Font = GraphicsService.Fonts.Bold28pt;

			// set backs and fore
			label1.BorderStyle = BorderStyle.None;
			label1.ForeColor = GraphicsService.Colors.TextColor;
			label1.TextAlign = HorizontalAlignment.Center;
			button1.BackColor = button2.BackColor = GraphicsService.Colors.ViewBack;
			button1.ForeColor = button2.ForeColor = GraphicsService.Colors.TextColor;
			button1.ActiveColor = button2.ActiveColor = GraphicsService.Colors.ThemeColor;

			//more checkboxes
			cbxSyncAllClocks.ForeColor = GraphicsService.Colors.TextColor;
			cbxSyncAllClocks.BackColor = BackColor;
			cbxSyncAllClocks.Font = GraphicsService.Fonts.Normal18pt;
			cbxSyncAllClocks.Click += cbxSyncAllClocks_Click;

			//photo
			pictureBox1.Image = GraphicsService.Images.FaceIds.FaceIconGreen_Large;
			pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;	// ensure the black border takes the borders in the image

			ResumeLayout();
		}

		void cbxSyncAllClocks_Click(object sender, EventArgs e)
		{
			// The checked state is flipped here in the handler before the locked status is derived
			// from it.
			cbxSyncAllClocks.Checked = !cbxSyncAllClocks.Checked;
			// Checked means not locked and unchecked means locked, matching the default set in
			// OnActivated.
			Presenter.SetFaceTemplateLockedStatus(!cbxSyncAllClocks.Checked);
		}

		void button1_Click(object sender, EventArgs e)
		{
			// Enrollment started from the edit view has one more view on the stack, so three are
			// popped instead of two.
			if (Presenter.EnrollEmployeeFromEditView)
			{
				// close all intermediate screens and return to managing employee
				NavigationService.NavigatePop(3);
			}
			else
			{
				// the Edit/Delete list was never shown
				NavigationService.NavigatePop(2);
			}
		}

		void button2_Click(object sender, EventArgs e)
		{
			// done
			NavigationService.ShowHomeView();
		}

		#endregion Rendering

		public override void OnActivated()
		{
			SuspendLayout();
			UpdateStrings();
			cbxSyncAllClocks.Checked = true;
			Presenter.SetFaceTemplateLockedStatus(false);	// because we default to checking the 'All Clocks' checkbox
			ResumeLayout();
		}

		public override void OnDeactivated()
		{
			// Saving here covers every exit from this view (another enrollment, completion or
			// Back) with the lock status chosen last.
			Presenter.SaveFaceTemplate();
			base.OnDeactivated();
		}

		protected override void OnBackClick(Object sender, EventArgs e)
		{
			// go back to enroll face view
			button1_Click(null, null);
		}

		#region Languageizing
		protected override void UpdateStrings()
		{
			base.UpdateStrings();

			label1.Text = "Face Scan Saved!";
			button1.Text = "Enroll Another Employee";
			button2.Text = "Enrollment Complete";
			cbxSyncAllClocks.Text = "Sync to All Clocks";

			// EmployeeBeingManaged must already be set on the presenter before this view
			// activates, since UpdateStrings runs from OnActivated.
			HeaderBlock.Text = Presenter.EmployeeBeingManaged.GetDisplayableName();
			HeaderBlock.SecondaryText = "Face Enrollment";
		}
		#endregion Languageizing

		#region IDisposable override
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) { components.Dispose(); }
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button1 = new CT7x.Shell.Controls.MetroButton();
			this.button2 = new CT7x.Shell.Controls.MetroButton();
			this.label1 = new CT7x.Shell.Controls.MetroLabel();
			this.cbxSyncAllClocks = new CT7x.Shell.Controls.LabelCheckBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(66, 134);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(240, 240);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(353, 218);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(369, 64);
			this.button1.TabIndex = 14;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(353, 294);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(369, 64);
			this.button2.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Black;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(353, 134);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(369, 64);
			this.label1.TabIndex = 0;
			// 
			// cbxSyncAllClocks
			// 
			this.cbxSyncAllClocks.Location = new System.Drawing.Point(383, 370);
			this.cbxSyncAllClocks.Name = "cbxSyncAllClocks";
			this.cbxSyncAllClocks.Size = new System.Drawing.Size(315, 68);
			this.cbxSyncAllClocks.TabIndex = 17;
			// 
			// FaceEnrollCompleteView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.cbxSyncAllClocks);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "FaceEnrollCompleteView";
			this.Size = new System.Drawing.Size(800, 480);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		private CT7x.Shell.Controls.MetroButton button1;
		private CT7x.Shell.Controls.MetroButton button2;
		private CT7x.Shell.Controls.MetroLabel label1;
		private CT7x.Shell.Controls.LabelCheckBox cbxSyncAllClocks;
	}
}
