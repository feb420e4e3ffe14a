/*
 * Shows a red Yes/No confirmation before a factory reset. The buttons are relabelled "no" and
 * "reset device", and a taller band holds a bold warning and four lines of explanation.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF.Windows.Forms;
namespace CT7x.Shell
{
    public class FactoryResetConfirmAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        public FactoryResetConfirmAlertView() : base(AlertViewButtons.YesNo, ViewColoring.Red, null, null)
        {
            InitializeComponent();
            this.Image = this.GraphicsService.Images.Alerts.RedExclamation;
            button1.Text = "no";
            button2.Text = "reset device";
        }

        /// <summary>
        /// Band height of 295 px leaves room for the heading row and the four 35 px-spaced lines
        /// below it.
        /// </summary>
        protected override int BandHeight
        {
            get
            {
                return 230 + 65;
            }
        }

        /// <summary>
        /// Layout uses fixed y values rather than the image position. "WARNING!" is drawn at y 90.
        /// The 20pt lead-in goes on the same row, 10 px right of the measured warning width and 10
        /// px lower, so it sits on the smaller font's baseline. The remaining lines restart at
        /// button1's left edge at y 135, 170, 205 and 240.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "WARNING!";
                Font fnt = GraphicsService.Fonts.Bold28pt;
                SizeF szf = g.MeasureString(s, fnt);
                int x = button1.Left;
                int y = 90;
                g.DrawString(s, fnt, brForeColor, x, y);

                fnt = GraphicsService.Fonts.Normal20pt;
                x += (int)szf.Width + 10;
                y += 10;
                s = "Resetting this device";
                g.DrawString(s, fnt, brForeColor, x, y);

                s = "will erase all your punch data, and will";
                x = button1.Left;
                y = 135;
                g.DrawString(s,fnt, brForeColor, x,y);

                s = "restore the original factory settings.";
                y += 35;
                g.DrawString(s, fnt, brForeColor, x, y);

                s = "You can't reverse this action.";
                y += 35;
                g.DrawString(s, fnt, brForeColor, x, y);

                s = "Do you want to continue?";
                y += 35;
                g.DrawString(s, fnt, brForeColor, x, y);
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
