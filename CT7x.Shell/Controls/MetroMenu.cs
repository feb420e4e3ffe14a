/*
 * A horizontal menu bar control that places a collection of tiles right to left, shows an optional
 * logo picture near the left edge and, when CanMinimize is set, adds a narrow tile against the
 * right edge. Every TilesChanged event from the collection reruns the layout, which repositions
 * and restyles all tiles while holding a lock on the collection. The Logo setter sizes the picture
 * box and centres it vertically within the current height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
    public class MetroMenu : UserControl
    {
        TileCollection m_tiles;
        Image m_logo;
        MetroTile m_minimizeTile;
        IContainer components;
        PictureBox logo;

        public bool CanMinimize { get; set; }
        public int TileSpacing { get; set; }

        public MetroMenu()
        {
            InitializeComponent();
            TileSpacing = 30;
            // The 80x60 tile size given here is what DoLayout uses to centre tiles vertically.
            m_tiles = new TileCollection(this, new Size(80, 60));
            m_tiles.TilesChanged += new EventHandler(m_tiles_TilesChanged);
        }

        public Image Logo
        {
            get { return m_logo; }
            set 
            {
                // The control owns the logo image: the previous one is taken off the picture box
                // and disposed when another one (or none) is assigned.
                if (m_logo != null && m_logo != value)
                {
                    logo.Image = null;
                    m_logo.Dispose();
                }
                m_logo = value;
                if (Logo != null)
                {
                    logo.Size = Logo.Size;
                    logo.Left = 45;
                    // Uses the height at the moment of assignment, e.g. (84 - 35) / 2 = 24 for the
                    // default bar and a 35-pixel logo.
                    logo.Top = (Height - Logo.Height) / 2;
                    logo.Image = Logo;
                }
            }  
        }

        public TileCollection Tiles
        {
            get { return m_tiles; }
        }

        void DoLayout()
        {
            lock (m_tiles)
            {
                // Created at most once, on the first layout where CanMinimize is true; it fills
                // the full height and the rightmost 40 pixels.
                if (CanMinimize && (m_minimizeTile == null))
                {
                    m_minimizeTile = new MetroTile();
                    m_minimizeTile.Image = Resources.menu_more;
                    m_minimizeTile.BackColor = BackColor;
                    m_minimizeTile.Height = Height;
                    m_minimizeTile.Top = 0;
                    m_minimizeTile.Width = 40;
                    m_minimizeTile.Left = Width - m_minimizeTile.Width;
                    m_minimizeTile.Visible = true;
                    Controls.Add(m_minimizeTile);
                }

                // Tiles run leftward from x = 740, e.g. two 80-wide tiles with spacing 30 land at
                // 660 and 550, and on an 84-high bar top is (84 - 60) / 2 = 12.
                int left = 740;
                int top = (Height - Tiles.TileSize.Height) / 2;
                for (int i = 0; i < Tiles.Count; i++)
                {
                    left -= Tiles[i].Width;
                    Tiles[i].Left = left;
                    Tiles[i].Top = top;
                    left -= TileSpacing;
                    Tiles[i].BackColor = BackColor;
                    Tiles[i].ForeColor = ForeColor;
                    // The border takes the background colour, so it blends into the bar.
                    Tiles[i].BorderColor = BackColor;
                    Tiles[i].TextMargin = 2;
                    Tiles[i].TextAlign = HorizontalAlignment.Center;
                }

                // The picture box's visibility follows Logo only when a layout runs, because the
                // Logo setter leaves Visible unchanged.
                if (Logo == null)
                {
                    logo.Visible = false;
                }
                else
                {
                    logo.Visible = true;
                }
            }
        }

        void m_tiles_TilesChanged(object sender, EventArgs e)
        {
            DoLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            logo = new PictureBox();
            SuspendLayout();
            logo.Location = new Point(45, 27);
            logo.Name = "logo";
            logo.Size = new Size(189, 35);
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Black;
            Controls.Add(logo);
            ForeColor = Color.White;
            Name = "MetroMenu";
            Size = new Size(800, 84);
            ResumeLayout(false);
        }
    }
}
