/*
 * Shows a buttonless green confirmation after an employee is transferred to a department. It shows
 * the employee's name in the header, the department name large and centred, and a centred success
 * line near the bottom.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    public class TransferSuccessAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        private IEmployee Employee { get; set; }
        private IDepartment Department { get; set; }

        /// <summary>
        /// Leaves Department null, and drawing dereferences it, so this instance must not be
        /// painted.
        /// </summary>
        public TransferSuccessAlertView()
        {
            InitializeComponent();
        }

        public TransferSuccessAlertView(IEmployee employee, IDepartment department) : base(AlertViewButtons.None, ViewColoring.Green, null, null)
        {
            InitializeComponent();
            Employee = employee;
            Department = department;

            HeaderBlock.Text = Employee.GetDisplayableName().ToUpper();
        }

        /// <summary>
        /// A 105 px band ending at y 398 (290 + 108).
        /// </summary>
        protected override int BandBottom
        {
            get
            {
                return 290 + 108;
            }
        }

        protected override int BandHeight
        {
            get
            {
                return 105;
            }
        }
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                #region Draw Dept. Name
                string s = Department.DepartmentName;
                Font fnt = GraphicsService.Fonts.Bold64pt;
                SizeF sz = g.MeasureString(s, fnt);
                float x = 0;
                float y = 0;
                // A department name that fits at 64pt is centred on one line. For example, with a
                // width of 800 and text 500 px wide, x = 150. A wider name drops to 36pt and is
                // centred inside a rectangle, where DrawString wraps it.
                if (sz.Width > Width)
                {
                    fnt = GraphicsService.Fonts.Bold36pt;
                    StringFormat fmt = new StringFormat();
                    fmt.Alignment = StringAlignment.Center;
                    fmt.LineAlignment = StringAlignment.Near;
                    // The rectangle spans the full width. It starts at the header height minus the
                    // header's y offset and ends at the band top, BandBottom - BandHeight = 293.
                    // For example, a 60 px header at y 0 gives top 60 and height 233.
                    Rectangle rect = new Rectangle(0,
                        HeaderBlock.Height - HeaderBlock.Location.Y,
                        Width, BandBottom - BandHeight - (HeaderBlock.Height - HeaderBlock.Location.Y));
                    g.DrawString(s, fnt, brForeColor, rect, fmt);
                }
                else
                {
                    x = (Width - sz.Width) / 2;
                    y = 125 + 5;
                    g.DrawString(s, fnt, brForeColor, x, y);
                }
                #endregion
                #region Draw Succes Message
                // Horizontally centred at a fixed y of 313, inside the band.
                s = "Successfully Transferred!";
                fnt = GraphicsService.Fonts.Normal35pt;
                sz = g.MeasureString(s, fnt);
                x = (Width - sz.Width) / 2;
                y = 313;
                g.DrawString(s, fnt, brForeColor, x, y);
                #endregion
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MessageConfirmAlertView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

    }
}
