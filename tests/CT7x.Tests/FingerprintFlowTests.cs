/*
 * Feeds PNG images of made fingers into the reader folder and follows FingerprintService and
 * FingerprintPresenter as their states and views change. StartEnrollment opens the enrollment
 * list, picks the slot and finger, and sends SamplesPerEnrollment touches until the reader is
 * verifying. Enroll then adds the verifying touch and waits until the template is in the store.
 * Tests touch at home and check punches, alerts and disabled state. Some add template rows
 * straight to the store and reload them through UpdateRequiredHandler. Ridge angle and period tell
 * fingers apart, so each test uses its own pair.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using CT7x.Fingerprint;
using CT7x.Shell;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Fingerprints through the running program: enrollment from the Enroll tile with the admin
    /// password, then touches at the home view; the reader is fed made fingers (Touch).
    /// </summary>
    [Collection("Shell")]
    public class FingerprintFlowTests : ShellTest
    {
        /// <summary>
        /// A fixed seed, so a given sequence of touches draws the same images on each run.
        /// </summary>
        private static readonly Random s_random = new Random(7);

        public FingerprintFlowTests(ShellFixture shell) : base(shell, "FingerprintReaderFolder")
        {
        }

        /// <summary>
        /// Puts one touch of a made finger in the reader folder: ridges at the finger's angle
        /// (degrees) and period (pixels), with a new phase, position, slight turn and noise.
        /// </summary>
        private static void Touch(string reader, double angle, double period)
        {
            // The finger's angle plus up to ±2 degrees, converted to radians.
            double turn = (angle + s_random.NextDouble() * 4 - 2) * Math.PI / 180;
            double phase = s_random.NextDouble() * 2 * Math.PI;
            // The centre moves within ±8 pixels, since the upper bound of Next is exclusive.
            double cx = 120 + s_random.Next(-8, 9), cy = 140 + s_random.Next(-8, 9);
            using (var image = new Bitmap(240, 280))
            {
                for (int y = 0; y < 280; y++)
                {
                    for (int x = 0; x < 240; x++)
                    {
                        // Normalised to an ellipse 95 wide and 120 high; outside it the pixel
                        // stays at the light grey 235.
                        double ex = (x - cx) / 95, ey = (y - cy) / 120;
                        int grey = 235;
                        if (ex * ex + ey * ey < 1)
                        {
                            // x cos + y sin projects the pixel onto the turned axis, so the
                            // stripes repeat every period pixels along it.
                            double ridge = Math.Sin(2 * Math.PI * (x * Math.Cos(turn) + y * Math.Sin(turn)) / period + phase);
                            // Amplitude 90 around 128, plus noise in [-20, 20], clamped to 0..255.
                            grey = (int)Math.Max(0, Math.Min(255, 128 + 90 * ridge + s_random.Next(-20, 21)));
                        }
                        image.SetPixel(x, y, Color.FromArgb(grey, grey, grey));
                    }
                }
                PutFile(Path.Combine(reader, Guid.NewGuid().ToString("N") + ".png"), f => image.Save(f, ImageFormat.Png));
            }
        }
        // A touch of the finger at the home view.
        private void TouchAtHome(double angle, double period)
        {
            // Goes home and waits for HomeView first, so the touch arrives while the home view is
            // shown.
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            m_shell.WaitForView<HomeView>();
            Touch(Reader, angle, period);
        }

        private static string Reader
        {
            get { return Setting("FingerprintReaderFolder"); }
        }

        private FingerprintPresenter Prints
        {
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<FingerprintPresenter>()); }
        }

        private static FingerprintService ReaderService
        {
            get { return RootWorkItem.Services.Get<FingerprintService>(); }
        }

        // The Enroll tile with the admin password: the enrollment list, or its name filter when
        // there are many employees.
        private void OpenEnrollment()
        {
            EnterPIN(NavigationType.FingerprintChange, Store.GetSystemInfo().AdminPassword);
            // Checks both views on the UI thread; Until fails with the message if neither appears.
            Until(() => m_shell.Ui(() => m_shell.Navigation.CurrentView is EmployeeFingerprintListView || m_shell.Navigation.CurrentView is NameFilterView),
                "no enrollment list shown");
        }

        // The Enroll tile with the admin password, the employee, the primary slot, the right index
        // finger, and its four touches: the enrollment view then asks for the verifying touch.
        private EnrollmentView StartEnrollment(IEmployee employee, double angle, double period)
        {
            OpenEnrollment();
            m_shell.Ui(() => Prints.ShowFingerprintsForEmployee(employee));
            m_shell.WaitForView<FingerprintListView>();
            m_shell.Ui(() => Prints.SelectFingerSlot(true, null));
            m_shell.WaitForView<FingerprintSelectionView>();
            m_shell.Ui(() => Prints.BeginEnrollment(false, FingerID.RightIndex));
            EnrollmentView view = m_shell.WaitForView<EnrollmentView>();

            // The count comes from the service, so it follows the service's own setting.
            for (int i = 0; i < ReaderService.SamplesPerEnrollment; i++)
                Touch(Reader, angle, period);
            // Once all samples are taken, the reader moves to Verification.
            Until(() => ReaderService.CurrentState == ReaderState.Verification, "enrolled", 15);
            return view;
        }

        private void Enroll(IEmployee employee, double angle, double period)
        {
            StartEnrollment(employee, angle, period);
            Touch(Reader, angle, period);
            // The reader returning to Identification and the template reaching the store are
            // waited for separately, since the first can come before the second.
            Until(() => ReaderService.CurrentState == ReaderState.Identification, "verified", 15);
            Until(() => Store.GetAllFingerprintFMDs().Any(t => t.EmployeeID == employee.EmployeeID), "saved", 15);
        }

        [Fact]
        public void EnrollingAFingerStoresOneTemplateForTheEmployee()
        {
            IEmployee employee = AddEmployee("Enroll", UserValidationTypes.Fingerprint);

            Enroll(employee, 20, 8);

            IFingerprintFMD template = Store.GetAllFingerprintFMDs().Single(t => t.EmployeeID == employee.EmployeeID);
            Assert.Equal((int)FingerID.RightIndex, template.FingerID);
            // SavedIndex 0 is the primary slot chosen in StartEnrollment.
            Assert.Equal(0, template.SavedIndex);
        }

        [Fact]
        public void AFailedVerificationSavesNothingAndOffersARetry()
        {
            IEmployee employee = AddEmployee("Retry", UserValidationTypes.Fingerprint);
            EnrollmentView view = StartEnrollment(employee, 160, 9);

            // A different angle and period, so the verifying touch does not match the enrolled
            // finger.
            Touch(Reader, 40, 7);

            MetroButton action = m_shell.Ui(() => view.Controls.OfType<MetroButton>().Single(b => b.Name == "btnAction"));
            Until(() => m_shell.Ui(() => action.Visible && action.Text == "retry"), "retry offered", 15);
            Assert.DoesNotContain(Store.GetAllFingerprintFMDs(), t => t.EmployeeID == employee.EmployeeID);
            Click(action);
            // Clicking retry puts the reader back into Enrollment.
            Assert.Equal(ReaderState.Enrollment, ReaderService.CurrentState);
        }

        [Fact]
        public void TouchOfAnEnrolledFingerAtHomeClocksTheEmployee()
        {
            IEmployee employee = AddEmployee("Punch", UserValidationTypes.Fingerprint);
            Enroll(employee, 65, 10);
            TouchAtHome(65, 10);

            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void AfterDeletingTheFingerprintsTheSameTouchIsNotAuthorized()
        {
            IEmployee employee = AddEmployee("Delete", UserValidationTypes.Fingerprint);
            Enroll(employee, 115, 8);
            m_shell.Ui(() => Prints.DeleteFingerprintsForUser());
            TouchAtHome(115, 8);

            AlertView alert = m_shell.WaitForView<AlertView>();
            // The deleted finger is refused with a "Not Authorized" alert, and no punch is stored.
            Assert.Equal("Not Authorized", m_shell.Ui(() => alert.Title));
            Assert.Empty(PunchesToday(employee));
        }

        [Fact]
        public void AnEnrolledEmployeeNotAllowedFingerprintsIsReportedDisabled()
        {
            // The employee is allowed only PIN validation, yet enrollment still completes; the
            // storage service then reports the employee disabled.
            IEmployee employee = AddEmployee("Off", UserValidationTypes.PIN);

            Enroll(employee, 95, 9);

            Assert.True(RootWorkItem.Services.Get<FingerprintStorageService>().GetDisabledStateForEmployee(employee.EmployeeID));
        }

        [Fact]
        public void AStoredTemplateThatCannotBeReadLeavesTheOthersMatching()
        {
            IEmployee employee = AddEmployee("Kept", UserValidationTypes.Fingerprint);
            Enroll(employee, 140, 9);
            Guid bad = Guid.NewGuid();
            // Adds a row in slot 1 for the left index finger whose FMD text is not a usable
            // template. It gets its own GUID so the finally can find and remove it.
            Store.AddFingerprintFMDRow(employee.GetID(), 1, (int)FingerID.LeftIndex, "<Fmd/>", DateTime.UtcNow, bad);
            FingerprintStorageService prints = RootWorkItem.Services.Get<FingerprintStorageService>();
            try
            {
                // As the end of a sync does, the templates are read again from the store.
                prints.UpdateRequiredHandler(this, new GenericEventArgs<bool>(false));
                TouchAtHome(140, 9);

                m_shell.WaitForView<PunchConfirmationView>();
            }
            finally
            {
                // Removes the bad row and reloads the templates, so later tests in the shared
                // shell match without it.
                Store.DeleteFingerprintFMD(Store.GetAllFingerprintFMDs().Single(t => t.ID == bad));
                prints.UpdateRequiredHandler(this, new GenericEventArgs<bool>(false));
            }
        }

        [Fact]
        public void AnotherFingerForAnEmployeeWithTwoPrintsOffersNeitherOfThem()
        {
            IEmployee employee = AddEmployee("Two", UserValidationTypes.Fingerprint);
            Enroll(employee, 50, 12);
            FingerprintStorageService prints = RootWorkItem.Services.Get<FingerprintStorageService>();
            // A second print from elsewhere that shares the primary slot, so the second slot is free.
            IFingerprintFMD first = Store.GetAllFingerprintFMDs().Single(t => t.EmployeeID == employee.EmployeeID);
            // Copies the enrolled FMD text into a new row at SavedIndex 0 for the left index
            // finger, leaving slot 1 empty.
            Store.AddFingerprintFMDRow(employee.GetID(), 0, (int)FingerID.LeftIndex, first.FMDString, DateTime.UtcNow, Guid.NewGuid());
            prints.UpdateRequiredHandler(this, new GenericEventArgs<bool>(false));

            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            OpenEnrollment();
            m_shell.Ui(() => Prints.ShowFingerprintsForEmployee(employee));
            Click(m_shell.WaitForView<FingerprintListView>(), "slot1");
            FingerprintSelectionView selection = m_shell.WaitForView<FingerprintSelectionView>();

            // Nail buttons are indexed by FingerID value; both enrolled fingers show InUse, so
            // neither can be chosen for the free slot.
            FingerNailButton[] nails = m_shell.Ui(() => Field<FingerNailButton[]>(selection, "nailButtons"));
            Assert.Equal(FingerNailButton.ButtonContent.InUse, m_shell.Ui(() => nails[(int)FingerID.RightIndex].Content));
            Assert.Equal(FingerNailButton.ButtonContent.InUse, m_shell.Ui(() => nails[(int)FingerID.LeftIndex].Content));
        }

        [Fact]
        public void DisposingAFingerprintPresenterLeavesTheSharedReaderWorking()
        {
            IEmployee employee = AddEmployee("Shared", UserValidationTypes.Fingerprint);
            Enroll(employee, 35, 11);

            // A separate presenter, created and disposed on the UI thread. The touch afterwards
            // still punches, so its disposal did not stop the reader that Prints uses.
            m_shell.Ui(() => new FingerprintPresenter().Dispose());
            TouchAtHome(35, 11);

            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void TheEnrollmentNameFilterStaysTheEnrollmentsWhenALetterListIsLeft()
        {
            // More employees than one list holds, so the Enroll tile opens the name filter.
            while (Store.GetEmployeeList().Count() <= m_shell.Ui(() => Prints.MaxEmployeesBeforeFiltering))
                AddEmployee("Filter", UserValidationTypes.Fingerprint);
            EnterPIN(NavigationType.FingerprintChange, Store.GetSystemInfo().AdminPassword);
            NameFilterView filter = m_shell.WaitForView<NameFilterView>();
            Assert.Equal("Enrollment", m_shell.Ui(() => filter.HeaderBlock.SecondaryText));

            Click(filter, "sel5");
            EmployeeFingerprintListView letter = m_shell.WaitForView<EmployeeFingerprintListView>();
            // OnBackClick is non-public on BaseView, so it is invoked through reflection with a
            // null sender.
            m_shell.Ui(() => typeof(BaseView).GetMethod("OnBackClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(letter, new object[] { null, EventArgs.Empty }));

            // Back returns to the same NameFilterView instance, and the header still names
            // enrollment.
            Assert.Same(filter, m_shell.WaitForView<NameFilterView>());
            Assert.Equal("Enrollment", m_shell.Ui(() => filter.HeaderBlock.SecondaryText));
        }
    }
}
