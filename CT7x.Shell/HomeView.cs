/*
 * Builds the home screen's clock labels, transaction tiles and menu bar, then starts a transaction
 * when a tile is tapped. Each tile carries a NavigationType in its Tag. Tile_Click copies that
 * value to the presenter's shared Context before navigating, so the next view can read which
 * transaction was chosen. On activation the view clears the context and selects NonIdOverride.
 * Clock text is refreshed whenever the presenter raises PropertyChanged or ClockTypeChanged. Those
 * handlers are attached in the constructor and removed in ReleaseResources, because the presenter
 * comes from the shared service container and can outlive this view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC;
using CT7x.Shell.Controls;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
    /// <summary>
    /// The terminal's resting screen: the clock and date, a tile for each transaction and the menu
    /// bar. A tile sets the transaction on the shared context and opens the PIN entry; PINPresenter
    /// does the rest. At this view a badge or a finger clocks the employee in or out.
    /// </summary>
    public class HomeView : BaseView
    {
        /// <summary>
        /// Obtained with GetOrAdd, so it is the same HomePresenter instance other views get, not
        /// one owned by this view.
        /// </summary>
        private HomePresenter Presenter;

        private Label timeLabel;
        private Label ampmLabel;
        private Label dateLabel;
        private MetroTile clockTile;
        private MetroTile totalsTile;
        private MetroTile transferTile;
        private MetroTile amountsTile;
        private MetroTile faceScanTile;
        private MetroTile enrollMenuTile;
        private MetroTile supervisorMenuTile;
        private MetroTile settingsMenuTile;

        public HomeView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
            // Both subscriptions are removed in ReleaseResources; otherwise the shared presenter
            // would keep calling into a released view.
            Presenter.PropertyChanged += new PropertyChangedEventHandler(Presenter_PropertyChanged);
            Presenter.ClockTypeChanged += new EventHandler(Presenter_ClockTypeChanged);
            InitializeView();
        }

        protected override void ReleaseResources()
        {
            Presenter.PropertyChanged -= new PropertyChangedEventHandler(Presenter_PropertyChanged);
            Presenter.ClockTypeChanged -= new EventHandler(Presenter_ClockTypeChanged);
            base.ReleaseResources();
        }

        protected override void InitializeControls()
        {
            Watermark = null;
            HeaderBlock.Visible = false;
            NotificationBar.Visible = true;

            timeLabel = NewLabel(GraphicsService.Fonts.HomeViewTime, new Point(20, 0));
            ampmLabel = NewLabel(GraphicsService.Fonts.HomeAMPM, new Point(0, 170));
            dateLabel = NewLabel(GraphicsService.Fonts.HomeViewDate, new Point(30, 214));
            // The time label uses a large font and can overlap the AM/PM and date labels, so it is
            // sent behind them.
            timeLabel.SendToBack();

            clockTile = NewTile(GraphicsService.Images.Tiles.ClockIn, GraphicsService.Colors.ClockTile, NavigationType.NonIdOverride);
            totalsTile = NewTile(GraphicsService.Images.Tiles.Totals, GraphicsService.Colors.TotalsTile, NavigationType.Totals);
            transferTile = NewTile(GraphicsService.Images.Tiles.Transfer, GraphicsService.Colors.TransferTile, NavigationType.PunchInWithTips);
            amountsTile = NewTile(GraphicsService.Images.Tiles.Amounts, GraphicsService.Colors.AmountsTile, NavigationType.Punchout);
            faceScanTile = NewTile(GraphicsService.Images.FaceIds.FaceScan_On, GraphicsService.Colors.ThemeColor, NavigationType.ClockInOut);

            // Transfer and Amounts are offered only when the terminal has those features on.
            transferTile.Visible = Presenter.TransfersEnabled;
            amountsTile.Visible = Presenter.TipsEnabled;
            // Must run after the visibility lines above, because it sizes the tiles from how many
            // are visible. With all five shown each is (800 - 40 - 4 * 12) / 5 = 142 pixels wide;
            // with three it is (760 - 24) / 3 = 245.
            LayoutTiles(clockTile, totalsTile, transferTile, amountsTile, faceScanTile);

            MenuBar.BackColor = GraphicsService.Colors.MenuBackColor;
            MenuBar.Logo = GraphicsService.Images.Menus.CompanyLogo;
            settingsMenuTile = NewMenuTile(GraphicsService.Images.Menus.Settings, NavigationType.AdminMenu);
            supervisorMenuTile = NewMenuTile(GraphicsService.Images.Menus.Supervisor, NavigationType.PunchIn);
            enrollMenuTile = NewMenuTile(GraphicsService.Images.Menus.Enroll, NavigationType.FingerprintChange);
            // Menu tiles are not added to Controls; NewMenuTile leaves them for the menu bar to
            // hold and lay out.
            MenuBar.Tiles.AddRange(settingsMenuTile, supervisorMenuTile, enrollMenuTile);
            MenuBar.Visible = true;
        }

        private Label NewLabel(Font font, Point location)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Font = font;
            label.ForeColor = GraphicsService.Colors.TextColor;
            label.BackColor = BackColor;
            // Label backgrounds copy the view's BackColor at the moment each label is created.
            label.Location = location;
            Controls.Add(label);
            return label;
        }

        private MetroTile NewTile(Image image, Color backColor, NavigationType navigationType)
        {
            var tile = new MetroTile();
            tile.Image = image;
            tile.BackColor = backColor;
            tile.BorderColor = backColor;
            tile.ForeColor = GraphicsService.Colors.TextColor;
            tile.Font = GraphicsService.Fonts.TileText;
            // The Tag is read back in Tile_Click to choose the transaction, so every tile must
            // carry a NavigationType here.
            tile.Tag = navigationType;
            tile.Click += new EventHandler(Tile_Click);
            Controls.Add(tile);
            return tile;
        }

        private MetroTile NewMenuTile(Image image, NavigationType navigationType)
        {
            var tile = new MetroTile();
            tile.Image = image;
            tile.Font = GraphicsService.Fonts.TileText;
            tile.Tag = navigationType;
            tile.Click += new EventHandler(Tile_Click);
            return tile;
        }

        /// <summary>
        /// The visible tiles share one row under the date, left to right.
        /// </summary>
        private void LayoutTiles(params MetroTile[] tiles)
        {
            const int top = 286, height = 100, gap = 12;
            int visible = 0;
            foreach (var tile in tiles)
            {
                if (tile.Visible) visible++;
            }
            // Integer division discards the remainder, so the last tile can end a few pixels short
            // of the right margin. The width is divided by the visible count, so at least one tile
            // must be visible.
            int width = (800 - 2 * 20 - (visible - 1) * gap) / visible;
            int left = 20;
            foreach (var tile in tiles)
            {
                // Hidden tiles take no space, so the visible ones close up with no gap where a
                // hidden tile would be.
                if (!tile.Visible) continue;
                tile.Bounds = new Rectangle(left, top, width, height);
                left += width + gap;
            }
        }

        /// <summary>
        /// A tile starts its transaction: PIN entry, or the face scan for the face tile.
        /// </summary>
        void Tile_Click(object sender, EventArgs e)
        {
            // The context is set before navigating, so the PIN or face-scan view sees the chosen
            // transaction when it opens.
            Presenter.Context.CurrentNavigationType = (NavigationType)((Control)sender).Tag;
            if (sender == faceScanTile)
            {
                Presenter.NavigateForward<PinEntryScanView>();
            }
            else
            {
                Presenter.NavigateForward<PINEntryView>();
            }
        }

        public override void OnActivated()
        {
            // Back home the transaction is over; a badge or a finger here clocks in or out.
            Presenter.Context.Reset();
            // Set after Reset so the value chosen here is not cleared by it.
            Presenter.Context.CurrentNavigationType = NavigationType.NonIdOverride;
            UpdateClock();
            base.OnActivated();
        }

        protected override void UpdateStrings()
        {
            clockTile.Text = "Clock In/Out";
            totalsTile.Text = "Totals";
            transferTile.Text = "Transfer";
            amountsTile.Text = "Amounts";
            faceScanTile.Text = "Face Scan";
            settingsMenuTile.Text = "Settings";
            supervisorMenuTile.Text = "Supervisor";
            enrollMenuTile.Text = "Enroll";
            // Called here as well, so the time and date are filled in on the first draw, not only
            // after a presenter event.
            UpdateClock();
        }

        void UpdateClock()
        {
            timeLabel.Text = Presenter.TimeString;
            ampmLabel.Text = Presenter.AMPMString;
            // timeLabel is AutoSize, so its Right edge moves with the width of the time text; the
            // AM/PM label is moved to sit just after it.
            ampmLabel.Left = timeLabel.Right;
            dateLabel.Text = Presenter.DateString;
        }

        void Presenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change refreshes the whole clock. InvokeIfRequired moves the update
            // onto the control's thread when the event arrives on another one.
            this.InvokeIfRequired(v => v.UpdateClock());
        }

        void Presenter_ClockTypeChanged(object sender, EventArgs e)
        {
            // A change of clock type can change both the time format and the AM/PM text, so the
            // same full refresh is used.
            this.InvokeIfRequired(v => v.UpdateClock());
        }
    }
}
