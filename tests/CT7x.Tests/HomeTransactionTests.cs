using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The home transactions besides the punch: Totals, Amounts and Transfer through the PIN path,
    /// and the screen saver of the idle filter.
    /// </summary>
    [Collection("Shell")]
    public class HomeTransactionTests : ShellTest
    {
        public HomeTransactionTests(ShellFixture shell) : base(shell)
        {
        }

        [Fact]
        public void TotalsShowTheHoursTheStoreComputed()
        {
            IEmployee employee = AddEmployee("Home", UserValidationTypes.PIN);
            DateTime now = Now;
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-150), 0, TransactionTypes.PunchClock));
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-60), 0, TransactionTypes.PunchClock));
            decimal stored = Store.GetRealtimeEmployeeDetails(employee.GetID()).WorkedHours.HoursThisPeriod;

            EnterPIN(NavigationType.Totals, employee.EmployeePIN);
            TotalsView totals = m_shell.WaitForView<TotalsView>();

            Assert.Equal(1.5m, stored);
            Assert.Equal((double)stored, m_shell.Ui(() => totals.Controls.OfType<HoursTotalTile>().Single().TotalHours));
        }

        private void EnterAmount(IEmployee employee, string digits)
        {
            EnterPIN(NavigationType.Punchout, employee.EmployeePIN);
            TipEntryView entry = m_shell.WaitForView<TipEntryView>();
            m_shell.Ui(() =>
            {
                entry.PIN = digits;
                entry.OnPinEntered(entry.PIN);
            });
            m_shell.WaitForView<PunchConfirmationView>();
        }

        [Fact]
        public void AnAmountEnteredIsReportedAndPunchesTheEmployee()
        {
            IEmployee employee = AddEmployee("Home", UserValidationTypes.PIN);

            EnterAmount(employee, "1250");
            Assert.Equal((12.50m).ToString("F2"), Store.TipsForUser(employee.GetID()));
            Assert.Equal(PunchStatus.In, LastPunchType(employee));

            Later(2, () => EnterAmount(employee, "100"));
            Assert.Equal(PunchStatus.Out, LastPunchType(employee));
            Assert.Equal(2, PunchesToday(employee).Length);
        }

        [Fact]
        public void ATransferStoresAPunchWithTheChosenDepartment()
        {
            Store.AddOrUpdateDepartment(new Department { DepartmentID = 661, DepartmentName = "Packing" });
            Store.AddOrUpdateDepartment(new Department { DepartmentID = 662, DepartmentName = "Receiving" });
            IEmployee employee = AddEmployee("Home", UserValidationTypes.PIN, departmentIDs: new[] { 661, 662 });

            EnterPIN(NavigationType.PunchInWithTips, employee.EmployeePIN);
            DepartmentListView list = m_shell.WaitForView<DepartmentListView>();
            m_shell.Ui(() =>
            {
                MetroButton receiving = list.Controls.OfType<MetroButton>().Single(b => b.Visible && b.Text == "Receiving");
                list.MessageButtonClicked(receiving);
            });

            m_shell.WaitForView<TransferSuccessAlertView>();
            IPunch punch = PunchesToday(employee).Single();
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
