/*
 * Runs a three-stage connectivity check (internet, ports, service) and shows each stage's state on
 * a paired status button and text label. Start is called on activation and by the retry button. It
 * keeps the idle filter off, resets the display, and starts a TestConnectionProcessor that it
 * builds from the remote data store on first use. The processor's ProgressUpdate and TestComplete
 * events update the display through Invoke, and the final result marks the first stage that
 * failed. Going back stops, unsubscribes and disposes the processor and turns the idle filter back
 * on, so the next Start builds a new one.
 */
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;
using PC600.Infrastructure.Services;
using PC600.Infrastructure.Shared.Support;
using PC600.Infrastructure.Shared.Support.Models;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell
{
	public partial class AdminTestConnectionView : BaseView
	{
		/// <summary>
		/// Shared presenter, fetched with GetOrAdd so one is created if none is registered; this
		/// view uses it only to navigate back.
		/// </summary>
		AdminPresenter Presenter;
		SystemIdleFilter IdleFilter;
		/// <summary>
		/// Null until the first Start and again after going back; Start creates it only when null,
		/// so a retry reuses the same instance.
		/// </summary>
		TestConnectionProcessor Processor;

		public AdminTestConnectionView()
		{
			Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<AdminPresenter>();

			IdleFilter = OpenNETCF.IoC.RootWorkItem.Services.Get<SystemIdleFilter>();

			InitializeComponent();
			UpdateStrings();
			InitializeView();
		}

		protected override void InitializeControls()
		{
			Watermark = null;               

			retryButton.Font = this.GraphicsService.Fonts.Normal14pt;
			// Retry goes through Start, which resets the display and restarts the existing
			// processor.
			retryButton.Click += (d, e) => { Start(); };
			retryButton.BackColor = this.GraphicsService.Colors.ViewBack;
			retryButton.ForeColor = this.GraphicsService.Colors.TextColor;
			retryButton.ActiveColor = this.GraphicsService.Colors.ThemeColor;
			retryButton.Visible = false;

			internetCheckLabel.ForeColor = Color.White;
			portCheckLabel.ForeColor = Color.White;
			serviceCheckLabel.ForeColor = Color.White;
			portCheckButton.UpdateTestState(TestProgressState.Waiting);
			internetCheckButton.UpdateTestState(TestProgressState.Waiting);
			serviceCheckButton.UpdateTestState(TestProgressState.Waiting);

			HeaderBlock.Visible = true;
			NotificationBar.Visible = true;
			MenuBar.Visible = false;
		}

		void Processor_TestComplete(TestConnectionResult Result)
		{         
			// Invoke runs the update on the thread that owns the controls, whatever thread raised
			// the event.
			this.Invoke(new OpenNETCF.Windows.Forms.MethodInvoker(() =>
			{
				// Stages are checked in order, and only the first failing one is marked Failure
				// with the processor's Result text; each later stage goes back to Waiting with
				// "n/a". For example, passing both Google checks but failing the PCO DNS lookup
				// marks Ports failed and resets Service. When every flag passes, no branch runs
				// and the states set by progress updates stay as they are.
				if (!Result.GoogleDnsResolution || !Result.GooglePing)
				{
					internetCheckButton.UpdateTestState(TestProgressState.Failure);
					internetCheckLabel.Text = Result.Result;
					portCheckButton.UpdateTestState(TestProgressState.Waiting);
					portCheckLabel.Text = "n/a";
					serviceCheckButton.UpdateTestState(TestProgressState.Waiting);
					serviceCheckLabel.Text = "n/a";
				}
				else if (!Result.PCOServiceDnsResolution || !Result.PCOServicePortPing)
				{
					portCheckButton.UpdateTestState(TestProgressState.Failure);
					portCheckLabel.Text = Result.Result;
					serviceCheckButton.UpdateTestState(TestProgressState.Waiting);
					serviceCheckLabel.Text = "n/a";
				}
				else if (!Result.PCOServiceAvailable || !Result.TerminalExists)
				{
					serviceCheckButton.UpdateTestState(TestProgressState.Failure);
					serviceCheckLabel.Text = Result.Result;
				}

				// The retry button appears after every completion, whether the test passed or
				// failed.
				retryButton.Visible = true;
			}));
		}

		void Processor_ProgressUpdate(TestConnectionStep Test, bool Success)
		{
			this.Invoke(new OpenNETCF.Windows.Forms.MethodInvoker(() =>
			{
				// DnsResolution, PCODns and PCOConnect begin a stage and set its button to
				// InProgress. GoogleDns, PCOPorts and PCOAuthentication end a stage with Success
				// or Failure, and on success also label the next stage Running. Any other step
				// changes nothing.
				switch (Test)
				{
						case TestConnectionStep.DnsResolution: 
						{
							internetCheckButton.UpdateTestState(TestProgressState.InProgress);
							internetCheckLabel.Text = (Success ? "Running..." : "Fail");
							break;
						}
						case TestConnectionStep.GoogleDns:
						{
							internetCheckButton.UpdateTestState((Success ? TestProgressState.Success : TestProgressState.Failure));
							internetCheckLabel.Text = (Success ? "Pass" : "Fail");
							portCheckLabel.Text = (Success ? "Running..." : portCheckLabel.Text);
							break;
						}
						case TestConnectionStep.PCODns:
						{
							portCheckButton.UpdateTestState(TestProgressState.InProgress);
							portCheckLabel.Text = (Success ? "Running..." : "Fail");
							break;
						}
						case TestConnectionStep.PCOPorts:
						{
							portCheckButton.UpdateTestState((Success ? TestProgressState.Success : TestProgressState.Failure));
							portCheckLabel.Text = (Success ? "Pass" : "Fail");
							serviceCheckLabel.Text = (Success ? "Running..." : serviceCheckLabel.Text);
							break;
						}
						case TestConnectionStep.PCOConnect:
						{
							serviceCheckButton.UpdateTestState(TestProgressState.InProgress);
							serviceCheckLabel.Text = (Success ? "Running..." : "Fail");
							break;
						}
						case TestConnectionStep.PCOAuthentication:
						{
							serviceCheckButton.UpdateTestState((Success ? TestProgressState.Success : TestProgressState.Failure));
							serviceCheckLabel.Text = (Success ? "Pass" : "Fail");
							break;
						}
						default:
						{
							break;
						}
				}
			}));
		}

		protected override void OnBackClick(object sender, EventArgs e)
		{
			// Handlers are removed before Dispose so a late event cannot reach this view; clearing
			// the field makes the next Start create a new processor.
			if (Processor != null)
			{
				Processor.Stop();
				Processor.ProgressUpdate -= Processor_ProgressUpdate;
				Processor.TestComplete -= Processor_TestComplete;
				Processor.Dispose();
				Processor = null;
			}

			// Start turns the filter off for the length of the test, and this turns it back on.
			if (IdleFilter != null) IdleFilter.Enabled = true;

			Presenter.NavigateBack();
		}

		protected override void UpdateStrings()
		{
			HeaderBlock.Text = "TESTING CONNECTIVITY";
			internetCheckLabel.Text = "Running...";
			portCheckLabel.Text = "Waiting...";
			serviceCheckLabel.Text = "Waiting...";
			retryButton.Text = "Retry";
		}

		public override void OnActivated()
		{
			base.OnActivated();
			Start();
		}

		void Start()
		{         
			if (IdleFilter != null) IdleFilter.Enabled = false;

			InitTest();

			if (Processor == null)
			{
				// Looked up by key from the root work item; its address, TestHostedMode and
				// DoesTerminalExist go to the processor constructor as they stand.
				var ds = OpenNETCF.IoC.RootWorkItem.Items.Get<IDataService>("item:REMOTE_DATA_STORE");

				Processor = new TestConnectionProcessor(ds.GetWebServiceAddress(), ds.TestHostedMode, ds.DoesTerminalExist);
				Processor.ProgressUpdate += Processor_ProgressUpdate;
				Processor.TestComplete += Processor_TestComplete;
			}

			Processor.Start();          
		}

		void InitTest()
		{
			// Uses the same texts UpdateStrings sets at construction, so every run, including a
			// retry, starts with internet running, the other stages waiting and retry hidden.
			retryButton.Visible = false;
			internetCheckButton.UpdateTestState(TestProgressState.InProgress);
			portCheckButton.UpdateTestState(TestProgressState.Waiting);
			serviceCheckButton.UpdateTestState(TestProgressState.Waiting);
			internetCheckLabel.Text = "Running...";
			portCheckLabel.Text = "Waiting...";
			serviceCheckLabel.Text = "Waiting...";
		}
	}
}
