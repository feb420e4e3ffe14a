/*
 * Shows a grid of 27 tiles, the letters a to z plus an "all" tile, which filters either the
 * department list or the employee last-name list, depending on the navigation type captured at
 * construction. The constructor gets the presenter, records the flow, builds the designer controls
 * and indexes the tiles in m_buttons in alphabetical order. updatePerNavigationType labels and
 * colours each tile and enables a letter only when the presenter reports it as a first letter. It
 * runs during control setup and again with UpdateStrings on every activation. Clicks are routed by
 * tile text to the presenter's show-all or filtered methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using PC600.Infrastructure.Constants;
using OpenNETCF.IoC;


namespace CT7x.Shell
{
	public class NameFilterView : BaseView
	{
		#region ~~~  Private Data  ~~~
		private SupervisorPresenter Presenter;
        private FingerprintPresenter FingerprintPresenter;
		private IContainer components;
		private Label title;
		private MetroTile sel0;
		private MetroTile sel9;
		private MetroTile sel18;
		private MetroTile sel19;
		private MetroTile sel10;
		private MetroTile sel1;
		private MetroTile sel21;
		private MetroTile sel12;
		private MetroTile sel3;
		private MetroTile sel20;
		private MetroTile sel11;
		private MetroTile sel2;
		private MetroTile sel25;
		private MetroTile sel16;
		private MetroTile sel7;
		private MetroTile sel24;
		private MetroTile sel15;
		private MetroTile sel6;
		private MetroTile sel23;
		private MetroTile sel14;
		private MetroTile sel5;
		private MetroTile sel22;
		private MetroTile sel13;
		private MetroTile sel4;
		private MetroTile sel26;
		private MetroTile sel17;
		private MetroTile sel8;
		/// <summary>
		/// The index is the letter offset: 0 is 'a', 25 is 'z' and 26 is "all". The designer grid
		/// has 9 columns and 3 rows, so sel0 to sel8 form the top row (a to i), sel9 to sel17 the
		/// middle row (j to r), and sel18 to sel26 the bottom row (s to z, then "all").
		/// </summary>
		private MetroTile[] m_buttons = new MetroTile[27];
		/// <summary>
		/// The flow the view was opened for; its tiles, header and routing all follow it, since the
		/// caller moves the context on once the view is shown.
		/// </summary>
		private NavigationType m_navigationType;
		#endregion

		#region ~~~  Constructors  ~~~
		public NameFilterView()
		{
			
			Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            this.FingerprintPresenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
			// This is read before any tile is styled, so every later branch in this view uses the
			// same flow.
			m_navigationType = Presenter.Context.CurrentNavigationType;
			
			InitializeComponent();

			// This array order decides which letter each tile shows, not the order of the fields
			// or of Controls; reordering these assignments relabels the grid.
			m_buttons[0] = this.sel0;
			m_buttons[1] = this.sel1;
			m_buttons[2] = this.sel2;
			m_buttons[3] = this.sel3;
			m_buttons[4] = this.sel4;
			m_buttons[5] = this.sel5;
			m_buttons[6] = this.sel6;
			m_buttons[7] = this.sel7;
			m_buttons[8] = this.sel8;
			m_buttons[9] = this.sel9;
			m_buttons[10] = this.sel10;
			m_buttons[11] = this.sel11;
			m_buttons[12] = this.sel12;
			m_buttons[13] = this.sel13;
			m_buttons[14] = this.sel14;
			m_buttons[15] = this.sel15;
			m_buttons[16] = this.sel16;
			m_buttons[17] = this.sel17;
			m_buttons[18] = this.sel18;
			m_buttons[19] = this.sel19;
			m_buttons[20] = this.sel20;
			m_buttons[21] = this.sel21;
			m_buttons[22] = this.sel22;
			m_buttons[23] = this.sel23;
			m_buttons[24] = this.sel24;
			m_buttons[25] = this.sel25;
			m_buttons[26] = this.sel26;
			
			InitializeView();
		}
		#endregion

		#region ~~~  Protected Methods  ~~~
		protected override void InitializeControls()
		{
			// Suspend Layout
			this.SuspendLayout();

			// No Watermark
			Watermark = null;

			// Hide controls
			this.HeaderBlock.Visible = true;
			this.NotificationBar.Visible = true;
			this.MenuBar.Visible = false;
			
			// All tiles share one handler, and Letter_Click tells them apart by their Text.
			foreach (MetroTile m in m_buttons)
				m.Click += new EventHandler(this.Letter_Click);
				
			updatePerNavigationType();

			// Resume Layout
			this.ResumeLayout();
		}
		protected override void ReleaseResources()
		{
			// Removing with a new delegate works because delegates compare equal on target and
			// method.
			foreach (MetroTile m in m_buttons)
				m.Click -= new EventHandler(this.Letter_Click);

			base.ReleaseResources();
		}
		private void updatePerNavigationType() 
		{
			char[] uniqueFirstLetters;
			
			if (m_navigationType == NavigationType.Department)
				uniqueFirstLetters = this.Presenter.GetUniqueFirstLetterOfDepartmentList();
			else
				uniqueFirstLetters = this.Presenter.GetUniqueFirstLetterOfLastNameList();
				
			char letter = 'a';
			
			foreach (MetroTile mt in m_buttons) 
			{
				// After index 25 the letter has been incremented past 'z', so the loop stops and
				// index 26 is left for the "all" styling below.
				if (letter < 'a' || letter > 'z')
					break;

				mt.SuspendLayout();
				
				mt.BorderColor = Color.Black;
				
				mt.Font = this.GraphicsService.Fonts.EmployeeFilterLetterTile;
				mt.TextMargin = 6;
				
				// Char matching is case-sensitive, so the presenter's letters must be lowercase
				// 'a' to 'z' for a tile to be enabled.
				if (uniqueFirstLetters.Contains(letter)) 
				{
					// Pressable letters
					mt.BackColor = this.GraphicsService.Colors.ThemeColor;
					mt.ForeColor = this.GraphicsService.Colors.TextColor;
					mt.Enabled = true;
				}
				else
				{
					// All other letters
					mt.BackColor = this.GraphicsService.Colors.EmployeeFilterTileNotAvailable;
					mt.ForeColor = this.GraphicsService.Colors.EmployeeFilterTileNotAvailableText;
					mt.Enabled = false;
				}
				
				// Letter_Click reads this text back and passes its first char as the filter.
				mt.Text = new String(letter, 1);
				mt.ResetBuffers();
				mt.ResumeLayout();
				mt.Refresh();
				
				letter ++;
			}
			
			// The "all" tile is themed and enabled whatever the presenter's lists contain.
			this.m_buttons[26].SuspendLayout();
			this.m_buttons[26].BorderColor = Color.Black;
			
			this.m_buttons[26].Font = this.GraphicsService.Fonts.EmployeeFilterLetterTile;
			this.m_buttons[26].TextMargin = 6;
		
			this.m_buttons[26].BackColor = this.GraphicsService.Colors.ThemeColor;
			this.m_buttons[26].ForeColor = this.GraphicsService.Colors.TextColor;
			this.m_buttons[26].Text = "all";
			this.m_buttons[26].Enabled = true;
			this.m_buttons[26].ResetBuffers();
			this.m_buttons[26].Refresh();
			this.m_buttons[26].ResumeLayout();
				
			this.title.ForeColor = this.GraphicsService.Colors.TextColor;
			this.title.BackColor = Color.Black;
			this.title.Font = this.GraphicsService.Fonts.EmployeeFilterTitle;
		}
		#endregion

		#region ~~~  Public Overrides  ~~~
		public override void OnActivated()
		{
			// Suspend Layout
			this.SuspendLayout();

			// This is redone on every activation, so tile availability and the header follow the
			// presenter's current lists.
			updatePerNavigationType();
			UpdateStrings();

			// Resume Layout
			this.ResumeLayout();

			this.Refresh();
		}
		#endregion

		#region ~~~  Event Handlers  ~~~
		private void Letter_Click(object sender, EventArgs e) {
			
			string letter = ((MetroTile) sender).Text;
			// "all" is the only text longer than one character; every other tile holds a single
			// letter, so letter[0] is that letter.
			switch (letter) {
				case "all":
					this.HandleAllClick();
					break;
				default:
					this.HandleLetterClick(letter[0]);
					break;
			}
		}
		private void HandleAllClick() {
			
			// Only Department is told apart here. EnrollEmployee and every other flow go to the
			// employee methods, and enrollment differs only in the header set by UpdateStrings.
			if (m_navigationType == NavigationType.Department)
				Presenter.ShowAllDepartments();
			else
				Presenter.ShowAllEmployees();
		}
		private void HandleLetterClick(char letter) {

			if (m_navigationType == NavigationType.Department)
				Presenter.ShowFilteredDepartments(letter);
			else
				Presenter.ShowFilteredEmployees(letter);
		}
		protected override void OnBackClick( object sender, EventArgs e )
		{
			// Back always returns to the home view, whatever the flow.
			Presenter.ShowHomeView();
		}
		#endregion

		#region ~~~  Protected Methods  ~~~
		protected override void UpdateStrings()
		{
			switch (m_navigationType) {
				case NavigationType.Department:
					this.HeaderBlock.Text = "DEPARTMENTS".ToUpper();
					this.HeaderBlock.SecondaryText = String.Empty;
					this.title.Text = "by dept name";
					break;
				case NavigationType.EnrollEmployee:
					this.HeaderBlock.Text = "Employees".ToUpper();
					this.HeaderBlock.SecondaryText = "Enrollment";
					this.title.Text = "by last name";
					break;
				default:
					this.HeaderBlock.Text = "Employees".ToUpper();
					this.HeaderBlock.SecondaryText = String.Empty;
					this.title.Text = "by last name";
					break;
				}
		}
		#endregion

		#region ~~~  Dispose  ~~~
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region ~~~  Component Designer generated code  ~~~
		/// <summary>
		/// Places the title and 70 by 70 tiles about 76 pixels apart, starting at x 60 and y 150.
		/// The "all" tile sits at the bottom right, at (669, 304).
		/// </summary>
		private void InitializeComponent()
		{
			this.title = new System.Windows.Forms.Label();
			this.sel0 = new CT7x.Shell.Controls.MetroTile();
			this.sel9 = new CT7x.Shell.Controls.MetroTile();
			this.sel18 = new CT7x.Shell.Controls.MetroTile();
			this.sel19 = new CT7x.Shell.Controls.MetroTile();
			this.sel10 = new CT7x.Shell.Controls.MetroTile();
			this.sel1 = new CT7x.Shell.Controls.MetroTile();
			this.sel21 = new CT7x.Shell.Controls.MetroTile();
			this.sel12 = new CT7x.Shell.Controls.MetroTile();
			this.sel3 = new CT7x.Shell.Controls.MetroTile();
			this.sel20 = new CT7x.Shell.Controls.MetroTile();
			this.sel11 = new CT7x.Shell.Controls.MetroTile();
			this.sel2 = new CT7x.Shell.Controls.MetroTile();
			this.sel25 = new CT7x.Shell.Controls.MetroTile();
			this.sel16 = new CT7x.Shell.Controls.MetroTile();
			this.sel7 = new CT7x.Shell.Controls.MetroTile();
			this.sel24 = new CT7x.Shell.Controls.MetroTile();
			this.sel15 = new CT7x.Shell.Controls.MetroTile();
			this.sel6 = new CT7x.Shell.Controls.MetroTile();
			this.sel23 = new CT7x.Shell.Controls.MetroTile();
			this.sel14 = new CT7x.Shell.Controls.MetroTile();
			this.sel5 = new CT7x.Shell.Controls.MetroTile();
			this.sel22 = new CT7x.Shell.Controls.MetroTile();
			this.sel13 = new CT7x.Shell.Controls.MetroTile();
			this.sel4 = new CT7x.Shell.Controls.MetroTile();
			this.sel26 = new CT7x.Shell.Controls.MetroTile();
			this.sel17 = new CT7x.Shell.Controls.MetroTile();
			this.sel8 = new CT7x.Shell.Controls.MetroTile();
			this.SuspendLayout();
			// 
			// title
			// 
			this.title.ForeColor = System.Drawing.Color.Snow;
			this.title.Location = new System.Drawing.Point(57, 53);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(494, 89);
			this.title.Text = "by last name";
			// 
			// sel0
			// 
			this.sel0.Location = new System.Drawing.Point(60, 150);
			this.sel0.Name = "sel0";
			this.sel0.Size = new System.Drawing.Size(70, 70);
			this.sel0.TabIndex = 1;
			// 
			// sel9
			// 
			this.sel9.Location = new System.Drawing.Point(60, 227);
			this.sel9.Name = "sel9";
			this.sel9.Size = new System.Drawing.Size(70, 70);
			this.sel9.TabIndex = 2;
			// 
			// sel18
			// 
			this.sel18.Location = new System.Drawing.Point(60, 304);
			this.sel18.Name = "sel18";
			this.sel18.Size = new System.Drawing.Size(70, 70);
			this.sel18.TabIndex = 3;
			// 
			// sel19
			// 
			this.sel19.Location = new System.Drawing.Point(136, 304);
			this.sel19.Name = "sel19";
			this.sel19.Size = new System.Drawing.Size(70, 70);
			this.sel19.TabIndex = 6;
			// 
			// sel10
			// 
			this.sel10.Location = new System.Drawing.Point(136, 227);
			this.sel10.Name = "sel10";
			this.sel10.Size = new System.Drawing.Size(70, 70);
			this.sel10.TabIndex = 5;
			// 
			// sel1
			// 
			this.sel1.Location = new System.Drawing.Point(136, 150);
			this.sel1.Name = "sel1";
			this.sel1.Size = new System.Drawing.Size(70, 70);
			this.sel1.TabIndex = 4;
			// 
			// sel21
			// 
			this.sel21.Location = new System.Drawing.Point(288, 304);
			this.sel21.Name = "sel21";
			this.sel21.Size = new System.Drawing.Size(70, 70);
			this.sel21.TabIndex = 12;
			// 
			// sel12
			// 
			this.sel12.Location = new System.Drawing.Point(288, 227);
			this.sel12.Name = "sel12";
			this.sel12.Size = new System.Drawing.Size(70, 70);
			this.sel12.TabIndex = 11;
			// 
			// sel3
			// 
			this.sel3.Location = new System.Drawing.Point(288, 150);
			this.sel3.Name = "sel3";
			this.sel3.Size = new System.Drawing.Size(70, 70);
			this.sel3.TabIndex = 10;
			// 
			// sel20
			// 
			this.sel20.Location = new System.Drawing.Point(212, 304);
			this.sel20.Name = "sel20";
			this.sel20.Size = new System.Drawing.Size(70, 70);
			this.sel20.TabIndex = 9;
			// 
			// sel11
			// 
			this.sel11.Location = new System.Drawing.Point(212, 227);
			this.sel11.Name = "sel11";
			this.sel11.Size = new System.Drawing.Size(70, 70);
			this.sel11.TabIndex = 8;
			// 
			// sel2
			// 
			this.sel2.Location = new System.Drawing.Point(212, 150);
			this.sel2.Name = "sel2";
			this.sel2.Size = new System.Drawing.Size(70, 70);
			this.sel2.TabIndex = 7;
			// 
			// sel25
			// 
			this.sel25.Location = new System.Drawing.Point(593, 304);
			this.sel25.Name = "sel25";
			this.sel25.Size = new System.Drawing.Size(70, 70);
			this.sel25.TabIndex = 24;
			// 
			// sel16
			// 
			this.sel16.Location = new System.Drawing.Point(593, 227);
			this.sel16.Name = "sel16";
			this.sel16.Size = new System.Drawing.Size(70, 70);
			this.sel16.TabIndex = 23;
			// 
			// sel7
			// 
			this.sel7.Location = new System.Drawing.Point(593, 150);
			this.sel7.Name = "sel7";
			this.sel7.Size = new System.Drawing.Size(70, 70);
			this.sel7.TabIndex = 22;
			// 
			// sel24
			// 
			this.sel24.Location = new System.Drawing.Point(517, 304);
			this.sel24.Name = "sel24";
			this.sel24.Size = new System.Drawing.Size(70, 70);
			this.sel24.TabIndex = 21;
			// 
			// sel15
			// 
			this.sel15.Location = new System.Drawing.Point(517, 227);
			this.sel15.Name = "sel15";
			this.sel15.Size = new System.Drawing.Size(70, 70);
			this.sel15.TabIndex = 20;
			// 
			// sel6
			// 
			this.sel6.Location = new System.Drawing.Point(517, 150);
			this.sel6.Name = "sel6";
			this.sel6.Size = new System.Drawing.Size(70, 70);
			this.sel6.TabIndex = 19;
			// 
			// sel23
			// 
			this.sel23.Location = new System.Drawing.Point(441, 304);
			this.sel23.Name = "sel23";
			this.sel23.Size = new System.Drawing.Size(70, 70);
			this.sel23.TabIndex = 18;
			// 
			// sel14
			// 
			this.sel14.Location = new System.Drawing.Point(441, 227);
			this.sel14.Name = "sel14";
			this.sel14.Size = new System.Drawing.Size(70, 70);
			this.sel14.TabIndex = 17;
			// 
			// sel5
			// 
			this.sel5.Location = new System.Drawing.Point(441, 150);
			this.sel5.Name = "sel5";
			this.sel5.Size = new System.Drawing.Size(70, 70);
			this.sel5.TabIndex = 16;
			// 
			// sel22
			// 
			this.sel22.Location = new System.Drawing.Point(365, 304);
			this.sel22.Name = "sel22";
			this.sel22.Size = new System.Drawing.Size(70, 70);
			this.sel22.TabIndex = 15;
			// 
			// sel13
			// 
			this.sel13.Location = new System.Drawing.Point(365, 227);
			this.sel13.Name = "sel13";
			this.sel13.Size = new System.Drawing.Size(70, 70);
			this.sel13.TabIndex = 14;
			// 
			// sel4
			// 
			this.sel4.Location = new System.Drawing.Point(365, 150);
			this.sel4.Name = "sel4";
			this.sel4.Size = new System.Drawing.Size(70, 70);
			this.sel4.TabIndex = 13;
			// 
			// sel26
			// 
			this.sel26.Location = new System.Drawing.Point(669, 304);
			this.sel26.Name = "sel26";
			this.sel26.Size = new System.Drawing.Size(70, 70);
			this.sel26.TabIndex = 27;
			// 
			// sel17
			// 
			this.sel17.Location = new System.Drawing.Point(669, 227);
			this.sel17.Name = "sel17";
			this.sel17.Size = new System.Drawing.Size(70, 70);
			this.sel17.TabIndex = 26;
			// 
			// sel8
			// 
			this.sel8.Location = new System.Drawing.Point(669, 150);
			this.sel8.Name = "sel8";
			this.sel8.Size = new System.Drawing.Size(70, 70);
			this.sel8.TabIndex = 25;
			// 
			// NameFilterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.sel26);
			this.Controls.Add(this.sel17);
			this.Controls.Add(this.sel8);
			this.Controls.Add(this.sel25);
			this.Controls.Add(this.sel16);
			this.Controls.Add(this.sel7);
			this.Controls.Add(this.sel24);
			this.Controls.Add(this.sel15);
			this.Controls.Add(this.sel6);
			this.Controls.Add(this.sel23);
			this.Controls.Add(this.sel14);
			this.Controls.Add(this.sel5);
			this.Controls.Add(this.sel22);
			this.Controls.Add(this.sel13);
			this.Controls.Add(this.sel4);
			this.Controls.Add(this.sel21);
			this.Controls.Add(this.sel12);
			this.Controls.Add(this.sel3);
			this.Controls.Add(this.sel20);
			this.Controls.Add(this.sel11);
			this.Controls.Add(this.sel2);
			this.Controls.Add(this.sel19);
			this.Controls.Add(this.sel10);
			this.Controls.Add(this.sel1);
			this.Controls.Add(this.sel18);
			this.Controls.Add(this.sel9);
			this.Controls.Add(this.sel0);
			this.Controls.Add(this.title);
			this.Name = "NameFilterView";
			this.Size = new System.Drawing.Size(800, 480);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
