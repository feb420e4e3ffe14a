using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Bordered box showing one number between MinValue and MaxValue. The view's up and down
    /// buttons step it with ScrollUp and ScrollDown; with AllowRollover a step past one end goes to
    /// the other end. The face is drawn once into a bitmap and rebuilt after any change.
    /// </summary>
    public class MetroNumberSelector : AudibleClickControl
    {
        private Bitmap m_buffer;
        private int m_currentValue;
        private int m_minValue;
        private int m_maxValue;
        private string m_formatString;
        private Color m_borderColor;

        public MetroNumberSelector()
        {
            InitializeComponent();

            BorderWidth = 2;
            m_minValue = 0;
            m_maxValue = 99;
            AllowRollover = true;
        }

        public int BorderWidth { get; set; }

        /// <summary>
        /// When true, ScrollUp at MaxValue goes to MinValue and ScrollDown at MinValue goes to
        /// MaxValue; when false the value stops at the ends.
        /// </summary>
        public bool AllowRollover { get; set; }

        /// <summary>
        /// Always within MinValue..MaxValue: a value outside is moved to the nearest end.
        /// </summary>
        public int CurrentValue
        {
            get { return m_currentValue; }
            set
            {
                var v = Limit(value);
                if (v == m_currentValue) return;
                m_currentValue = v;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Changing a limit moves CurrentValue inside the new range; for example lowering the day
        /// limit from 31 to 30 turns a selected 31 into 30.
        /// </summary>
        public int MinValue
        {
            get { return m_minValue; }
            set
            {
                m_minValue = value;
                CurrentValue = m_currentValue;
            }
        }

        public int MaxValue
        {
            get { return m_maxValue; }
            set
            {
                m_maxValue = value;
                CurrentValue = m_currentValue;
            }
        }

        /// <summary>
        /// Numeric format for the value, for example "00" shows 5 as "05"; null shows the plain
        /// number.
        /// </summary>
        public string FormatString
        {
            get { return m_formatString; }
            set
            {
                m_formatString = value;
                ResetBuffers();
            }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                if (value == m_borderColor) return;
                m_borderColor = value;
                ResetBuffers();
            }
        }

        public void ScrollUp()
        {
            if (CurrentValue < MaxValue)
            {
                CurrentValue = CurrentValue + 1;
            }
            else if (AllowRollover)
            {
                CurrentValue = MinValue;
            }
        }

        public void ScrollDown()
        {
            if (CurrentValue > MinValue)
            {
                CurrentValue = CurrentValue - 1;
            }
            else if (AllowRollover)
            {
                CurrentValue = MaxValue;
            }
        }

        /// <summary>
        /// The upper limit is applied first and the lower one last, so while a view is still
        /// setting the limits (MinValue 2014 before MaxValue 2050) the value follows MinValue.
        /// </summary>
        private int Limit(int value)
        {
            if (value > m_maxValue) value = m_maxValue;
            if (value < m_minValue) value = m_minValue;
            return value;
        }

        protected virtual string GetDisplayText()
        {
            return (FormatString == null) ? CurrentValue.ToString() : CurrentValue.ToString(FormatString);
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnBackColorChanged(e);
        }

        protected void ResetBuffers()
        {
            ResetBuffers(true);
        }

        private void ResetBuffers(bool invalidate)
        {
            lock (this)
            {
                if (m_buffer != null)
                {
                    m_buffer.Dispose();
                    m_buffer = null;
                }
            }

            if (invalidate && !InvokeRequired)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Clears to BorderColor and fills the inside with BackColor, leaving a BorderWidth frame,
        /// then lets DrawFace draw the content.
        /// </summary>
        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            using (var backBrush = new SolidBrush(BackColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(BorderColor);
                g.FillRectangle(backBrush, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                DrawFace(g, textBrush);
            }
        }

        protected virtual void DrawFace(Graphics g, Brush textBrush)
        {
            DrawValue(g, textBrush, Height);
        }

        /// <summary>
        /// Draws the value centred in the top areaHeight pixels of the control.
        /// </summary>
        protected void DrawValue(Graphics g, Brush textBrush, int areaHeight)
        {
            var text = GetDisplayText();
            var size = g.MeasureString(text, Font);
            float room = Width - (2 * BorderWidth) - 8;

            if (size.Width > room)
            {
                // A value too wide for the box (a four-digit year in the large selector font) is
                // drawn in a proportionally smaller font.
                using (var smaller = new Font(Font.FontFamily, Font.Size * room / size.Width, Font.Style))
                {
                    size = g.MeasureString(text, smaller);
                    g.DrawString(text, smaller, textBrush, (Width - size.Width) / 2, (areaHeight - size.Height) / 2);
                }
            }
            else
            {
                g.DrawString(text, Font, textBrush, (Width - size.Width) / 2, (areaHeight - size.Height) / 2);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_buffer == null)
            {
                try
                {
                    BuildBuffers();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }

            e.Graphics.DrawImage(m_buffer, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // the buffer covers the whole control
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ResetBuffers(false);
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MetroNumberSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MetroNumberSelector";
            this.Size = new System.Drawing.Size(206, 206);
            this.ResumeLayout(false);
        }
    }
}
