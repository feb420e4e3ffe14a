/*
 * Shows employees twelve per page as a 4-by-3 grid of buttons, each marked by whether the employee
 * already has face enrollments. The constructor maps the designer's buttons into m_buttons, and
 * DrawButtonGrid fills them from FaceIdPresenter on each activation and page change. PageNumber
 * and VisibleEmployees are shared by DrawButtonGrid, MoreEmployeesAvailable and the paging
 * handlers. Tapping a button passes its employee to the presenter for editing or new enrollment,
 * and Back goes through SupervisorPresenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
	public class EmployeeFaceListView : BaseView
	{
		/// <summary>
		/// Holds the twelve grid buttons in display order; DrawButtonGrid fills index 0 upward, so
		/// the first employee on a page always lands on employee1.
		/// </summary>
		private EmployeeButton[] m_buttons = new EmployeeButton[12];
		private Size DefaultButtonSize = new Size(206, 64);

		FaceIdPresenter Presenter { get; set; }
		SupervisorPresenter supervisorPresenter { get; set; }

		/// <summary>
		/// Zero-based page index; the first employee on a page is at offset PageNumber * 12.
		/// </summary>
		int PageNumber { get; set; }
		/// <summary>
		/// Number of buttons filled by the last DrawButtonGrid, from 0 to 12.
		/// </summary>
		int VisibleEmployees { get; set; }

		public EmployeeFaceListView()
		{
			// GetOrAdd returns the registered presenter or creates one, so this view works on the
			// same presenter instance as other views that use it.
			Presenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();
			supervisorPresenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
			
			InitializeComponent();
			// The buttons exist only after InitializeComponent; index i sits in column i / 4 and
			// row i % 4, so employees run down each column before moving right.
			m_buttons[0] = employee1;
			m_buttons[1] = employee2;
			m_buttons[2] = employee3;
			m_buttons[3] = employee4;
			m_buttons[4] = employee5;
			m_buttons[5] = employee6;
			m_buttons[6] = employee7;
			m_buttons[7] = employee8;
			m_buttons[8] = employee9;
			m_buttons[9] = employee10;
			m_buttons[10] = employee11;
			m_buttons[11] = employee12;

			InitializeView();
		}

		protected override void InitializeControls()
		{
			SuspendLayout();

			// buttons in grid
			foreach (var employee in m_buttons)
			{
				employee.BackColor = Color.FromArgb(52, 134, 208);
				employee.ForeColor = Color.White;
				employee.BorderColor = Color.Black;
				employee.FirstNameFont = GraphicsService.Fonts.EmployeeListFirstName;
				employee.LastNameFont = GraphicsService.Fonts.EmployeeListLastName;
				// Every grid button shares this handler, which finds its employee through Tag.
				employee.Click += new System.EventHandler(EmployeeButton_Click);
			}

			// previous and next
			previous.BackColor = Color.Black;
			previous.BorderColor = Color.Black;
			previous.Image = GraphicsService.Images.General.PreviousOnBlack;
			previous.Click += new EventHandler(previous_Click);

			next.BackColor = Color.Black;
			next.BorderColor = Color.Black;
			next.Image = GraphicsService.Images.General.NextOnBlack;
			next.Click += new EventHandler(next_Click);

			Watermark = null;
			HeaderBlock.Visible = true;
			NotificationBar.Visible = true;
			MenuBar.Visible = false;
			
			ResumeLayout();
		}

		public override void OnActivated()
		{
			// The grid is rebuilt on every activation, so icons and lock marks reflect enrollments
			// made in views reached from here.
			DrawButtonGrid();
		}

		void EmployeeButton_Click(object sender, System.EventArgs e)
		{
			// Tag is set by DrawButtonGrid; hidden buttons have a null Tag.
			IEmployee employee = ((EmployeeButton)sender).Tag as IEmployee;

			bool? lockedFace;
			// The out value is not needed here; only whether enrollments exist decides between
			// editing and a new enrollment.
			if (Presenter.EmployeeHasEnrollments(employee, out lockedFace))
			{
				Presenter.EditEnrollEmployee(employee);
			}
			else
			{
				Presenter.EnrollEmployee(employee);
			}
		}

		bool MoreEmployeesAvailable
		{
			get
			{
				// With 30 employees, page 2 shows 6, so 24 + 6 = 30 is not below 30 and no later
				// page exists; on page 1, 12 + 12 = 24 < 30 gives true.
				return ((PageNumber * 12) + VisibleEmployees) < Presenter.TotalEmployees;
			}
		}

		void next_Click(object sender, System.EventArgs e)
		{
			if (!MoreEmployeesAvailable) return;
			PageNumber++;
			DrawButtonGrid();
		}

		void previous_Click(object sender, System.EventArgs e)
		{
			if (PageNumber > 0)
			{
				PageNumber--;
				DrawButtonGrid();
			}
		}

		void DrawButtonGrid()
		{
			SuspendLayout();

			try
			{
				// Asks for at most 12 employees starting at the current page offset.
				IEnumerable<IEmployee> employees = Presenter.GetEmployees(PageNumber * 12, 12);
				int buttonsShown = 0;
				bool? lockedFace;

				foreach (IEmployee employee in employees)
				{
					m_buttons[buttonsShown].Visible = true;
					if (Presenter.EmployeeHasEnrollments(employee, out lockedFace))
					{
						m_buttons[buttonsShown].EmployeeImage = GraphicsService.Images.FaceIds.FaceIconGreen;
						m_buttons[buttonsShown].EmployeeImageSelected = null;
					}
					else
					{
						m_buttons[buttonsShown].EmployeeImage = GraphicsService.Images.FaceIds.AddUp;
						m_buttons[buttonsShown].EmployeeImageSelected = GraphicsService.Images.FaceIds.AddDown;
					}
					// A null lockedFace counts as not locked.
					m_buttons[buttonsShown].ShowLock = (lockedFace == true);

					// Char.MinValue marks a missing middle initial, so "Ann" stays "Ann" while an
					// initial Q gives "Ann Q".
					if (employee.MiddleInitial == Char.MinValue)
					{
						m_buttons[buttonsShown].FirstName = employee.FirstName;
					}
					else
					{
						m_buttons[buttonsShown].FirstName = string.Format("{0} {1}", employee.FirstName, employee.MiddleInitial);
					}
					m_buttons[buttonsShown].LastName = employee.LastName;

					m_buttons[buttonsShown].RightImage = null;
					m_buttons[buttonsShown].Tag = employee;
					m_buttons[buttonsShown].Refresh();

					buttonsShown++;
				}

				// Must be set before next.Visible is computed, because MoreEmployeesAvailable
				// reads it.
				VisibleEmployees = buttonsShown;

				// Continues from the first unused slot, hiding leftover buttons and clearing their
				// Tag so no employee from an earlier page remains attached.
				for (; buttonsShown < m_buttons.Length; buttonsShown++)
				{
					m_buttons[buttonsShown].Visible = false;
					m_buttons[buttonsShown].Tag = null;
				}

				// Paging arrows appear only when a page exists in that direction.
				previous.Visible = PageNumber > 0;
				next.Visible = MoreEmployeesAvailable;
			}
			finally
			{
				ResumeLayout();
			}
		}

		protected override void OnBackClick(Object sender, EventArgs e)
		{
			// With an employee filter active, Back clears it and returns to the previous view;
			// otherwise it goes straight to the home view.
			if (supervisorPresenter.EmployeeFilterSet)
			{
				supervisorPresenter.ClearEmployeeFilter();
				supervisorPresenter.NavigateBack();
			}
			else
			{
				supervisorPresenter.ShowHomeView();
			}
		}

		protected override void UpdateStrings()
		{
			HeaderBlock.Text = "EMPLOYEES";
			HeaderBlock.SecondaryText = "Enrollment";
		}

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
			this.employee1 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee2 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee3 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee4 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee5 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee6 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee7 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee8 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee9 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee10 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee11 = new CT7x.Shell.Controls.EmployeeButton();
			this.employee12 = new CT7x.Shell.Controls.EmployeeButton();
			this.next = new CT7x.Shell.Controls.MetroTile();
			this.previous = new CT7x.Shell.Controls.MetroTile();
			this.SuspendLayout();
			// 
			// employee1
			// 
			this.employee1.Location = new System.Drawing.Point(78, 88);
			this.employee1.Name = "employee1";
			this.employee1.Size = new System.Drawing.Size(206, 64);
			this.employee1.TabIndex = 0;
			// 
			// employee2
			// 
			this.employee2.Location = new System.Drawing.Point(78, 164);
			this.employee2.Name = "employee2";
			this.employee2.Size = new System.Drawing.Size(206, 64);
			this.employee2.TabIndex = 1;
			// 
			// employee3
			// 
			this.employee3.Location = new System.Drawing.Point(78, 240);
			this.employee3.Name = "employee3";
			this.employee3.Size = new System.Drawing.Size(206, 64);
			this.employee3.TabIndex = 2;
			// 
			// employee4
			// 
			this.employee4.Location = new System.Drawing.Point(78, 316);
			this.employee4.Name = "employee4";
			this.employee4.Size = new System.Drawing.Size(206, 64);
			this.employee4.TabIndex = 3;
			// 
			// employee5
			// 
			this.employee5.Location = new System.Drawing.Point(298, 88);
			this.employee5.Name = "employee5";
			this.employee5.Size = new System.Drawing.Size(206, 64);
			this.employee5.TabIndex = 4;
			// 
			// employee6
			// 
			this.employee6.Location = new System.Drawing.Point(298, 164);
			this.employee6.Name = "employee6";
			this.employee6.Size = new System.Drawing.Size(206, 64);
			this.employee6.TabIndex = 5;
			// 
			// employee7
			// 
			this.employee7.Location = new System.Drawing.Point(298, 240);
			this.employee7.Name = "employee7";
			this.employee7.Size = new System.Drawing.Size(206, 64);
			this.employee7.TabIndex = 6;
			// 
			// employee8
			// 
			this.employee8.Location = new System.Drawing.Point(298, 316);
			this.employee8.Name = "employee8";
			this.employee8.Size = new System.Drawing.Size(206, 64);
			this.employee8.TabIndex = 7;
			// 
			// employee9
			// 
			this.employee9.Location = new System.Drawing.Point(516, 88);
			this.employee9.Name = "employee9";
			this.employee9.Size = new System.Drawing.Size(206, 64);
			this.employee9.TabIndex = 8;
			// 
			// employee10
			// 
			this.employee10.Location = new System.Drawing.Point(516, 164);
			this.employee10.Name = "employee10";
			this.employee10.Size = new System.Drawing.Size(206, 64);
			this.employee10.TabIndex = 9;
			// 
			// employee11
			// 
			this.employee11.Location = new System.Drawing.Point(516, 240);
			this.employee11.Name = "employee11";
			this.employee11.Size = new System.Drawing.Size(206, 64);
			this.employee11.TabIndex = 10;
			// 
			// employee12
			// 
			this.employee12.Location = new System.Drawing.Point(516, 316);
			this.employee12.Name = "employee12";
			this.employee12.Size = new System.Drawing.Size(206, 64);
			this.employee12.TabIndex = 11;
			// 
			// next
			// 
			this.next.Location = new System.Drawing.Point(729, 164);
			this.next.Name = "next";
			this.next.Size = new System.Drawing.Size(68, 140);
			this.next.TabIndex = 12;
			// 
			// previous
			// 
			this.previous.Location = new System.Drawing.Point(3, 164);
			this.previous.Name = "previous";
			this.previous.Size = new System.Drawing.Size(69, 140);
			this.previous.TabIndex = 13;
			// 
			// EmployeeFaceListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.previous);
			this.Controls.Add(this.next);
			this.Controls.Add(this.employee12);
			this.Controls.Add(this.employee11);
			this.Controls.Add(this.employee10);
			this.Controls.Add(this.employee9);
			this.Controls.Add(this.employee8);
			this.Controls.Add(this.employee7);
			this.Controls.Add(this.employee6);
			this.Controls.Add(this.employee5);
			this.Controls.Add(this.employee4);
			this.Controls.Add(this.employee3);
			this.Controls.Add(this.employee2);
			this.Controls.Add(this.employee1);
			this.Name = "EmployeeFaceListView";
			this.Size = new System.Drawing.Size(800, 480);
			this.ResumeLayout(false);

		}

		#endregion

		private System.ComponentModel.IContainer components;
		private CT7x.Shell.Controls.EmployeeButton employee1;
		private CT7x.Shell.Controls.EmployeeButton employee2;
		private CT7x.Shell.Controls.EmployeeButton employee3;
		private CT7x.Shell.Controls.EmployeeButton employee4;
		private CT7x.Shell.Controls.EmployeeButton employee5;
		private CT7x.Shell.Controls.EmployeeButton employee6;
		private CT7x.Shell.Controls.EmployeeButton employee7;
		private CT7x.Shell.Controls.EmployeeButton employee8;
		private CT7x.Shell.Controls.EmployeeButton employee9;
		private CT7x.Shell.Controls.EmployeeButton employee10;
		private CT7x.Shell.Controls.EmployeeButton employee11;
		private CT7x.Shell.Controls.EmployeeButton employee12;
		private CT7x.Shell.Controls.MetroTile next;
		private CT7x.Shell.Controls.MetroTile previous;
	}
}
