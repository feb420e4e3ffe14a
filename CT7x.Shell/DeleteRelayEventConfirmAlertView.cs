/*
 * Shows a yellow Yes/No alert with the general alert image that asks whether to delete a signal
 * event, as one line of 28pt text.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
namespace CT7x.Shell
{
    public class DeleteRelayEventConfirmAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        public DeleteRelayEventConfirmAlertView() : base(AlertViewButtons.YesNo, ViewColoring.Yellow, null, null, null, null)
        {
            InitializeComponent();
            image.Image = this.GraphicsService.Images.General.Alert;
            image.Visible = true;
        }

        /// <summary>
        /// Draws one line at button1's left edge, 10 px above the image top, in the view's
        /// foreground colour.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "Delete Signal Event?";
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Normal28pt);
                int y = image.Top - 10;
                int x = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal28pt, brForeColor, x, y);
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
