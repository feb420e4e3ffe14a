/*
 * Drives punches through the running shell by PIN, by the PIN view's keys and by a badge file,
 * then checks the store, the sound log and the device log. AddEmployee gives each test employees
 * with unique PINs, so tests sharing one shell and store do not collide. A test that changes
 * system info restores it in finally, and each test returns to the home view through ShellTest.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Services;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    [Collection("Shell")]
    public class PunchTests : ShellTest
    {
        public PunchTests(ShellFixture shell) : base(shell)
        {
        }

        // A new employee who may use PIN and badge.
        private static IEmployee AddEmployee()
        {
            // The badge number is the PIN with 5 appended, e.g. PIN 6101 gives badge 61015.
            return AddEmployee("Punch", UserValidationTypes.PIN | UserValidationTypes.Badge);
        }

        // As the Clock In/Out tile and the PIN view's OK key do.
        private void EnterPIN(string pin)
        {
            // NonIdOverride is the navigation type the Clock In/Out tile sets.
            EnterPIN(NavigationType.NonIdOverride, pin);
        }

        [Fact]
        public void PINPunchIsConfirmedInWithItsCueAndALaterPunchIsOut()
        {
            IEmployee employee = AddEmployee();
            // Deleting the sound log first means the assertions below see only cues from this
            // test.
            File.Delete(Setting("SoundLogPath"));

            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Equal(PunchStatus.In, LastPunchType(employee));
            Assert.Contains("welcome.wav", File.ReadAllText(Setting("SoundLogPath")));

            // Two minutes on the terminal clock is past the duplicate window, so the second entry
            // is punched as Out instead of being refused. The clock is moved back afterwards.
            Later(2, () =>
            {
                m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
                EnterPIN(employee.EmployeePIN);
                m_shell.WaitForView<PunchConfirmationView>();
            });
            Assert.Equal(PunchStatus.Out, LastPunchType(employee));
            Assert.Contains("goodbye.wav", File.ReadAllText(Setting("SoundLogPath")));
        }

        [Fact]
        public void AnEmployeeWithoutAnEnvironmentIsPunchedAndConfirmed()
        {
            IEmployee employee = AddEmployee();
            // The environment is cleared, saved and the employee list refreshed, so the shell's
            // list holds the employee without an environment.
            employee.Environment = null;
            Store.UpdateEmployee(employee);
            RootWorkItem.Services.GetOrAdd<EmployeeService>().RefreshEmployeeList();

            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void TheExitCodeTypedInUploadModeLeavesTheShellRunningWhenNoSettingNamesIt()
        {
            Context context = RootWorkItem.Services.GetOrAdd<Context>();
            m_shell.Ui(() =>
            {
                // Upload mode is set on the Context before the PIN view opens, as its tile would
                // do.
                context.CurrentNavigationType = NavigationType.TakeHomeUpload;
                m_shell.Navigation.NavigateForward<PINEntryView>();
            });
            PINEntryView view = m_shell.WaitForView<PINEntryView>();

            // Each key as a touch's release presses it.
            foreach (string key in "8002414990".Select(d => "pin" + d).Concat(new[] { "pinSpecialRight" }))
                m_shell.Ui(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view.Controls.Find(key, true).Single(), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) }));

            // The shell must neither shut down nor leave the PIN view.
            Assert.False(context.ShutdownRequested);
            Assert.Same(view, m_shell.Ui(() => m_shell.Navigation.CurrentView));
        }

        [Fact]
        public void SecondPunchInsideTheDuplicateWindowShowsTheDuplicateAlert()
        {
            IEmployee employee = AddEmployee();
            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<PunchConfirmationView>();

            // The second entry comes at the same terminal time, inside the duplicate window.
            EnterPIN(employee.EmployeePIN);
            m_shell.WaitForView<TransactionErrorAlertView>();
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void UnknownPINShowsNotFoundAndStoresNothing()
        {
            // The count taken before the entry keeps the check independent of punches left by
            // other tests.
            int punches = Store.GetUnsentPunches().Length;

            // 99999998 is far above the PINs NextPIN hands out, which start at 6101, so no test
            // employee has it.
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
            // OnPunch makes the relay pulse when a punch is stored. The old mode is kept for
            // finally.
            info.RelayMode = RelayMode.OnPunch;
            Store.UpdateSystemInfo(info);
            // Deleting the device log lets the assertion see only this punch's relay entry.
            File.Delete(Setting("DeviceLogPath"));
            try
            {
                m_shell.WaitForView<HomeView>();
                string folder = Setting("BadgeReaderFolder");
                Directory.CreateDirectory(folder);
                // The badge reader takes the number from a file in its folder. PutFile moves it in
                // whole, so no partial number is read.
                PutFile(Path.Combine(folder, "badge.txt"), f => File.WriteAllText(f, employee.BadgeNumber));

                m_shell.WaitForView<PunchConfirmationView>();
                Assert.Single(PunchesToday(employee));
                // The device log line is "relay", a tab and the signal duration in seconds, e.g.
                // "relay\t3 s" for a duration of 3.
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
