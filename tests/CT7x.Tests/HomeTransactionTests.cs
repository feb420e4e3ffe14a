using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The home transactions besides the punch: Totals, Amounts and Transfer through the PIN path,
    /// and the screen saver of the idle filter.
    /// </summary>
    [Collection("Shell")]
    public class HomeTransactionTests : IDisposable
    {
        private static int s_lastPIN = 6600;
        private readonly ShellFixture m_shell;

        public HomeTransactionTests(ShellFixture shell)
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

        private static DateTime Now
        {
            get { return RootWorkItem.Services.Get<ITimeService>().GetCurrentTime(); }
        }

        // A new employee who may use a PIN and transfer to the given departments.
        private static IEmployee AddEmployee(params int[] departmentIDs)
        {
            IEmployee employee = EntityService.CreateEmployee();
            ((Employee)employee).DepartmentIDs = departmentIDs;
            employee.EmployeeID = Store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.LastName = "Home" + employee.EmployeeID;
            employee.EmployeePIN = (++s_lastPIN).ToString();
            employee.EmployeeClass = EntityService.RegularClass;
            employee.Environment = Store.GetEnvironmentsByID(Store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = UserValidationTypes.PIN;
            string badge, pin;
            Assert.Equal(EmployeeErrorType.Success, Store.AddEmployee(employee, null, out badge, out pin));
            return employee;
        }

        // As the home tile of the transaction and the PIN view's OK key do.
        private void EnterPIN(NavigationType tile, string pin)
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = tile;
                m_shell.Navigation.NavigateForward<PINEntryView>();
                RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(pin, UserValidationTypes.Individual);
            });
        }

        [Fact]
        public void TotalsShowTheHoursTheStoreComputed()
        {
            IEmployee employee = AddEmployee();
            DateTime now = Now;
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-150), 0, TransactionTypes.PunchClock));
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-60), 0, TransactionTypes.PunchClock));
            decimal stored = Store.GetRealtimeEmployeeDetails(employee.GetID()).WorkedHours.HoursThisPeriod;

            EnterPIN(NavigationType.Totals, employee.EmployeePIN);
            TotalsView totals = m_shell.WaitForView<TotalsView>();

            Assert.Equal(1.5m, stored);
            Assert.Equal((double)stored, m_shell.Ui(() => totals.Controls.OfType<HoursTotalTile>().Single().TotalHours));
        }

        [Fact]
        public void AnAmountEnteredIsReportedForTheEmployee()
        {
            IEmployee employee = AddEmployee();

            EnterPIN(NavigationType.Punchout, employee.EmployeePIN);
            TipEntryView entry = m_shell.WaitForView<TipEntryView>();
            m_shell.Ui(() =>
            {
                entry.PIN = "1250";
                entry.OnPinEntered(entry.PIN);
            });

            m_shell.WaitForView<HomeView>();
            Assert.Equal((12.50m).ToString("F2"), Store.TipsForUser(employee.GetID()));
        }

        [Fact]
        public void ATransferStoresAPunchWithTheChosenDepartment()
        {
            Store.AddOrUpdateDepartment(new Department { DepartmentID = 661, DepartmentName = "Packing" });
            Store.AddOrUpdateDepartment(new Department { DepartmentID = 662, DepartmentName = "Receiving" });
            IEmployee employee = AddEmployee(661, 662);

            EnterPIN(NavigationType.PunchInWithTips, employee.EmployeePIN);
            DepartmentListView list = m_shell.WaitForView<DepartmentListView>();
            m_shell.Ui(() =>
            {
                MetroButton receiving = list.Controls.OfType<MetroButton>().Single(b => b.Visible && b.Text == "Receiving");
                list.MessageButtonClicked(receiving);
            });

            m_shell.WaitForView<TransferSuccessAlertView>();
            IPunch punch = Store.GetPunchesByIDAndDate(employee.GetID(), Now).Single();
            Assert.Equal(662, punch.Department.DepartmentID);
        }

        [Fact]
        public void TheIdleFilterShowsTheScreenSaverAfterItsTimeAndATapReturnsHome()
        {
            SystemIdleFilter idle = RootWorkItem.Services.Get<SystemIdleFilter>();
            int saved = idle.ScreenSaverTimeout;
            try
            {
                m_shell.WaitForView<HomeView>();
                m_shell.Ui(() => idle.ScreenSaverTimeout = 200);
                ScreenSaverView saver = m_shell.WaitForView<ScreenSaverView>();

                m_shell.Ui(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(saver, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0) }));
                m_shell.WaitForView<HomeView>();
            }
            finally
            {
                m_shell.Ui(() => idle.ScreenSaverTimeout = saved);
            }
        }
    }
}
