/*
 * General-purpose flat button that caches its released and pressed looks as two bitmaps and draws
 * one of them per paint according to ButtonState. The setters for colors, images, text and Enabled
 * call ResetBuffers, which disposes the bitmaps and invalidates, and the next OnPaint calls
 * BuildBuffers to redraw both from the current colors, images, text and enabled state. Mouse down
 * and up flip ButtonState and repaint at once. With EnablePressAndHold on, two timers turn a held
 * press into repeated Click events: the press timer waits out the initial delay and then hands
 * over to the hold timer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using OpenNETCF.Windows.Forms;

namespace CT7x.Shell.Controls
{
    public partial class MetroButton : AudibleClickControl
    {
        protected Bitmap m_downBuffer = null;
        protected Bitmap m_upBuffer = null;
        protected Color m_activeColor;
        protected string m_text;
        protected Image m_upImage;
        protected Image m_downImage;
        protected Image m_disabledImage;
        protected bool m_enablePressAndHold;
        protected Timer m_holdTimer;
        protected Timer m_pressTimer;
        protected Color m_backColor;
        protected Color m_foreColor;

        #region Public Properties
        /// <summary>
        /// Set only by the mouse and focus handlers; OnPaint draws the released bitmap for Up and
        /// the pressed bitmap for any other value.
        /// </summary>
        public ButtonState ButtonState { get; private set; }
        /// <summary>
        /// Color.Empty means a disabled button keeps ForeColor; any other value replaces ForeColor
        /// for both the text and the frame while the button is disabled.
        /// </summary>
        public Color DisabledForeColor { get; set; }
        /// <summary>
        /// Zero or less draws no frame and fills the whole bitmap with BackColor or ActiveColor.
        /// This and the auto-properties below take effect only when the bitmaps are next built.
        /// </summary>
        public int BorderWidth { get; set; }
        /// <summary>
        /// In milliseconds; read only when press-and-hold is switched on, to set both timer
        /// intervals.
        /// </summary>
        public int PressedTickPeriod { get; set; }
        /// <summary>
        /// Left puts the text at a fixed x of 22; every other value centers it.
        /// </summary>
        public HorizontalAlignment TextAlign { get; set; }

        /// <summary>
        /// Draws the image at the left edge with the text beside it, as a check box and its label,
        /// instead of the text under the image.
        /// </summary>
        public bool CheckOnLeft { get; set; }
        /// <summary>
        /// Added to the vertical text position in every layout; a positive value moves the text
        /// down.
        /// </summary>
        public int TextOffset { get; set; }
        #endregion

        public MetroButton()
        {
            InitializeComponent();

            // These go through the overriding setters, which build no bitmaps yet but invalidate
            // and repaint through the empty cache.
            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
            DisabledForeColor = Color.Empty;

            BorderWidth = 2;

            // Already false, so the setter returns early and no timers are created; the mouse
            // handlers check this flag before touching the timers.
            EnablePressAndHold = false;
            PressedTickPeriod = 200;
            TextOffset = 0;

            TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// The cached bitmaps are dropped so the next paint rebuilds them at the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }

        public override Color ForeColor
        {
            get
            {
                return m_foreColor;
            }
            set
            {
                // Equal assignments are ignored; a change drops the cached looks and repaints
                // immediately through Refresh.
                if (value == ForeColor) return;
                m_foreColor = value;
                ResetBuffers();
                Refresh();
            }
        }

        public override Color BackColor
        {
            get
            {
                return m_backColor;
            }

            set
            {
                // Unlike ForeColor there is no equality check, so every assignment rebuilds and
                // repaints.
                m_backColor = value;
                ResetBuffers();
                Refresh();
            }
        }

        /// <summary>
        /// Hides Control.Enabled, so only assignments made through a MetroButton-typed reference
        /// refresh the cached looks for the disabled color and image.
        /// </summary>
        public new Boolean Enabled
        {
            set
            {
                base.Enabled = value;
                ResetBuffers();
                Refresh();
            }
            get
            {
                return base.Enabled;
            }
        }

        public Image UpImage
        {
            get
            {
                return m_upImage;
            }

            set
            {
                m_upImage = value;
                ResetBuffers();
                Refresh();
            }
        }

        public Image DisabledImage
        {
            get
            {
                return m_disabledImage;
            }

            // No Refresh here; ResetBuffers still invalidates, so the repaint is queued rather
            // than immediate.
            set
            {
                m_disabledImage = value;
                ResetBuffers();
            }
        }

        public Image DownImage
        {
            get
            {
                return m_downImage;
            }

            set
            {
                m_downImage = value;
                ResetBuffers();
                Refresh();
            }
        }

        /// <summary>
        /// Hides Control.Text with a separate field; this control's drawing reads only this
        /// property.
        /// </summary>
        public new String Text
        {
            get
            {
                return m_text;
            }

            set
            {
                if (Text == value) return;
                m_text = value;
                ResetBuffers();
                Refresh();
            }
        }

        public Color ActiveColor
        {
            get
            {
                return m_activeColor;
            }

            set
            {
                if (value == ActiveColor) return;
                m_activeColor = value;
                ResetBuffers();
            }
        }


        #region Optimized Buffers

        /// <summary>
        /// Drops the cached looks and requests a repaint; the setters use this form.
        /// </summary>
        protected void ResetBuffers()
        {
            ResetBuffers(true);
        }

        /// <summary>
        /// Disposes and nulls both bitmaps under a lock on the control, then invalidates when
        /// asked. Dispose passes false, so no repaint is requested while the control is torn down.
        /// </summary>
        protected void ResetBuffers(bool invalidate)
        {
            lock (this)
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

                if (invalidate)
                {
                    this.Invalidate();
                }
            }
        }

        protected virtual void BuildBuffers()
        {
            // A disposed control builds nothing; an ObjectDisposedException raised while drawing
            // is swallowed, leaving whatever bitmaps were already assigned.
            try
            {
                if (IsDisposed) return;

                Color foreColor;

                // The chosen color draws both the text and the frame, so DisabledForeColor also
                // recolors the border.
                if (!Enabled && DisabledForeColor != Color.Empty)
                {
                    foreColor = this.DisabledForeColor;
                }
                else
                {
                    foreColor = this.ForeColor;
                }

                using (SolidBrush textBrush = new SolidBrush(foreColor))
                using (SolidBrush backColorBrush = new SolidBrush(this.BackColor))
                using (SolidBrush activeBrush = new SolidBrush(this.ActiveColor))
                {
                    m_upBuffer = new Bitmap(Width, Height);

                    using (Graphics upGraphics = Graphics.FromImage(m_upBuffer))
                    {
                        // Measured once from the untrimmed Text; its height centers the text
                        // vertically even after trimming.
                        SizeF size = upGraphics.MeasureString(this.Text, this.Font);

                        if (BorderWidth > 0)
                        {
                            upGraphics.Clear(foreColor);
                            upGraphics.FillRectangle(backColorBrush, BorderWidth, BorderWidth,
                                Width - (2 * BorderWidth), Height - (2 * BorderWidth));
                        }
                        else
                        {
                            upGraphics.Clear(this.BackColor);
                        }

                        Image img;

                        // The disabled image replaces UpImage only when the button is disabled and
                        // a disabled image is set.
                        if (!Enabled && DisabledImage != null)
                        {
                            img = DisabledImage;
                        }
                        else
                        {
                            img = UpImage;
                        }

                        if (img == null)
                        {
                            string txt = Text ?? string.Empty;

                            int x;

                            if (this.TextAlign == HorizontalAlignment.Left)
                            {
                                x = 22;
                            }
                            else
                            {
                                // The width of three dots and three spaces is kept free: text
                                // measuring at or above Width minus this reserve is trimmed. For
                                // example, with a 20-pixel reserve on a 167-wide button, text must
                                // measure under 147 pixels.
                                SizeF textSize = upGraphics.MeasureString("...   ", Font);

                                float charSize = textSize.Width;

                                if (txt.Length > 0 && size.Width >= Width - charSize)
                                {
                                    // string is too long lets trim it out
                                    float newTextWidth = size.Width;
                                   
                                    // Drops one character at a time until the text is narrower
                                    // than the control less the reserve, or none is left.
                                    do
                                    {
                                        txt = txt.Substring(0, txt.Length - 1);
                                        newTextWidth = upGraphics.MeasureString(txt, Font).Width;
                                    } 
                                    while (txt.Length > 0 && newTextWidth >= Width - charSize);

                                    // Since the dots are narrower than the reserve, the trimmed
                                    // text plus dots stays under Width, and x recenters it. Text
                                    // trimmed down to nothing becomes just the dots.
                                    txt += "...";
                                    newTextWidth = upGraphics.MeasureString(txt, Font).Width;
                                    x = (Int32)(Width - newTextWidth) / 2;

                                }
                                else
                                {
                                    // No problems, continue.
                                    x = (int)(Width - size.Width) / 2;
                                }
                            }

                            upGraphics.DrawString(txt, Font, textBrush, x,
                                (Height - size.Height) / 2 + TextOffset);
                        }
                        else if (CheckOnLeft)
                        {
                            DrawCheckOnLeft(upGraphics, img, textBrush, size);
                        }
                        else
                        {
                            // draw image and text
                            int imageTop = (this.Height - img.Height) / 2;
                            // The image is centered both ways and the text, when present, sits 5
                            // pixels below the image's bottom: a 32-pixel image in a 61-high
                            // button has its top at 14 and its text at y = 51 plus TextOffset.
                            upGraphics.DrawImage(img, (this.Width - img.Width) / 2, imageTop);

                            if (!Text.IsNullOrEmpty())
                            {
                                upGraphics.DrawString(Text, Font, textBrush,
                                    (this.Width - size.Width) / 2, imageTop + img.Height + 5 + TextOffset);

                            }
                        }
                    }

                    // The pressed look uses the same frame color but ActiveColor inside, chooses
                    // its layout from UpImage alone, and draws Text as is, without the trimming of
                    // the released look.
                    m_downBuffer = new Bitmap(Width, Height);
                    using (Graphics downGraphics = Graphics.FromImage(m_downBuffer))
                    {
                        SizeF size = downGraphics.MeasureString(this.Text, this.Font);
                        if (BorderWidth > 0)
                        {
                            downGraphics.Clear(foreColor);
                            downGraphics.FillRectangle(activeBrush, BorderWidth, BorderWidth,
                                Width - (2 * BorderWidth), Height - (2 * BorderWidth));
                        }
                        else
                        {
                            downGraphics.Clear(this.ActiveColor);
                        }

                        SizeF textSize = downGraphics.MeasureString(this.Text, this.Font);

                        if (UpImage == null)
                        {
                            int x;

                            if (TextAlign == HorizontalAlignment.Left)
                            {
                                x = 22;
                            }
                            else
                            {
                                x = (int)(Width - size.Width) / 2;
                            }

                            downGraphics.DrawString(Text, Font, textBrush, x,
                                (Height - textSize.Height) / 2 + TextOffset);
                        }
                        else if (CheckOnLeft)
                        {
                            // DownImage when set, else UpImage; the disabled image is not used for
                            // the pressed look.
                            DrawCheckOnLeft(downGraphics, (DownImage != null) ? DownImage : UpImage, textBrush, size);
                        }
                        else
                        {
                            Image img = (DownImage != null) ? DownImage : UpImage;
                            int imageTop = (this.Height - img.Height) / 2;
                            downGraphics.DrawImage(img, (this.Width - img.Width) / 2, imageTop);

                            if (!Text.IsNullOrEmpty())
                            {
                                downGraphics.DrawString(Text, Font, textBrush,
                                    (this.Width - size.Width) / 2, imageTop + img.Height + 5 + TextOffset);

                            }
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Draws the image BorderWidth + 10 pixels from the left, vertically centered, and the text
        /// 10 pixels past its right edge: with a 2-pixel border and a 24-wide image, the image is
        /// at x 12 and the text at 46.
        /// </summary>
        private void DrawCheckOnLeft(Graphics g, Image img, Brush textBrush, SizeF textSize)
        {
            int left = BorderWidth + 10;
            g.DrawImage(img, left, (Height - img.Height) / 2);
            g.DrawString(Text ?? string.Empty, Font, textBrush, left + img.Width + 10, (Height - textSize.Height) / 2 + TextOffset);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the up bitmap is tested because BuildBuffers creates both in one pass.
            if (m_upBuffer == null)
            {
                BuildBuffers();
            }

            if (ButtonState == CT7x.Shell.Controls.ButtonState.Up)
            {
                e.Graphics.DrawImage(m_upBuffer, 0, 0);
            }
            else
            {
                e.Graphics.DrawImage(m_downBuffer, 0, 0);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing (eliminates flashing)
        }

        public Boolean EnablePressAndHold
        {
            get
            {
                return m_enablePressAndHold;
            }
            set
            {
                // Each real change disposes any existing timers and, when enabling, creates fresh
                // ones from the current PressedTickPeriod; later changes to PressedTickPeriod do
                // not affect timers already made.
                if (value == EnablePressAndHold) return;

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

                // With the default 200 ms period, the press timer fires 800 ms after the press and
                // the hold timer's first tick follows 200 ms later, so repeated clicks start about
                // one second in and then come every 200 ms. The press interval stays positive only
                // while PressedTickPeriod is under 1000.
                if (value)
                {
                    m_pressTimer = new Timer();   // 1 second
                    m_pressTimer.Interval = 1000 - PressedTickPeriod;
                    m_pressTimer.Tick += new EventHandler(PressTimerProc);

                    m_holdTimer = new Timer();   // tick speed
                    m_holdTimer.Interval = PressedTickPeriod;
                    m_holdTimer.Tick += new EventHandler(HoldTimerProc);
                }

                m_enablePressAndHold = value;
            }
        }


        #region Overrides

        /// <summary>
        /// Routes a quick second tap to Click, so fast taps each count as a click.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// One-shot: turns itself off and starts the repeating hold timer.
        /// </summary>
        private void PressTimerProc(object sender, EventArgs e)
        {
            m_pressTimer.Enabled = false;
            m_holdTimer.Enabled = true;
        }

        /// <summary>
        /// Raises Click on every tick until a release or a focus loss stops the hold timer.
        /// </summary>
        private void HoldTimerProc(object sender, EventArgs e)
        {
            // basically a fake click
            OnClick(EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The pressed look is painted synchronously, before the base handler signals the click
            // event.
            ButtonState = ButtonState.Down;
            Refresh();
            if (EnablePressAndHold)
            {
                // Started on each press; the hold timer starts only when this one fires.
                m_pressTimer.Enabled = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ButtonState = ButtonState.Up;
            Refresh();
            // Both timers stop, so a release ends any repeating clicks; the base handler then
            // raises ButtonPressed.
            if (EnablePressAndHold)
            {
                m_holdTimer.Enabled = false;
                m_pressTimer.Enabled = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // A focus loss while pressed returns the button to Up and stops repeating, as a
            // release would, but without raising ButtonPressed.
            ButtonState = ButtonState.Up;
            Refresh();
            if (EnablePressAndHold)
            {
                m_holdTimer.Enabled = false;
                m_pressTimer.Enabled = false;
            }
            base.OnLostFocus(e);
        }
        #endregion
        #endregion
    }
}
