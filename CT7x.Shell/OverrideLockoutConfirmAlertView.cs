/*
 * Shows a green Yes/No alert with the employee's portrait, asking a supervisor whether to override
 * a lockout. The question depends on the navigation type passed in: transfer, amounts or punch.
 * The header shows the employee's name in upper case.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF.Windows.Forms;
namespace CT7x.Shell
{
    public class OverrideLockoutConfirmAlertView : AlertViewBase
    {
        NavigationType m_navType;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only builds components; m_navType keeps its default, so drawing falls through to the
        /// default case.
        /// </summary>
        public OverrideLockoutConfirmAlertView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Calls GetEmployeePortrait and GetDisplayableName on employee, so employee must not be
        /// null.
        /// </summary>
        public OverrideLockoutConfirmAlertView(IEmployee employee, NavigationType navType) : base(AlertViewButtons.YesNo, ViewColoring.Green, null, null, 
            employee.GetEmployeePortrait(), null)
        {
            InitializeComponent();
            m_navType = navType;
            HeaderBlock.Text = employee.GetDisplayableName().ToUpper();
        }
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s;
                // Department and amounts dialogs get their own text. AcquireFingerprint_Action and
                // every other value share the two-line punch question.
                switch (m_navType)
                {
                    case NavigationType.Department_Dialog:
                        s = "Override transfer lockout?";
                        break;
                    case NavigationType.SendAmounts_Dialog:
                        s = "Override amounts lockout?";
                        break;
                    case NavigationType.AcquireFingerprint_Action:
                    default:
                        s = "Override punch lockout on\r\nnext punch?";
                        break;
                }

                // The text goes at button1's left edge, 10 px above the portrait's top.
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Normal24pt);
                int x = button1.Left;
                int y = image.Top - 10;
                g.DrawString(s, GraphicsService.Fonts.Normal24pt, brForeColor, x, y);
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
