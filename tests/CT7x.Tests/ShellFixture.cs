using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Services;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Starts the terminal once, as Program.Main does, on a UI thread of its own with a fresh
    /// store; the tests drive it on that thread through Ui.
    /// </summary>
    public class ShellFixture : IDisposable
    {
        private readonly Thread m_ui;
        public Form Shell { get; private set; }

        public ShellFixture()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestDataStore.xml"));
            var started = new ManualResetEvent(false);
            m_ui = new Thread(() =>
            {
                Shell = Program.Start();
                Shell.Load += delegate { started.Set(); };
                Application.Run(Shell);
            });
            m_ui.SetApartmentState(ApartmentState.STA);
            m_ui.Start();
            Assert.True(started.WaitOne(30000), "the shell did not start");
        }

        public NavigationService Navigation
        {
            get { return RootWorkItem.Services.Get<NavigationService>(); }
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Shell.Invoke(function);
        }

        public void Ui(Action action)
        {
            Shell.Invoke(action);
        }

        /// <summary>Waits until the current view is a T (views change on the UI thread).</summary>
        public T WaitForView<T>() where T : BaseView
        {
            for (int i = 0; i < 100; i++)
            {
                T view = Ui(() => Navigation.CurrentView as T);
                if (view != null) return view;
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("view " + typeof(T).Name + " not shown; current: " + Ui(() => Navigation.CurrentView).GetType().Name);
        }

        public void Dispose()
        {
            Shell.Invoke(new MethodInvoker(Shell.Close));
            m_ui.Join(10000);
            Program.Stop();
        }
    }

    /// <summary>
    /// The base of the tests that drive the running program: each test starts and ends at the
    /// home view, and adds the employees it needs through the store.
    /// </summary>
    public abstract class ShellTest : IDisposable
    {
        private static int s_lastPIN = 6100;
        protected readonly ShellFixture m_shell;

        /// <param name="inputFolderKey">The setting of a device stand-in's input folder to empty first, if any.</param>
        protected ShellTest(ShellFixture shell, string inputFolderKey = null)
        {
            m_shell = shell;
            if (inputFolderKey != null)
                EmptyFolder(inputFolderKey);
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        public void Dispose()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        protected static IDataService Store
        {
            get { return RootWorkItem.Services.Get<IDataService>(); }
        }

        protected static DateTime Now
        {
            get { return RootWorkItem.Services.Get<ITimeService>().GetCurrentTime(); }
        }

        /// <summary>The path a setting names, beside the test assembly.</summary>
        internal static string Setting(string key)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[key]);
        }

        internal static string EmptyFolder(string key)
        {
            string folder = Setting(key);
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(folder))
                File.Delete(file);
            return folder;
        }

        /// <summary>Puts a file in a stand-in's input folder whole: written aside, then moved in.</summary>
        internal static void PutFile(string path, Action<string> write)
        {
            write(path + ".tmp");
            File.Move(path + ".tmp", path);
        }

        protected static string NextPIN()
        {
            return Interlocked.Increment(ref s_lastPIN).ToString();
        }

        /// <summary>
        /// A new regular (or the given class) employee of the global environment who may clock by
        /// the given validation types: with a PIN of its own for PIN, and a badge number of the PIN
        /// followed by 5 for Badge.
        /// </summary>
        protected static IEmployee AddEmployee(string name, UserValidationTypes validation, IEmployeeClass employeeClass = null,
            IEmployee supervisor = null, int[] departmentIDs = null)
        {
            IEmployee employee = EntityService.CreateEmployee();
            if (departmentIDs != null)
                ((Employee)employee).DepartmentIDs = departmentIDs;
            employee.EmployeeID = Store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.LastName = name + employee.EmployeeID;
            if ((validation & UserValidationTypes.PIN) != 0)
                employee.EmployeePIN = NextPIN();
            if ((validation & UserValidationTypes.Badge) != 0)
                employee.BadgeNumber = employee.EmployeePIN + "5";
            employee.EmployeeClass = employeeClass ?? EntityService.RegularClass;
            employee.Environment = Store.GetEnvironmentsByID(Store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = validation;
            ISupervisedEmployee supervision = null;
            if (supervisor != null)
            {
                supervision = EntityService.CreateSupervisedEmployee();
                supervision.EmployeeId = employee.GUID;
                supervision.SupervisorId = supervisor.GUID;
            }
            string badge, pin;
            Assert.Equal(EmployeeErrorType.Success, Store.AddEmployee(employee, supervision, out badge, out pin));
            // As the program does after it adds employees itself.
            RootWorkItem.Services.GetOrAdd<EmployeeService>().RefreshEmployeeList();
            return employee;
        }

        protected static IPunch[] PunchesToday(IEmployee employee)
        {
            return Store.GetPunchesByIDAndDate(employee.GetID(), Now);
        }

        protected static PunchStatus LastPunchType(IEmployee employee)
        {
            return Store.GetEmployeeByID(employee.EmployeeID).RealtimeEmployeeInfo.LastPunchType;
        }

        /// <summary>Runs the action with the terminal clock the given minutes later (past the duplicate window).</summary>
        protected static void Later(int minutes, Action action)
        {
            ITimeService time = RootWorkItem.Services.Get<ITimeService>();
            time.CurrentTime = time.CurrentTime.AddMinutes(minutes);
            try
            {
                action();
            }
            finally
            {
                time.CurrentTime = time.CurrentTime.AddMinutes(-minutes);
            }
        }

        /// <summary>As a home tile (which sets the navigation type) and the PIN view's OK key do.</summary>
        protected void EnterPIN(NavigationType tile, string pin)
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = tile;
                m_shell.Navigation.NavigateForward<PINEntryView>();
                RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(pin, UserValidationTypes.Individual);
            });
        }

        /// <summary>The Settings tile, then the admin password on the PIN view.</summary>
        protected AdminMenuView OpenAdminMenu()
        {
            EnterPIN(NavigationType.AdminMenu, Store.GetSystemInfo().AdminPassword);
            return m_shell.WaitForView<AdminMenuView>();
        }

        /// <summary>Sync Now from the Settings menu with the host stand-in up (its sample data, or the given file).</summary>
        protected void SyncNow(string hostDataFile = null)
        {
            Host.HostServer host = HostTests.StartHost(hostDataFile);
            try
            {
                AdminMenuView menu = OpenAdminMenu();
                Click(menu, "syncNow");
                // The downloading view closes when the sync has finished.
                Until(() => m_shell.Ui(() => m_shell.Navigation.CurrentView) == menu, "the sync did not finish");
            }
            finally
            {
                host.Stop();
            }
        }

        protected static void Until(Func<bool> condition, string what, int seconds = 10)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < seconds * 20, what);
                Thread.Sleep(50);
            }
        }

        protected static T Field<T>(object view, string name)
        {
            return (T)view.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        /// <summary>A click on the control, as its Click handler gets it, on the UI thread.</summary>
        protected void Click(Control control)
        {
            m_shell.Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty }));
        }

        protected void Click(Control view, string name)
        {
            Click(m_shell.Ui(() => view.Controls.Find(name, true).Single()));
        }

        /// <summary>A click whose handler waits for an answer on a view of its own: the test goes on meanwhile.</summary>
        protected void ClickAndGoOn(Control view, string name)
        {
            m_shell.Shell.BeginInvoke(new MethodInvoker(() => Click(view, name)));
        }

        /// <summary>The yes button of an alert.</summary>
        protected void Yes(Control alert)
        {
            Click(alert, "button2");
        }
    }

    [CollectionDefinition("Shell")]
    public class ShellCollection : ICollectionFixture<ShellFixture>
    {
    }
}
