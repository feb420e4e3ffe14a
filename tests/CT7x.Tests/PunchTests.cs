using System;
using System.Configuration;
using System.IO;
using System.Linq;
using CT7x.Shell;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    [Collection("Shell")]
    public class PunchTests : IDisposable
    {
        private static int s_lastPIN = 6100;
        private readonly ShellFixture m_shell;

        public PunchTests(ShellFixture shell)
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

        private static string Setting(string key)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[key]);
        }

        // A new employee who may use PIN and badge; the badge number is the PIN followed by 5.
        private static IEmployee AddEmployee()
        {
            IEmployee employee = EntityService.CreateEmployee();
            employee.EmployeeID = Store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.LastName = "Punch" + employee.EmployeeID;
            employee.EmployeePIN = (++s_lastPIN).ToString();
            employee.BadgeNumber = employee.EmployeePIN + "5";
            employee.EmployeeClass = EntityService.RegularClass;
            employee.Environment = Store.GetEnvironmentsByID(Store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = UserValidationTypes.PIN | UserValidationTypes.Badge;
            string badge, pin;
            Assert.Equal(EmployeeErrorType.Success, Store.AddEmployee(employee, null, out badge, out pin));
            return employee;
        }

        // As the Clock In/Out tile and the PIN view's OK key do.
        private void EnterPIN(string pin)
        {
            m_shell.Ui(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = NavigationType.NonIdOverride;
                m_shell.Navigation.NavigateForward<PINEntryView>();
                RootWorkItem.Services.GetOrAdd<PINPresenter>().PINEntered(pin, UserValidationTypes.Individual);
            });
        }

        private static IPunch[] Punches(IEmployee employee)
        {
            return Store.GetPunchesByIDAndDate(employee.GetID(), RootWorkItem.Services.Get<ITimeService>().GetCurrentTime());
        }

        private static PunchStatus LastPunchType(IEmployee employee)
        {
            return Store.GetEmployeeByID(employee.EmployeeID).RealtimeEmployeeInfo.LastPunchType;
        }

        [Fact]
        public void PINPunchIsConfirmedInWithItsCueAndALaterPunchIsOut()
        {
            IEmployee employee = AddEmployee();
            File.Delete(Setting("SoundLogPath"));

            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Equal(PunchStatus.In, LastPunchType(employee));
            Assert.Contains("welcome.wav", File.ReadAllText(Setting("SoundLogPath")));

            // Past the duplicate window.
            ITimeService time = RootWorkItem.Services.Get<ITimeService>();
            time.CurrentTime = time.CurrentTime.AddMinutes(2);
            try
            {
                m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
                EnterPIN(employee.EmployeePIN);
                m_shell.WaitForView<PunchConfirmationView>();
                Assert.Equal(PunchStatus.Out, LastPunchType(employee));
                Assert.Contains("goodbye.wav", File.ReadAllText(Setting("SoundLogPath")));
            }
            finally
            {
                time.CurrentTime = time.CurrentTime.AddMinutes(-2);
            }
        }

        [Fact]
        public void SecondPunchInsideTheDuplicateWindowShowsTheDuplicateAlert()
        {
            IEmployee employee = AddEmployee();
            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();

            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<TransactionErrorAlertView>();
            Assert.Single(Punches(employee));
        }

        [Fact]
        public void UnknownPINShowsNotFoundAndStoresNothing()
        {
            int punches = Store.GetUnsentPunches().Length;

            EnterPIN("99999998");
            AlertView alert = m_shell.WaitForView<AlertView>();
            Assert.Equal("PIN 99999998 Not Found", m_shell.Ui(() => alert.Title));
            Assert.Equal(punches, Store.GetUnsentPunches().Length);
        }

        [Fact]
        public void BadgeAtTheHomeViewPunchesItsEmployeeAndPulsesTheDoorRelay()
        {
            IEmployee employee = AddEmployee();
            ISystemInfo info = Store.GetSystemInfo();
            RelayMode relayMode = info.RelayMode;
            info.RelayMode = RelayMode.OnPunch;
            Store.UpdateSystemInfo(info);
            File.Delete(Setting("DeviceLogPath"));
            try
            {
                m_shell.WaitForView<HomeView>();
                string folder = Setting("BadgeReaderFolder");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "badge.tmp"), employee.BadgeNumber);
                File.Move(Path.Combine(folder, "badge.tmp"), Path.Combine(folder, "badge.txt"));

                m_shell.WaitForView<PunchConfirmationView>();
                Assert.Single(Punches(employee));
                Assert.Contains("relay\t" + info.SignalDuration + " s", File.ReadAllText(Setting("DeviceLogPath")));
            }
            finally
            {
                info.RelayMode = relayMode;
                Store.UpdateSystemInfo(info);
            }
        }
    }
}
