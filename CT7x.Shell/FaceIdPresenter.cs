using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using CT7x.FaceID;
using FaceID;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Ralnenex.FaceReader;

namespace CT7x.Shell
{
    /// <summary>
    /// Face identification and face enrollment. While a scan or an enrollment runs, a timer takes
    /// the camera's frames one at a time: each frame is searched for a face (FaceVerify) and then
    /// either matched against the stored templates (FaceIdStorageService, gated by FaceScanContext)
    /// or added to the template being enrolled. Every frame handled is announced with
    /// EventFaceScanned and described by FaceIdentifyStatus; the views show the latest frame with
    /// the face indicator through GetNaturalImageWithIndicator. A recognised face raises
    /// EventFaceIdentified; no face for ScanTimeoutMs raises EventFaceScanTimeout.
    /// </summary>
    public class FaceIdPresenter : PresenterBase
    {
        /// <summary>
        /// Time between two camera frames.
        /// </summary>
        private const int FrameIntervalMs = 100;

        /// <summary>
        /// A scan or an enrollment that sees no face for this long ends with EventFaceScanTimeout.
        /// </summary>
        private const int ScanTimeoutMs = 30000;

        private FaceScanContext m_scanContext;
        private Camera m_camera;
        private FaceVerify m_verify;
        private System.Windows.Forms.Timer m_frameTimer;
        private FaceIDMode m_mode;
        private int m_lastFaceTicks;

        private Bitmap m_latestFrame;
        private Rectangle? m_faceBox;

        private IEmployee m_identifiedEmployee;
        private DateTime m_identifiedTime;

        private FaceTemplateCell m_enrollCell;
        private bool m_enrollCellInUse;
        private bool m_enrollDone;
        private bool m_templateLocked;

        public event EventHandler<GenericEventArgs<FaceStatus>> EventFaceScanned;
        public event EventHandler EventFaceScanTimeout;
        public event EventHandler EventFaceIdentified;

        public FaceIdPresenter()
        {
            // The storage service is a container service, so that the factory reset and update
            // events reach it; it is added here when the start-up has not added it.
            RootWorkItem.Services.GetOrAdd<FaceIdStorageService>();

            m_scanContext = new FaceScanContext();
            m_camera = new Camera();
            m_mode = FaceIDMode.Disabled;

            m_frameTimer = new System.Windows.Forms.Timer();
            m_frameTimer.Interval = FrameIntervalMs;
            m_frameTimer.Tick += new EventHandler(m_frameTimer_Tick);
        }

        protected override void ReleaseManagedResources()
        {
            Disable();
            m_frameTimer.Tick -= new EventHandler(m_frameTimer_Tick);
            m_frameTimer.Dispose();
            ReleaseEnrollCell();
            if (m_verify != null)
            {
                m_verify.Dispose();
                m_verify = null;
            }
            base.ReleaseManagedResources();
        }

        private FaceIdStorageService FaceStore
        {
            get { return RootWorkItem.Services.GetOrAdd<FaceIdStorageService>(); }
        }

        private FaceVerify Verify
        {
            get
            {
                if (m_verify == null)
                {
                    m_verify = new FaceVerify();
                }
                return m_verify;
            }
        }

        #region Scan state

        /// <summary>
        /// The text for the status line under the preview, for the last frame handled (short: the
        /// scan view gives it one line of 236 pixels).
        /// </summary>
        public string FaceIdentifyStatus { get; private set; }

        /// <summary>
        /// The employee the last scan recognised; SelectTransactionView acts for this employee.
        /// </summary>
        public IEmployee LastEmployeeFaceScan { get; set; }

        public bool LastEmployeeFaceScanIsSupervisor
        {
            get
            {
                return (LastEmployeeFaceScan != null)
                    && (LastEmployeeFaceScan.EmployeeClass.EmployeeClassID == EntityService.SupervisorClass.EmployeeClassID);
            }
        }

        /// <summary>
        /// Starts face identification: frames are matched against the stored templates until a
        /// face is recognised, the scan times out or Disable is called.
        /// </summary>
        public void StartScan()
        {
            Start(FaceIDMode.Scanning);
            m_identifiedEmployee = null;
            Report(FaceStatus.FaceNotFound, "Look here");
        }

        /// <summary>
        /// Starts taking the samples of a new face template for EmployeeBeingManaged.
        /// </summary>
        public void StartEnroll()
        {
            Start(FaceIDMode.Enroll);
            ReleaseEnrollCell();
            m_enrollCell = new FaceTemplateCell(0, 0, new byte[Verify.MaxTemplateBufferSize]);
            m_enrollCellInUse = true;
            m_enrollDone = false;
            EnrollStep = 0;
            Report(FaceStatus.FaceNotFound, "Look here");
        }

        /// <summary>
        /// Stops taking frames and lets go of the last one. A completed enrollment is kept for
        /// SaveFaceTemplate.
        /// </summary>
        public void Disable()
        {
            m_frameTimer.Enabled = false;
            m_mode = FaceIDMode.Disabled;
            m_scanContext.UpdateStatus(FaceIDMode.Disabled, FaceScanContext.ScanStatus.Unknown);
            SetLatestFrame(null, null);
            if (!m_enrollDone)
            {
                ReleaseEnrollCell();
            }
        }

        private void Start(FaceIDMode mode)
        {
            Disable();
            m_mode = mode;
            m_scanContext.UpdateStatus(mode, FaceScanContext.ScanStatus.Unknown);
            m_lastFaceTicks = Environment.TickCount;
            m_frameTimer.Enabled = true;
        }

        private void Report(FaceStatus status, string text)
        {
            FaceIdentifyStatus = text;
            EventFaceScanned.Fire(this, new GenericEventArgs<FaceStatus>(status));
        }

        #endregion

        #region Frames

        void m_frameTimer_Tick(object sender, EventArgs e)
        {
            if (m_mode == FaceIDMode.Disabled)
            {
                return;
            }

            if ((Environment.TickCount - m_lastFaceTicks) >= ScanTimeoutMs)
            {
                Disable();
                Report(FaceStatus.FaceNotFoundTimeout, "No face found");
                EventFaceScanTimeout.Fire(this, EventArgs.Empty);
                return;
            }

            Bitmap frame = m_camera.GetFrame();
            if (frame == null)
            {
                return;
            }

            // After a failed run of matches (FaceScanContext) the frames are only shown.
            if ((m_mode == FaceIDMode.Scanning) && !m_scanContext.DetectFaceAllowed)
            {
                SetLatestFrame(frame, null);
                return;
            }

            byte[,] gray = Camera.GetGrayImage(frame);
            FaceLayout face;
            EyesLayout eyes;
            HWFR_ErrorCode detected = Verify.Detect(gray, m_mode == FaceIDMode.Enroll, out face, out eyes);
            if (detected != HWFR_ErrorCode.HW_OK)
            {
                SetLatestFrame(frame, null);
                if (detected == HWFR_ErrorCode.HW_NOTPERMIT)
                {
                    Report(FaceStatus.Featureless, "Head straight");
                }
                else
                {
                    Report(FaceStatus.FaceNotFound, "Look here");
                }
                return;
            }

            m_lastFaceTicks = Environment.TickCount;
            SetLatestFrame(frame, Rectangle.FromLTRB(face.Left, face.Top, face.Right, face.Bottom));

            if (m_mode == FaceIDMode.Scanning)
            {
                Identify(gray, eyes);
            }
            else if (m_mode == FaceIDMode.Enroll)
            {
                AddEnrollSample(gray, eyes);
            }
        }

        /// <summary>
        /// Matches the face against the stored templates; the cell the engine names is the
        /// template at the same place in FaceIdRecords.
        /// </summary>
        private void Identify(byte[,] gray, EyesLayout eyes)
        {
            if (!m_scanContext.FaceIdentifyAllowed)
            {
                Report(FaceStatus.FaceDetected, "Face detected");
                return;
            }

            // FaceIdRecords first: it rebuilds the cells when the templates changed.
            List<IFaceIdTemplate> records = FaceStore.FaceIdRecords;
            FaceTemplateCell[] cells = FaceStore.TemplateCells.ToArray();

            IEmployee employee = null;
            FaceComparisonResult answer;
            if ((Verify.Recognize(gray, eyes, cells, out answer) == HWFR_ErrorCode.HW_OK)
                && (answer.Owner >= 0) && (answer.Owner < records.Count))
            {
                employee = DataService.GetEmployeeByID(records[answer.Owner].EmployeeID);
            }

            if (employee == null)
            {
                m_scanContext.UpdateStatus(FaceIDMode.Scanning, FaceScanContext.ScanStatus.FaceNotFound);
                Report(FaceStatus.FaceDetected, "Unknown face");
                return;
            }

            m_scanContext.UpdateStatus(FaceIDMode.Scanning, FaceScanContext.ScanStatus.FaceIdentified);
            m_identifiedEmployee = employee;
            m_identifiedTime = CurrentTime;
            m_frameTimer.Enabled = false;
            Report(FaceStatus.FaceOK, "Recognized");
            EventFaceIdentified.Fire(this, EventArgs.Empty);
        }

        private void AddEnrollSample(byte[,] gray, EyesLayout eyes)
        {
            if (m_enrollDone)
            {
                return;
            }

            HWFR_ErrorCode added = Verify.AddTemplate(gray, eyes, ref m_enrollCell);
            if (added != HWFR_ErrorCode.HW_OK)
            {
                // A sample too far from the ones taken is refused.
                Report(FaceStatus.ViolentChange, "Hold still");
                return;
            }

            EnrollStep++;
            if (EnrollStep >= Verify.MaxPhotoNumber)
            {
                m_enrollDone = true;
                m_frameTimer.Enabled = false;
                Report(FaceStatus.EnrollNextSufficient, "Face scan complete");
            }
            else
            {
                Report(FaceStatus.EnrollStartSufficient, string.Format("Sample {0} of {1}", EnrollStep, Verify.MaxPhotoNumber));
            }
        }

        /// <summary>
        /// Keeps frame as the latest (a BitmapPool bitmap, freed when replaced) and the face box
        /// found in it, or none.
        /// </summary>
        private void SetLatestFrame(Bitmap frame, Rectangle? faceBox)
        {
            if ((m_latestFrame != null) && (m_latestFrame != frame))
            {
                BitmapPool.Instance.Free(m_latestFrame);
            }
            m_latestFrame = frame;
            m_faceBox = faceBox;
        }

        /// <summary>
        /// A copy of the latest frame (a BitmapPool bitmap the caller frees) with a frame of
        /// indicatorColor drawn around the face, the face box grown by offset on each side; null
        /// before the first frame of a scan or enrollment.
        /// </summary>
        public Bitmap GetNaturalImageWithIndicator(Color indicatorColor, Size offset)
        {
            if (m_latestFrame == null)
            {
                return null;
            }

            Bitmap image = BitmapPool.Instance.Get(m_latestFrame.Width, m_latestFrame.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(m_latestFrame, 0, 0, m_latestFrame.Width, m_latestFrame.Height);
                if (m_faceBox.HasValue)
                {
                    Rectangle box = m_faceBox.Value;
                    box.Inflate(offset);
                    box.Intersect(new Rectangle(1, 1, image.Width - 3, image.Height - 3));
                    using (Pen pen = new Pen(indicatorColor, 3))
                    {
                        g.DrawRectangle(pen, box);
                    }
                }
            }
            return image;
        }

        #endregion

        #region Identification

        /// <summary>
        /// Shows the choices for the employee the scan recognised (runs on the UI thread).
        /// </summary>
        public void HandleFaceIdentified()
        {
            if (m_identifiedEmployee == null)
            {
                return;
            }
            NavigateForward(new SelectTransactionView(m_identifiedEmployee, UserValidationTypes.FaceScan, m_identifiedTime));
        }

        /// <summary>
        /// Runs the chosen transaction for LastEmployeeFaceScan as PINPresenter runs it for a PIN
        /// (the face flow's navigation types are the PIN flow's). Face enrollment opens the face
        /// enrollment list for the supervisor.
        /// </summary>
        public void Navigation_Enter(NavigationType navigationType, UserValidationTypes authType, DateTime validationTime)
        {
            IEmployee employee = LastEmployeeFaceScan;
            if (employee == null)
            {
                return;
            }

            if (navigationType == NavigationType.FaceEnrollment)
            {
                Context.CurrentNavigationType = navigationType;
                Context.ActiveUser = employee;
                Context.AuthenticatedUserActive = true;
                ClearEmployeeFilter();
                NavigateForward<EmployeeFaceListView>();
                return;
            }

            // The welcome (PIN entry) screen is not shown here anyway; the employee and the
            // checks need the validation type alone.
            Context.CurrentNavigationType = navigationType;
            RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(string.Empty, employee, authType & ~UserValidationTypes.SkipWelcomeScreen);
        }

        #endregion

        #region Enrollment

        /// <summary>
        /// The employee whose face is being enrolled or managed.
        /// </summary>
        public IEmployee EmployeeBeingManaged { get; set; }

        /// <summary>
        /// The enrollment was started from FaceSettingsView (one more view to go back over).
        /// </summary>
        public bool EnrollEmployeeFromEditView { get; set; }

        /// <summary>
        /// Samples taken of the enrollment under way.
        /// </summary>
        public int EnrollStep { get; private set; }

        public int TotalEmployees
        {
            get
            {
                return EmployeeService.GetEmployees(Context.ActiveUser.GUID)
                    .Where(m_currentEmployeeFilter)
                    .Count();
            }
        }

        /// <summary>
        /// A page of the active user's employees (filtered); a count of 0 or less gives every one
        /// from first on.
        /// </summary>
        public IEnumerable<IEmployee> GetEmployees(int first, int count)
        {
            if (first < 0)
            {
                first = 0;
            }

            var employees = EmployeeService.GetEmployees(Context.ActiveUser.GUID)
                .Where(m_currentEmployeeFilter)
                .Skip(first);
            return (count > 0) ? employees.Take(count) : employees;
        }

        /// <summary>
        /// Whether the employee has a face template; locked tells whether it stays on this clock.
        /// </summary>
        public bool EmployeeHasEnrollments(IEmployee employee, out bool? locked)
        {
            IFaceIdTemplate template = FaceStore.GetTemplate(employee.EmployeeID, false);
            locked = (template == null) ? (bool?)null : template.IsLocked;
            return template != null;
        }

        /// <summary>
        /// Opens the face scan settings of an enrolled employee.
        /// </summary>
        public void EditEnrollEmployee(IEmployee employee)
        {
            EmployeeBeingManaged = employee;
            RootWorkItem.Services.GetOrAdd<SupervisorPresenter>().SupervisedEmployee = employee;
            NavigateForward<FaceSettingsView>();
        }

        /// <summary>
        /// Opens the enrollment view for the employee.
        /// </summary>
        public void EnrollEmployee(IEmployee employee)
        {
            EmployeeBeingManaged = employee;
            EnrollEmployeeFromEditView = false;
            NavigateForward<FaceEnrollView>();
        }

        /// <summary>
        /// Whether the template saved next stays on this clock (true) or syncs to all clocks.
        /// </summary>
        public void SetFaceTemplateLockedStatus(bool locked)
        {
            m_templateLocked = locked;
        }

        /// <summary>
        /// Stores the completed enrollment as the employee's face template. The employee keeps one
        /// template: one of the other lock state is deleted.
        /// </summary>
        public void SaveFaceTemplate()
        {
            if (!m_enrollDone || (EmployeeBeingManaged == null))
            {
                return;
            }

            int employeeID = EmployeeBeingManaged.EmployeeID;
            IFaceIdTemplate other = FaceStore.GetTemplateByLockedState(employeeID, !m_templateLocked);
            if (other != null)
            {
                other.IsDeleted = true;
                FaceStore.UpdateTemplate(other);
            }

            FaceStore.StoreTemplate(new FaceIdTemplate
            {
                EmployeeID = employeeID,
                FaceNumber = m_enrollCell.FaceNumber,
                Template = m_enrollCell.Template,
                IsLocked = m_templateLocked
            });

            m_enrollDone = false;
            ReleaseEnrollCell();
        }

        /// <summary>
        /// Asks the supervisor to delete the face scan of the employee FaceSettingsView shows.
        /// </summary>
        public void ConfirmDeleteFaceScan()
        {
            IEmployee employee = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>().SupervisedEmployee;
            NavigationService.ShowSupervisorYesNo(employee.GetDisplayableName().ToUpper(),
                "Delete Face Scan",
                GraphicsService.Fonts.Alerts.PrimaryTextSmall,
                "Delete this face scan?", GraphicsService.Fonts.Alerts.SecondaryTextLarge,
                employee.GetEmployeePortrait(),
                () => DoDeleteFaceScan(employee),
                NavigateBack,
                ViewColoring.Yellow);
        }

        private void DoDeleteFaceScan(IEmployee employee)
        {
            FaceStore.SoftDelete(employee);
            NavigateBack();
        }

        private void ReleaseEnrollCell()
        {
            if (m_enrollCellInUse)
            {
                m_enrollCell.Dispose();
                m_enrollCellInUse = false;
            }
        }

        #endregion
    }
}
