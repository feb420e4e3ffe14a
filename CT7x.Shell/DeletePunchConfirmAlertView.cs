/*
 * Shows a yellow yes/no alert that asks whether to delete one employee punch, with the employee's
 * upper-cased name and portrait in the header. The constructor stores the punch, the employee and
 * the clock choice. OnDrawAlert later reads them to draw the punch date, its time and the question
 * as three stacked lines. The constructor fixes TextAlign to Left, so each line starts at the
 * first button's left edge, and the centering branch only applies if that value changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Services;

namespace CT7x.Shell
{
    public class DeletePunchConfirmAlertView : AlertViewBase
    {
        private IContainer components;

        /// <summary>
        /// Read by OnDrawAlert, but only the parameterized constructor sets it, so an alert built
        /// with the default constructor has no punch to draw.
        /// </summary>
        private IPunch Punch { get; set; }
        private IEmployee Employee { get; set; }
        /// <summary>
        /// Passed to the string service when the punch time is formatted.
        /// </summary>
        private bool UseAMPM { get; set; }
        private HorizontalAlignment TextAlign { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeletePunchConfirmAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DeletePunchConfirmAlertView(IEmployee employee, IPunch punch, bool useAMPM) : base(AlertViewButtons.YesNo, ViewColoring.Yellow, employee.GetDisplayableName().ToUpper(), null, employee.GetEmployeePortrait(), null)
        {
            InitializeComponent();
            TextAlign = HorizontalAlignment.Left;
            Punch = punch;
            Employee = employee;
            UseAMPM = useAMPM;
            image.Image = employee.GetEmployeePortrait();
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
                string topText = string.Format("{0} {1} {2}", this.StringService.GetDayOfWeekString(this.Punch.RecordedOn.DayOfWeek), this.StringService.GetMonthName(this.Punch.RecordedOn.Month), this.Punch.RecordedOn.Day);
                SizeF topSize = g.MeasureString(topText, this.GraphicsService.Fonts.Normal28pt);
                // Centered text sits in a 463-pixel column that starts at x = 206: a 163-pixel
                // string gives 206 + (463 - 163) / 2 = 356. With the Left alignment set by the
                // constructor, the line starts at button1.Left instead.
                float xValue = (this.TextAlign == HorizontalAlignment.Center ? 206.0f + ((463.0f - topSize.Width) / 2.0f) : button1.Left);
                g.DrawString(topText, this.GraphicsService.Fonts.Normal28pt, displayBrush, xValue, 110);

                String timeText = this.StringService.GetFormattedTime(this.Punch.RecordedOn, this.UseAMPM);
                SizeF timeSize = g.MeasureString(timeText, this.GraphicsService.Fonts.Normal40pt);
                xValue = (this.TextAlign == HorizontalAlignment.Center ? 206.0f + ((463.0f - timeSize.Width) / 2.0f) : button1.Left);
                g.DrawString(timeText, this.GraphicsService.Fonts.Normal36pt, displayBrush, xValue, 159);

                // The question sits below the date and time lines, at y = 224 against 110 and 159.
                string bottomText = "Delete this punch?";
                SizeF bottomSize = g.MeasureString(bottomText, this.GraphicsService.Fonts.Normal28pt);
                xValue = (this.TextAlign == HorizontalAlignment.Center ? 206.0f + ((463.0f - bottomSize.Width) / 2.0f) : button1.Left);
                g.DrawString(bottomText, this.GraphicsService.Fonts.Normal28pt, displayBrush, xValue, 224);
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
