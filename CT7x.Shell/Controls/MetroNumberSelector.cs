using System.Drawing;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Bordered box showing one number between MinValue and MaxValue. The view's up and down
    /// buttons step it with ScrollUp and ScrollDown; with AllowRollover a step past one end goes to
    /// the other end.
    /// </summary>
    public class MetroNumberSelector : BufferedControl
    {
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
            set { SetVisual(ref m_borderColor, value); }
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

        /// <summary>
        /// A BorderWidth frame in BorderColor around BackColor, then DrawFace draws the content.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            using (var textBrush = new SolidBrush(ForeColor))
            {
                DrawFrame(g, BorderColor, BorderWidth);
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
