/*
 * Pages through the presenter's log entries three at a time, showing them in three LogItem rows
 * with previous and next buttons beside them. PageNumber holds the current page and
 * VisibleLogItems counts the rows the last fetch filled. Together with the presenter's total,
 * these two values decide whether a next page exists. Activation and each accepted button click
 * redraw the grid by asking the presenter for the slice that belongs to the current page.
 */
using System;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class EventLogView : BaseView
    {
        AdminPresenter Presenter;

        /// <summary>
        /// Rows are reached by index through this array; the constructor fills slots 0 to 2, the
        /// only ones DrawButtonGrid touches.
        /// </summary>
        private LogItem[] m_buttons = new LogItem[12];

        public EventLogView()
        {
            this.Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            this.InitializeComponent();

            // This has to follow InitializeComponent, which creates item0 to item2; before that
            // call the slots would hold null.
            m_buttons[0] = item0;
            m_buttons[1] = item1;
            m_buttons[2] = item2;

            this.InitializeView();
        }

        protected override void InitializeControls()
        {
           

            this.Watermark = null;

            
            //// Back, Previous and Next buttons
            this.previous.BackColor = System.Drawing.Color.Black;
            this.previous.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.previous.ForeColor = this.GraphicsService.Colors.TextColor;
            this.previous.UpImage = this.GraphicsService.Images.General.UpOnBlack;
            this.previous.DownImage = this.GraphicsService.Images.General.UpOnTheme;
            this.previous.EnablePressAndHold = true;
            this.previous.Click += new EventHandler(previous_Click);
            
            this.next.BackColor = System.Drawing.Color.Black;
            this.next.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.next.ForeColor = this.GraphicsService.Colors.TextColor;
            this.next.UpImage = this.GraphicsService.Images.General.DownOnBlack;
            this.next.DownImage = this.GraphicsService.Images.General.DownOnTheme;
            this.next.EnablePressAndHold = true;
            this.next.Click +=new EventHandler(next_Click);

            //// Colors and fonts for message row controls.
            item0.Font = item1.Font = item2.Font = this.GraphicsService.Fonts.Normal12pt;
            item0.BackColor = item1.BackColor = item2.BackColor = this.GraphicsService.Colors.ViewBack;
            item0.ForeColor = item1.ForeColor = item2.ForeColor = this.GraphicsService.Colors.TextColor;
            item0.ThemeColor = item1.ThemeColor = item2.ThemeColor = this.GraphicsService.Colors.ThemeColor;
            
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

        public override void OnActivated()
        {
            // PageNumber is not reset here, so showing this view again redraws the page that was
            // last viewed.
            this.DrawButtonGrid();
        }

        private void next_Click(object sender, EventArgs e)
        {
            // Clicks are ignored when no entries lie beyond the current page, so PageNumber never
            // moves past the last page.
            if (!this.MoreItemsAvailable) return;
            
            this.PageNumber++;
            this.DrawButtonGrid();
        }

        private void previous_Click(object sender, EventArgs e)
        {
            // Keeps PageNumber from going below zero.
            if (this.PageNumber > 0)
            {
                this.PageNumber--;
                this.DrawButtonGrid();
            }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.Presenter.NavigateBack(1);
        }

        int PageNumber { get; set; }

        int VisibleLogItems { get; set; }

        /// <summary>
        /// Counts the entries up to the end of the current page and compares that with the total.
        /// On page 1 with 3 rows filled, that count is 6: with a total of 6 there is no next page,
        /// and with 7 there is.
        /// </summary>
        bool MoreItemsAvailable { get { return ((this.PageNumber * 3) + this.VisibleLogItems) < this.Presenter.TotalLogItems; } }

        private void DrawButtonGrid()
        {
            this.SuspendLayout();

            try
            {
                // Asks for up to three entries starting at PageNumber * 3, so page 2 starts at
                // entry 6.
                var logItems = this.Presenter.GetLogItems(this.PageNumber* 3, 3);

                int i = 0;

                foreach (var item in logItems)
                {
                    this.m_buttons[i].Visible = true;
                    this.m_buttons[i].Item = item;
                    this.m_buttons[i].Tag = item;
                    ++i;
                }

                // This is read before the loop below moves i on, so it counts only the filled
                // rows, which MoreItemsAvailable depends on.
                this.VisibleLogItems = i;

                // On a short last page, the unused rows are hidden and their Tag is cleared so no
                // older entry stays on screen.
                for (; i < 3; i++)
                {
                    this.m_buttons[i].Visible = false;
                    this.m_buttons[i].Tag = null;
                }

                this.previous.Visible = this.PageNumber > 0;
                // This is evaluated after VisibleLogItems has been updated, so it reflects the
                // page that was just drawn.
                this.next.Visible = this.MoreItemsAvailable;

            }
            finally
            {
                // The finally block resumes layout even if the presenter call throws.
                this.ResumeLayout();
            }
        }

        protected override void UpdateStrings()
        {
            this.HeaderBlock.Text = "EVENT LOG DETAILS";
        }
    }
}
