/*
 * Drives the fingerprint enrolment and management screens, sitting between the views and two
 * services from the root container: FingerprintService, which runs the reader and raises sample,
 * success, failure and verify events, and FingerprintStorageService, which holds the templates.
 * The constructor hooks the reader's events, and the presenter re-raises each one to its own
 * subscribers. An enrolment runs in order: SelectFingerSlot records the slot and any template
 * being replaced, BeginEnrollment records the finger and starts capture, BeginVerifyFromEnrollment
 * verifies the finished template, and SaveVerifiedEnrollment stores it and announces the change.
 * EmployeeBeingManaged is the shared state most members read, and those that save, read or delete
 * its data do little or nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenNETCF;
using OpenNETCF.IoC;
using CT7x.Fingerprint;
using DPUruNet;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    internal class FingerprintPresenter : PresenterBase
    {
        FingerprintService m_svc;
        FingerprintStorageService m_store;

        /// <summary>
        /// Set by ShowFingerprintsForEmployee and cleared by ShowEmployeeListForEnrollment; saves,
        /// deletes, template lookups and the security level all act on this employee.
        /// </summary>
        public IEmployee EmployeeBeingManaged { get; set; }
        /// <summary>
        /// Chooses the storage slot for a new print: true is stored as slot 0, false as slot 1.
        /// </summary>
        public bool IsPrimarySlot { get; set; }
        public Constants.FingerID enrollFinger { get; set; }
        int m_enrollFinger;

        private IFingerprintFMD ActiveTemplate { get; set; }
        /// <summary>
        /// When set, the next SaveVerifiedEnrollment replaces this template instead of writing a
        /// new print.
        /// </summary>
        public IFingerprintFMD ReenrollTemplate { get; set; }
        public bool ReplaceOnEnrollmentComplete { get; set; }

        public FingerprintPresenter()
        {
            Initialize();
        }

        public bool HardwareAvailable
        {
            get { return m_svc.ReaderAvailable; }
        }

        /// <summary>
        /// The fingerprint service belongs to the root container and stays in use elsewhere, so
        /// only this presenter's handlers are taken off it.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_svc != null)
            {
                m_svc.EnrollmentSampleAccepted -= OnEnrollmentSampleAccepted;
                m_svc.EnrollmentSuccess -= OnEnrollmentSuccess;
                m_svc.EnrollmentFailed -= OnEnrollmentFailed;
                m_svc.VerifyComplete -= m_svc_VerifyComplete;
            }
        }

        private void Initialize()
        {
            // Runs before the guard, so the employee filter is reset on every call even when the
            // services are already wired.
            ClearEmployeeFilter();

            // Prevents a second subscription, which would make every reader event reach this
            // presenter's subscribers twice.
            if (m_svc != null)
            {
                return;
            }

            m_store = RootWorkItem.Services.Get<FingerprintStorageService>();
            m_svc = RootWorkItem.Services.Get<FingerprintService>();
            // These four handlers are the same ones ReleaseManagedResources removes, so the two
            // lists must be kept in step.
            m_svc.EnrollmentSampleAccepted += OnEnrollmentSampleAccepted;
            m_svc.EnrollmentSuccess += OnEnrollmentSuccess;
            m_svc.EnrollmentFailed += OnEnrollmentFailed;
            m_svc.VerifyComplete += m_svc_VerifyComplete;
        }

        public int EnrollStep
        {
            get 
            {
                // The view learns of changes to this count through the EnrollStep property-changed
                // notification raised in OnEnrollmentSampleAccepted.
                return m_svc.CurrentEnrollmentSampleCount;
            }
        }

        public int MaxEnrollmentsPerEmployee
        {
            get
            {
                return m_svc.MaximumEnrollmentsPerEmployee;
            }
        }


        public event EventHandler EnrollmentFailed;
        void OnEnrollmentFailed(object sender, EventArgs e)
        {
            EnrollmentFailed.Fire(this, EventArgs.Empty);
        }

        public event EventHandler EnrollmentSuccess;
        void OnEnrollmentSuccess(object sender, EventArgs e)
        {
            EnrollmentSuccess.Fire(this, EventArgs.Empty);
        }

        [EventPublication("event:HostSyncRequired")]
        public event EventHandler<EventArgs> DoHostSyncRequired;

        /// <summary>
        /// Raised after a template is saved or an employee's templates are deleted.
        /// </summary>
        [EventPublication("event:FingerTemplatesChanged")]
        public event EventHandler FingerTemplatesChanged;

        public void SaveVerifiedEnrollment()
        {
            // Saving with no employee selected stores nothing and raises no events; with a
            // debugger attached it stops here.
            if (EmployeeBeingManaged == null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
            else
            {
                if (ReenrollTemplate != null)
                {
                    // Re-enrolment passes the existing template so the store can replace that
                    // print; the slot and employee are taken from it, not from IsPrimarySlot or
                    // EmployeeBeingManaged. Cleared afterwards so the next save for this presenter
                    // writes a new print instead.
                    m_store.StoreFingerprintFMD(ReenrollTemplate, (int)enrollFinger, m_FmdToVerify);
                    ReenrollTemplate = null;
                }
                else
                {
                    // Example: IsPrimarySlot false and enrollFinger cast to an int give a new
                    // print in slot 1 for the employee's ID.
                    m_store.StoreFingerprintFMD(EmployeeBeingManaged.GetID(), IsPrimarySlot ? 0 : 1, (int)enrollFinger, m_FmdToVerify);
                }
                // The verified template is dropped before the events fire, so a second save has no
                // template unless verification is run again.
                m_FmdToVerify = null;
                FingerTemplatesChanged.Fire(this, EventArgs.Empty);
                DoHostSyncRequired.Fire(this, EventArgs.Empty);
            }
        }

        public event EventHandler EnrollmentFingerAccepted;
        void OnEnrollmentSampleAccepted(object sender, EventArgs e)
        {
            // The event goes out first and the property change second, so listeners to the event
            // still see the old EnrollStep.
            EnrollmentFingerAccepted.Fire(this, EventArgs.Empty);

            // indicate to our UI that the enrollment step has increased
            RaisePropertyChanged("EnrollStep");
        }

        public void BeginIdentification()
        {
            m_svc.BeginIdentification();
        }

        Fmd m_FmdToVerify;
        public void BeginVerifyFromEnrollment()
        {
            // Expects the reader to have finished an enrolment; the template is kept here because
            // SaveVerifiedEnrollment stores this same object.
            m_FmdToVerify = m_svc.EnrollFmd;
            // Verification uses the managed employee's threshold, or the default level when no
            // employee or no valid threshold is set.
            m_svc.BeginVerification(m_FmdToVerify, EmployeeFingerprintSecurityLevel);
        }

        public void BeginSecurityMenu()
        {
            NavigateForward<SecurityLevelView>(false);
        }

        public event EventHandler<GenericEventArgs<double>> VerifyComplete;
        void m_svc_VerifyComplete(object sender, GenericEventArgs<double> e)
        {
            VerifyComplete.Fire(this, e);

            // Once a verification result has been passed on, the reader goes back to
            // identification mode.
            BeginIdentification();
        }

        public int TotalEmployees
        {
            get
            {
                // Uses the same active user and filter as GetEmployees, so this count matches the
                // number of rows that paging can return.
                return EmployeeService.GetEmployees(Context.ActiveUser.GUID)
                .Where(m_currentEmployeeFilter)
                .Count();
            }
        }

        public IEnumerable<IEmployee> GetEmployees(int first, int count)
        {
            // A negative start is treated as 0. Example: GetEmployees(-3, 0) returns every
            // filtered employee.
            if (first < 0)
            {
                first = 0;
            }

            var employees = EmployeeService.GetEmployees(Context.ActiveUser.GUID);

            // A count of zero or less means no limit, so everything from first onward is returned.
            if (count > 0)
            {
                return employees
                    .Where(m_currentEmployeeFilter)
                    .Skip(first).Take(count);
            }
            else
            {
                return employees
                    .Where(m_currentEmployeeFilter)
                    .Skip(first);
            }            
        }

        public int EmployeeFingerprintSecurityLevel
        {
            get
            {
                // Example: a threshold of 0, or one above FINGERPRINT_SECURITY_LEVELS, gives the
                // default level, so the valid range is 1 to FINGERPRINT_SECURITY_LEVELS inclusive.
                if (EmployeeBeingManaged == null)
                {
                    return FingerprintService.FINGERPRINT_SECURITY_LEVEL_DEFAULT;
                }

                if ((EmployeeBeingManaged.FingerprintValidationThreshold <= 0) ||
                    (EmployeeBeingManaged.FingerprintValidationThreshold > FingerprintService.FINGERPRINT_SECURITY_LEVELS))
                {
                    return FingerprintService.FINGERPRINT_SECURITY_LEVEL_DEFAULT;
                }

                return EmployeeBeingManaged.FingerprintValidationThreshold;
            }
            set
            {
                // Values outside that same range, or a set with no employee, are ignored with no
                // error and nothing is saved.
                if (EmployeeBeingManaged == null)
                {
                    return;
                }

                if ((value <= 0) || (value > FingerprintService.FINGERPRINT_SECURITY_LEVELS))
                {
                    return;
                }

                EmployeeBeingManaged.FingerprintValidationThreshold = value;
                // The employee record is saved before the template cache is rebuilt by security
                // level, so the rebuild sees the new threshold.
                DataService.UpdateEmployee(EmployeeBeingManaged);

                m_store.UpdateCacheBySecurityLevels();
            }
        }

        public bool EmployeeHasEnrollments(IEmployee employee)
        {
            var enrollments = 0;

            // get all of the finger prints for the employee
            var templates = m_store.GetTemplates(employee.EmployeeID);
            // Only templates not flagged as deleted count, so an employee whose prints were all
            // deleted reports false.
            foreach (var template in templates)
            {
                if (template.IsDeleted == false)
                {
                    enrollments++;
                }
            }

            return enrollments > 0;
        }

        public void ShowFingerprintsForEmployee(IEmployee employee)
        {
            EmployeeBeingManaged = employee;
            NavigateForward<FingerprintListView>();
        }

        public IEnumerable<IFingerprintFMD> GetFingerprintsForManagedEmployee()
        {
            if (EmployeeBeingManaged == null)
            {
                // Returns null rather than an empty sequence when no employee is selected; unlike
                // EmployeeHasEnrollments, deleted templates are not filtered out here.
                return null;
            }

            return m_store.GetTemplates(EmployeeBeingManaged.EmployeeID);
        }

        public void DeleteFingerprintsForUser()
        {
            if (EmployeeBeingManaged == null)
            {
                return;
            }

            var userId = EmployeeBeingManaged.EmployeeID;

            m_store.DeleteFingerprintsForUser(userId);
            FingerTemplatesChanged.Fire(this, EventArgs.Empty);

            NavigationService.NavigatePopAndNavigate<FingerprintListView>(1);
        }

        public void ShowEmployeeListForEnrollment()
        {
            EmployeeBeingManaged = null;

            // The choice uses the unfiltered count, and the filtered view is used only when the
            // count is strictly greater than MaxEmployeesBeforeFiltering.
            var employeeCount = EmployeeService.GetEmployees(Context.ActiveUser.GUID).Count();

            Context.AuthenticatedUserActive = true;

            if (employeeCount > MaxEmployeesBeforeFiltering)
            {
                ShowFilteredEmployeesForEnrollment();
            }
            else
            {
                ShowAllEmployeesForEnrollment();
            }
        }

        public void RetryEnrollment()
        {
            // Restarts capture for the same finger and slot without changing the view or the
            // pending replacement.
            m_svc.BeginEnrollment();
        }

        public void BeginEnrollment(bool replaceCurrentView, Constants.FingerID finger)
        {
            // The finger is recorded before capture starts, because SaveVerifiedEnrollment stores
            // the template under enrollFinger.
            ReplaceOnEnrollmentComplete = false;
            enrollFinger = finger;
            m_svc.BeginEnrollment();
            NavigationService.NavigateForward<EnrollmentView>(replaceCurrentView);
        }

        public void SelectFingerSlot(bool bPrimary, IFingerprintFMD reenroll)
        {
            // A null template here means the following enrolment is saved as a new print in the
            // chosen slot.
            ReenrollTemplate = reenroll;
            IsPrimarySlot = bPrimary;

            NavigationService.NavigateForward<FingerprintSelectionView>(false);
        }

        public void ReEnrollFinger(IFingerprintFMD template)
        {
            // A null template is ignored, so no navigation happens.
            if (template == null)
            {
                return;
            }

            // The slot comes from the existing template, so the replacement lands in the same
            // primary or secondary position.
            this.SelectFingerSlot(template.IsPrimary, template);
        }
    }
}
