/*
 * Lists nearby Wi-Fi networks four per page, with a power toggle and an advanced settings button.
 * The presenter scans while the view is active, and its change notifications for visible networks
 * or AC power trigger a redraw. DrawScreen shows only a battery message when there is no AC power;
 * otherwise DrawButtons fetches the current page and fills the four network buttons. While a
 * connection attempt runs, m_connecting blocks paging, Back and further network clicks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using OpenNETCF.Net.NetworkInformation;

using CT7x.Shell.Controls;
using PC600.Infrastructure;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
	public partial class WiFiNetworkListView : BaseView
	{
		private WiFiPresenter Presenter;
		/// <summary>
		/// Zero-based page index; page n starts at network n * 4.
		/// </summary>
		private int PageNumber { get; set; }
		/// <summary>
		/// Holds network0 to network3 in top-to-bottom order, so index i shows the i-th network of
		/// the current page.
		/// </summary>
		private NetworkButton[] m_buttons = new NetworkButton[4];
		private bool m_connecting = false;

		public WiFiNetworkListView()
		{
			Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<WiFiPresenter>();
			Presenter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);

			InitializeComponent();

			// The array is filled only after InitializeComponent has created the controls.
			m_buttons[0] = network0;
			m_buttons[1] = network1;
			m_buttons[2] = network2;
			m_buttons[3] = network3;

			InitializeView();
		}

		void Presenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "VisibleNetworks":
				case "ACPowerPresent":
					DrawScreen();
					break;
			}
		}

		protected override void ReleaseResources()
		{
			// Removing a new delegate instance still works because delegates compare equal by
			// target and method.
			Presenter.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
			base.ReleaseResources();
		}

		public override void OnActivated()
		{
			Presenter.StartScanning();
		}

		public override void OnDeactivated()
		{
			Presenter.StopScanning();
		}

		protected override void InitializeControls()
		{
			Watermark = null;

			foreach (NetworkButton button in m_buttons)
			{
				button.BackColor = GraphicsService.Colors.ViewBack;
				button.ForeColor = GraphicsService.Colors.TextColor;
				button.ActiveColor = GraphicsService.Colors.ThemeColor;
				button.Click += new EventHandler(networkButton_Click);
			}

			previous.BackColor = Color.Black;
			previous.ActiveColor = GraphicsService.Colors.ThemeColor;
			previous.ForeColor = GraphicsService.Colors.TextColor;
			previous.UpImage = GraphicsService.Images.General.UpOnBlack;
			previous.DownImage = GraphicsService.Images.General.UpOnTheme;
			previous.Click += new EventHandler(previous_Click);

			next.BackColor = Color.Black;
			next.ActiveColor = GraphicsService.Colors.ThemeColor;
			next.ForeColor = GraphicsService.Colors.TextColor;
			next.UpImage = GraphicsService.Images.General.DownOnBlack;
			next.DownImage = GraphicsService.Images.General.DownOnTheme;
			next.Click += new EventHandler(next_Click);

			networkingLabel.ForeColor = GraphicsService.Colors.TextColor;
			networkingLabel.BackColor = GraphicsService.Colors.ViewBack;
			networkingLabel.Font = GraphicsService.Fonts.Normal20pt;

			this.batteryMessageLabel.ForeColor = powerLabel.ForeColor = GraphicsService.Colors.TextColor;
			this.batteryMessageLabel.BackColor = powerLabel.BackColor = GraphicsService.Colors.ViewBack;
			this.batteryMessageLabel.Font = powerLabel.Font = GraphicsService.Fonts.Normal28pt;
			this.batteryMessageLabel.TextAlign = ContentAlignment.TopCenter;

			if (!Presenter.WiFiDisabled_UserSetting)
			{
				powerLabel.Text = "On";
				power.Checked = true;
			}
			else
			{
				powerLabel.Text = "Off";
				power.Checked = false;
			}

			power.ForeColor = GraphicsService.Colors.TextColor;
			power.BackColor = GraphicsService.Colors.ViewBack;
			power.ThemeColor = GraphicsService.Colors.ThemeColor;
			power.CheckedChanged += new EventHandler(power_CheckedChanged);

			advanced.ForeColor = GraphicsService.Colors.TextColor;
			advanced.BackColor = Color.Black;
			advanced.ActiveColor = GraphicsService.Colors.ThemeColor;
			advanced.Font = GraphicsService.Fonts.EmployeeDetailsButton;
			advanced.BorderWidth = 2;
			advanced.Click += new EventHandler(advanced_Click);

			DrawScreen();

			HeaderBlock.Visible = true;
			NotificationBar.Visible = true;
			MenuBar.Visible = false;
		}

		void advanced_Click(object sender, EventArgs e)
		{
			Presenter.ShowWiFiNetworkConfig();
		}

		void power_CheckedChanged(object sender, EventArgs e)
		{
			// The toggle stays disabled for about two seconds after each change so that repeated
			// taps cannot queue overlapping power changes.
			power.Enabled = false;
			Presenter.WiFiDisabled_UserSetting = !power.Checked;

			if (power.Checked)
			{
				powerLabel.Text = "On";
				advanced.Visible = true;
			}
			else
			{
				powerLabel.Text = "Off";
				advanced.Visible = false;
			}

			ThreadPool.QueueUserWorkItem(delegate(object d)
			{
				Thread.Sleep(2000);
				// A view closed meanwhile is left alone.
				if (IsDisposed)
					return;
				// BeginInvokeIfRequired posts the re-enable and redraw back to the control's
				// thread, since this callback runs on a pool thread.
				power.BeginInvokeIfRequired((g) => 
				{
					power.Enabled = true;
					DrawScreen();
					// Scanning restarts only when Wi-Fi was left on and the view is still shown;
					// a view shown again starts it on activation.
					if (power.Checked && Visible)
						Presenter.StartScanning();
				});
			});
		}

		void networkButton_Click(object sender, EventArgs e)
		{
			if (m_connecting)
				return;

			// DrawButtons puts the access point into the Tag of each visible button and clears it
			// on hidden ones.
			IAccessPoint ap = (sender as System.Windows.Forms.Control).Tag as IAccessPoint;

			// Tapping the network that is already connected does nothing.
			if (ap.Name == Presenter.ConnectedNetwork)
				return;

			m_connecting = true;
			try
			{
				// Scanning pauses for the connect attempt, and the finally block restarts it and
				// clears the flag even if connecting throws.
				Presenter.StopScanning();
				Presenter.GetPasscodeAndConnectToNetwork(ap);
			}
			finally
			{
				m_connecting = false;
				Presenter.StartScanning();
			}
		}

		void next_Click(object sender, EventArgs e)
		{
			if (m_connecting)
				return;

			if (!MoreNetworksAvailable)
				return;

			PageNumber++;
			DrawScreen();
		}

		void previous_Click(object sender, EventArgs e)
		{
			if (m_connecting)
				return;

			if (PageNumber <= 0)
				return;

			PageNumber--;
			DrawScreen();
		}

		private int VisibleNetworks
		{
			get;
			set;
		}

		private bool MoreNetworksAvailable
		{
			get
			{
				// Example: on page 1 with 4 networks shown and 9 in total, 4 + 4 = 8 < 9 gives
				// true; on page 2 with 1 shown, 8 + 1 = 9 is not below 9, so Next hides.
				return (PageNumber * 4 + VisibleNetworks) < Presenter.TotalNetworks;
			}
		}

		private void DrawScreen()
		{
			// The redraw can arrive from presenter events or the delayed power callback after the
			// view has closed.
			if (IsDisposed)
				return;

			SuspendLayout();

			// Without AC power, every control except the battery message is hidden.
			if (!Presenter.ACPowerPresent)
			{
				batteryMessageLabel.Visible = true;
				powerLabel.Visible = false;
                networkingLabel.Visible = false;
				power.Visible = false;
				advanced.Visible = false;
				network0.Visible = network1.Visible = network2.Visible = network3.Visible = false;
				previous.Visible = false;
				next.Visible = false;
			}
			else
			{
				batteryMessageLabel.Visible = false;
				powerLabel.Visible = true;
                networkingLabel.Visible = true;
				power.Visible = true;
				advanced.Visible = !Presenter.WiFiDisabled_UserSetting;

				DrawButtons();
			}

			ResumeLayout();
		}

		private void DrawButtons()
		{
			try
			{
				// Asks for four networks starting at the page offset, so page 2 requests offsets 8
				// to 11.
				IAccessPoint[] nwk = Presenter.GetNetworks(PageNumber * 4, 4);

				int availableCount = 0;

				foreach (IAccessPoint ap in nwk)
				{
					m_buttons[availableCount].Visible = true;

					m_buttons[availableCount].NetworkName = ap.Name;
					m_buttons[availableCount].Connected = ap.Name == Presenter.ConnectedNetwork;
					m_buttons[availableCount].ConnectedString = "Connected";

					// An open network is labelled "Open" only when WEP is disabled or has no key
					// material; any other privacy state, or any other authentication mode, is
					// labelled "Secure".
					if (ap.AuthenticationMode == AuthenticationMode.Open)
					{
						switch (ap.Privacy)
						{
							case WEPStatus.Disabled:
							case WEPStatus.NoKeyMaterial:
								m_buttons[availableCount].SecurityString = "Open";
								break;
							default:
								m_buttons[availableCount].SecurityString = "Secure";
								break;
						}
					}
					else
					{
						m_buttons[availableCount].SecurityString = "Secure";
					}

						
					m_buttons[availableCount].Tag = m_buttons[availableCount].AccessPoint = ap;

					m_buttons[availableCount].Refresh();

					availableCount++;
				}
				// VisibleNetworks must be set before MoreNetworksAvailable is read below, because
				// that check depends on it.
				this.VisibleNetworks = availableCount;

				// Leftover buttons on a short page are hidden and lose their access point, so a
				// stale network cannot be clicked.
				for (int unavailableCount = availableCount; unavailableCount < 4; unavailableCount++)
				{
					m_buttons[unavailableCount].Visible = false;
					m_buttons[unavailableCount].Tag = m_buttons[unavailableCount].AccessPoint = null;
				}

				previous.Visible = (this.PageNumber > 0);
				next.Visible = MoreNetworksAvailable;
			}
			catch (ObjectDisposedException)
			{
				// if this occurs that indicates that the view was closed before this drawing could occur
				return;
			}
		}

		protected override void OnBackClick(object sender, EventArgs e)
		{
			// Back is ignored while a connection attempt is in progress.
			if (m_connecting)
				return;

			this.Presenter.NavigateBack(1);
		}

		protected override void UpdateStrings()
		{
			HeaderBlock.Text = "AVAILABLE NETWORKS";
			this.adapterLabel.Text = "Adapter: " + NetworkService.WiFiAdapterName;
			networkingLabel.Text = "Wi-Fi Networking";
			advanced.Text = "advanced";
			batteryMessageLabel.Text = "WiFi is OFF when on battery.";
		}
	}
}
