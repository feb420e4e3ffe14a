/*
 * Shows employees one page of up to twelve at a time on buttons, each marked by whether that
 * person has fingerprint enrollments. The constructor takes the FingerprintPresenter and
 * SupervisorPresenter from the root services, builds the controls and fills m_buttons before the
 * view is initialized. Each activation and each paging-tile click calls DrawButtonGrid, which asks
 * the presenter for the page at offset PageNumber * 12. It fills the buttons in array order, hides
 * the unused ones and sets the tiles from PageNumber and VisibleEmployees. A click on an employee
 * button hands the employee stored in its Tag to the presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using OpenNETCF.IoC;

using CT7x.Shell.Controls;

using PC600.Infrastructure.BusinessEntities;
using System.Drawing;
using CT7x.Fingerprint;


namespace CT7x.Shell
{
    /// <summary>
    /// Pages through employees twelve per screen; a button shows a green fingerprint once that
    /// person has enrollments, or an add-fingerprint image otherwise.
    /// </summary>
    public class EmployeeFingerprintListView : BaseView
    {
        private System.ComponentModel.IContainer components;
        private EmployeeButton employee1;
        private EmployeeButton employee2;
        private EmployeeButton employee3;
        private EmployeeButton employee4;
        private EmployeeButton employee5;
        private EmployeeButton employee6;
        private EmployeeButton employee7;
        private EmployeeButton employee8;
        private EmployeeButton employee9;
        private EmployeeButton employee10;
        private EmployeeButton employee11;
        private EmployeeButton employee12;
        private MetroTile next;
        private MetroTile previous;

        /// <summary>
        /// Slot order is column-major: 0-3 fill the left column top to bottom, 4-7 the middle, 8-11
        /// the right. DrawButtonGrid relies on this array holding exactly 12 buttons.
        /// </summary>
        private EmployeeButton[] m_buttons = new EmployeeButton[12];
        Size DefaultButtonSize = new Size(206, 64);

        FingerprintPresenter Presenter
        {
            get;
            set;
        }

        SupervisorPresenter supervisorPresenter { get; set; }

        /// <summary>
        /// Zero-based page index. It starts at 0 and only the paging tiles change it; OnActivated
        /// does not reset it, so coming back to this view keeps the same page.
        /// </summary>
        int PageNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The number of buttons filled on the current page, from 0 to 12. DrawButtonGrid writes it
        /// and MoreEmployeesAvailable reads it.
        /// </summary>
        int VisibleEmployees
        {
            get;
            set;
        }

        public EmployeeFingerprintListView()
        {
            // GetOrAdd hands back the instance already registered for the type or registers a new
            // one, so this view works with the same presenter objects as other callers of
            // GetOrAdd.
            Presenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            supervisorPresenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            // InitializeComponent creates the twelve buttons, so it has to run before the array is
            // filled; otherwise m_buttons would hold nulls.
            InitializeComponent();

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

            // The buttons must be in m_buttons before InitializeView, because InitializeControls
            // styles them through this array.
            InitializeView();

        }

        protected override void InitializeControls()
        {

            this.SuspendLayout();

            // Every button gets the same colors and fonts and the same click handler; which
            // employee a click refers to depends only on the button's Tag.
            foreach (EmployeeButton button in m_buttons)
            {
                button.BackColor = Color.FromArgb(0, 99, 166);
                button.ForeColor = Color.White;
                button.BorderColor = Color.Black;

                button.FirstNameFont = GraphicsService.Fonts.EmployeeListFirstName;
                button.LastNameFont = GraphicsService.Fonts.EmployeeListLastName;

                // The handler reads the employee from Tag, so a click only means something on a
                // button that DrawButtonGrid has filled.
                button.Click += EmployeeButton_Click;
            }

            // The paging tiles are black with arrow images so they stand apart from the blue
            // employee buttons.
            previous.BackColor = Color.Black;
            previous.BorderColor = Color.Black;
            previous.Image = GraphicsService.Images.General.PreviousOnBlack;
            previous.Click += new EventHandler(previous_Click);

            next.BackColor = Color.Black;
            next.BorderColor = Color.Black;
            next.Image = GraphicsService.Images.General.NextOnBlack;
            next.Click += new EventHandler(next_Click);

            this.Watermark = null;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;

            this.ResumeLayout();
        }

        /// <summary>
        /// The grid is rebuilt on every activation, so returning from one employee's enrollments
        /// shows any enrollment added meanwhile.
        /// </summary>
        public override void OnActivated()
        {
            DrawButtonGrid();
        }

        private void EmployeeButton_Click(object sender, EventArgs e)
        {
            // The as cast gives null when Tag holds no employee, and that null is passed on to the
            // presenter unchanged.
            IEmployee emp = ((EmployeeButton)sender).Tag as IEmployee;

            Presenter.ShowFingerprintsForEmployee(emp);
        }

        /// <summary>
        /// True when employees exist past the current page. Example: page 1 showing 12 of 30 gives
        /// 12 + 12 = 24 &lt; 30, so a third page exists.
        /// </summary>
        bool MoreEmployeesAvailable
        {
            get
            {
                // With no employees, TotalEmployees is 0 and this is false, so the next tile stays
                // hidden.
                return PageNumber * 12 + VisibleEmployees < Presenter.TotalEmployees;
            }
        }

        private void next_Click(object sender, EventArgs e)
        {
            // The same check hides the next tile, so this only stops a stray click from moving
            // past the end.
            if (!MoreEmployeesAvailable) return;

            PageNumber += 1;
            DrawButtonGrid();
        }

        private void previous_Click(object sender, EventArgs e)
        {
            // This guard keeps PageNumber from going below zero, which matches the previous tile
            // being hidden on page 0.
            if (PageNumber > 0)
            {
                PageNumber -= 1;
                DrawButtonGrid();
            }
        }

        void DrawButtonGrid()
        {
            this.SuspendLayout();

            try
            {
                // Fetches one page of up to 12 employees; with PageNumber 2 the range starts at
                // offset 24.
                var employees = Presenter.GetEmployees(PageNumber * 12, 12);

                // count is both the slot index and, after the loop, the number of employees placed
                // on this page.
                int count = 0;

                // Employees fill slots in the order they are enumerated, so the first four go down
                // the left column.
                foreach (var emp in employees)
                {
                    // A button hidden on a shorter page earlier must be shown again here.
                    m_buttons[count].Visible = true;

                    if (Presenter.EmployeeHasEnrollments(emp))
                    {
                        // An enrolled employee gets a single image and no pressed image; an
                        // employee with no enrollments gets an up and down add-fingerprint pair.
                        m_buttons[count].EmployeeImage = GraphicsService.Images.Fingerprints.ButtonFingerprintGreen;
                        m_buttons[count].EmployeeImageSelected = null;
                    }
                    else
                    {
                        m_buttons[count].EmployeeImage = GraphicsService.Images.Fingerprints.AddFingerprintUp;
                        m_buttons[count].EmployeeImageSelected = GraphicsService.Images.Fingerprints.AddFingerprintDown;
                    }

                    // A null char means no middle initial, so only the first name is shown.
                    if(emp.MiddleInitial != '\0')
                    {
                        // For example, first name Ann with middle initial B is shown as "Ann B".
                        m_buttons[count].FirstName = String.Format("{0} {1}", emp.FirstName, emp.MiddleInitial);
                    }
                    else
                    {
                        m_buttons[count].FirstName = emp.FirstName;
                    }

                    m_buttons[count].LastName = emp.LastName;
                    // RightImage is cleared on every filled slot, so no right-hand image is
                    // carried over from an earlier draw.
                    m_buttons[count].RightImage = null;
                    m_buttons[count].Tag = emp;

                    // Refresh repaints the custom-drawn button after its images and names have
                    // changed.
                    m_buttons[count].Refresh();

                    count++;
                }

                // Must be stored before MoreEmployeesAvailable is read below, since that property
                // uses the count shown on this page.
                VisibleEmployees = count;

                // The loop continues from where filling stopped. With 5 employees on a page, slots
                // 5 through 11 are hidden.
                for (; count < 12; count++)
                {
                    m_buttons[count].Visible = false;
                    // Clearing Tag keeps a hidden slot from pointing at an employee from an
                    // earlier page.
                    m_buttons[count].Tag = null;
                }

                previous.Visible = PageNumber > 0;
                next.Visible = MoreEmployeesAvailable;
            }
            finally
            {
                // The finally block resumes layout even if the presenter throws while the page is
                // being built.
                this.ResumeLayout();
            }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // With an employee filter set, the filter is cleared before going back to the previous
            // view; otherwise Back goes to the home view.
            if(supervisorPresenter.EmployeeFilterSet)
            {
                supervisorPresenter.ClearEmployeeFilter();
                supervisorPresenter.NavigateBack();
                return;
            }

            // With no employee filter set, Back goes straight to the home view.
            supervisorPresenter.ShowHomeView();
        }

        /// <summary>
        /// The header text is fixed and does not depend on the page or the employee.
        /// </summary>
        protected override void UpdateStrings()
        {
            this.HeaderBlock.Text = "EMPLOYEES";
            this.HeaderBlock.SecondaryText = "Enrollment";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in both cases, including when disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the 800x480 view. Three columns of four 206x64 buttons sit at x 78, 298 and
        /// 516, with rows at y 88 through 316 in 76-pixel steps. The previous and next tiles are at
        /// the left and right edges, beside the middle two rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.employee1 = new EmployeeButton();
            this.employee2 = new EmployeeButton();
            this.employee3 = new EmployeeButton();
            this.employee4 = new EmployeeButton();
            this.employee5 = new EmployeeButton();
            this.employee6 = new EmployeeButton();
            this.employee7 = new EmployeeButton();
            this.employee8 = new EmployeeButton();
            this.employee9 = new EmployeeButton();
            this.employee10 = new EmployeeButton();
            this.employee11 = new EmployeeButton();
            this.employee12 = new EmployeeButton();
            this.next = new MetroTile();
            this.previous = new MetroTile();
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
            // EmployeeListView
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
            this.Name = "EmployeeListView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
