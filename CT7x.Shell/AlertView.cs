/*
 * Shows a full-screen alert. The background, coloured band and message text are painted from one
 * cached bitmap, and the title label, picture box and one or two buttons sit on top of it. The
 * parameterised constructor picks a palette from the colouring, fills the content through Update,
 * and then calls InitializeView to style the header, label and buttons. Header and button clicks
 * store a DialogResult in AlertResult before raising ButtonClicked. Update, the font setters and
 * Dispose discard the bitmap through ResetBuffers, and OnPaint rebuilds it with BuildBuffers on
 * the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell
{
    /// <summary>
    /// Full-screen alert with a coloured band, optional primary and secondary text, and one or two
    /// buttons. The choice is reported through AlertResult and the ButtonClicked event.
    /// </summary>
    public class AlertView : BaseView, INonStackableView
    {
        /// <summary>
        /// Decides which buttons are visible and how each click maps to a DialogResult. The
        /// parameterless constructor leaves it at the enum's default value.
        /// </summary>
        private AlertViewButtons m_buttons;
        /// <summary>
        /// Null means the bitmap must be rebuilt on the next paint. The view owns it and releases
        /// it in ResetBuffers.
        /// </summary>
        private Bitmap m_backBuffer;
        private Font m_primaryTextFont;
        private Font m_secondaryTextFont;
        private IContainer components;
        private CT7x.Shell.Controls.MetroButton button1;
        private CT7x.Shell.Controls.MetroButton button2;
        private Label title;
        private PictureBox image;

        public event EventHandler ButtonClicked;
        public event EventHandler BackClicked;

        /// <summary>
        /// Set before ButtonClicked is raised, so handlers can read the choice. A header tap gives
        /// Cancel.
        /// </summary>
        public DialogResult AlertResult { get; set; }

        public Color BandColor { get; set; }
        public Color SelectionColor { get; set; }
        /// <summary>
        /// These overrides keep the colours in this class. BuildBuffers clears the bitmap with
        /// BackColor and draws the text with ForeColor.
        /// </summary>
        public override Color ForeColor { get; set; }
        public override Color BackColor { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public string SecondaryText { get; set; }

        public AlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The colours must be chosen before InitializeView, which runs InitializeControls and
        /// copies BackColor, BandColor and SelectionColor onto the header, label and buttons.
        /// </summary>
        public AlertView(AlertViewButtons buttons, ViewColoring coloring, 
            string headerPrimaryText, string headerSecondaryText, string titleText, 
            string text, Image image, Image watermark) : this()
        {
            // Stored before InitializeView runs, because SetupButtons reads it to lay out the
            // buttons.
            m_buttons = buttons;

            switch (coloring)
            {
                case ViewColoring.Red:
                    this.BackColor = this.GraphicsService.Colors.Alert.ErrorBack;
                    this.BandColor = this.GraphicsService.Colors.Alert.ErrorBand;
                    this.SelectionColor = this.GraphicsService.Colors.Alert.ErrorSelect;
                    break;
                case ViewColoring.Yellow:
                    this.BackColor = this.GraphicsService.Colors.Alert.WarnBack;
                    this.BandColor = this.GraphicsService.Colors.Alert.WarnBand;
                    this.SelectionColor = this.GraphicsService.Colors.Alert.WarnSelect;
                    break;
                case ViewColoring.Green:
                    this.BackColor = this.GraphicsService.Colors.Alert.SuccessBack;
                    this.BandColor = this.GraphicsService.Colors.Alert.SuccessBand;
                    this.SelectionColor = this.GraphicsService.Colors.Alert.SuccessSelect;
                    break;
                // Any colouring other than Red, Yellow or Green gives a black screen with the
                // theme colour used for selection.
                default:
                    this.BackColor = Color.Black;
                    this.BandColor = Color.Black;
                    this.SelectionColor = this.GraphicsService.Colors.ThemeColor;
                    break;
            }           

            HeaderBlock.Coloring = coloring;

            // Runs before InitializeView. InitializeControls later copies Title and Image onto the
            // label and picture box again, so both paths show the same content.
            Update(headerPrimaryText, headerSecondaryText, titleText, text, image, watermark);

            // Called last so that the palette, button layout and content are all set before the
            // controls are styled.
            InitializeView();
        }

        /// <summary>
        /// Changing content drops the cached buffer so that the next paint shows the new text, and
        /// refills the title label and picture box.
        /// </summary>
        public void Update(
            string headerPrimaryText, string headerSecondaryText, string titleText, 
            string text, Image image, Image watermark)
        {          
            HeaderBlock.Text = headerPrimaryText;
            HeaderBlock.SecondaryText = headerSecondaryText;
            Title = titleText;
            Text = text;
            Image = image;
            Watermark = watermark;
            // The title and image are child controls rather than part of the bitmap, so they are
            // updated directly here.
            title.Text = titleText;
            this.image.Image = image;
            // The buffer is dropped before Refresh so that the repaint finds it null and rebuilds
            // it with the new Text. Refreshing first would show the old bitmap.
            ResetBuffers();
            Refresh();
        }

        public override void OnActivated()
        {
            // Repaints from the existing bitmap without resetting it, so content that has not
            // changed is not redrawn into the buffer.
            this.Refresh();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();

            // SetupButtons reads BandColor, SelectionColor and m_buttons, which the constructor
            // sets before calling InitializeView.
            SetupButtons();

            HeaderBlock.Visible = true;
            // The header acts as a dismiss control, reporting Cancel.
            HeaderBlock.Click += HeaderBlock_Click;
            // Hiding the notification and menu bars leaves the alert covering the screen below the
            // header.
            NotificationBar.Visible = false;
            MenuBar.Visible = false;

            title.Font = this.GraphicsService.Fonts.Alerts.Title;
            // Matching the label background to BackColor lets it blend with the bitmap, which is
            // cleared to the same colour above the band.
            title.BackColor = this.BackColor;
            title.Text = this.Title;
            image.Image = this.Image;

            // The ForeColor set here is the brush colour BuildBuffers uses for Text and
            // SecondaryText.
            this.ForeColor = title.ForeColor = this.GraphicsService.Colors.TextColor;
            HeaderBlock.BackColor = this.BackColor;
            this.ResumeLayout();
        }

        void HeaderBlock_Click(object sender, EventArgs e)
        {
            AlertResult = DialogResult.Cancel;

            ButtonClicked.Fire(this, EventArgs.Empty);
        }

        void SetupButtons()
        {
            button1.Font = button2.Font = this.GraphicsService.Fonts.Alerts.ButtonText;
            button1.BackColor = button2.BackColor = this.BandColor;
            button1.ForeColor = button2.ForeColor = this.GraphicsService.Colors.TextColor;
            button1.ActiveColor = button2.ActiveColor = this.SelectionColor;
            button2.TextOffset = button1.TextOffset = -3;

            // In the Yes/No layout, button1 means No and button2 means Yes; the click handlers
            // rely on this mapping.
            switch (m_buttons)
            {
                // The OK and Back layouts both show only button1, and button1_Click reports
                // DialogResult.OK for either one. A caller therefore cannot tell them apart by
                // AlertResult.
                case AlertViewButtons.OK:
                    button1.Visible = true;
                    button2.Visible = false;
                    // The localised label is lowercased with the current culture before display.
                    button1.Text = this.StringService.GetString("OK").ToLower();
                    break;
                case AlertViewButtons.Back:
                    button1.Visible = true;
                    button2.Visible = false;
                    button1.Text = this.StringService.GetString("Back").ToLower();
                    break;
                case AlertViewButtons.YesNo:
                    button1.Visible = true;
                    button2.Visible = true;
                    button1.Text = this.StringService.GetString("No").ToLower();
                    button2.Text = this.StringService.GetString("Yes").ToLower();
                    break;
            }

            // Handlers are added each time this runs, so calling it more than once would raise
            // ButtonClicked several times per click.
            button1.Click += button1_Click;
            button2.Click += button2_Click;
        }

        void button2_Click(object sender, EventArgs e)
        {
            switch (m_buttons)
            {
                case AlertViewButtons.YesNo:
                    this.AlertResult = System.Windows.Forms.DialogResult.Yes;
                    break;
                // button2 is hidden for OK and Back, so this branch only covers the non Yes/No
                // case for completeness.
                default:
                    this.AlertResult = System.Windows.Forms.DialogResult.OK;
                    break;
            }

            ButtonClicked.Fire(this, EventArgs.Empty);
        }

        void button1_Click(object sender, EventArgs e)
        {
            switch (m_buttons)
            {
                case AlertViewButtons.YesNo:
                    this.AlertResult = System.Windows.Forms.DialogResult.No;
                    break;
                default:
                    // Every layout other than YesNo reports OK, which includes the Back layout.
                    this.AlertResult = System.Windows.Forms.DialogResult.OK;
                    break;
            }

            ButtonClicked.Fire(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The cached bitmap is released together with the view.
            ResetBuffers();

            base.Dispose(disposing);
        }

        protected override void UpdateStrings()
        {
            base.UpdateStrings();
        }

        private void ResetBuffers()
        {
            // The null check lets this run any number of times. After the first call it does
            // nothing until BuildBuffers creates a new bitmap.
            if (null != m_backBuffer)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }
        }

        /// <summary>
        /// Changing the font drops the cached buffer so that text is redrawn with the new font.
        /// </summary>
        public Font PrimaryTextFont
        {
            get
            {
                return m_primaryTextFont;
            }

            set
            {
                m_primaryTextFont = value;
                // No Refresh follows, so the new font appears only at the next paint, when the
                // bitmap is rebuilt.
                ResetBuffers();
            }
        }

        public Font SecondaryTextFont
        {
            get
            {
                return m_secondaryTextFont;
            }

            set
            {
                m_secondaryTextFont = value;
                ResetBuffers();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The bitmap is built lazily, so several resets between paints cost one rebuild.
            if (null == m_backBuffer)
            {
                BuildBuffers();
            }

            // The bitmap matches the control's size at build time and is drawn at the origin, so
            // it covers the whole surface. Child controls paint over it afterwards.
            e.Graphics.DrawImage(m_backBuffer, 0, 0);

            base.OnPaint(e);
        }

        /// <summary>
        /// Background erasing is skipped because the bitmap repaints every pixel. Erasing first
        /// would cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) { }

        protected virtual void BuildBuffers()
        {
            using (SolidBrush bandBrush = new SolidBrush(this.BandColor))
            {
                // Sized to the control as it is now. A later resize is not reflected until
                // ResetBuffers runs.
                m_backBuffer = new Bitmap(this.Width, this.Height);

                using (Graphics g = Graphics.FromImage(m_backBuffer))
                using (var displayBrush = new SolidBrush(this.ForeColor))
                {
                    // The band spans rows 186 to 370 (186 + 185). This holds the picture box (212
                    // to 345) and the buttons (297 to 344).
                    g.Clear(this.BackColor);

                    // paint helper band
                    g.FillRectangle(bandBrush, 0, 186, this.Width, 185);

                    // Don't draw text if null or empty
                    if (!string.IsNullOrEmpty(this.Text))
                    {
                        // should we draw primary text vs. primary & secondary?
                        if (string.IsNullOrEmpty(this.SecondaryText))
                        {
                            // Text alone is drawn at y=225 in Alerts.Text, unless PrimaryTextFont
                            // is set. The x of 223 lines up with button1's left edge. When Text is
                            // null or empty, nothing is drawn past the clear and band, even if
                            // SecondaryText is set.
                            if (null == PrimaryTextFont)
                                g.DrawString(this.Text, this.GraphicsService.Fonts.Alerts.Text, displayBrush, 223, 225);
                            else
                                g.DrawString(this.Text, PrimaryTextFont, displayBrush, 223, 225);
                        }
                        else
                        {
                            // With secondary text present, the primary line moves up to y=207 and
                            // uses the larger default font, leaving room for the second line below
                            // it.
                            if (null == PrimaryTextFont)
                                g.DrawString(this.Text, this.GraphicsService.Fonts.Alerts.PrimaryTextLarge, displayBrush, 223, 207);
                            else
                                g.DrawString(this.Text, PrimaryTextFont, displayBrush, 223, 207);

                            // The default small font is placed at y=254, a custom font at y=248.
                            if (null == SecondaryTextFont)
                                g.DrawString(SecondaryText, this.GraphicsService.Fonts.Alerts.SecondaryTextSmall, displayBrush, 223, 254);
                            else
                                g.DrawString(SecondaryText, SecondaryTextFont, displayBrush, 223, 248);
                        }
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Initialize control(s)
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new CT7x.Shell.Controls.MetroButton();
            this.button2 = new CT7x.Shell.Controls.MetroButton();
            this.title = new System.Windows.Forms.Label();
            this.image = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(223, 297);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(204, 48);
            this.button1.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(433, 297);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(204, 48);
            this.button2.TabIndex = 1;
            // 
            // title
            // 
            this.title.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.title.Location = new System.Drawing.Point(3, 98);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(794, 69);
            this.title.Text = "this is the title";
            this.title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // image
            // 
            this.image.Location = new System.Drawing.Point(61, 212);
            this.image.Name = "image";
            this.image.Size = new System.Drawing.Size(134, 134);
            this.image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // AlertView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.title);
            this.Controls.Add(this.image);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "AlertView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
