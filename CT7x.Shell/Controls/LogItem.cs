/*
 * Draws one event-log entry into a cached bitmap and copies that bitmap to the screen on paint.
 * Setting Item or resizing the control drops the bitmap, and the next OnPaint rebuilds it through
 * BuildBuffers using the current colors, font and item. The rendering is a border, an inset
 * background and two rows of text: a labeled event type and time, then the event detail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell.Controls
{
    public class LogItem : UserControl
    {
        public Color ThemeColor { get; set; }
        /// <summary>
        /// These overrides keep their own values, and BuildBuffers reads them for the border, the
        /// labels and the background.
        /// </summary>
        public override Color ForeColor { get; set; }
        public override Color BackColor { get; set; }
        public int BorderWidth { get; set; }

        public LogItem()
        {
            InitializeComponent();
            // Sets the inset that BuildBuffers leaves between the border and the background fill.
            BorderWidth = 2;
        }

        /// <summary>
        /// Null means the cached image is stale, and OnPaint rebuilds it on demand.
        /// </summary>
        private Bitmap m_backBuffer = null;

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
            // The old buffer no longer matches the new size, so a repaint is requested, which
            // rebuilds it.
            Invalidate();
        }

        void ResetBuffers()
        {
            if (m_backBuffer != null)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }
        }

        private IEventLogItem m_item;
        public IEventLogItem Item
        {
            get
            {
                return m_item;
            }
            set
            {
                m_item = value;

                // The cached image shows the previous item, so it is dropped and a repaint is
                // queued.
                ResetBuffers();
                this.Invalidate();
            }
        }

        protected virtual void BuildBuffers()
        {
            using(var foreBrush = new SolidBrush(this.ForeColor))
            using(var backBrush = new SolidBrush(this.BackColor))
            using(var themeBrush = new SolidBrush(ThemeColor))
            {
                // The bitmap is assigned before the null-item return below, so an empty item still
                // produces a bordered frame that OnPaint can draw.
                m_backBuffer = new Bitmap(this.Width, this.Height);

                // Clearing to ForeColor and then filling the inset leaves a ForeColor frame
                // BorderWidth wide; at 430×104 with a width of 2, the fill is 426×100 at (2,2).
                using(var graphics = Graphics.FromImage(m_backBuffer))
                {
                    // draw the border
                    graphics.Clear(this.ForeColor);

                    // draw the background
                    graphics.FillRectangle(backBrush, BorderWidth, BorderWidth, this.Width - 2 * BorderWidth, this.Height - 2 * BorderWidth);

                    int x = 20;
                    int y = 20;

                    if (Item == null) return;
                    
                    // ROW 1

                    // Zone:

                    string str = "Zone:";
                    var sz = graphics.MeasureString(str, this.Font);

                    graphics.DrawString(str, this.Font, foreBrush, x, y);
                    // Each value starts 5 pixels past the measured width of its label.
                    x += (int)(sz.Width + 5);

                    str = Item.EventType.ToString();
                    graphics.DrawString(str, this.Font, themeBrush, x, y);

                    // The time column starts at a fixed x, however wide the first value was.
                    x = 238;
                    str = "Time:";
                    sz = graphics.MeasureString(str, this.Font);

                    graphics.DrawString(str, this.Font, foreBrush, x, y);
                    x += (int)(sz.Width + 5);

                    // Formats a 12-hour time with an AM/PM designator, followed by
                    // month/day/two-digit year.
                    str = Item.EventTime.ToString("hh:mm:sstt MM/dd/yy");
                    graphics.DrawString(str, this.Font, themeBrush, x, y);

                    // ROW 2
                    x = 20;
                    // The second row sits 35 pixels below the first.
                    y = 55;

                    str = Item.EventDetail;
                    graphics.DrawString(str, this.Font, themeBrush, x, y);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if(m_backBuffer == null) BuildBuffers();

            e.Graphics.DrawImage(m_backBuffer, 0, 0);
        }

        /// <summary>
        /// The full-size buffer drawn in OnPaint covers the whole surface, so the background pass
        /// is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // nop
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releases the cached bitmap on every Dispose call.
            ResetBuffers();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LogItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "LogItem";
            this.Size = new System.Drawing.Size(430, 104);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
