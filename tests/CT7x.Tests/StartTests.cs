/*
 * Checks that the shared shell's home view shows a clock label of one or two hour digits, a colon
 * and two minute digits, such as 9:05 or 13:45.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CT7x.Shell;
using Xunit;

namespace CT7x.Tests
{
    [Collection("Shell")]
    public class StartTests
    {
        private readonly ShellFixture m_shell;

        public StartTests(ShellFixture shell)
        {
            m_shell = shell;
        }

        [Fact]
        public void StartShowsTheHomeViewWithTheClock()
        {
            // This class is not a ShellTest, so it goes to the home view itself.
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            HomeView home = m_shell.WaitForView<HomeView>();

            // The regex is anchored at both ends, so a label with seconds or extra text does not
            // count as the clock.
            bool clockShown = m_shell.Ui(() => home.Controls.OfType<Label>().Any(l => Regex.IsMatch(l.Text, @"^\d{1,2}:\d\d$")));
            Assert.True(clockShown);
        }
    }
}
