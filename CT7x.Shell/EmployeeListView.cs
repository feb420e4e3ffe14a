/*
 * Shows employees eleven at a time in a twelve-tile grid with previous and next arrows, colours
 * each tile by active status, connection and punch state, and opens the employee's details or an
 * add-user prompt when a tile is tapped. DrawButtonGrid is the only place the grid is filled. It
 * runs on every activation and page change, stores each employee in its tile's Tag for the click
 * handler, and records how many tiles it filled in VisibleEmployees. MoreEmployeesAvailable
 * combines that count with PageNumber to decide whether a next page exists. The back button clears
 * an employee filter and navigates back if one is set, and goes home otherwise.
 */
namespace CT7x.Shell
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CT7x.Shell.Controls;
    using OpenNETCF;
    using OpenNETCF.IoC;
    using PC600.Infrastructure.Constants;
    using PC600.Infrastructure.BusinessEntities;

	public partial class EmployeeListView : BaseView
    {
        /// <summary>
        /// Fetched lazily by MessagesUpdated on the first redraw and kept for the life of the view.
        /// </summary>
        private SystemIdleFilter IdleFilter;
        private SupervisorPresenter Presenter;

        /// <summary>
        /// Zero-based page index. It starts at 0 and survives reactivation, so returning to the
        /// view redraws the same page.
        /// </summary>
        private int PageNumber { get; set; }
        /// <summary>
        /// Number of employee tiles filled by the last DrawButtonGrid call, from 0 to 11 when
        /// GetEmployees honours the requested count.
        /// </summary>
        private int VisibleEmployees { get; set; }

        /// <summary>
        /// Indexed in the designer's column order, so employees fill the left column top to bottom
        /// first, then the middle, then the right.
        /// </summary>
        private readonly EmployeeButton[] m_buttons = new EmployeeButton[12];

        readonly Size DefaultButtonSize = new Size(206, 64);
       
        public EmployeeListView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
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

            InitializeView();
        }

        protected override void InitializeControls()
        {
            // Suspending layout batches the styling of all fourteen controls into one layout pass
            // at the end.
            SuspendLayout();

            foreach (var b in m_buttons)
            {
                b.BackColor = Color.Green;
                b.ForeColor = Color.White;
                b.BorderColor = Color.Black;
                b.FirstNameFont = GraphicsService.Fonts.EmployeeListFirstName;
                b.LastNameFont = GraphicsService.Fonts.EmployeeListLastName;
                // Every tile shares one handler, which tells tiles apart only by the Tag that
                // DrawButtonGrid sets.
                b.Click += new EventHandler(EmployeeButton_Click);
            }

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
            // Redrawing on each activation picks up punch and connection changes made while the
            // view was away.
            DrawButtonGrid();
        }

        void EmployeeButton_Click(object sender, EventArgs e)
        {
            var button = sender as EmployeeButton;
            // Tag holds an IEmployee for employee tiles and null for the add-user tile, so a null
            // here selects the add path.
            var employee = button.Tag as IEmployee;

            if (employee == null)
            {
                // Not a real employee, must be the "Add user" icon
                Presenter.ShowAddUserConfirmation();
            }
            else
            {
                Presenter.ShowEmployeeDetails(employee,false);
            }
        }

        bool MoreEmployeesAvailable
        {
            get
            {
                // Worked example with 25 employees: page 0 with 11 shown gives 0+11<25, true; page
                // 1 gives 11+11<25, true; page 2 with 3 shown gives 22+3<25, false, so no next
                // page.
                return ((this.PageNumber * 11) + VisibleEmployees < Presenter.TotalEmployees);
            }
        }

        void next_Click(object sender, EventArgs e)
        {
            if (MoreEmployeesAvailable)
            {
                PageNumber++;
                DrawButtonGrid();
            }
        }

        void previous_Click(object sender, EventArgs e)
        {
            // Stops the page index from going below zero.
            if (PageNumber > 0)
            {
                PageNumber--;
                DrawButtonGrid();
            }
        }

        private void DrawButtonGrid()
        {
            SuspendLayout();
            var connectionMode = Presenter.CurrentConnectionMode;
            try
            {
                // Pages hold 11 employees, so when GetEmployees returns at most the 11 requested,
                // the twelfth tile stays free for the add-user tile; page 2 starts at offset 22.
                var employees = Presenter.GetEmployees(PageNumber * 11, 11);

                int i = 0;
                // Read once so every tile on this page is coloured against the same connection
                // state.
                var isLive = Presenter.IsLiveAndConnected;

                foreach (var employee in employees)
                {
                    // A tile may have been hidden by an earlier draw that showed fewer employees.
                    m_buttons[i].Visible = true;
                    // setup connect state
                    if (employee.EmployeeStatus == EmployeeStatus.Active)
                    {
                        if (isLive)
                        {
                            // In and Out get their own colours only for an active employee while
                            // live and connected. Any other punch status, any inactive employee
                            // and any offline state all fall back to the Offline colour.
                            switch (employee.PunchStatus)
                            {
                                case PunchStatus.In:
                                    m_buttons[i].BackColor = GraphicsService.Colors.Employee.In;
                                    break;
                                case PunchStatus.Out:
                                    m_buttons[i].BackColor = GraphicsService.Colors.Employee.Out;
                                    break;
                                default:
                                    m_buttons[i].BackColor = GraphicsService.Colors.Employee.Offline;
                                    break;
                            }
                        }
                        else
                        {
                            m_buttons[i].BackColor = GraphicsService.Colors.Employee.Offline;
                        }
                    }
                    else
                    {
                        // not active, fake as offline
                        m_buttons[i].BackColor = GraphicsService.Colors.Employee.Offline;
                    }

                    // A '\0' initial means none is set. Otherwise, for example, FirstName "Ann"
                    // with initial 'B' shows as "Ann B".
                    if (employee.MiddleInitial != '\0')
                    {
                        m_buttons[i].FirstName = string.Format("{0} {1}", employee.FirstName, employee.MiddleInitial);
                    }
                    else
                    {
                        m_buttons[i].FirstName = employee.FirstName;
                    }
                    m_buttons[i].LastName = employee.LastName;

                    // set the picture. This will be whatever we got from the server (if any)
                    // if not present, use the greyscale "picture not uploaded" version
                    if (employee.Picture == null)
                    {
                        m_buttons[i].EmployeeImage = GraphicsService.Images.General.UnknownPortrait64;
                    }
                    else
                    {
                        m_buttons[i].EmployeeImage = employee.Picture;
                    }

                    // A tile that showed the add-user icon on an earlier page would otherwise keep
                    // its AddOnGrey image.
                    m_buttons[i].RightImage = null;
                    m_buttons[i].Tag = employee;
                    // Refresh forces an immediate repaint of the tile.
                    m_buttons[i].Refresh();
                    i++;
                }

                // Must be set before MoreEmployeesAvailable is evaluated for the next arrow below.
                VisibleEmployees = i;

                // handle the "Add user" button
                var shownAddUser = false;
                // Continues from the first unused tile through the last of the 12.
                for (; i < 12; i++)
                {
                    // Only the first free tile becomes the add-user tile, and only while live and
                    // connected. The rest are hidden.
                    if (isLive && !shownAddUser)
                    {
                        m_buttons[i].Visible = true;
                        m_buttons[i].BackColor = GraphicsService.Colors.Employee.Offline;
                        m_buttons[i].EmployeeImage = GraphicsService.Images.General.UnknownPortrait64;
                        m_buttons[i].RightImage = GraphicsService.Images.General.AddOnGrey;
                        // A reused tile drops the names of the employee it showed before.
                        m_buttons[i].FirstName = m_buttons[i].LastName = null;
                        shownAddUser = true;
                    }
                    else
                    {
                        m_buttons[i].Visible = false;
                    }

                    // Clearing Tag makes a tap on the add-user tile take the add path in
                    // EmployeeButton_Click, and stops hidden tiles from pointing at a stale
                    // employee.
                    m_buttons[i].Tag = null;
                }

                // buttons visibility
                previous.Visible = PageNumber > 0;
                // Uses the VisibleEmployees just stored, so the arrow matches the page now shown.
                next.Visible = MoreEmployeesAvailable;
            }
            finally
            {
                // The finally ensures layout resumes even if fetching or drawing employees throws.
                ResumeLayout();
            }

            MessagesUpdated();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // With a filter set, it is cleared before navigating back, so the filter is not left
            // in place once this list is left.
            if (Presenter.EmployeeFilterSet)
            {
                Presenter.ClearEmployeeFilter();
                Presenter.NavigateBack();
            }
            else
            {
                Presenter.ShowHomeView();
            }
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = @"EMPLOYEES";
        }

        /// <summary>
        /// Called after every redraw. It fetches the shared SystemIdleFilter once and enables it
        /// each time.
        /// </summary>
        protected void MessagesUpdated()
        {
            if (IdleFilter == null)
            {
                IdleFilter = RootWorkItem.Services.GetOrAdd<SystemIdleFilter>();
            }

            IdleFilter.Enabled = true;
        }
    }
}
