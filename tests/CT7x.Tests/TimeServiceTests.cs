using System;
using PC600.DAL.BusinessLogic;
using PC600.Services;
using Xunit;

namespace CT7x.Tests
{
    public class TimeServiceTests
    {
        [Fact]
        public void SettingCurrentTimeMovesTheTerminalClockAndLeavesTheMachineClock()
        {
            DataService store = DataServiceTests.NewStore();
            var clock = new TimeService(store);
            DateTime machineBefore = DateTime.Now;
            DateTime terminalBefore = clock.CurrentTime;
            try
            {
                clock.CurrentTime = terminalBefore.AddHours(3);

                Assert.InRange(clock.CurrentTime - terminalBefore, TimeSpan.FromHours(3), TimeSpan.FromHours(3).Add(TimeSpan.FromSeconds(5)));
                Assert.InRange(DateTime.Now - machineBefore, TimeSpan.Zero, TimeSpan.FromSeconds(5));
                // The setting outlasts a restart.
                Assert.InRange(new TimeService(store).GetCurrentTime() - terminalBefore, TimeSpan.FromHours(3), TimeSpan.FromHours(3).Add(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                clock.CurrentTime = clock.CurrentTime.AddHours(-3);
            }
        }

        [Fact]
        public void LocalTimeFollowsDaylightSavingOnlyWithAutoDST()
        {
            var clock = new TimeService(DataServiceTests.NewStore());
            clock.SetTimeZone(clock.FindTZI("America/New_York"));
            DateTime summerNoonUtc = new DateTime(2024, 7, 1, 12, 0, 0, DateTimeKind.Utc);

            clock.AutoDST = true;
            Assert.Equal(new DateTime(2024, 7, 1, 8, 0, 0), clock.GetLocalTime(summerNoonUtc));
            clock.AutoDST = false;
            Assert.Equal(new DateTime(2024, 7, 1, 7, 0, 0), clock.GetLocalTime(summerNoonUtc));
        }
    }
}
