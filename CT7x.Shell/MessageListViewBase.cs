using System;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    /// <summary>
    /// A paged grid of twelve buttons, three across and four down, with previous and next tiles at
    /// the sides. Each page is read through GetMessages; every visible button holds its item in
    /// Tag, and a click hands the button to MessageButtonClicked. The grid is drawn when the view
    /// is built and again on each activation.
    /// </summary>
    public abstract class MessageListViewBase : BaseView
    {
        protected const int PageSize = 12;

        private MetroButton[] m_buttons = new MetroButton[PageSize];
        private MetroTile previous;
        private MetroTile next;

        internal SupervisorPresenter Presenter;

        protected int PageNumber { get; private set; }
        protected int VisibleItems { get; private set; }

        protected MessageListViewBase()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            InitializeComponent();
            InitializeView();
        }

        /// <summary>
        /// One page of items, starting at offset.
        /// </summary>
        internal abstract object[] GetMessages(int offset, int count);

        /// <summary>
        /// Called when a visible button is clicked; its Tag holds the item.
        /// </summary>
        public abstract void MessageButtonClicked(MetroButton button);

        /// <summary>
        /// The caption of an item's button; by default the text of a canned message.
        /// </summary>
        protected virtual string ConvertListItemToString(object item)
        {
            var message = item as IMessage;
            return (message != null) ? message.MessageText : item.ToString();
        }

        /// <summary>
        /// Whether a page follows the current one; by default against the number of canned
        /// messages.
        /// </summary>
        protected virtual bool MoreItemsAvailable
        {
            get { return (PageNumber * PageSize + VisibleItems) < Presenter.TotalMessages; }
        }

        /// <summary>
        /// Called after every redraw of the grid.
        /// </summary>
        protected virtual void MessagesUpdated()
        {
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

            previous.BackColor = Color.Black;
            previous.BorderColor = Color.Black;
            previous.Image = GraphicsService.Images.General.PreviousOnBlack;
            previous.Click += new EventHandler(previous_Click);

            next.BackColor = Color.Black;
            next.BorderColor = Color.Black;
            next.Image = GraphicsService.Images.General.NextOnBlack;
            next.Click += new EventHandler(next_Click);

            Watermark = null;
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;

            DrawButtonGrid();
        }

        public override void OnActivated()
        {
            DrawButtonGrid();
            base.OnActivated();
        }

        protected override void ReleaseResources()
        {
            foreach (var button in m_buttons)
            {
                button.Click -= new EventHandler(button_Click);
            }
            previous.Click -= new EventHandler(previous_Click);
            next.Click -= new EventHandler(next_Click);
            base.ReleaseResources();
        }

        void button_Click(object sender, EventArgs e)
        {
            MessageButtonClicked(sender as MetroButton);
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

        void previous_Click(object sender, EventArgs e)
        {
            if (PageNumber > 0)
            {
                PageNumber--;
                DrawButtonGrid();
            }
        }

        private void DrawButtonGrid()
        {
            SuspendLayout();
            try
            {
                var items = GetMessages(PageNumber * PageSize, PageSize);
                int i = 0;
                foreach (var item in items)
                {
                    if (i == PageSize)
                    {
                        break;
                    }
                    m_buttons[i].Text = ConvertListItemToString(item);
                    m_buttons[i].Tag = item;
                    m_buttons[i].Visible = true;
                    i++;
                }
                VisibleItems = i;
                for (; i < PageSize; i++)
                {
                    m_buttons[i].Visible = false;
                    m_buttons[i].Tag = null;
                }
                previous.Visible = (PageNumber > 0);
                next.Visible = MoreItemsAvailable;
            }
            finally
            {
                ResumeLayout();
            }

            MessagesUpdated();
        }

        private void InitializeComponent()
        {
            previous = new MetroTile();
            next = new MetroTile();
            SuspendLayout();

            for (int i = 0; i < PageSize; i++)
            {
                var button = new MetroButton();
                button.Location = new Point(78 + (i % 3) * 219, 88 + (i / 3) * 76);
                button.Name = "message" + i;
                button.Size = new Size(206, 64);
                button.TabIndex = i;
                m_buttons[i] = button;
                Controls.Add(button);
            }

            previous.Location = new Point(3, 164);
            previous.Name = "previous";
            previous.Size = new Size(69, 140);

            next.Location = new Point(728, 164);
            next.Name = "next";
            next.Size = new Size(68, 140);

            Controls.Add(previous);
            Controls.Add(next);
            ResumeLayout(false);
        }
    }
}
