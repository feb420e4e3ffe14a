/*
 * Lists messages a page at a time from the presenter and, when a message button is pressed, asks
 * the presenter to confirm sending the message held in that button's Tag.
 */
using System;
using System.Windows.Forms;

using OpenNETCF;

using CT7x.Shell.Controls;
using PC600.Infrastructure;
using CT7x;

namespace CT7x.Shell
{
	public partial class TextMessageView : MessageListViewBase
	{
		public TextMessageView()
		{
			InitializeComponent();
		}

		internal override object[] GetMessages(int offset, int count)
		{
			return Presenter.GetMessageList(offset, count);
		}

		public override void MessageButtonClicked(MetroButton button)
		{
			// A Tag that is not an IMessage reaches the presenter as null.
			Presenter.ConfirmSendTextMessage(button.Tag as PC600.Infrastructure.BusinessEntities.IMessage);
		}

		protected override void UpdateStrings()
		{
            this.HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
			this.HeaderBlock.SecondaryText = "Text Message";
		}
	}
}
