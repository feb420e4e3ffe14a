/*
 * Shows a supervised employee's portrait beside two tiles that open the audio or text message
 * lists through the shared SupervisorPresenter, and sends Back through that same presenter. Tile
 * styling, click wiring and the portrait are set in InitializeControls, while the header and tile
 * captions are set in UpdateStrings, and both read Presenter.SupervisedEmployee.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using OpenNETCF;

using CT7x.Shell.Controls;
using PC600.Infrastructure;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
	public partial class MessageMenuView : BaseView
	{
		private SupervisorPresenter Presenter;

		public MessageMenuView()
		{
			// GetOrAdd returns the SupervisorPresenter held by the root work item, creating one if
			// none is registered, so this menu shares the selected employee with other views; it
			// is set before InitializeView so the presenter exists for anything run from there.
			Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

			InitializeComponent();

			InitializeView();
		}

		protected override void InitializeControls()
		{
			this.textMessage.ForeColor = GraphicsService.Colors.TextColor;
			this.textMessage.BackColor = GraphicsService.Colors.MessagingMenuTile;
			this.textMessage.BorderColor = Color.Black;
			this.textMessage.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
			this.textMessage.Image = GraphicsService.Images.Tiles.MessageText;
			this.textMessage.Click += new EventHandler(textMessage_Click);

			this.audioMessage.ForeColor = GraphicsService.Colors.TextColor;
			this.audioMessage.BackColor = GraphicsService.Colors.MessagingMenuTile;
			this.audioMessage.BorderColor = Color.Black;
			this.audioMessage.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
			this.audioMessage.Image = GraphicsService.Images.Tiles.MessageAudio;
			this.audioMessage.Click += new EventHandler(audioMessage_Click);

			Watermark = null;

			this.employeePicture.Image = Presenter.SupervisedEmployee.GetEmployeePortrait();

			HeaderBlock.Visible = true;
			// SendToBack puts the header behind its sibling controls in z-order.
			HeaderBlock.SendToBack();
			NotificationBar.Visible = true;
			MenuBar.Visible = false;
		}

		void audioMessage_Click(object sender, EventArgs e)
		{
			Presenter.ShowAudioMessageList();
		}

		void textMessage_Click(object sender, EventArgs e)
		{
			Presenter.ShowTextMessageList();
		}

		protected override void OnBackClick(object sender, EventArgs e)
		{
			this.Presenter.NavigateBack();
		}

		protected override void UpdateStrings()
		{
            this.HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
			this.HeaderBlock.SecondaryText = "Messaging";

			this.audioMessage.Text = "Send Audio Message";
			this.textMessage.Text = "Send Text Message";
		}
	}
}
