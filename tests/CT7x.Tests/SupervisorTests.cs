using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using CT7x.Shell.Services;
using Host;
using OpenNETCF.IoC;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The supervisor menu, opened as the Supervisor tile and the PIN view's OK key do with a
    /// supervisor's PIN.
    /// </summary>
    [Collection("Shell")]
    public class SupervisorTests : IDisposable
    {
        private static int s_lastPIN = 7300;
        private readonly ShellFixture m_shell;

        public SupervisorTests(ShellFixture shell)
        {
            m_shell = shell;
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        public void Dispose()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        private static IDataService Store
        {
            get { return RootWorkItem.Services.Get<IDataService>(); }
        }

        private static SupervisorPresenter Presenter
        {
            get { return RootWorkItem.Services.GetOrAdd<SupervisorPresenter>(); }
        }

        // A new employee with a PIN of its own, supervised by the given supervisor (if any).
        private static IEmployee AddEmployee(IEmployeeClass employeeClass, IEmployee supervisor)
        {
            IEmployee employee = EntityService.CreateEmployee();
            employee.EmployeeID = Store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.FirstName = "Sup";
            employee.LastName = "Staff" + employee.EmployeeID;
            employee.EmployeePIN = (++s_lastPIN).ToString();
            employee.EmployeeClass = employeeClass;
            employee.Environment = Store.GetEnvironmentsByID(Store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = UserValidationTypes.PIN;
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

        private void EnterPIN(NavigationType navigationType, string pin)
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = navigationType;
                m_shell.Navigation.NavigateForward<PINEntryView>();
                RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(pin, UserValidationTypes.Individual);
            });
        }

        private BaseView WaitFor(Func<BaseView, bool> shown, string what)
        {
            for (int i = 0; ; i++)
            {
                BaseView view = m_shell.Ui(() => m_shell.Navigation.CurrentView);
                if (shown(view)) return view;
                Assert.True(i < 100, what);
                Thread.Sleep(50);
            }
        }

        // The supervisor logs in (to the list, or to the name filter when there are many
        // employees) and picks the employee, as a tile of the list does.
        private void OpenEmployee(IEmployee supervisor, IEmployee employee)
        {
            EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);
            WaitFor(v => v is EmployeeListView || v is NameFilterView, "no employee list shown");
            m_shell.Ui(() => Presenter.ShowEmployeeDetails(Presenter.GetEmployees(0, -1).First(e => e.EmployeeID == employee.EmployeeID), false));
            m_shell.WaitForView<EmployeeDetailsView>();
        }

        private static EmployeeButton[] ListButtons(EmployeeListView list)
        {
            return list.Controls.OfType<EmployeeButton>().Where(b => b.Visible && b.Tag is IEmployee).ToArray();
        }

        private static object Field(object view, string name)
        {
            return view.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The yes button of the alert on screen (an AlertView or an AlertViewBase).
        private void Yes()
        {
            BaseView alert = WaitFor(v => v is AlertView || v is AlertViewBase, "no alert shown");
            m_shell.Ui(() => Click((Control)Field(alert, "button2")));
        }

        // The host stand-in up and the terminal working online with it, so the screens that need a
        // live connection offer their actions.
        private void Online(Action action)
        {
            ISystemInfo info = Store.GetSystemInfo();
            int mode = info.CommunicationMode;
            info.CommunicationMode = (int)ConnectionMode.Online;
            Store.UpdateSystemInfo(info);
            var host = new HostServer();
            host.Start(new Uri(ConfigurationManager.AppSettings["HostAddress"]).Port,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostData.xml"));
            IConnectivityService connectivity = RootWorkItem.Services.Get<IConnectivityService>();
            try
            {
                m_shell.Ui(() => connectivity.RefreshConnectionState());
                action();
            }
            finally
            {
                host.Stop();
                info = Store.GetSystemInfo();
                info.CommunicationMode = mode;
                Store.UpdateSystemInfo(info);
                m_shell.Ui(() => connectivity.RefreshConnectionState());
            }
        }

        [Fact]
        public void SupervisorPINOpensTheListOfOnlyTheirOwnEmployeesInHostedMode()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee first = AddEmployee(EntityService.RegularClass, supervisor);
            IEmployee second = AddEmployee(EntityService.RegularClass, supervisor);
            AddEmployee(EntityService.RegularClass, AddEmployee(EntityService.SupervisorClass, null));
            ISystemInfo info = Store.GetSystemInfo();
            info.IsHostedMode = true;
            Store.UpdateSystemInfo(info);
            try
            {
                EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);

                EmployeeListView list = m_shell.WaitForView<EmployeeListView>();
                int[] shown = m_shell.Ui(() => ListButtons(list).Select(b => ((IEmployee)b.Tag).EmployeeID).OrderBy(id => id).ToArray());
                Assert.Equal(new[] { first.EmployeeID, second.EmployeeID }, shown);
            }
            finally
            {
                info.IsHostedMode = false;
                Store.UpdateSystemInfo(info);
            }
        }

        [Fact]
        public void AddingAndDeletingAPunchChangesTheDaysPunchesInTheStore()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            Online(() =>
            {
                OpenEmployee(supervisor, employee);
                DateTime day = m_shell.Ui(() => Presenter.CurrentTime).Date;
                m_shell.Ui(() => Presenter.ShowPunchesForDay(day));
                PunchesByDayView punches = m_shell.WaitForView<PunchesByDayView>();
                m_shell.Ui(() => Click((Control)Field(punches, "add")));
                AddPunchView add = m_shell.WaitForView<AddPunchView>();
                m_shell.Ui(() => add.PunchDate = day.AddHours(8).AddMinutes(15));
                m_shell.Ui(() => Click((Control)Field(add, "done")));
                Yes();

                m_shell.WaitForView<PunchesByDayView>();
                IPunch punch = Store.GetPunchesByIDAndDate(employee.GetID(), day).Single();
                Assert.Equal(day.AddHours(8).AddMinutes(15), punch.RecordedOn);

                m_shell.Ui(() => Presenter.ConfirmDeletePunch(punch));
                m_shell.WaitForView<DeletePunchConfirmAlertView>();
                Yes();
                m_shell.WaitForView<PunchesByDayView>();
                Assert.Empty(Store.GetPunchesByIDAndDate(employee.GetID(), day));
            });
        }

        [Fact]
        public void AReplacedPINFindsTheEmployeeByTheNewPINAndNotTheOld()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            string newPIN = (++s_lastPIN).ToString();
            OpenEmployee(supervisor, employee);
            m_shell.Ui(() => Presenter.ShowSupervisedEmployeeSettings());
            m_shell.WaitForView<EmployeeSettingsView>();
            m_shell.Ui(() => Presenter.ShowPINSettings());
            PINSettingsView settings = m_shell.WaitForView<PINSettingsView>();

            m_shell.Ui(() => Click((Control)Field(settings, "edit")));
            ChangePINView change = m_shell.WaitForView<ChangePINView>();
            m_shell.Ui(() => change.OnPinEntered(newPIN));
            Yes();

            m_shell.WaitForView<PINSettingsView>();
            Assert.Equal(employee.EmployeeID, Store.GetEmployeeByPIN(newPIN).Single().EmployeeID);
            Assert.Empty(Store.GetEmployeeByPIN(employee.EmployeePIN));
        }

        [Fact]
        public void ASentTextMessageIsShownByTheEmployeesNextPunchOnly()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            OpenEmployee(supervisor, employee);
            m_shell.Ui(() => Presenter.ShowMessagingMenu());
            m_shell.WaitForView<MessageMenuView>();
            m_shell.Ui(() => Presenter.ShowTextMessageList());
            TextMessageView messages = m_shell.WaitForView<TextMessageView>();
            m_shell.Ui(() => Click(messages.Controls.OfType<MetroButton>()
                .First(b => b.Tag is IMessage && ((IMessage)b.Tag).MessageText == "Your paycheck is ready")));
            Yes();
            m_shell.WaitForView<MessageMenuView>();

            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            EnterPIN(NavigationType.NonIdOverride, employee.EmployeePIN);
            PunchConfirmationView confirmation = m_shell.WaitForView<PunchConfirmationView>();
            Assert.Equal("Your paycheck is ready", m_shell.Ui(() => Field(confirmation, "m_message")));
            Assert.Empty(Store.GetCustomMessagesByID(employee.GetID(), false, null));
        }
    }
}
