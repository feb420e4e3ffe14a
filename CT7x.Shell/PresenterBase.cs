using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell.Services;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace CT7x.Shell
{
    /// <summary>
    /// Base of the shell's presenters. It gives them the services (taken from RootWorkItem.Services),
    /// the one Context shared by all presenters, navigation, the clock strings the screens show
    /// (raised each minute as TimeString, AMPMString, DateString and DayOfWeekString), the
    /// employee and department lists with their first-letter filters (shared by all presenters, so a
    /// filter picked on the name filter screen applies to whichever list opens next), and the badge
    /// reads: each badge published on "event:BadgePresented" reaches OnBadgePresented on the UI
    /// thread. Property changes are raised on the UI thread.
    /// </summary>
    public abstract class PresenterBase : DisposableBase, INotifyPropertyChanged
    {
        private const int DefaultMaxEmployeesBeforeFiltering = 33;
        private const int DefaultMaxDepartmentsBeforeFiltering = 24;

        private static readonly object s_clockLock = new object();
        private static System.Threading.Timer s_clockTimer;
        private static event EventHandler s_clockChanged;
        private static event EventHandler s_clockTypeChanged;
        private static bool? s_use24HourClock;
        private const int PowerCheckInterval = 3000;
        private static System.Threading.Timer s_powerTimer;
        private static event Action<bool> s_powerChecked;

        private static bool s_employeeFilterSet;
        private static Func<IDepartment, bool> s_currentDepartmentFilter = AllDepartments;
        private static bool s_departmentFilterSet;
        private static int s_maxEmployeesBeforeFiltering = DefaultMaxEmployeesBeforeFiltering;
        private static int s_maxDepartmentsBeforeFiltering = DefaultMaxDepartmentsBeforeFiltering;

        /// <summary>
        /// The employee filter of the lists (all employees when clear).
        /// </summary>
        protected static Func<IEmployee, bool> m_currentEmployeeFilter = AllEmployees;

        private bool m_acPowerPresent = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the clock switches between 12 and 24 hours.
        /// </summary>
        public event EventHandler ClockTypeChanged;

        protected PresenterBase()
        {
            s_clockChanged += OnClockChanged;
            s_clockTypeChanged += OnClockTypeChanged;
            StartClock();
            s_powerChecked += OnPowerChecked;
            StartPowerCheck();
        }

        protected override void ReleaseManagedResources()
        {
            s_clockChanged -= OnClockChanged;
            s_clockTypeChanged -= OnClockTypeChanged;
            s_powerChecked -= OnPowerChecked;
            base.ReleaseManagedResources();
        }

        #region Services

        protected IDataService DataService
        {
            get { return RootWorkItem.Services.Get<IDataService>(); }
        }

        protected ITimeService TimeService
        {
            get { return RootWorkItem.Services.Get<ITimeService>(); }
        }

        protected IConnectivityService ConnectivityService
        {
            get { return RootWorkItem.Services.Get<IConnectivityService>(); }
        }

        protected IDeviceService DeviceService
        {
            get { return RootWorkItem.Services.Get<IDeviceService>(); }
        }

        protected ConfigurationService ConfigurationService
        {
            get { return RootWorkItem.Services.GetOrAdd<ConfigurationService>(); }
        }

        protected StringService StringService
        {
            get { return RootWorkItem.Services.GetOrAdd<StringService>(); }
        }

        /// <summary>
        /// The shell's one NavigationService.
        /// </summary>
        protected NavigationService NavigationService
        {
            get { return RootWorkItem.Services.GetOrAdd<NavigationService>(); }
        }

        public GraphicsService GraphicsService
        {
            get { return RootWorkItem.Services.GetOrAdd<GraphicsService>(); }
        }

        internal EmployeeService EmployeeService
        {
            get { return RootWorkItem.Services.GetOrAdd<EmployeeService>(); }
        }

        /// <summary>
        /// The transaction state shared by all presenters.
        /// </summary>
        public Context Context
        {
            get { return RootWorkItem.Services.GetOrAdd<Context>(); }
        }

        #endregion

        #region Shared state

        public NavigationType CurrentNavigationType
        {
            get { return Context.CurrentNavigationType; }
        }

        /// <summary>
        /// While set, a badge read belongs to the supervisor's badge replacement, not to a sign-in.
        /// </summary>
        public static bool OverrideBadgeIsAuth
        {
            get { return RootWorkItem.Services.GetOrAdd<Context>().OverrideBadgeIsAuth; }
            set { RootWorkItem.Services.GetOrAdd<Context>().OverrideBadgeIsAuth = value; }
        }

        /// <summary>
        /// While set, a typed PIN belongs to the supervisor's PIN replacement, not to a sign-in.
        /// </summary>
        public static bool OverridePINIsAuth
        {
            get { return RootWorkItem.Services.GetOrAdd<Context>().OverridePINIsAuth; }
            set { RootWorkItem.Services.GetOrAdd<Context>().OverridePINIsAuth = value; }
        }

        /// <summary>
        /// The host connection is up and the terminal works live with it (any mode but local).
        /// </summary>
        public bool IsLiveAndConnected
        {
            get
            {
                IConnectivityService connectivity = ConnectivityService;
                return connectivity != null
                    && connectivity.ConnectionState == ConnectionState.Connected
                    && connectivity.ConnectionMode != ConnectionMode.Automatic;
            }
        }

        public ConnectionMode CurrentConnectionMode
        {
            get
            {
                IConnectivityService connectivity = ConnectivityService;
                return (connectivity != null) ? connectivity.ConnectionMode : Context.ConnectionMode;
            }
        }

        /// <summary>
        /// The terminal runs on mains power (it starts so); the device's power check sets it, and a
        /// change is announced as "ACPowerPresent".
        /// </summary>
        public virtual bool ACPowerPresent
        {
            get { return m_acPowerPresent; }
            set
            {
                if (m_acPowerPresent == value)
                {
                    return;
                }
                m_acPowerPresent = value;
                RaisePropertyChanged("ACPowerPresent");
            }
        }

        /// <summary>
        /// Every few seconds the device tells whether the terminal runs on mains power; every
        /// presenter takes the answer on the UI thread.
        /// </summary>
        private static void StartPowerCheck()
        {
            lock (s_clockLock)
            {
                if (s_powerTimer == null)
                {
                    s_powerTimer = new System.Threading.Timer(CheckPower, null, 0, PowerCheckInterval);
                }
            }
        }

        private static void CheckPower(object state)
        {
            IDeviceService device = RootWorkItem.Services.Get<IDeviceService>();
            Action<bool> handler = s_powerChecked;
            if (device != null && handler != null)
            {
                handler(device.ACPowerPresent);
            }
        }

        private void OnPowerChecked(bool present)
        {
            OnUIThread(() => ACPowerPresent = present);
        }

        /// <summary>
        /// Announces the power state and the clock strings again, so a view that (re)subscribes
        /// draws the current values.
        /// </summary>
        public virtual void RefreshState()
        {
            RaisePropertyChanged("ACPowerPresent");
            RaiseClockProperties();
        }

        #endregion

        #region Clock

        /// <summary>
        /// The terminal's clock. Setting it sets the time service's clock and announces the new
        /// time at once.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                ITimeService time = TimeService;
                return (time != null) ? time.CurrentTime : DateTime.Now;
            }
            set
            {
                ITimeService time = TimeService;
                if (time != null && Math.Abs((time.CurrentTime - value).TotalSeconds) >= 1)
                {
                    time.CurrentTime = value;
                }
                lock (s_clockLock)
                {
                    if (s_clockTimer != null)
                    {
                        s_clockTimer.Change(MillisecondsToNextMinute(value), Timeout.Infinite);
                    }
                }
                RaiseSharedEvent(s_clockChanged);
            }
        }

        /// <summary>
        /// Times show as 14:05 instead of 2:05 PM. The choice is kept in the user settings and
        /// shared by all presenters.
        /// </summary>
        public bool Use24HourClock
        {
            get
            {
                if (!s_use24HourClock.HasValue)
                {
                    s_use24HourClock = ConfigurationService.Use24HourClock;
                }
                return s_use24HourClock.Value;
            }
            set
            {
                if (value == Use24HourClock)
                {
                    return;
                }
                s_use24HourClock = value;
                ConfigurationService.Use24HourClock = value;
                RaiseSharedEvent(s_clockTypeChanged);
            }
        }

        /// <summary>
        /// The time of day without AM/PM: "2:05", or "14:05" on a 24-hour clock.
        /// </summary>
        public string TimeString
        {
            get { return CurrentTime.ToString(Use24HourClock ? "HH:mm" : "h:mm", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// "AM" or "PM"; empty on a 24-hour clock.
        /// </summary>
        public string AMPMString
        {
            get { return Use24HourClock ? string.Empty : CurrentTime.ToString("tt", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The date as "March 14, 2015".
        /// </summary>
        public string DateString
        {
            get { return CurrentTime.ToString("MMMM d, yyyy", CultureInfo.InvariantCulture); }
        }

        public string DayOfWeekString
        {
            get { return CurrentTime.ToString("dddd", CultureInfo.InvariantCulture); }
        }

        private void StartClock()
        {
            lock (s_clockLock)
            {
                if (s_clockTimer == null)
                {
                    s_clockTimer = new System.Threading.Timer(OnMinute, null, MillisecondsToNextMinute(CurrentTime), Timeout.Infinite);
                }
            }
        }

        private static int MillisecondsToNextMinute(DateTime now)
        {
            // A little past the minute, so the new minute is read.
            return 60000 - (now.Second * 1000 + now.Millisecond) + 50;
        }

        private void OnMinute(object state)
        {
            lock (s_clockLock)
            {
                s_clockTimer.Change(MillisecondsToNextMinute(CurrentTime), Timeout.Infinite);
            }
            RaiseSharedEvent(s_clockChanged);
        }

        private static void RaiseSharedEvent(EventHandler handler)
        {
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each minute, and when the clock is set: the clock strings change.
        /// </summary>
        private void OnClockChanged(object sender, EventArgs e)
        {
            RaiseClockProperties();
        }

        private void OnClockTypeChanged(object sender, EventArgs e)
        {
            RaiseClockProperties();
            OnUIThread(() => ClockTypeChanged.Fire(this, EventArgs.Empty));
        }

        private void RaiseClockProperties()
        {
            RaisePropertyChanged("TimeString");
            RaisePropertyChanged("AMPMString");
            RaisePropertyChanged("DateString");
            RaisePropertyChanged("DayOfWeekString");
        }

        #endregion

        #region Badges

        /// <summary>
        /// A badge was read. Presenters that take badges override it; it runs on the UI thread.
        /// </summary>
        protected virtual void OnBadgePresented(string badgeNumber)
        {
        }

        [EventSubscription("event:BadgePresented", ThreadOption.UserInterface)]
        public void BadgeReader_BadgePresented(object sender, GenericEventArgs<string> e)
        {
            OnBadgePresented(e.Value);
        }

        #endregion

        #region Navigation

        public void NavigateForward<T>() where T : BaseView, new()
        {
            NavigationService.NavigateForward<T>();
        }

        public void NavigateForward<T>(bool replaceCurrent) where T : BaseView, new()
        {
            NavigationService.NavigateForward<T>(replaceCurrent);
        }

        public void NavigateForward<T>(Action<T> init) where T : BaseView, new()
        {
            NavigationService.NavigateForward<T>(init);
        }

        public void NavigateForward(BaseView view)
        {
            NavigationService.NavigateForward(view);
        }

        public void NavigateBack()
        {
            NavigationService.NavigateBack();
        }

        /// <summary>
        /// Goes back count views. After a back move (a view that ends the transaction, such as the
        /// punch confirmation, sets NavigationType.Back) the transaction is over and the terminal
        /// returns to the home view.
        /// </summary>
        public void NavigateBack(int count)
        {
            if (Context.CurrentNavigationType == NavigationType.Back)
            {
                ShowHomeView();
                return;
            }
            NavigationService.NavigateBack(count);
        }

        /// <summary>
        /// Ends the transaction and goes back to the home view.
        /// </summary>
        public void ShowHomeView()
        {
            Context.Reset();
            NavigationService.ShowHomeView();
        }

        #endregion

        #region Employees

        public int MaxEmployeesBeforeFiltering
        {
            get { return s_maxEmployeesBeforeFiltering; }
            set { s_maxEmployeesBeforeFiltering = value; }
        }

        public bool EmployeeFilterSet
        {
            get { return s_employeeFilterSet; }
            set { s_employeeFilterSet = value; }
        }

        public void ClearEmployeeFilter()
        {
            m_currentEmployeeFilter = AllEmployees;
            EmployeeFilterSet = false;
        }

        private static bool AllEmployees(IEmployee employee)
        {
            return true;
        }

        /// <summary>
        /// The name filter screen for the employees to enroll; a letter or "all" opens the
        /// enrollment list.
        /// </summary>
        public void ShowFilteredEmployeesForEnrollment()
        {
            ClearEmployeeFilter();
            // The filter screen reads EnrollEmployee for its title; its letters then open the
            // enrollment list, which SupervisorFingerprintMenu selects.
            Context.CurrentNavigationType = NavigationType.EnrollEmployee;
            NavigationService.ShowNameFilterView();
            Context.CurrentNavigationType = NavigationType.SupervisorFingerprintMenu;
        }

        public void ShowAllEmployeesForEnrollment()
        {
            ClearEmployeeFilter();
            Context.CurrentNavigationType = NavigationType.SupervisorFingerprintMenu;
            NavigateForward<EmployeeFingerprintListView>();
        }

        #endregion

        #region Departments

        public int MaxDepartmentsBeforeFiltering
        {
            get { return s_maxDepartmentsBeforeFiltering; }
            set { s_maxDepartmentsBeforeFiltering = value; }
        }

        public bool DepartmentFilterSet
        {
            get { return s_departmentFilterSet; }
        }

        public void ClearDepartmentFilter()
        {
            s_currentDepartmentFilter = AllDepartments;
            s_departmentFilterSet = false;
        }

        private static bool AllDepartments(IDepartment department)
        {
            return true;
        }

        /// <summary>
        /// The active user's departments, by name.
        /// </summary>
        private IEnumerable<IDepartment> ActiveUserDepartments
        {
            get
            {
                IEmployee user = Context.ActiveUser;
                if (user == null)
                {
                    return new IDepartment[0];
                }
                return DataService.GetDepartmentsForEmployee(user).OrderBy(d => d.DepartmentName);
            }
        }

        public int TotalDepartments
        {
            get { return ActiveUserDepartments.Where(s_currentDepartmentFilter).Count(); }
        }

        /// <summary>
        /// A page of the filtered departments; a count of zero or less gives every one from first on.
        /// </summary>
        public IEnumerable<IDepartment> GetDepartments(int first, int count)
        {
            if (first < 0)
            {
                first = 0;
            }
            IEnumerable<IDepartment> departments = ActiveUserDepartments.Where(s_currentDepartmentFilter).Skip(first);
            return (count > 0) ? departments.Take(count) : departments;
        }

        /// <summary>
        /// The lower-case first letters of the active user's department names.
        /// </summary>
        public char[] GetUniqueFirstLetterOfDepartmentList()
        {
            return ActiveUserDepartments
                .Where(d => !string.IsNullOrEmpty(d.DepartmentName))
                .Select(d => char.ToLower(d.DepartmentName[0]))
                .Distinct()
                .ToArray();
        }

        public void ShowAllDepartments()
        {
            ClearDepartmentFilter();
            NavigateForward<DepartmentListView>();
        }

        public void ShowFilteredDepartments(char firstLetterOfName)
        {
            s_currentDepartmentFilter = delegate(IDepartment d)
            {
                return !string.IsNullOrEmpty(d.DepartmentName) && char.ToUpper(d.DepartmentName[0]) == char.ToUpper(firstLetterOfName);
            };
            s_departmentFilterSet = true;
            NavigateForward<DepartmentListView>();
        }

        /// <summary>
        /// Transfers the active user to the department: a punch carrying the department (In when
        /// the employee was out, out of the old department and into the new one when in). A repeat
        /// within the duplicate window shows the duplicate screen; otherwise the success alert,
        /// which ends the transaction.
        /// </summary>
        public void ConfirmTransferActiveUserToDepartment(IDepartment department)
        {
            IEmployee employee = Context.ActiveUser;
            if (employee == null || department == null)
            {
                return;
            }

            DateTime now = TimeService.GetCurrentTime();
            IPunch transfer = DataService.CreateRegistrationForEmployee(employee, now, 0, TransactionTypes.PunchClock);
            transfer.Department = department;
            RealtimeEmployeeInquiry info = DataService.AddPunch(transfer);
            employee.RealtimeEmployeeInfo = info;
            employee.PunchStatus = info.LastPunchType;

            if (info.LastPunchDupe)
            {
                NavigationService.ShowTransactionDuplicate(employee, StringService.GetFormattedTime(now, !Use24HourClock),
                                                           now - info.LastPunchTime);
                return;
            }
            NavigationService.ShowAlert(new TransferSuccessAlertView(employee, department), ShowHomeView, ShowHomeView);
        }

        /// <summary>
        /// The name filter screen for the departments. As in the PIN flow, the screen is opened as
        /// Department and the flow then continues as NonIdOverride, so its letters open department
        /// lists.
        /// </summary>
        public void ShowNameFilterView()
        {
            Context.CurrentNavigationType = NavigationType.Department;
            NavigationService.ShowNameFilterView();
            Context.CurrentNavigationType = NavigationType.NonIdOverride;
        }

        #endregion

        #region Property changes

        /// <summary>
        /// Raises PropertyChanged on the UI thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            OnUIThread(() =>
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            });
        }

        /// <summary>
        /// Runs action on the UI thread (through the event invoker control of the container); from
        /// another thread it is queued there.
        /// </summary>
        protected static void OnUIThread(Action action)
        {
            Control invoker = RootWorkItem.Items.Get(RootWorkItem.EventInvokerID) as Control;
            if (invoker != null && invoker.IsHandleCreated && invoker.InvokeRequired)
            {
                invoker.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        #endregion
    }
}
