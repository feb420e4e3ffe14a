/*
 * Draws a two-position slide switch and flips its Checked value on each tap. OnResize builds a
 * cached bitmap of the bordered track, which OnPaintBackground draws first. OnPaint then draws
 * only the slider on top: on the left when unchecked, on the right with a theme-coloured fill when
 * checked, and centred while m_state says the control is pressed. Mouse down sets the pressed
 * state. Mouse up clears it and toggles Checked, whose setter repaints and then raises
 * CheckedChanged through Fire, and losing focus also clears it. The track bitmap belongs to this
 * control and is disposed on each resize and in Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC;

namespace CT7x.Shell.Controls
{
    public class MetroToggle : AudibleClickControl
    {
        #region Public events

        public event EventHandler CheckedChanged;

        #endregion

        #region Private Properties

        /// <summary>
        /// Track image rebuilt on every resize; until the first OnResize it is null and no
        /// background is painted.
        /// </summary>
        private Image m_background;
        private bool m_checked;
        /// <summary>
        /// Pressed state read by OnPaint; it is Down only between a mouse down and the next mouse
        /// up or focus loss.
        /// </summary>
        private ButtonState m_state;
        private System.ComponentModel.IContainer components;

        #endregion
        
        #region Public Properties

        public Color ThemeColor { get; set; }
        public int BorderWidth { get; set; }
        /// <summary>
        /// Slider width in pixels, set in OnResize; it is not recomputed when only the height
        /// changes.
        /// </summary>
        private int SliderWidth { get; set; }

        #endregion
        
        #region Constructor
        
        public MetroToggle () : base()
        {
            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
            ThemeColor = Color.Blue;
            BorderWidth = 3;
            InitializeComponent();
        }

        #endregion
        
        #region Accessors

        /// <summary>
        /// Repaints so the slider takes the DarkGray colour at once; the cached track keeps
        /// whatever colour it had when OnResize last built it.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            this.Refresh();
            base.OnEnabledChanged(e);
        }

        public Boolean Checked
        {
            get { return m_checked; }
            set
            {
                // Assigning the current value returns early, so duplicates cause no repaint and no
                // CheckedChanged.
                if (value == this.Checked)
                {
                    return;
                }

                m_checked = value;

                this.Refresh();
                
                // Runs after Refresh, so handlers see the control already drawn at its new side.
                CheckedChanged.Fire(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event handlers
        
        protected override void OnResize(EventArgs e)
        {
            // Slider is 22% of the width, truncated: a 100 px control gives 22, a 150 px one gives
            // 33.
            SliderWidth = (int) (this.Width * 0.22);

            if (m_background != null)
            {
                m_background.Dispose();
                m_background = null;
            }
            m_background = new Bitmap(this.Width, this.Height);
            
            using (Graphics graphics = Graphics.FromImage(m_background))
            using (SolidBrush foreBrush = new SolidBrush(this.Enabled ? this.ForeColor : Color.DarkGray))
            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
            {
                graphics.Clear(this.BackColor);
                // Fore-coloured rectangle inset 1 px at the sides and 2 px at top and bottom, then
                // a BackColor rectangle inset by BorderWidth more, leaving a hollow frame; at
                // 100x40 with BorderWidth 3 the inner box sits at (4,5) and is 92x30.
                graphics.FillRectangle(foreBrush, 1, 2, this.Width - 2, this.Height - 4);
                graphics.FillRectangle(backBrush, 1 + BorderWidth, 2 + BorderWidth, this.Width - 2 * (1 + BorderWidth), this.Height - 2 * (2 + BorderWidth));
            }

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color foreColor = this.Enabled ? this.ForeColor : Color.DarkGray;

            // If the button is being pressed, move the slider towards the center
            if (m_state == ButtonState.Down)
            {
                // Pressed slider is centred: width 100 and slider 22 give x = 39, with its gap
                // strip from 37.
                int leftPosition = (this.Width - SliderWidth)/2;
                int backPosition = leftPosition - 2;

                using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                {
                    // Each branch first paints a full-height BackColor strip 2 px wider than the
                    // slider on each side, which cuts a gap between the slider and the track
                    // frame.
                    e.Graphics.FillRectangle(backBrush, backPosition, 0, SliderWidth + 4, this.Height);
                    e.Graphics.FillRectangle(foreBrush, leftPosition, 2, SliderWidth, this.Height - 4);
                }
                return;
            }

            if (this.Checked)
            {
                // Checked slider sits flush right: width 100 gives x = 77, gap strip from 75.
                int rightPosition = this.Width - SliderWidth - 1;
                int backPosition = rightPosition - 2;

                using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                using (SolidBrush themeBrush = new SolidBrush(this.Enabled ? this.ThemeColor : foreColor))
                {
                    e.Graphics.FillRectangle(backBrush, backPosition, 0, SliderWidth + 4, this.Height);
                    e.Graphics.FillRectangle(foreBrush, rightPosition, 2, SliderWidth, this.Height - 4);

                    // Theme fill starts one BorderWidth inside the frame and stops 3 px short of
                    // the slider; at 100x40 with BorderWidth 3 it is the rectangle at (7,8) sized
                    // 68x24.
                    var leftPosition = 1 + BorderWidth + BorderWidth;
                    e.Graphics.FillRectangle(themeBrush, 
                        leftPosition, 
                        2 + BorderWidth + BorderWidth, 
                        this.Width - leftPosition - SliderWidth - 3, 
                        this.Height - 2 * (2 + BorderWidth + BorderWidth));
                }

            }
            else
            {
                // Unchecked slider sits at x = 1, so its gap strip starts at -1 and is clipped at
                // the left edge.
                int leftPosition = 1;
                int backPosition = leftPosition - 2;

                using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                {
                    e.Graphics.FillRectangle(backBrush, backPosition, 0, SliderWidth + 4, this.Height);
                    e.Graphics.FillRectangle(foreBrush, leftPosition, 2, SliderWidth, this.Height - 4);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_background != null)
            {
                e.Graphics.DrawImage(m_background, 0, 0);
            }
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A disabled toggle ignores presses and never enters the Down state.
            if (!this.Enabled)
            {
                return;
            }

            m_state = ButtonState.Down;

            this.Refresh();

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!this.Enabled)
            {
                return;
            }

            // The pressed state is cleared and repainted before toggling so the slider leaves the
            // centre; the Checked setter then repaints it at the new side.
            m_state = ButtonState.Up;

            this.Refresh();

            this.Checked = !this.Checked;

            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Without this, a press that ends in focus loss rather than a mouse up would leave the
            // slider drawn in the centre.
            m_state = ButtonState.Up;
            
            this.Refresh();

            base.OnLostFocus(e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The cached track is released only on explicit disposal.
            if (disposing && (m_background != null))
            {
                m_background.Dispose();
                m_background = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }
    }
}
