/*
 * Runs the home transactions through the shell's PIN path and checks both the views shown and what
 * the store recorded. Punches are either added straight to the store or made by entering a PIN for
 * a NavigationType. Views are then driven on the UI thread by setting properties, calling their
 * handlers and clicking named controls. The idle test shortens SystemIdleFilter's timeout and
 * restores the saved value in a finally, since the filter is shared with the rest of the
 * collection.
 */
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
            // Two punches, 150 and 60 minutes ago, clock in and then out. That is 90 minutes
            // worked, which the store gives as 1.5 hours.
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-150), 0, TransactionTypes.PunchClock));
            Store.AddPunch(Store.CreateRegistrationForEmployee(employee, now.AddMinutes(-60), 0, TransactionTypes.PunchClock));
            decimal stored = Store.GetRealtimeEmployeeDetails(employee.GetID()).WorkedHours.HoursThisPeriod;

            EnterPIN(NavigationType.Totals, employee.EmployeePIN);
            TotalsView totals = m_shell.WaitForView<TotalsView>();

            Assert.Equal(1.5m, stored);
            // The tile holds a double, so the stored decimal is converted before comparing.
            Assert.Equal((double)stored, m_shell.Ui(() => totals.Controls.OfType<HoursTotalTile>().Single().TotalHours));
        }

        // Types the digits and OK on the amount entry; returns the amount as it was shown.
        private string EnterAmount(IEmployee employee, string digits)
        {
            EnterPIN(NavigationType.Punchout, employee.EmployeePIN);
            TipEntryView entry = m_shell.WaitForView<TipEntryView>();
            string shown = m_shell.Ui(() =>
            {
                // Setting PIN updates the display label, which is read before OnPinEntered submits
                // the amount.
                entry.PIN = digits;
                string text = ((MetroLabel)entry.Controls.Find("pinDisplay", true).Single()).Text;
                entry.OnPinEntered(entry.PIN);
                return text;
            });
            m_shell.WaitForView<PunchConfirmationView>();
            return shown;
        }

        [Fact]
        public void AnAmountEnteredIsReportedAndPunchesTheEmployee()
        {
            IEmployee employee = AddEmployee("Home", UserValidationTypes.PIN);

            // The digits fill from the right with two decimals, so "1250" is shown as 12.50.
            Assert.Equal("12.50", EnterAmount(employee, "1250"));
            // Both sides go through ToString("F2"), so the expected text uses the current
            // culture's decimal separator.
            Assert.Equal((12.50m).ToString("F2"), Store.TipsForUser(employee.GetID()));
            Assert.Equal(PunchStatus.In, LastPunchType(employee));

            // Fewer digits than decimals: shown as stored.
            Later(2, () => Assert.Equal(".05", EnterAmount(employee, "5")));
            Assert.Equal((12.55m).ToString("F2"), Store.TipsForUser(employee.GetID()));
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
                // Calls the list's handler directly with the visible Receiving button.
                list.MessageButtonClicked(receiving);
            });

            m_shell.WaitForView<TransferSuccessAlertView>();
            IPunch punch = PunchesToday(employee).Single();
            Assert.Equal(662, punch.Department.DepartmentID);
        }

        [Fact]
        public void ALockedOutTransferAmongManyDepartmentsIsFilteredByDepartmentAfterTheSupervisorsOverride()
        {
            // 25 departments, 6700 to 6724, all named "Zone …", so the list opens behind the name
            // filter.
            int[] ids = Enumerable.Range(6700, 25).ToArray();
            foreach (int id in ids)
                Store.AddOrUpdateDepartment(new Department { DepartmentID = id, DepartmentName = "Zone " + id });
            IEmployee employee = AddEmployee("Home", UserValidationTypes.PIN, departmentIDs: ids);
            ((Employee)employee).LockedOut = true;
            Store.UpdateEmployee(employee);
            IEmployee supervisor = AddEmployee("Home", UserValidationTypes.PIN, EntityService.SupervisorClass);

            EnterPIN(NavigationType.PunchInWithTips, employee.EmployeePIN);
            // button1 of the lockout alert leads to PIN entry for the override.
            Click(m_shell.WaitForView<LockoutAlertView>(), "button1");
            m_shell.WaitForView<PINEntryView>();
            // The supervisor's PIN is given straight to PINPresenter with Individual validation.
            m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(supervisor.EmployeePIN, UserValidationTypes.Individual));

            // The departments' letter z is offered and opens their list.
            NameFilterView filter = m_shell.WaitForView<NameFilterView>();
            Assert.True(m_shell.Ui(() => filter.Controls.Find("sel25", true).Single().Enabled), "the departments' letter z is not offered");
            Click(filter, "sel25");
            DepartmentListView list = m_shell.WaitForView<DepartmentListView>();
            // First picks the button for Zone 6701; the stored punch must carry that ID.
            m_shell.Ui(() => list.MessageButtonClicked(list.Controls.OfType<MetroButton>().First(b => b.Visible && b.Text == "Zone 6701")));

            m_shell.WaitForView<TransferSuccessAlertView>();
            Assert.Equal(6701, PunchesToday(employee).Single().Department.DepartmentID);
        }

        [Fact]
        public void TheIdleFilterShowsTheScreenSaverAfterItsTimeAndATapReturnsHome()
        {
            SystemIdleFilter idle = RootWorkItem.Services.Get<SystemIdleFilter>();
            int saved = idle.ScreenSaverTimeout;
            try
            {
                m_shell.WaitForView<HomeView>();
                // Set on the UI thread; WaitForView then waits for the saver to replace the home
                // view.
                m_shell.Ui(() => idle.ScreenSaverTimeout = 200);
                ScreenSaverView saver = m_shell.WaitForView<ScreenSaverView>();

                // OnMouseDown is protected on Control, so a tap is made by invoking it with a
                // left-button event at (100, 100).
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
