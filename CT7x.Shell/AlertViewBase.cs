using System;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    /// <summary>
    /// Base of the full-screen alerts: a screen in the alert colour with a darker band from
    /// BandBottom - BandHeight to BandBottom, a picture on the left of the band and up to two
    /// buttons in it. Subclasses draw their text in OnDrawAlert; the drawing is cached until
    /// ResetBuffers. A click is reported through AlertResult and ButtonClicked; in the Yes/No
    /// layout button1 means No and button2 means Yes, and the header's back arrow means Cancel.
    /// </summary>
    public abstract class AlertViewBase : BaseView
    {
        private AlertViewButtons m_buttons;
        private Bitmap m_backBuffer;

        protected PictureBox image;
        protected MetroButton button1;
        protected MetroButton button2;

        public event EventHandler ButtonClicked;

        /// <summary>
        /// Set before ButtonClicked is raised, so handlers can read the choice.
        /// </summary>
        public DialogResult AlertResult { get; private set; }

        protected Color BandColor { get; private set; }
        protected Color SelectionColor { get; private set; }

        protected AlertViewBase()
            : this(AlertViewButtons.None, ViewColoring.Black, null, null, null, null)
        {
        }

        protected AlertViewBase(AlertViewButtons buttons, ViewColoring coloring, string headerPrimaryText, string headerSecondaryText)
            : this(buttons, coloring, headerPrimaryText, headerSecondaryText, null, null)
        {
        }

        /// <summary>
        /// The colours are chosen before InitializeView, which copies them onto the header, the
        /// picture and the buttons.
        /// </summary>
        protected AlertViewBase(AlertViewButtons buttons, ViewColoring coloring, string headerPrimaryText,
            string headerSecondaryText, Image alertImage, Image watermark)
        {
            m_buttons = buttons;
            InitializeComponent();

            switch (coloring)
            {
                case ViewColoring.Red:
                    BackColor = GraphicsService.Colors.Alert.ErrorBack;
                    BandColor = GraphicsService.Colors.Alert.ErrorBand;
                    SelectionColor = GraphicsService.Colors.Alert.ErrorSelect;
                    break;
                case ViewColoring.Yellow:
                    BackColor = GraphicsService.Colors.Alert.WarnBack;
                    BandColor = GraphicsService.Colors.Alert.WarnBand;
                    SelectionColor = GraphicsService.Colors.Alert.WarnSelect;
                    break;
                case ViewColoring.Green:
                    BackColor = GraphicsService.Colors.Alert.SuccessBack;
                    BandColor = GraphicsService.Colors.Alert.SuccessBand;
                    SelectionColor = GraphicsService.Colors.Alert.SuccessSelect;
                    break;
                default:
                    BackColor = Color.Black;
                    BandColor = Color.Black;
                    SelectionColor = GraphicsService.Colors.ThemeColor;
                    break;
            }

            HeaderBlock.Coloring = coloring;
            HeaderBlock.Text = headerPrimaryText;
            HeaderBlock.SecondaryText = headerSecondaryText;
            // An alert without buttons cannot be dismissed from the header either.
            HeaderBlock.ShowBackButton = (buttons != AlertViewButtons.None);
            Image = alertImage;
            Watermark = watermark;

            InitializeView();
        }

        /// <summary>
        /// The picture shown on the left of the band; a null picture hides it.
        /// </summary>
        public Image Image
        {
            get { return image.Image; }
            set
            {
                image.Image = value;
                image.Visible = (value != null);
            }
        }

        /// <summary>
        /// Height of the coloured band.
        /// </summary>
        protected virtual int BandHeight
        {
            get { return 186; }
        }

        /// <summary>
        /// Lower edge of the coloured band.
        /// </summary>
        protected virtual int BandBottom
        {
            get { return 372; }
        }

        /// <summary>
        /// Draws the alert's text over the screen and band.
        /// </summary>
        protected abstract void OnDrawAlert(Graphics g);

        protected override void InitializeControls()
        {
            SuspendLayout();

            button1.Font = button2.Font = GraphicsService.Fonts.Alerts.ButtonText;
            button1.BackColor = button2.BackColor = BandColor;
            button1.ForeColor = button2.ForeColor = GraphicsService.Colors.TextColor;
            button1.ActiveColor = button2.ActiveColor = SelectionColor;
            button1.TextOffset = button2.TextOffset = -3;

            switch (m_buttons)
            {
                case AlertViewButtons.OK:
                    button1.Text = StringService.GetString("OK").ToLower();
                    break;
                case AlertViewButtons.Back:
                    button1.Text = StringService.GetString("Back").ToLower();
                    break;
                case AlertViewButtons.YesNo:
                    button1.Text = StringService.GetString("No").ToLower();
                    button2.Text = StringService.GetString("Yes").ToLower();
                    break;
            }
            button1.Visible = (m_buttons != AlertViewButtons.None);
            button2.Visible = (m_buttons == AlertViewButtons.YesNo);
            button1.Click += new EventHandler(button1_Click);
            button2.Click += new EventHandler(button2_Click);

            image.BackColor = BandColor;
            ForeColor = GraphicsService.Colors.TextColor;

            HeaderBlock.BackColor = BackColor;
            HeaderBlock.Visible = true;
            NotificationBar.Visible = false;
            MenuBar.Visible = false;

            ResumeLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Answer(m_buttons == AlertViewButtons.YesNo ? DialogResult.No : DialogResult.OK);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Answer(DialogResult.Yes);
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Answer(DialogResult.Cancel);
        }

        private void Answer(DialogResult result)
        {
            AlertResult = result;
            ButtonClicked.Fire(this, EventArgs.Empty);
        }

        protected override void ReleaseResources()
        {
            button1.Click -= new EventHandler(button1_Click);
            button2.Click -= new EventHandler(button2_Click);
            ResetBuffers();
            base.ReleaseResources();
        }

        /// <summary>
        /// Drops the cached drawing, so the next paint calls OnDrawAlert again.
        /// </summary>
        protected void ResetBuffers()
        {
            if (m_backBuffer != null)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_backBuffer == null)
            {
                m_backBuffer = new Bitmap(Width, Height);
                using (Graphics g = Graphics.FromImage(m_backBuffer))
                using (var bandBrush = new SolidBrush(BandColor))
                {
                    g.Clear(BackColor);
                    g.FillRectangle(bandBrush, 0, BandBottom - BandHeight, Width, BandHeight);
                    OnDrawAlert(g);
                }
            }

            e.Graphics.DrawImage(m_backBuffer, 0, 0);

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // OnPaint covers the whole view.
        }

        private void InitializeComponent()
        {
            image = new PictureBox();
            button1 = new MetroButton();
            button2 = new MetroButton();
            SuspendLayout();

            image.Location = new Point(61, 212);
            image.Name = "image";
            image.Size = new Size(134, 134);
            image.SizeMode = PictureBoxSizeMode.StretchImage;

            button1.Location = new Point(223, 297);
            button1.Name = "button1";
            button1.Size = new Size(204, 48);
            button1.TabIndex = 0;

            button2.Location = new Point(433, 297);
            button2.Name = "button2";
            button2.Size = new Size(204, 48);
            button2.TabIndex = 1;

            Controls.Add(image);
            Controls.Add(button1);
            Controls.Add(button2);
            ResumeLayout(false);
        }
    }
}
