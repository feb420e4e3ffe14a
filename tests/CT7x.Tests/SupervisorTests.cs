/*
 * Drives the supervisor screens in the shared shell: the employee list and its paging, punch
 * editing, PIN and badge settings, lockout overrides, text messages, the employee limit and the
 * punch calendar. Each test adds a supervisor and its employees through AddEmployee and logs in
 * with the supervisor's PIN. It then mostly calls SupervisorPresenter methods on the UI thread
 * instead of clicking through every screen. Hosted, HostUp and the limit test change shared state
 * for one action and undo it in finally, so the other tests in the Shell collection see the usual
 * settings again. Results are checked in the store as well as on screen.
 */
using System;
using System.IO;
using System.Linq;
using CT7x.Shell;
using CT7x.Shell.Controls;
using Host;
using OpenNETCF.IoC;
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
    public class SupervisorTests : ShellTest
    {
        public SupervisorTests(ShellFixture shell) : base(shell)
        {
        }

        private static SupervisorPresenter Presenter
        {
            // Fetched from the root work item on each use, so the tests call the same presenter
            // the shell's views use.
            get { return RootWorkItem.Services.GetOrAdd<SupervisorPresenter>(); }
        }

        // A new employee with a PIN of its own, supervised by the given supervisor (if any).
        private static IEmployee AddEmployee(IEmployeeClass employeeClass, IEmployee supervisor)
        {
            // Without a class argument AddEmployee would use the regular class, so callers pass
            // the supervisor or regular class explicitly.
            return AddEmployee("Staff", UserValidationTypes.PIN, employeeClass, supervisor);
        }

        private BaseView WaitFor(Func<BaseView, bool> shown, string what)
        {
            BaseView view = null;
            // Polls the current view for up to 5 seconds until the predicate holds and returns the
            // view that passed. It is used where more than one view type may appear, such as the
            // list or the name filter.
            Until(() => shown(view = m_shell.Ui(() => m_shell.Navigation.CurrentView)), what, 5);
            return view;
        }

        // The supervisor logs in (to the list, or to the name filter when there are many
        // employees) and picks the employee, as a tile of the list does.
        private void OpenEmployee(IEmployee supervisor, IEmployee employee)
        {
            // PunchIn with a supervisor's PIN opens the supervisor's employee list or name filter
            // instead of punching.
            EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);
            WaitFor(v => v is EmployeeListView || v is NameFilterView, "no employee list shown");
            // Picks the employee by EmployeeID out of the presenter's GetEmployees(0, -1) and
            // opens its details directly, so it works whichever of the two views was shown.
            m_shell.Ui(() => Presenter.ShowEmployeeDetails(Presenter.GetEmployees(0, -1).First(e => e.EmployeeID == employee.EmployeeID), false));
            m_shell.WaitForView<EmployeeDetailsView>();
        }

        private static EmployeeButton[] ListButtons(EmployeeListView list)
        {
            // Only visible buttons whose Tag holds an employee count, so hidden tiles and tiles
            // cleared of their employee are left out.
            return list.Controls.OfType<EmployeeButton>().Where(b => b.Visible && b.Tag is IEmployee).ToArray();
        }

        // The yes button of the alert on screen (an AlertView or an AlertViewBase).
        private void Yes()
        {
            Yes(WaitFor(v => v is AlertView || v is AlertViewBase, "no alert shown"));
        }

        // The host stand-in up, so the screens that need a live connection offer their actions
        // at a terminal with the factory settings.
        private void HostUp(Action action)
        {
            HostServer host = HostTests.StartHost();
            IConnectivityService connectivity = RootWorkItem.Services.Get<IConnectivityService>();
            try
            {
                // Refreshing after the host starts lets the screens see a live connection. The
                // second refresh after Stop puts the state back for the next test.
                m_shell.Ui(() => connectivity.RefreshConnectionState());
                action();
            }
            finally
            {
                host.Stop();
                m_shell.Ui(() => connectivity.RefreshConnectionState());
            }
        }

        // Hosted mode, where a supervisor sees only their own employees, for the action.
        private static void Hosted(Action action)
        {
            ISystemInfo info = Store.GetSystemInfo();
            // The same info object is changed back in finally, so hosted mode never leaks into
            // other tests.
            info.IsHostedMode = true;
            Store.UpdateSystemInfo(info);
            try
            {
                action();
            }
            finally
            {
                info.IsHostedMode = false;
                Store.UpdateSystemInfo(info);
            }
        }

        [Fact]
        public void SupervisorPINOpensTheListOfOnlyTheirOwnEmployeesInHostedMode()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee first = AddEmployee(EntityService.RegularClass, supervisor);
            IEmployee second = AddEmployee(EntityService.RegularClass, supervisor);
            // Adds an employee under a different supervisor, who must not appear in this
            // supervisor's list.
            AddEmployee(EntityService.RegularClass, AddEmployee(EntityService.SupervisorClass, null));
            Hosted(() =>
            {
                EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);

                EmployeeListView list = m_shell.WaitForView<EmployeeListView>();
                // IDs are sorted first, so the order of the tiles on screen does not affect the
                // check.
                int[] shown = m_shell.Ui(() => ListButtons(list).Select(b => ((IEmployee)b.Tag).EmployeeID).OrderBy(id => id).ToArray());
                Assert.Equal(new[] { first.EmployeeID, second.EmployeeID }, shown);
            });
        }

        [Fact]
        public void AddingAndDeletingAPunchChangesTheDaysPunchesInTheStore()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            HostUp(() =>
            {
                OpenEmployee(supervisor, employee);
                // The day comes from the presenter's time, so it follows the terminal clock.
                DateTime day = m_shell.Ui(() => Presenter.CurrentTime).Date;
                m_shell.Ui(() => Presenter.ShowPunchesForDay(day));
                PunchesByDayView punches = m_shell.WaitForView<PunchesByDayView>();
                Click(punches, "add");
                AddPunchView add = m_shell.WaitForView<AddPunchView>();
                // Sets the new punch to 08:15 of that day, e.g. 2 March gives 2 March 08:15.
                m_shell.Ui(() => add.PunchDate = day.AddHours(8).AddMinutes(15));
                Click(add, "done");
                // Answers the confirmation that follows Done; only then is the punch stored.
                Yes();

                m_shell.WaitForView<PunchesByDayView>();
                // Single also asserts that this is the only punch of the day.
                IPunch punch = Store.GetPunchesByIDAndDate(employee.GetID(), day).Single();
                Assert.Equal(day.AddHours(8).AddMinutes(15), punch.RecordedOn);

                // Deleting goes through the presenter's confirm alert, answered with Yes below.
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
            // Taken from the same counter as AddEmployee, so no other employee already has this
            // PIN.
            string newPIN = NextPIN();
            OpenEmployee(supervisor, employee);
            m_shell.Ui(() => Presenter.ShowSupervisedEmployeeSettings());
            m_shell.WaitForView<EmployeeSettingsView>();
            m_shell.Ui(() => Presenter.ShowPINSettings());
            PINSettingsView settings = m_shell.WaitForView<PINSettingsView>();

            Click(settings, "edit");
            ChangePINView change = m_shell.WaitForView<ChangePINView>();
            // Called on the view as a completed PIN entry would, followed by the confirm alert.
            m_shell.Ui(() => change.OnPinEntered(newPIN));
            Yes();

            m_shell.WaitForView<PINSettingsView>();
            Assert.Equal(employee.EmployeeID, Store.GetEmployeeByPIN(newPIN).Single().EmployeeID);
            // The old PIN must find no one, so the change replaced it and did not add a second
            // PIN.
            Assert.Empty(Store.GetEmployeeByPIN(employee.EmployeePIN));
        }

        [Fact]
        public void ABadgeAtHomeAfterAddBadgeTimedOutClocksItsEmployeeAndChangesNoBadge()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee("Staff", UserValidationTypes.PIN | UserValidationTypes.Badge, null, supervisor);
            IEmployee other = AddEmployee("Staff", UserValidationTypes.PIN | UserValidationTypes.Badge);
            OpenEmployee(supervisor, employee);
            m_shell.Ui(() => Presenter.ShowBadgeSettings());
            m_shell.WaitForView<BadgeSettingsView>();
            // Starts waiting for a new badge for the employee, then lets the screen time out to
            // home. A badge read afterwards must be treated as a punch, not as the new badge.
            m_shell.Ui(() => Presenter.GetNewBadgeNumberForEmployee());
            m_shell.WaitForView<PresentBadgeView>();

            m_shell.Ui(() => m_shell.Navigation.ScreenTimeout());
            m_shell.WaitForView<HomeView>();
            string folder = EmptyFolder("BadgeReaderFolder");
            // The other employee's badge, presented at the home view.
            PutFile(Path.Combine(folder, "badge.txt"), f => File.WriteAllText(f, other.BadgeNumber));

            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(other));
            // The supervised employee's badge must be unchanged by the timed-out wait.
            Assert.Equal(employee.BadgeNumber, Store.GetEmployeeByID(employee.EmployeeID).BadgeNumber);
        }

        // A new employee of the supervisor whom the host has locked out.
        private static IEmployee AddLockedOutEmployee(IEmployee supervisor)
        {
            // LockedOut is set through the concrete Employee and then saved, since the flag is set
            // on that type.
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            ((Employee)employee).LockedOut = true;
            Store.UpdateEmployee(employee);
            return employee;
        }

        [Fact]
        public void TheSupervisorsLockoutOverrideLetsTheLockedOutEmployeePunch()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddLockedOutEmployee(supervisor);
            OpenEmployee(supervisor, employee);
            // The lockout button's handler waits on the confirm alert, so it is clicked with
            // ClickAndGoOn and the alert is answered here.
            ClickAndGoOn(m_shell.Ui(() => m_shell.Navigation.CurrentView), "lockout");
            Yes(m_shell.WaitForView<OverrideLockoutConfirmAlertView>());
            m_shell.WaitForView<EmployeeDetailsView>();

            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            // After the override, the employee's own PIN entry must store a punch.
            EnterPIN(NavigationType.NonIdOverride, employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void ALockedOutPunchIsStoredWithTheOverrideOfTheSupervisorWhoseEntryFollows()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddLockedOutEmployee(supervisor);

            EnterPIN(NavigationType.NonIdOverride, employee.EmployeePIN);
            // On the lockout alert, button1 returns to the PIN view to wait for a supervisor;
            // nothing is stored yet, as the next assertion checks.
            Click(m_shell.WaitForView<LockoutAlertView>(), "button1");
            m_shell.WaitForView<PINEntryView>();
            Assert.Empty(PunchesToday(employee));
            // The supervisor's PIN, entered next, lets the pending punch be stored.
            m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(supervisor.EmployeePIN, UserValidationTypes.Individual));

            m_shell.WaitForView<PunchConfirmationView>();
            // A non-zero OverrideID records that the punch was stored under the supervisor's
            // override.
            Assert.NotEqual(0, ((Punch)PunchesToday(employee).Single()).OverrideID);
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
            // Sends the message whose button's Tag is the IMessage with this text, then confirms
            // it.
            Click(m_shell.Ui(() => messages.Controls.OfType<MetroButton>()
                .First(b => b.Tag is IMessage && ((IMessage)b.Tag).MessageText == "Your paycheck is ready")));
            Yes();
            m_shell.WaitForView<MessageMenuView>();

            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            EnterPIN(NavigationType.NonIdOverride, employee.EmployeePIN);
            PunchConfirmationView confirmation = m_shell.WaitForView<PunchConfirmationView>();
            // The confirmation view keeps the shown text in m_message.
            Assert.Equal("Your paycheck is ready", m_shell.Ui(() => Field<string>(confirmation, "m_message")));
            // An empty result afterwards is taken as the message being used up, so a later punch
            // will not show it again.
            Assert.Empty(Store.GetCustomMessagesByID(employee.GetID(), false, null));
        }

        [Fact]
        public void TheAddTileOnALaterShorterPageShowsNoNameOfTheEmployeeItShowedBefore()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            // Twelve employees are added so the list needs a second, shorter page.
            for (int i = 0; i < 12; i++)
                AddEmployee(EntityService.RegularClass, supervisor);
            Hosted(() => HostUp(() =>
            {
                EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);
                EmployeeListView list = m_shell.WaitForView<EmployeeListView>();
                // Button 1 shows an employee on the first page; the same button object is checked
                // after paging.
                EmployeeButton reused = m_shell.Ui(() => Field<EmployeeButton[]>(list, "m_buttons")[1]);
                Assert.NotNull(m_shell.Ui(() => reused.LastName));

                Click(list, "next");
                // On the shorter page this button shows no employee, so its Tag and LastName must
                // both be cleared and not kept from the first page.
                Assert.Null(m_shell.Ui(() => reused.Tag));
                Assert.Null(m_shell.Ui(() => reused.LastName));
            }));
        }

        [Fact]
        public void AddingAnEmployeeAtTheEmployeeLimitSaysSoAndAddsNone()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            SystemInfo info = (SystemInfo)Store.GetSystemInfo();
            int max = info.MaxEmployees;
            // The limit is set to the current count, so one more employee would exceed it. The old
            // limit is restored in finally.
            info.MaxEmployees = Store.GetEmployeeList().Count();
            Store.UpdateSystemInfo(info);
            try
            {
                HostUp(() =>
                {
                    EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);
                    WaitFor(v => v is EmployeeListView || v is NameFilterView, "no employee list shown");
                    // Asks to add an employee and confirms; the error should come instead of the
                    // add view.
                    m_shell.Ui(() => Presenter.ShowAddUserConfirmation());
                    Yes();

                    // Waits for an AlertView that has secondary text, which skips the confirmation
                    // alert answered just before.
                    AlertView alert = (AlertView)WaitFor(v => v is AlertView && ((AlertView)v).SecondaryText != null, "no error shown");
                    Assert.Equal("Maximum employees limit reached.", m_shell.Ui(() => alert.SecondaryText));
                    // The count still equals the limit, so no employee was added.
                    Assert.Equal(info.MaxEmployees, Store.GetEmployeeList().Count());
                });
            }
            finally
            {
                info.MaxEmployees = max;
                Store.UpdateSystemInfo(info);
            }
        }

        [Fact]
        public void TotalsWithNoEmployeeChosenGoHome()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            EnterPIN(NavigationType.PunchIn, supervisor.EmployeePIN);
            WaitFor(v => v is EmployeeListView || v is NameFilterView, "no employee list shown");

            m_shell.Ui(() =>
            {
                // With no supervised employee chosen, Totals must go home instead of failing.
                Presenter.SupervisedEmployee = null;
                Presenter.ShowEmployeeTotals();
            });
            m_shell.WaitForView<HomeView>();
        }

        [Fact]
        public void TheCalendarShowsEveryDayOfAMonthThatNeedsASixthWeek()
        {
            IEmployee supervisor = AddEmployee(EntityService.SupervisorClass, null);
            IEmployee employee = AddEmployee(EntityService.RegularClass, supervisor);
            // The latest month up to now whose days run past five weeks (a 31-day month that
            // begins on a Friday or Saturday, or a 30-day one on a Saturday).
            DateTime month = new DateTime(Now.Year, Now.Month, 1);
            int back = 0;
            // DayOfWeek counts Sunday as 0. A 31-day month starting on Friday gives 5 + 31 = 36 >
            // 35 and needs a sixth row, while one starting on Thursday gives 4 + 31 = 35 and fits.
            // back counts the months stepped back, which the previous button repeats below.
            for (; (int)month.DayOfWeek + DateTime.DaysInMonth(month.Year, month.Month) <= 35; back++)
                month = month.AddMonths(-1);
            OpenEmployee(supervisor, employee);
            m_shell.Ui(() => m_shell.Navigation.NavigateForward<PunchCalendarView>());
            PunchCalendarView calendar = m_shell.WaitForView<PunchCalendarView>();
            for (int i = 0; i < back; i++)
                Click(calendar, "previous");

            // Day buttons are the visible ones with an int Tag. Their texts are sorted as numbers
            // so grid order is ignored, and each day from 1 to the month's length must appear
            // exactly once.
            string[] shown = m_shell.Ui(() => calendar.Controls.OfType<MetroButton>().Where(b => b.Visible && b.Tag is int).Select(b => b.Text).ToArray());
            Assert.Equal(Enumerable.Range(1, DateTime.DaysInMonth(month.Year, month.Month)).Select(d => d.ToString()), shown.OrderBy(int.Parse));
        }
    }
}
