/*
 * Lists departments as a paged grid of message buttons for the active user, and picking one asks
 * the presenter to confirm moving that user to the chosen department. The base list view pulls
 * each page through GetMessages, labels each item with ConvertListItemToString and asks
 * MoreItemsAvailable whether paging forward is allowed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    public partial class DepartmentListView : MessageListViewBase
    {
        public DepartmentListView()
            : base()
        {
            this.InitializeComponent();
        }

        public override void OnActivated()
        {
            // Without an active user there is nobody to transfer, and UpdateStrings reads that
            // user's name, so the view sends the user home instead.
            if (Presenter.Context.ActiveUser == null)
            {
                Presenter.ShowHomeView();
            }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Back retraces the path: when a department filter is set, it is cleared first so the
            // name filter view starts without it.
            if (Presenter.DepartmentFilterSet)
            {
                Presenter.ClearDepartmentFilter();
                Presenter.ShowNameFilterView();
            }
            else
            {
                Presenter.ShowHomeView();
            }
        }

        SystemIdleFilter IdleFilter;

        /// <summary>
        /// The idle filter is fetched from the services on first use and kept, and each message
        /// update enables it again.
        /// </summary>
        protected override void MessagesUpdated()
        {
            if (IdleFilter == null)
            {
                IdleFilter = RootWorkItem.Services.GetOrAdd<SystemIdleFilter>();
            }
            IdleFilter.Enabled = true;
        }

        internal override object[] GetMessages(int offset, int count)
        {
            return Presenter
                .GetDepartments(offset, count)
                .ToArray();
        }

        public override void MessageButtonClicked(Controls.MetroButton button)
        {
            Presenter.ConfirmTransferActiveUserToDepartment(button.Tag as IDepartment);
        }

        protected override string ConvertListItemToString(object item)
        {
            return (item as IDepartment).DepartmentName;
        }

        protected override bool MoreItemsAvailable
        {
            get
            {
                // Same paging rule as the time zone list: more exist while
                // PageNumber*PageSize plus the shown count is below the total.
                return (PageNumber * PageSize + VisibleItems) < Presenter.TotalDepartments;
            }
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "DEPARTMENTS";
            HeaderBlock.SecondaryText = Presenter.Context.ActiveUser.GetDisplayableName();
        }
    }
}
