using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CT7x.Fingerprint;
using CT7x.Shell;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Fingerprints through the running program: enrollment from the Enroll tile with the admin
    /// password, then touches at the home view; the reader is fed made fingers (FingerprintTests.Touch).
    /// </summary>
    [Collection("Shell")]
    public class FingerprintFlowTests : IDisposable
    {
        private readonly ShellFixture m_shell;

        public FingerprintFlowTests(ShellFixture shell)
        {
            m_shell = shell;
            Directory.CreateDirectory(Reader);
            foreach (string file in Directory.GetFiles(Reader))
                File.Delete(file);
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        public void Dispose()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        private static string Reader
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["FingerprintReaderFolder"]); }
        }

        private static IDataService Store
        {
            get { return RootWorkItem.Services.Get<IDataService>(); }
        }

        private FingerprintPresenter Prints
        {
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<FingerprintPresenter>()); }
        }

        private static IEmployee AddEmployee(string lastName)
        {
            IEmployee employee = EntityService.CreateEmployee();
            employee.EmployeeID = Store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.FirstName = "Finger";
            employee.LastName = lastName;
            employee.EmployeeClass = EntityService.RegularClass;
            employee.Environment = Store.GetEnvironmentsByID(Store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = UserValidationTypes.Fingerprint;
            string badge, pin;
            Store.AddEmployee(employee, null, out badge, out pin);
            return employee;
        }

        private static void Until(Func<bool> condition, string what)
        {
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition(), what);
        }

        private static FingerprintService ReaderService
        {
            get { return RootWorkItem.Services.Get<FingerprintService>(); }
        }

        // The Enroll tile with the admin password, the employee, the primary slot, the right index
        // finger, and its four touches: the enrollment view then asks for the verifying touch.
        private EnrollmentView StartEnrollment(IEmployee employee, double angle, double period)
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = NavigationType.FingerprintChange;
                m_shell.Navigation.NavigateForward<PINEntryView>();
            });
            m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(Store.GetSystemInfo().AdminPassword, UserValidationTypes.Individual));
            m_shell.WaitForView<EmployeeFingerprintListView>();
            m_shell.Ui(() => Prints.ShowFingerprintsForEmployee(employee));
            m_shell.WaitForView<FingerprintListView>();
            m_shell.Ui(() => Prints.SelectFingerSlot(true, null));
            m_shell.WaitForView<FingerprintSelectionView>();
            m_shell.Ui(() => Prints.BeginEnrollment(false, FingerID.RightIndex));
            EnrollmentView view = m_shell.WaitForView<EnrollmentView>();

            for (int i = 0; i < ReaderService.SamplesPerEnrollment; i++)
                FingerprintTests.Touch(Reader, angle, period);
            Until(() => ReaderService.CurrentState == ReaderState.Verification, "enrolled");
            return view;
        }

        private void Enroll(IEmployee employee, double angle, double period)
        {
            StartEnrollment(employee, angle, period);
            FingerprintTests.Touch(Reader, angle, period);
            Until(() => ReaderService.CurrentState == ReaderState.Identification, "verified");
            Until(() => Store.GetAllFingerprintFMDs().Any(t => t.EmployeeID == employee.EmployeeID), "saved");
        }

        private static IPunch[] PunchesToday(IEmployee employee)
        {
            return Store.GetPunchesByIDAndDate(employee.GetID(), RootWorkItem.Services.Get<ITimeService>().GetCurrentTime());
        }

        [Fact]
        public void EnrollingAFingerStoresOneTemplateForTheEmployee()
        {
            IEmployee employee = AddEmployee("Enroll");

            Enroll(employee, 20, 8);

            IFingerprintFMD template = Store.GetAllFingerprintFMDs().Single(t => t.EmployeeID == employee.EmployeeID);
            Assert.Equal((int)FingerID.RightIndex, template.FingerID);
            Assert.Equal(0, template.SavedIndex);
        }

        [Fact]
        public void AFailedVerificationSavesNothingAndOffersARetry()
        {
            IEmployee employee = AddEmployee("Retry");
            EnrollmentView view = StartEnrollment(employee, 160, 9);

            FingerprintTests.Touch(Reader, 40, 7);

            MetroButton action = m_shell.Ui(() => view.Controls.OfType<MetroButton>().Single(b => b.Name == "btnAction"));
            Until(() => m_shell.Ui(() => action.Visible && action.Text == "retry"), "retry offered");
            Assert.DoesNotContain(Store.GetAllFingerprintFMDs(), t => t.EmployeeID == employee.EmployeeID);
            m_shell.Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(action, new object[] { EventArgs.Empty }));
            Assert.Equal(ReaderState.Enrollment, ReaderService.CurrentState);
        }

        [Fact]
        public void TouchOfAnEnrolledFingerAtHomeClocksTheEmployee()
        {
            IEmployee employee = AddEmployee("Punch");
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
            IEmployee employee = AddEmployee("Delete");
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
