using System;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure;

namespace CT7x.Shell
{
    /// <summary>
    /// Base of every screen. The constructor builds the shared pieces (header block, notification
    /// bar, menu bar) and takes the shared services, so a subclass can use them before it calls
    /// InitializeView. InitializeView runs InitializeControls and then UpdateStrings. The
    /// NavigationService calls OnActivated when the view is shown, OnDeactivated when it is hidden,
    /// and OnScreenTimeout when the screen has been idle; disposing the view runs ReleaseResources.
    /// </summary>
    public class BaseView : UserControl
    {
        private Image m_watermark;

        public BaseView()
        {
            GraphicsService = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            StringService = RootWorkItem.Services.GetOrAdd<StringService>();
            NavigationService = RootWorkItem.Services.GetOrAdd<NavigationService>();

            SuspendLayout();
            BackColor = GraphicsService.Colors.ViewBack;
            ForeColor = GraphicsService.Colors.TextColor;
            Size = new Size(800, 480);

            NotificationBar = new NotificationBar();
            NotificationBar.Location = new Point(600, 12);
            NotificationBar.Size = new Size(200, 40);
            NotificationBar.BackColor = GraphicsService.Colors.HeaderBackColor;

            HeaderBlock = new HeaderBlock(GraphicsService);
            HeaderBlock.BackClick += new EventHandler(OnBackClick);

            MenuBar = new MetroMenu();
            MenuBar.Location = new Point(0, 396);
            MenuBar.Visible = false;

            Controls.Add(NotificationBar);
            Controls.Add(HeaderBlock);
            Controls.Add(MenuBar);
            ResumeLayout(false);
        }

        public GraphicsService GraphicsService { get; private set; }
        public StringService StringService { get; private set; }
        public NavigationService NavigationService { get; private set; }
        public HeaderBlock HeaderBlock { get; private set; }
        public NotificationBar NotificationBar { get; private set; }
        public MetroMenu MenuBar { get; private set; }

        /// <summary>
        /// The terminal's network adapters (the one registered in RootWorkItem.Services).
        /// </summary>
        public INetworkService NetworkService
        {
            get { return RootWorkItem.Services.Get<INetworkService>(); }
        }

        /// <summary>
        /// Set by NavigationService.DisableViewTimeout: the view then stays up however long the
        /// screen is idle.
        /// </summary>
        internal bool ViewTimeoutDisabled { get; set; }

        /// <summary>
        /// Drawn in the bottom right corner over the view's own painting; magenta pixels are
        /// transparent.
        /// </summary>
        public Image Watermark
        {
            get { return m_watermark; }
            set
            {
                m_watermark = value;
                Invalidate();
            }
        }

        public MenuState MenuState
        {
            get { return MenuBar.Visible ? MenuState.Visible : MenuState.Hidden; }
            set { MenuBar.Visible = (value == MenuState.Visible); }
        }

        /// <summary>
        /// Called from the subclass constructor once its controls exist. The header goes behind
        /// the view's own controls so that content reaching into the top strip stays visible; the
        /// notification bar stays in front.
        /// </summary>
        protected void InitializeView()
        {
            SuspendLayout();
            InitializeControls();
            UpdateStrings();
            HeaderBlock.SendToBack();
            NotificationBar.BringToFront();
            ResumeLayout();
        }

        /// <summary>
        /// Sets up the view's controls (colours, fonts, handlers, which shared pieces show).
        /// </summary>
        protected virtual void InitializeControls()
        {
            Watermark = null;
        }

        /// <summary>
        /// Puts the view's texts on its controls.
        /// </summary>
        protected virtual void UpdateStrings()
        {
            HeaderBlock.Invalidate();
        }

        /// <summary>
        /// Called each time the view is shown.
        /// </summary>
        public virtual void OnActivated()
        {
            Invalidate();
        }

        /// <summary>
        /// Called each time the view is hidden, whether another view covers it or it is closed.
        /// </summary>
        public virtual void OnDeactivated()
        {
        }

        /// <summary>
        /// Called when the screen has been idle; by default the terminal returns to the home view.
        /// </summary>
        public virtual void OnScreenTimeout()
        {
            NavigationService.ShowHomeView();
        }

        /// <summary>
        /// The header's back arrow; by default it goes back one view.
        /// </summary>
        protected virtual void OnBackClick(object sender, EventArgs e)
        {
            NavigationService.NavigateBack();
        }

        /// <summary>
        /// Runs once when the view is disposed; subclasses detach their handlers here.
        /// </summary>
        protected virtual void ReleaseResources()
        {
            HeaderBlock.BackClick -= new EventHandler(OnBackClick);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_watermark != null)
            {
                var dest = new Rectangle(Width - m_watermark.Width, Height - m_watermark.Height, m_watermark.Width, m_watermark.Height);
                e.Graphics.DrawImage(m_watermark, dest, 0, 0, m_watermark.Width, m_watermark.Height,
                    GraphicsUnit.Pixel, GraphicsService.Transparency);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                ReleaseResources();
            }
            base.Dispose(disposing);
        }
    }
}
