using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using CT7x.Fingerprint;
using OpenNETCF.IoC;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    [Collection("RootWorkItem")]
    public class FingerprintTests
    {
        private static readonly Random s_random = new Random(7);

        [Fact]
        public void EnrolledFingerIsIdentifiedAndAnotherFingerIsNot()
        {
            string reader = ShellTest.EmptyFolder("FingerprintReaderFolder");
            DataService store = DataServiceTests.NewStore();
            var employee = new Employee { FirstName = "Ada", LastName = "Reader", EmployeePIN = "4141" };
            string badge, pin;
            store.AddEmployee(employee, null, out badge, out pin);
            RootWorkItem.Services.Add<IDataService>(store);
            RootWorkItem.Items.Add(store, "item:LOCAL_DATA_STORE");
            new Module().AddServices();
            var service = RootWorkItem.Services.Get<FingerprintService>();
            try
            {
                var enrolled = new ManualResetEvent(false);
                service.EnrollmentSuccess += delegate { enrolled.Set(); };
                service.BeginEnrollment();
                for (int i = 0; i < 4; i++) Touch(reader, 30, 9);
                Assert.True(enrolled.WaitOne(15000), "enrollment");
                RootWorkItem.Services.Get<FingerprintStorageService>().StoreFingerprintFMD(employee.GetID(), 0, 6, service.EnrollFmd);

                IEmployee matched = null;
                var identified = new ManualResetEvent(false);
                var failed = new ManualResetEvent(false);
                service.IdentifyMatch += (s, e) => { matched = e.Value; identified.Set(); };
                service.IdentifyFailure += delegate { failed.Set(); };
                service.BeginIdentification();
                Touch(reader, 30, 9);
                Assert.True(identified.WaitOne(15000), "identification");
                Assert.Equal(employee.EmployeeID, matched.EmployeeID);

                Touch(reader, 75, 7);
                Assert.True(failed.WaitOne(15000), "other finger");
            }
            finally
            {
                service.Dispose();
            }
        }

        /// <summary>
        /// Puts one touch of a made finger in the reader folder: ridges at the finger's angle
        /// (degrees) and period (pixels), with a new phase, position, slight turn and noise.
        /// </summary>
        internal static void Touch(string reader, double angle, double period)
        {
            double turn = (angle + s_random.NextDouble() * 4 - 2) * Math.PI / 180;
            double phase = s_random.NextDouble() * 2 * Math.PI;
            double cx = 120 + s_random.Next(-8, 9), cy = 140 + s_random.Next(-8, 9);
            using (var image = new Bitmap(240, 280))
            {
                for (int y = 0; y < 280; y++)
                {
                    for (int x = 0; x < 240; x++)
                    {
                        double ex = (x - cx) / 95, ey = (y - cy) / 120;
                        int grey = 235;
                        if (ex * ex + ey * ey < 1)
                        {
                            double ridge = Math.Sin(2 * Math.PI * (x * Math.Cos(turn) + y * Math.Sin(turn)) / period + phase);
                            grey = (int)Math.Max(0, Math.Min(255, 128 + 90 * ridge + s_random.Next(-20, 21)));
                        }
                        image.SetPixel(x, y, Color.FromArgb(grey, grey, grey));
                    }
                }
                ShellTest.PutFile(Path.Combine(reader, Guid.NewGuid().ToString("N") + ".png"), f => image.Save(f, ImageFormat.Png));
            }
        }
    }
}
