/*
 * Shows a red alert for an employee punching outside their schedule. The header shows the
 * employee's name in upper case, and the single button is labelled with the localized "Override"
 * text. Drawing uses a localized title and a fixed hint line.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
namespace CT7x.Shell
{
    public class LockoutAlertView : AlertViewBase, INonStackableView
    {
        private System.ComponentModel.IContainer components;

        DateTime PunchTime { get; set; }
        IEmployee Employee { get; set; }
        bool UseAMPM { get; set; }

        HorizontalAlignment TextAlign { get; set; }

        /// <summary>
        /// Leaves the view uninitialized; only the employee constructor builds components and sets
        /// the image and button.
        /// </summary>
        public LockoutAlertView()
        {
        }
        /// <summary>
        /// Calls GetDisplayableName on employee while building the base arguments, so employee must
        /// not be null.
        /// </summary>
        public LockoutAlertView(IEmployee employee) : base(AlertViewButtons.OK, ViewColoring.Red, employee.GetDisplayableName().ToUpper(), null)
        {
            InitializeComponent();
            button1.Text = StringService.GetString("Override").ToLower();
            Employee = employee;
            image.Image = this.GraphicsService.Images.Alerts.RedError;
        }
        /// <summary>
        /// The bold title starts 10 px above the image top. The 24pt hint goes one title height
        /// minus 10 px lower, both at button1's left edge.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = StringService.GetString("OutOfSchedule");
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Bold28pt);
                int x = button1.Left;
                int y = image.Top - 10;
                g.DrawString(s, GraphicsService.Fonts.Bold28pt, brForeColor, x, y);

                s = "Try again later or see supervisor";
                SizeF szf2 = g.MeasureString(s, GraphicsService.Fonts.Normal24pt);
                float y2 = y + szf.Height - 10;
                int x2 = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal24pt, brForeColor, x2, y2);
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
