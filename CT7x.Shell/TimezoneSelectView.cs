/*
 * Lets the user pick a time zone from a paged grid of twelve buttons, three across and four down.
 * DrawButtonGrid asks the presenter for one page at a time, stores each zone in a button's Tag and
 * sets the paging tiles. A click on the grid only records the pick in m_selectedZone and recolors
 * the buttons. The pick is applied only when ok is pressed, which hands it to the presenter and
 * navigates back; cancel and back leave without applying it.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;
using OpenNETCF.WindowsCE;

namespace CT7x.Shell
{
    public partial class TimezoneSelectView : BaseView
    {
        /// <summary>
        /// Zero-based page index; page n shows zones n*12 through n*12+11.
        /// </summary>
        protected int PageNumber { get; private set; }
        /// <summary>
        /// Number of buttons filled on the current page, from 0 to 12, set by DrawButtonGrid.
        /// </summary>
        protected int VisibleItems { get; private set; }

        internal AdminPresenter Presenter;
        TimeZoneInformation m_selectedZone;

        public TimezoneSelectView() 
            : base()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            InitializeComponent();
            // Filling the array in index order makes m_buttons[i] the control for message i, so
            // items land in reading order across the grid; InitializeControls and ColorText walk
            // every slot, so none may stay null.
            m_buttons[0] = message0;
            m_buttons[1] = message1;
            m_buttons[2] = message2;
            m_buttons[3] = message3;
            m_buttons[4] = message4;
            m_buttons[5] = message5;
            m_buttons[6] = message6;
            m_buttons[7] = message7;
            m_buttons[8] = message8;
            m_buttons[9] = message9;
            m_buttons[10] = message10;
            m_buttons[11] = message11;
            InitializeView();
        }

        protected override void InitializeControls()
        {
            foreach (var button in m_buttons)
            {
                button.BackColor = GraphicsService.Colors.ViewBack;
                button.ForeColor = GraphicsService.Colors.TextColor;
                button.ActiveColor = GraphicsService.Colors.ThemeColor;
                button.Font = GraphicsService.Fonts.MessageButtonText;
                button.Click += new EventHandler(button_Click);
            }

            previous.BackColor = System.Drawing.Color.Black;
            previous.BorderColor = System.Drawing.Color.Black;
            previous.Image = GraphicsService.Images.General.PreviousOnBlack;
            previous.Click += new EventHandler(previous_Click);

            next.BackColor = System.Drawing.Color.Black;
            next.BorderColor = System.Drawing.Color.Black;
            next.Image = GraphicsService.Images.General.NextOnBlack;
            next.Click += new EventHandler(next_Click);

            // This call comes after the paging tiles are set up because it sets their visibility
            // for the first page.
            DrawButtonGrid();

            cancel.BackColor = GraphicsService.Colors.ViewBack;
            cancel.ActiveColor = GraphicsService.Colors.ThemeColor;
            cancel.ForeColor = GraphicsService.Colors.TextColor;
            cancel.Font = GraphicsService.Fonts.GeneralButton;
            done.BackColor = GraphicsService.Colors.ViewBack;
            done.ActiveColor = GraphicsService.Colors.ThemeColor;
            done.ForeColor = GraphicsService.Colors.TextColor;
            done.Font = GraphicsService.Fonts.GeneralButton;

            cancel.Click += new EventHandler(cancel_Click);
            done.Click += new EventHandler(done_Click);

            Watermark = null;

            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        public override void OnActivated()
        {
            // Each activation starts again from the presenter's current zone, dropping any pick
            // left from an earlier visit that was not confirmed; the page number is kept.
            m_selectedZone = Presenter.CurrentTZ;
            ColorText();
        }

        void done_Click(object sender, EventArgs e)
        {
            Presenter.SetTimezone(m_selectedZone);
            Presenter.NavigateBack();
        }

        void cancel_Click(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        void button_Click(object sender, EventArgs e)
        {
            m_selectedZone = (sender as Controls.MetroButton).Tag as TimeZoneInformation;
            ColorText();
        }

        void next_Click(object sender, EventArgs e)
        {
            if (!MoreItemsAvailable)
            {
                return;
            }
            PageNumber++;
            DrawButtonGrid();
        }

        protected virtual bool MoreItemsAvailable
        {
            get
            {
                // Example with 30 zones: page 2 shows 6 of them, and 2*12+6 = 30 is not below 30,
                // so there is no next page; on page 1 with 12 shown, 12+12 = 24 is below 30, so
                // next is allowed.
                return (PageNumber * 12 + VisibleItems) < Presenter.TotalTimeZones;
            }
        }

        void previous_Click(object sender, EventArgs e)
        {
            if (PageNumber > 0)
            {
                PageNumber--;
                DrawButtonGrid();
            }
        }

        private void ColorText()
        {
            foreach (var button in m_buttons)
            {
                // Hidden buttons have a null Tag, so they are skipped; with no selection, every
                // visible button takes the normal text color.
                if (button.Visible == true)
                {
                    if (m_selectedZone != null && (button.Tag as TimeZoneInformation).Equals(m_selectedZone))
                    {
                        button.ForeColor = GraphicsService.Colors.ThemeColor;
                    }
                    else
                    {
                        button.ForeColor = GraphicsService.Colors.TextColor;
                    }
                }
            }

        }

        private void DrawButtonGrid()
        {
            SuspendLayout();
            try
            {
                // Asks for up to twelve zones starting at offset PageNumber*12, so page 1 requests
                // items 12 to 23.
                var items = Presenter.GetTimeZones(PageNumber * 12, 12);
                int i = 0;


                foreach (var item in items)
                {
                    m_buttons[i].Text = Presenter.GetTimeZoneDisplay(item);
                    m_buttons[i].Tag = item;
                    m_buttons[i].Visible = true;
                    i++;
                }
                VisibleItems = i;
                // Buttons past the last item are hidden and their Tags cleared, so a short last
                // page cannot show or match zones left from the previous page.
                for(;i<12;i++)
                {
                    m_buttons[i].Visible = false;
                    m_buttons[i].Tag = null;
                }
                previous.Visible = (this.PageNumber > 0);
                next.Visible = MoreItemsAvailable;
                ColorText();
            }
            finally
            {
                ResumeLayout();
            }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack(1);
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "TIME ZONE";
            done.Text = "ok";
            cancel.Text = "cancel";
        }
    }
}
