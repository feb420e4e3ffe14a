/*
 * Checks that converting a July UTC time to New York local time applies the summer offset only
 * while AutoDST is on.
 */
using System;
using PC600.DAL.BusinessLogic;
using PC600.Services;
using Xunit;

namespace CT7x.Tests
{
    public class TimeServiceTests
    {
        [Fact]
        public void LocalTimeFollowsDaylightSavingOnlyWithAutoDST()
        {
            var clock = new TimeService(DataServiceTests.NewStore());
            clock.SetTimeZone(clock.FindTZI("America/New_York"));
            DateTime summerNoonUtc = new DateTime(2024, 7, 1, 12, 0, 0, DateTimeKind.Utc);

            clock.AutoDST = true;
            // Noon UTC minus the four-hour summer offset gives 8:00.
            Assert.Equal(new DateTime(2024, 7, 1, 8, 0, 0), clock.GetLocalTime(summerNoonUtc));
            clock.AutoDST = false;
            // Without AutoDST the five-hour standard offset gives 7:00.
            Assert.Equal(new DateTime(2024, 7, 1, 7, 0, 0), clock.GetLocalTime(summerNoonUtc));
        }
    }
}
