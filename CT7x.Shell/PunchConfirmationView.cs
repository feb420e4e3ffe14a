/*
 * Shows the result of a punch as a full-screen view that draws itself. It shows the employee's
 * name in the header, a portrait, the accepted punch time and type, the hours worked this period
 * and an optional message. UpdateFields stores the data and drops the cached bitmap. The next
 * OnPaint rebuilds that bitmap through BuildBuffers and copies it to the screen in one draw. A tap
 * or the back action goes back NavBackCount screens through the shared HomePresenter, but taps in
 * the first 600 ms after activation are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace CT7x.Shell
{
    /// <summary>
    /// Used to show the results of a punch
    /// </summary>
    public class PunchConfirmationView : BaseView, INonStackableView
    {
        private HomePresenter Presenter;
        /// <summary>
        /// Cached drawing of the whole view; null means the next paint must rebuild it.
        /// </summary>
        private Bitmap m_backBuffer;
        private IEmployee m_employee;
        private DateTime m_punchTime;
        private string m_message;
        private RealtimeEmployeeInquiry m_status;
        private Image m_punchImage;
        /// <summary>
        /// Tick count in milliseconds taken at activation, used to ignore early taps.
        /// </summary>
        private int m_enterTicks;
        private IContainer components;

        /// <summary>
        /// A view that indicates the number of screens to go back to when the operator clicks done
        /// </summary>
        public int NavBackCount { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PunchConfirmationView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
            InitializeComponent();
            NavBackCount = 1;
            InitializeView();
        }

        public override void OnActivated()
        {
            base.OnActivated();
            m_enterTicks = Environment.TickCount;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Environment.TickCount counts milliseconds. A view activated at 10,000 ignores a tap
            // at 10,450, while a tap at 10,600 or later dismisses it.
            if((Environment.TickCount - m_enterTicks) >= 600)
                Dismiss();
        }

        private void Dismiss()
        {
            Presenter.Context.CurrentNavigationType = NavigationType.Back;
            Presenter.NavigateBack(NavBackCount);
        }

        /// <summary>
        /// Constructor. Builds and renders a confirmation view for the punch just given.
        /// </summary>
        /// <param name="employee">The employee who punched.</param>
        /// <param name="punchTime">The time of the punch.</param>
        /// <param name="status">The employee status after the punch.</param>
        /// <param name="message">An optional message to display.</param>
        public PunchConfirmationView(IEmployee employee, DateTime punchTime, RealtimeEmployeeInquiry status, string message) : this()
        {
            // this() has already run InitializeView once, and it runs again here after the fields
            // are filled in.
            UpdateFields(employee, null, punchTime, status, message);
            InitializeView();
        }

        /// <summary>
        /// Can be called on an existing view to show a new punch. A null punchImage falls back to
        /// the employee portrait when the buffer is built.
        /// </summary>
        public void UpdateFields(IEmployee employee, Image punchImage, DateTime punchTime, RealtimeEmployeeInquiry status, string message)
        {
            m_employee = employee;
            m_punchTime = punchTime;
            m_status = status;
            m_message = message;
            m_punchImage = punchImage;

            // Reinitialize reads the header name from m_employee, so employee must not be null,
            // and it drops the cached bitmap so the new fields are drawn.
            Reinitialize();

            Refresh();
        }

        protected override void InitializeControls()
        {
            this.Watermark = null;
            this.HeaderBlock.Coloring = ViewColoring.Green;
            this.HeaderBlock.BackColor = this.GraphicsService.Colors.Alert.SuccessBack;
            this.HeaderBlock.Visible = true;

            this.NotificationBar.Visible = false;

            this.MenuBar.Visible = false;
        }

        private void Reinitialize()
        {
            HeaderBlock.Text = m_employee.GetDisplayableName().ToUpper();

            // Disposing before nulling frees the old bitmap at once; OnPaint then sees null and
            // calls BuildBuffers.
            if (null != m_backBuffer)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }

            Refresh();
        }

        protected override void OnBackClick(Object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Override the update strings method to update this view's strings.
        /// </summary>
        protected override void UpdateStrings()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Building lazily means several updates between paints cost one rebuild. m_employee
            // and m_status must be set by this point, because BuildBuffers reads both.
            if (null == m_backBuffer)
            {
                BuildBuffers();
            }

            e.Graphics.DrawImage(m_backBuffer, 0, 0);

            // base.OnPaint runs after the buffer is copied, so anything it draws lands on top of
            // the buffered image.
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty because the back buffer covers the full Width by Height area, so there is no
        /// need to erase the background first.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) { }

        /// <summary>
        /// Splits fractional hours into whole hours and two-digit minutes, e.g. 7.75 becomes
        /// "7:45". Minutes are rounded before the split, so 7.999 gives "8:00".
        /// </summary>
        private string ConvertFractionalHoursToHoursAndMinutes(double hours)
        {
            // Rounding to whole minutes before dividing keeps the minute part below 60. A negative
            // input such as -0.5 gives -30 minutes, floor -1, and then 30 minutes, so the result
            // is "-1:30".
            var minutes = Math.Round(hours * 60, MidpointRounding.AwayFromZero);
            var remainder = Math.Floor(minutes / 60);
            minutes -= remainder * 60;
            return $"{remainder}:{minutes:00}";
        }

        /// <summary>
        /// Builds the back buffer for drawing.
        /// </summary>
        protected virtual void BuildBuffers()
        {
            using (var greenBrush = new SolidBrush(this.GraphicsService.Colors.Alert.SuccessBack))
            using (var displayBrush = new SolidBrush(this.GraphicsService.Colors.TextColor))
            using (var smallDisplayBrush = new SolidBrush(this.GraphicsService.Colors.Alert.SuccessBack))
            using (var blueBrush = new SolidBrush(this.GraphicsService.Colors.Alert.SuccessBand))
            {
                m_backBuffer = new Bitmap(this.Width, this.Height);

                using (var g = Graphics.FromImage(m_backBuffer))
                {
                    // paint the background
                    g.FillRectangle(greenBrush, 0, 0, this.Width, this.Height);

                    // paint the band
                    g.FillRectangle(blueBrush, 0, 127, this.Width, 230);

                    Image portraitImage;

                    if (null == m_punchImage)
                        // paint the operator image; note that this uses the default image if one is not found
                        portraitImage = m_employee.GetEmployeePortrait();
                    else
                        portraitImage = m_punchImage;

                    // The portrait is scaled into this 134 by 134 square inside the band, which
                    // spans y = 127 to 357. An image that is not square is stretched to fit.
                    var destRect = new Rectangle(61, 175, 134, 134);

                    g.DrawImage(portraitImage, destRect, new Rectangle(0, 0, portraitImage.Width, portraitImage.Height), GraphicsUnit.Pixel);

                    // hh:mm tt gives a zero-padded 12-hour time such as 07:05 PM, and HH:mm gives
                    // 19:05.
                    string formatTime = Presenter.Use24HourClock ? "HH:mm" : "hh:mm tt";

                    string stat;
                    SizeF stringSize;

                    // paint the "punch {in|out} accepted at X" message
                    switch (m_status.LastPunchType)
                    {
                        case PunchStatus.In:
                            stat = String.Format("{0} Punch IN Accepted", m_punchTime.ToString(formatTime));
                            break;
                        case PunchStatus.Out:
                            stat = String.Format("{0} Punch OUT Accepted", m_punchTime.ToString(formatTime));
                            break;
                        // A status other than In or Out still reports the punch, just without a
                        // direction.
                        default:
                            stat = String.Format("{0} Punch Accepted", m_punchTime.ToString(formatTime));
                            break;
                    }

                    stringSize = g.MeasureString(stat, this.GraphicsService.Fonts.Bold28pt);
                    g.DrawString(stat, this.GraphicsService.Fonts.Bold28pt, displayBrush, 226, 162);

                    // paint out the total hours for the local time
                    if (null != m_status.WorkedHours)
                    {
                        // Worked hours appear only when the status carries them. HoursThisPeriod
                        // of 7.75, for example, is drawn as "7:45 Total Hours".
                        ITimeService TimeService = RootWorkItem.Services.Get<ITimeService>();

                        var convertedTime = ConvertFractionalHoursToHoursAndMinutes((double)m_status.WorkedHours.HoursThisPeriod);
                        stat = $"{convertedTime} Total Hours";
                        stringSize = g.MeasureString(stat, this.GraphicsService.Fonts.Bold28pt);
                        g.DrawString(stat, this.GraphicsService.Fonts.Bold28pt, displayBrush, 226, 237);

                        // paint out the as of statement for worked hours
                        DateTime asOf = TimeService.GetLocalTime(m_status.WorkedHours.AsOf);
                        // AsOf passes through the time service's GetLocalTime first, and the date
                        // and time use the current culture's short patterns.
                        stat = String.Format("As of {0} at {1}", asOf.ToShortDateString(), asOf.ToShortTimeString());
                        stringSize = g.MeasureString(stat, this.GraphicsService.Fonts.Normal20pt);
                        g.DrawString(stat, this.GraphicsService.Fonts.Normal20pt, displayBrush, 228, 280);
                    }

                    if (!string.IsNullOrEmpty(m_message))
                    {
                        // Only a non-empty message is drawn, centered across the full width below
                        // the band. In an 800-pixel view a 300-pixel string starts at x = 250.
                        stringSize = g.MeasureString(m_message, this.GraphicsService.Fonts.Bold28pt);
                        g.DrawString(m_message, this.GraphicsService.Fonts.Bold28pt, displayBrush, (this.Width - stringSize.Width) / 2, 383);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The back buffer belongs to this view and is released here; the punch image passed to
            // UpdateFields is not disposed here.
            if (disposing && (null != m_backBuffer))
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Name = "PunchConfirmationView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
