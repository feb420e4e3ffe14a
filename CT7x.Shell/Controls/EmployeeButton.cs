using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Employee tile of the employee grids: the portrait or enrollment icon in the left column and
    /// the first and last name beside it. A RightImage (the add-user plus) replaces the names.
    /// </summary>
    public class EmployeeButton : BufferedControl
    {
        const int ImageColumnWidth = 65;
        const int TextLeft = 75;

        private ImageAttributes m_transparency;

        private Color m_backColor;
        private Color m_foreColor;
        private Color m_borderColor;
        private string m_firstName;
        private string m_lastName;
        private Font m_firstNameFont;
        private Font m_lastNameFont;
        private Image m_employeeImage;
        private Image m_employeeImageSelected;
        private Image m_rightImage;
        private bool m_showLock;

        public EmployeeButton()
        {
            InitializeComponent();
            ShowsPress = true;
            RepeatTapClicks = true;

            // Magenta pixels of the icons are drawn transparent, as in MetroTile.
            m_transparency = new ImageAttributes();
            m_transparency.SetColorKey(Color.Magenta, Color.Magenta);

            m_foreColor = Color.White;
            m_backColor = Color.Black;
            m_borderColor = Color.Black;
        }

        public override Color BackColor
        {
            get { return m_backColor; }
            set { SetVisual(ref m_backColor, value); }
        }

        public override Color ForeColor
        {
            get { return m_foreColor; }
            set { SetVisual(ref m_foreColor, value); }
        }

        /// <summary>
        /// Colour of the 2-pixel frame shown around the pressed tile.
        /// </summary>
        public Color BorderColor
        {
            get { return m_borderColor; }
            set { SetVisual(ref m_borderColor, value); }
        }

        public string FirstName
        {
            get { return m_firstName; }
            set { SetVisual(ref m_firstName, value); }
        }

        public string LastName
        {
            get { return m_lastName; }
            set { SetVisual(ref m_lastName, value); }
        }

        public Font FirstNameFont
        {
            get { return m_firstNameFont; }
            set
            {
                m_firstNameFont = value;
                ResetBuffers();
            }
        }

        public Font LastNameFont
        {
            get { return m_lastNameFont; }
            set
            {
                m_lastNameFont = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Portrait or icon drawn in the left column, scaled down to the tile height when larger.
        /// </summary>
        public Image EmployeeImage
        {
            get { return m_employeeImage; }
            set
            {
                m_employeeImage = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Left-column image of the pressed look; null keeps EmployeeImage.
        /// </summary>
        public Image EmployeeImageSelected
        {
            get { return m_employeeImageSelected; }
            set
            {
                m_employeeImageSelected = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// When set, this image is centred right of the image column and the names are not drawn.
        /// </summary>
        public Image RightImage
        {
            get { return m_rightImage; }
            set
            {
                m_rightImage = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Draws a padlock in the top right corner (a face template locked to this clock).
        /// </summary>
        public bool ShowLock
        {
            get { return m_showLock; }
            set { SetVisual(ref m_showLock, value); }
        }

        /// <summary>
        /// The pressed look is the content with the selected image, shrunk by 2 pixels on each
        /// side over BorderColor.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            if (!Pressed)
            {
                DrawTile(g, EmployeeImage);
                return;
            }

            using (var content = new Bitmap(Width, Height))
            {
                using (var contentGraphics = Graphics.FromImage(content))
                {
                    DrawTile(contentGraphics, EmployeeImageSelected ?? EmployeeImage);
                }

                g.Clear(BorderColor);
                g.DrawImage(content, new Rectangle(2, 2, Width - 4, Height - 4),
                    new Rectangle(0, 0, Width, Height), GraphicsUnit.Pixel);
            }
        }

        private void DrawTile(Graphics g, Image employeeImage)
        {
            g.Clear(BackColor);

            if (employeeImage != null)
            {
                // Larger pictures (portraits from the host) are scaled down to fit the
                // Height x Height square, keeping their proportions; icons are drawn as they are.
                float scale = Math.Min(1f, Math.Min((float)Height / employeeImage.Width, (float)Height / employeeImage.Height));
                int w = (int)(employeeImage.Width * scale);
                int h = (int)(employeeImage.Height * scale);
                g.DrawImage(employeeImage, new Rectangle((Height - w) / 2, (Height - h) / 2, w, h),
                    0, 0, employeeImage.Width, employeeImage.Height, GraphicsUnit.Pixel, m_transparency);
            }

            using (var textBrush = new SolidBrush(ForeColor))
            {
                if (RightImage != null)
                {
                    g.DrawImage(RightImage,
                        new Rectangle(ImageColumnWidth + (Width - ImageColumnWidth - RightImage.Width) / 2,
                            (Height - RightImage.Height) / 2, RightImage.Width, RightImage.Height),
                        0, 0, RightImage.Width, RightImage.Height, GraphicsUnit.Pixel, m_transparency);
                }
                else
                {
                    var firstFont = FirstNameFont ?? Font;
                    var lastFont = LastNameFont ?? Font;
                    int maxWidth = Width - TextLeft - 4;

                    var first = FitText(g, FirstName ?? string.Empty, firstFont, maxWidth);
                    var last = FitText(g, LastName ?? string.Empty, lastFont, maxWidth);

                    var firstSize = g.MeasureString(first, firstFont);
                    var lastSize = g.MeasureString(last, lastFont);

                    // The two lines are centred together: first name above, last name below.
                    float top = (Height - (firstSize.Height + lastSize.Height)) / 2;
                    g.DrawString(first, firstFont, textBrush, TextLeft, top);
                    g.DrawString(last, lastFont, textBrush, TextLeft, top + firstSize.Height);
                }

                if (ShowLock)
                {
                    DrawLock(g, textBrush);
                }
            }
        }

        /// <summary>
        /// Shortens text that is wider than maxWidth one character at a time and adds "...".
        /// </summary>
        private static string FitText(Graphics g, string text, Font font, int maxWidth)
        {
            if (g.MeasureString(text, font).Width <= maxWidth) return text;

            while (text.Length > 0 && g.MeasureString(text + "...", font).Width > maxWidth)
            {
                text = text.Substring(0, text.Length - 1);
            }
            return text + "...";
        }

        /// <summary>
        /// Small padlock: a body 12 pixels wide with a shackle above it, in the text colour.
        /// </summary>
        private void DrawLock(Graphics g, Brush brush)
        {
            int left = Width - 20;
            int top = 6;
            using (var pen = new Pen(brush, 2))
            {
                g.DrawArc(pen, left + 2, top, 8, 10, 180, 180);
                g.DrawLine(pen, left + 2, top + 5, left + 2, top + 8);
                g.DrawLine(pen, left + 10, top + 5, left + 10, top + 8);
            }
            g.FillRectangle(brush, left, top + 8, 12, 9);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EmployeeButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "EmployeeButton";
            this.Size = new System.Drawing.Size(206, 64);
            this.ResumeLayout(false);
        }
    }
}
