using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CT7x.Device;
using CT7x.FaceID;
using CT7x.Fingerprint;
using CT7x.Shell.Services;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.Schedule;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using PC600.Services;

namespace CT7x.Shell
{
    /// <summary>
    /// Starts the terminal: the services, the modules, the shell window and the home view.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form shell = Start();
            Application.Run(shell);
            Stop();
        }

        /// <summary>
        /// Stops the readers that Start set watching on threads of their own.
        /// </summary>
        public static void Stop()
        {
            RootWorkItem.Services.Get<BadgeService>().Dispose();
            RootWorkItem.Services.Get<FingerprintService>().Dispose();
        }

        /// <summary>
        /// Creates and registers every service, runs the module inits, and creates the 800x480 shell
        /// window showing the home view. Runs on the UI thread; Main then runs the message loop.
        /// </summary>
        public static Form Start()
        {
            var shell = new Form();
            shell.Text = "CT7x";
            shell.FormBorderStyle = FormBorderStyle.FixedSingle;
            shell.MaximizeBox = false;
            shell.ClientSize = new Size(800, 480);
            shell.BackColor = Color.Black;

            // UserInterface subscribers run through this control, made on the UI thread.
            var invoker = new Control();
            invoker.CreateControl();
            RootWorkItem.Items.Add(invoker, RootWorkItem.EventInvokerID);

            var services = RootWorkItem.Services;
            services.GetOrAdd<ConfigurationService>();
            services.GetOrAdd<GraphicsService>();

            var data = new DataService();
            services.Add<IDataService>(data);
            RootWorkItem.Items.Add(data, "item:LOCAL_DATA_STORE");
            RootWorkItem.Items.Add(data, "item:REMOTE_DATA_STORE");

            var time = new TimeService(data);
            services.Add<ITimeService>(time);
            var log = new LogService(data, time);
            services.Add<ILogService>(log);
            var device = new DeviceService();
            services.Add<IDeviceService>(device);
            services.Add<IConnectivityService>(new ConnectivityService(data));
            services.Add<IAudioService>(new AudioService());
            services.Add<INetworkService>(new NetworkService());
            services.Add<IWiFiService>(new WiFiService());
            services.Add<IUpdateService>(new UpdateService(data, device, log, Assembly.GetExecutingAssembly().GetName().Version));
            services.Add(new HostSyncService(data, log));

            // The signal relay: each scheduled event pulses the relay for its duration.
            var schedule = new ScheduleService(time.GetCurrentTime);
            schedule.EventFired += delegate(object sender, GenericEventArgs<ScheduleEvent> e)
            {
                device.ActivateRelay(e.Value.Duration / 1000);
            };
            // As AdminPresenter switches it: the schedule runs only in Signal mode.
            schedule.Enabled = data.GetSystemInfo().RelayMode == RelayMode.Both;
            services.Add<IScheduleService>(schedule);

            services.Add(new BadgeService(new BadgeReader()));

            new CT7x.Fingerprint.Module().AddServices();
            services.Add(new FaceIdStorageService());
            // At the home view a badge or a finger clocks in or out through the PIN presenter, so
            // it takes them from the start.
            services.GetOrAdd<PINPresenter>();

            // Views are shown in a panel filling the window.
            var host = new Panel();
            host.Dock = DockStyle.Fill;
            shell.Controls.Add(host);
            var navigation = services.GetOrAdd<NavigationService>();
            navigation.Initialize(host);
            navigation.ShowHomeView();
            services.AddNew<SystemIdleFilter>();

            return shell;
        }
    }
}
