/*
 * Shows a green yes/no alert that asks whether a message should go out at an employee's next
 * punch, either as text or as audio. The isText flag picks both the alert icon and the wording of
 * the first line. The message itself is drawn in quotes between that line and a closing question.
 * All three lines are centered in the same column.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell
{
    public class MessageConfirmAlertView : AlertViewBase
    {
        private IContainer components;

        /// <summary>
        /// True selects the text-message icon and wording, and false selects the audio ones.
        /// </summary>
        private bool IsText { get; set; }

        private string AlertText { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public MessageConfirmAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageConfirmAlertView(string headerText, string alertText, bool isText) : base(AlertViewButtons.YesNo, ViewColoring.Green, headerText, null, null, null)
        {
            InitializeComponent();
            
            AlertText = alertText;
            IsText = isText;

            image.Image = IsText ? this.GraphicsService.Images.Alerts.TextConfirm : this.GraphicsService.Images.Alerts.AudioConfirm;
            image.Visible = true;            
        }

        /// <summary>
        /// The height of the colored band on the message
        /// </summary>
        protected override int BandHeight => 285;

        /// <summary>
        /// Draw the alert
        /// </summary>
        protected override void OnDrawAlert(Graphics g)
        {
            using (SolidBrush displayBrush = new SolidBrush(this.ForeColor))
            {
                string topText = this.IsText ? "Send text message" : "Play audio";
                SizeF topSize = g.MeasureString(topText, this.GraphicsService.Fonts.Normal28pt);
                // Centers within a 463-pixel column that starts at x = 206, so a 263-pixel string
                // starts at 206 + 100 = 306. A line wider than 463 pixels starts left of 206.
                g.DrawString(topText, this.GraphicsService.Fonts.Normal28pt, displayBrush, (206 + ((463 - topSize.Width) / 2)), 110);

                // The message is wrapped in double quotes and measured in the same 36pt font it is
                // drawn with. DrawString at a point does not wrap, so a long message runs on as
                // one line.
                string centerText = string.Format("\"{0}\"", this.AlertText);
                SizeF centerSize = g.MeasureString(centerText, this.GraphicsService.Fonts.Normal36pt);
                g.DrawString(centerText, this.GraphicsService.Fonts.Normal36pt, displayBrush, (206 + ((463 - centerSize.Width) / 2)), 159);
                               
                string bottomText = "at next punch?";
                SizeF bottomSize = g.MeasureString(bottomText, this.GraphicsService.Fonts.Normal28pt);
                g.DrawString(bottomText, this.GraphicsService.Fonts.Normal28pt, displayBrush, (206 + ((463 - bottomSize.Width) / 2)), 224);
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "MessageConfirmAlertView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
