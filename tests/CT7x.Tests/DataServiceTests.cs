/*
 * Exercises DataService directly against file-backed stores, with no shell running. Each store
 * gets its own temp file named from a fresh GUID, so tests never share data. The helpers build
 * employees through EntityService and punch them with a PunchClock registration. One test checks
 * that a PIN already held by another employee is refused and the stored record is left unchanged.
 * The other checks that a second DataService over the same file sees the employee, punch status,
 * time zone and admin password written or kept by the first.
 */
using System;
using System.IO;
using System.Linq;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    public class DataServiceTests
    {
        /// <summary>
        /// A fixed instant, so the reloaded LastPunchTime can be compared exactly.
        /// </summary>
        private static readonly DateTime Morning = new DateTime(2024, 3, 4, 8, 0, 0);

        private static string NewStoreFile()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call names a distinct
            // file in the temp folder.
            return Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        /// <summary>A store of its own, in a new file made from the seed data.</summary>
        internal static DataService NewStore()
        {
            return new DataService(NewStoreFile());
        }

        /// <summary>
        /// Each employee takes the store's next ID, so repeated calls on one store do not collide.
        /// The add is asserted to succeed, so a refused PIN or badge fails the calling test here.
        /// </summary>
        private static IEmployee AddEmployee(DataService store, string pin, string badge)
        {
            IEmployee employee = EntityService.CreateEmployee();
            employee.EmployeeID = store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.LastName = "Employee" + employee.EmployeeID;
            employee.EmployeePIN = pin;
            employee.BadgeNumber = badge;
            string storedBadge, storedPin;
            Assert.Equal(EmployeeErrorType.Success, store.AddEmployee(employee, null, out storedBadge, out storedPin));
            return employee;
        }

        private static RealtimeEmployeeInquiry Punch(DataService store, IEmployee employee, DateTime time)
        {
            // Builds the registration for the given time and hands it to AddPunch, returning the
            // inquiry AddPunch gives back.
            return store.AddPunch(store.CreateRegistrationForEmployee(employee, time, 0, TransactionTypes.PunchClock));
        }

        [Fact]
        public void RefusesAPINAnotherEmployeeHas()
        {
            DataService store = NewStore();
            AddEmployee(store, "1111", "");
            IEmployee second = AddEmployee(store, "2222", "");

            // Only the object in memory changes; the read-back below shows the refused update left
            // the stored PIN as it was.
            second.EmployeePIN = "1111";
            Assert.Equal(EmployeeErrorType.PINAlreadyAssigned, store.UpdateEmployee(second));
            Assert.Equal("2222", store.GetEmployeeByID(second.EmployeeID).EmployeePIN);
        }

        [Fact]
        public void ANewStoreOverTheSameFileReloadsWhatWasSaved()
        {
            string file = NewStoreFile();
            var store = new DataService(file);
            IEmployee employee = AddEmployee(store, "1111", "");
            Punch(store, employee, Morning);
            // Written after the punch, so the reload covers both employee data and system info.
            store.UpdateDatabaseTimeZone("Eastern Standard Time");

            // A separate DataService over the same path, so every assertion below reads what the
            // first instance persisted.
            var reloaded = new DataService(file);
            IEmployee again = reloaded.GetEmployeeByPIN("1111").Single();
            Assert.Equal(PunchStatus.In, again.PunchStatus);
            Assert.Equal(Morning, again.RealtimeEmployeeInfo.LastPunchTime);
            Assert.Equal("Eastern Standard Time", reloaded.GetSystemInfo().TimeZone);
            // The test never sets the admin password, so this checks that the seeded value
            // survives the save and reload.
            Assert.Equal("1234", reloaded.GetSystemInfo().AdminPassword);
        }
    }
}
