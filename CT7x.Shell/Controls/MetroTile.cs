/*
 * Defines the button-state and tile-format enums and MetroTile, a menu tile that shows a centred
 * image with a caption along its bottom edge. Like the other Metro controls, it renders into
 * cached up and down bitmaps. These are built lazily in OnPaint and dropped by ResetBuffers when
 * the image, text, enabled state or size changes. The down bitmap is the up bitmap shrunk inside a
 * BorderColor frame. With press-and-hold enabled, two Windows Forms timers turn a held press into
 * repeated clicks: a one-shot delay timer started on mouse down hands over to a repeating timer,
 * and mouse up or focus loss stops both.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Shared by MetroTile and MetroPINButton to pick which cached bitmap to paint.
    /// </summary>
    public enum ButtonState
    {
        Up,
        Down
    }

    public enum TileFormat
    {
        Image_With_Text,
        Text_Only,
    }

    public class MetroTile : AudibleClickControl
    {
        private Image m_image;

        private Bitmap m_downBuffer;
        private Bitmap m_upBuffer;

        /// <summary>
        /// The colour key is applied both to the tile image and when the up bitmap is copied into
        /// the down bitmap.
        /// </summary>
        private ImageAttributes m_transparency;

        /// <summary>
        /// These are plain auto-properties, so changing them does not drop the bitmaps; new values
        /// appear only after the next ResetBuffers.
        /// </summary>
        public override Color BackColor { get; set; }
        public override Color ForeColor { get; set; }

        public Color BorderColor { get; set; }

        public ButtonState ButtonState { get; private set; }
        public int TextMargin { get; set; }
        public HorizontalAlignment TextAlign { get; set; }

        private string m_text;

        private bool m_enablePressAndHold;
        /// <summary>
        /// m_holdTimer raises the repeated clicks and m_pressTimer is the initial delay; both exist
        /// only once press-and-hold has been enabled.
        /// </summary>
        private Timer m_holdTimer;
        private Timer m_pressTimer;

        public MetroTile()
        {
            InitializeComponent();

            this.TextMargin = 10;
            // Assigning false matches the field's default, so the setter returns early and no
            // timers are created here.
            this.EnablePressAndHold = false;
            this.PressedTickPeriod = 200;

            // Pixels of exactly this colour in drawn images are left transparent.
            var transparentColor = Color.FromArgb(0x0ff, 0, 0xff);
            m_transparency = new ImageAttributes();
            m_transparency.SetColorKey(transparentColor, transparentColor);
        }

        public MetroTile(Image image, string text)
            : this()
        {
            Text = text;
            Image = image;
        }

        public bool EnablePressAndHold
        {
            get => m_enablePressAndHold;
            set
            {
                // Enabling disposes any old timers and creates new ones whose intervals are read
                // from PressedTickPeriod at this moment. Changing PressedTickPeriod later has no
                // effect until the feature is switched off and on again.
                if (value == this.EnablePressAndHold) return;

                if (m_holdTimer != null)
                {
                    m_holdTimer.Enabled = false;
                    m_holdTimer.Dispose();
                }
                if (m_pressTimer != null)
                {
                    m_pressTimer.Enabled = false;
                    m_pressTimer.Dispose();
                }

                if (value)
                {
                    m_pressTimer = new Timer();
                    // With the default PressedTickPeriod of 200, the delay timer fires after 800
                    // ms and starts the hold timer. Its first click comes 200 ms later, one second
                    // after the press, and then every 200 ms.
                    m_pressTimer.Interval = 1000 - this.PressedTickPeriod;
                    m_pressTimer.Tick += PressTimerProc;

                    m_holdTimer = new Timer();
                    m_holdTimer.Interval = this.PressedTickPeriod;
                    m_holdTimer.Tick += HoldTimerProc;
                }

                m_enablePressAndHold = value;
            }
        }

        public int PressedTickPeriod { get; set; }

        public Image Image
        {
            get => m_image;
            set
            {
                // There is no equality check and no Invalidate, so the new image appears at the
                // next repaint.
                m_image = value;
                ResetBuffers();
            }
        }

        public string Text
        {
            get => m_text;
            set
            {
                // Like Image, this drops the bitmaps without invalidating; the new caption shows
                // at the next repaint.
                if (m_text == value) return;

                m_text = value;
                ResetBuffers();
            }
        }

        new public bool Enabled
        {
            get => base.Enabled;
            set
            {
                if (value == base.Enabled) return;

                base.Enabled = value;
                // Discards the bitmaps whenever the enabled state actually changes.
                this.ResetBuffers();
            }
        }

        public void ResetBuffers()
        {
            if (m_upBuffer != null)
            {
                m_upBuffer.Dispose();
                m_upBuffer = null;
            }
            if (m_downBuffer != null)
            {
                m_downBuffer.Dispose();
                m_downBuffer = null;
            }
        }

        /// <summary>
        /// Both bitmaps are built together, so OnPaint's null test on m_upBuffer also covers
        /// m_downBuffer.
        /// </summary>
        private void BuildBuffers()
        {
            using (var foreColor = new SolidBrush(ForeColor))
            {
                m_upBuffer = new Bitmap(Width, Height);

                var imageRectangle = Rectangle.Empty;

                if (Image != null)
                {
                    // The image is centred and, when there is a caption, raised 10 pixels to make
                    // room for it. A 48-pixel image on a 100-pixel-high tile gets top = 26 - 10 =
                    // 16.
                    imageRectangle = new Rectangle((Width - Image.Width) / 2, ((Height - Image.Height) / 2) - (string.IsNullOrEmpty(this.Text) ? 0 : 10), Image.Width, Image.Height);
                }

                using (var gfx = System.Drawing.Graphics.FromImage(m_upBuffer))
                {
                    gfx.Clear(BackColor);

                    if (Image != null)
                    {
                        gfx.DrawImage(Image, imageRectangle, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, m_transparency);
                    }

                    if (!string.IsNullOrEmpty(this.Text))
                    {
                        var measure = gfx.MeasureString(Text, Font);
                        // The caption's bottom sits TextMargin above the tile's bottom edge.
                        // Height 100, TextMargin 10 and a measure 20 pixels high put the top of
                        // the text at y = 70.
                        var yOffset = Height - (TextMargin + measure.Height);

                        // Only Left and Center have cases, so with Right no caption is drawn.
                        switch (this.TextAlign)
                        {
                            case HorizontalAlignment.Left:
                                gfx.DrawString(Text, Font, foreColor, TextMargin, yOffset);
                                break;
                            case HorizontalAlignment.Center:
                                gfx.DrawString(Text, Font, foreColor, (Width - measure.Width) / 2.0f, yOffset);
                                break;
                        }
                    }
                }

                m_downBuffer = new Bitmap(Width, Height);

                using (var gfx = System.Drawing.Graphics.FromImage(m_downBuffer))
                {
                    gfx.Clear(BorderColor);

                    // The pressed look is the released bitmap scaled into a rectangle inset 2
                    // pixels on every side, over a BorderColor fill, which leaves a 2-pixel frame.
                    // On a 100 x 100 tile the copy is 96 x 96 at (2, 2), and any key-colour pixels
                    // in it show BorderColor.
                    gfx.DrawImage(m_upBuffer, new Rectangle(2, 2, Width - 4, Height - 4), 0, 0, m_upBuffer.Width, m_upBuffer.Height, GraphicsUnit.Pixel, m_transparency);
                }

            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_upBuffer == null)
            {

                try
                {
                    BuildBuffers();
                }
                catch(System.ObjectDisposedException)
                {
                    // If something the build uses has already been disposed, the paint is
                    // abandoned instead of throwing.
                    return;
                }
            }

            if (ButtonState == ButtonState.Up)
            {
                e.Graphics.DrawImage(m_upBuffer, 0, 0);
            }
            else
            {
                e.Graphics.DrawImage(m_downBuffer, 0, 0);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we don't paint the background, we paint OnPaint instead
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // we don't want double-click events for this control
            base.OnClick(e);
        }

        void PressTimerProc(object sender, EventArgs e)
        {
            // The delay timer runs once: it disables itself and hands over to the repeating timer.
            m_pressTimer.Enabled = false;
            m_holdTimer.Enabled = true;
        }

        void HoldTimerProc(object sender, EventArgs e)
        {
            // Each tick raises another click for as long as the tile stays pressed.
            base.OnClick(EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ButtonState = ButtonState.Down;
            Refresh();
            if (this.EnablePressAndHold)
            {
                // Only the delay timer starts here; the repeating timer waits for it.
                m_pressTimer.Enabled = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ButtonState = ButtonState.Up;
            Refresh();
            if (this.EnablePressAndHold)
            {
                // Stops both timers so no repeat clicks arrive after release.
                m_holdTimer.Enabled = false;
                m_pressTimer.Enabled = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            ButtonState = ButtonState.Up;
            Refresh();
            if (this.EnablePressAndHold)
            {
                m_holdTimer.Enabled = false;
                m_pressTimer.Enabled = false;
            }
            base.OnLostFocus(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Null-conditional because the timers exist only if press-and-hold was ever
                // enabled.
                m_holdTimer?.Dispose();
                m_pressTimer?.Dispose();
                ResetBuffers();
                m_transparency.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Designer Generated Code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion

    }
}
