using System.Linq;
using CT7x.Fingerprint;
using CT7x.Shell;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Fingerprints through the running program: enrollment from the Enroll tile with the admin
    /// password, then touches at the home view; the reader is fed made fingers (FingerprintTests.Touch).
    /// </summary>
    [Collection("Shell")]
    public class FingerprintFlowTests : ShellTest
    {
        public FingerprintFlowTests(ShellFixture shell) : base(shell, "FingerprintReaderFolder")
        {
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

        // The Enroll tile with the admin password, the employee, the primary slot, the right index
        // finger, and its four touches: the enrollment view then asks for the verifying touch.
        private EnrollmentView StartEnrollment(IEmployee employee, double angle, double period)
        {
            EnterPIN(NavigationType.FingerprintChange, Store.GetSystemInfo().AdminPassword);
            m_shell.WaitForView<EmployeeFingerprintListView>();
            m_shell.Ui(() => Prints.ShowFingerprintsForEmployee(employee));
            m_shell.WaitForView<FingerprintListView>();
            m_shell.Ui(() => Prints.SelectFingerSlot(true, null));
            m_shell.WaitForView<FingerprintSelectionView>();
            m_shell.Ui(() => Prints.BeginEnrollment(false, FingerID.RightIndex));
            EnrollmentView view = m_shell.WaitForView<EnrollmentView>();

            for (int i = 0; i < ReaderService.SamplesPerEnrollment; i++)
                FingerprintTests.Touch(Reader, angle, period);
            Until(() => ReaderService.CurrentState == ReaderState.Verification, "enrolled", 15);
            return view;
        }

        private void Enroll(IEmployee employee, double angle, double period)
        {
            StartEnrollment(employee, angle, period);
            FingerprintTests.Touch(Reader, angle, period);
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
            Assert.Equal(0, template.SavedIndex);
        }

        [Fact]
        public void AFailedVerificationSavesNothingAndOffersARetry()
        {
            IEmployee employee = AddEmployee("Retry", UserValidationTypes.Fingerprint);
            EnrollmentView view = StartEnrollment(employee, 160, 9);

            FingerprintTests.Touch(Reader, 40, 7);

            MetroButton action = m_shell.Ui(() => view.Controls.OfType<MetroButton>().Single(b => b.Name == "btnAction"));
            Until(() => m_shell.Ui(() => action.Visible && action.Text == "retry"), "retry offered", 15);
            Assert.DoesNotContain(Store.GetAllFingerprintFMDs(), t => t.EmployeeID == employee.EmployeeID);
            Click(action);
            Assert.Equal(ReaderState.Enrollment, ReaderService.CurrentState);
        }

        [Fact]
        public void TouchOfAnEnrolledFingerAtHomeClocksTheEmployee()
        {
            IEmployee employee = AddEmployee("Punch", UserValidationTypes.Fingerprint);
            Enroll(employee, 65, 10);
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            m_shell.WaitForView<HomeView>();

            FingerprintTests.Touch(Reader, 65, 10);

            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void AfterDeletingTheFingerprintsTheSameTouchIsNotAuthorized()
        {
            IEmployee employee = AddEmployee("Delete", UserValidationTypes.Fingerprint);
            Enroll(employee, 115, 8);
            m_shell.Ui(() => Prints.DeleteFingerprintsForUser());
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            m_shell.WaitForView<HomeView>();

            FingerprintTests.Touch(Reader, 115, 8);

            AlertView alert = m_shell.WaitForView<AlertView>();
            Assert.Equal("Not Authorized", m_shell.Ui(() => alert.Title));
            Assert.Empty(PunchesToday(employee));
        }
    }
}
