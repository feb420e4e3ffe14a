using System;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// The strip across the top of every view: a back arrow on the left, then the primary text and,
    /// after it, the smaller secondary text. A tap on the arrow raises BackClick; a tap anywhere
    /// else raises Click. Coloring picks the arrow image that matches the view's colour scheme.
    /// </summary>
    public class HeaderBlock : UserControl
    {
        const int HeaderHeight = 64;
        const int SecondaryGap = 12;

        private GraphicsService m_graphics;
        private string m_secondaryText;
        private ViewColoring m_coloring;
        private bool m_showBackButton;
        private bool m_backPressed;

        /// <summary>
        /// Raised when the back arrow is tapped while ShowBackButton is set.
        /// </summary>
        public event EventHandler BackClick;

        public HeaderBlock(GraphicsService graphics)
        {
            m_graphics = graphics;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = m_graphics.Colors.HeaderBackColor;
            ForeColor = m_graphics.Colors.TextColor;
            Location = new Point(0, 0);
            Size = new Size(800, HeaderHeight);
            Name = "HeaderBlock";
            m_showBackButton = true;
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public string SecondaryText
        {
            get { return m_secondaryText; }
            set
            {
                m_secondaryText = value;
                Invalidate();
            }
        }

        public ViewColoring Coloring
        {
            get { return m_coloring; }
            set
            {
                m_coloring = value;
                Invalidate();
            }
        }

        public bool ShowBackButton
        {
            get { return m_showBackButton; }
            set
            {
                m_showBackButton = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The arrow takes the strip left of where the header text starts.
        /// </summary>
        private int BackButtonWidth
        {
            get { return m_graphics.Positions.HeaderBlockTextLeft; }
        }

        private Image BackImage(bool pressed)
        {
            var back = m_graphics.Images.Back;
            switch (Coloring)
            {
                case ViewColoring.Green:
                    return pressed ? back.GreenDown : back.GreenUp;
                case ViewColoring.Red:
                    return pressed ? back.RedDown : back.RedUp;
                case ViewColoring.Yellow:
                    return pressed ? back.YellowDown : back.YellowUp;
                default:
                    return pressed ? back.BlackDown : back.BlackUp;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_backPressed = ShowBackButton && e.X < BackButtonWidth;
            if (m_backPressed)
            {
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// A tap that started on the arrow is reported as BackClick instead of Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (m_backPressed)
            {
                m_backPressed = false;
                BackClick.Fire(this, EventArgs.Empty);
                return;
            }

            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            if (ShowBackButton)
            {
                Image arrow = BackImage(m_backPressed && (MouseButtons & MouseButtons.Left) != 0);
                if (arrow != null)
                {
                    g.DrawImage(arrow, (BackButtonWidth - arrow.Width) / 2, (Height - arrow.Height) / 2);
                }
            }

            using (var brush = new SolidBrush(ForeColor))
            {
                float x = BackButtonWidth;
                if (!string.IsNullOrEmpty(Text))
                {
                    SizeF size = g.MeasureString(Text, m_graphics.Fonts.HeaderBlockPrimary);
                    g.DrawString(Text, m_graphics.Fonts.HeaderBlockPrimary, brush, x, (Height - size.Height) / 2);
                    x += size.Width + SecondaryGap;
                }

                if (!string.IsNullOrEmpty(SecondaryText))
                {
                    SizeF size = g.MeasureString(SecondaryText, m_graphics.Fonts.HeaderBlockSecondary);
                    g.DrawString(SecondaryText, m_graphics.Fonts.HeaderBlockSecondary, brush, x, (Height - size.Height) / 2);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // OnPaint fills the whole strip.
        }
    }
}
