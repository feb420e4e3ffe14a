using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using Xunit;

namespace CT7x.Tests
{
    [Collection("Shell")]
    public class FaceIdTests : IDisposable
    {
        private static int s_frames;
        private readonly ShellFixture m_shell;

        public FaceIdTests(ShellFixture shell)
        {
            m_shell = shell;
            Directory.CreateDirectory(CameraFolder);
            foreach (string file in Directory.GetFiles(CameraFolder))
                File.Delete(file);
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        public void Dispose()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
        }

        private static string CameraFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["CameraFolder"]); }
        }

        private FaceIdPresenter Faces
        {
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<FaceIdPresenter>()); }
        }

        // One camera frame of a made face (as in FaceVerifyTests): kind picks the features; dx, dy
        // and seed make another frame of the same face. Written aside, then moved in whole.
        private static void PutFrame(int kind, int dx, int dy, int seed)
        {
            var rnd = new Random(seed);
            string file = Path.Combine(CameraFolder, string.Format("{0:D6}", ++s_frames));
            using (var frame = new Bitmap(240, 200))
            {
                for (int y = 0; y < 200; y++)
                    for (int x = 0; x < 240; x++)
                    {
                        double fx = x - 120 - dx, fy = y - 100 - dy;
                        int v = 30;
                        if (fx * fx / (48 * 48) + fy * fy / (64 * 64) <= 1)
                        {
                            v = 180;
                            if (kind == 1 && fy < -40) v = 50;
                            if (kind == 2 && fy > 30) v = 90;
                            if (Math.Abs(Math.Abs(fx) - 18) < 9 && Math.Abs(fy + 27 + kind * 2) < 2) v = 70;
                            if (Math.Abs(fx) < 2 + kind && fy > -8 && fy < 12 + kind * 4) v = 120;
                            int mw = kind == 0 ? 18 : kind == 1 ? 8 : 13, my = kind == 1 ? 36 : 30;
                            if (Math.Abs(fx) < mw && Math.Abs(fy - my) < 3 + kind) v = 60;
                            if ((Math.Abs(fx) - 18) * (Math.Abs(fx) - 18) + (fy + 15) * (fy + 15) < 36) v = 25;
                        }
                        v = Math.Max(0, Math.Min(255, v + rnd.Next(-8, 9)));
                        frame.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                frame.Save(file + ".tmp", ImageFormat.Png);
            }
            File.Move(file + ".tmp", file + ".png");
        }

        // A new employee whose face is enrolled from the enrollment view; leaving the completion
        // view saves the template.
        private IEmployee EnrollFace(int kind)
        {
            IDataService store = RootWorkItem.Services.Get<IDataService>();
            IEmployee employee = EntityService.CreateEmployee();
            employee.EmployeeID = store.GetNextEmployeeID();
            employee.GUID = Guid.NewGuid();
            employee.LastName = "Face" + kind;
            employee.EmployeeClass = EntityService.RegularClass;
            employee.Environment = store.GetEnvironmentsByID(store.GetSystemInfo().GlobalEnvironmentID).First();
            employee.SupportedUserValidationTypes = UserValidationTypes.FaceScan;
            string badge, pin;
            store.AddEmployee(employee, null, out badge, out pin);

            m_shell.Ui(() => Faces.EnrollEmployee(employee));
            for (int i = 0; i < 18; i++)
                PutFrame(kind, i % 3 - 1, i % 2, i + 1);
            m_shell.WaitForView<FaceEnrollCompleteView>();
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            return employee;
        }

        [Fact]
        public void EnrolledFaceIsRecognisedAndClockedInWhenNothingIsChosen()
        {
            IEmployee employee = EnrollFace(0);

            m_shell.Ui(() => m_shell.Navigation.NavigateForward<PinEntryScanView>());
            PutFrame(0, 5, -4, 7);
            m_shell.WaitForView<SelectTransactionView>();
            Assert.Equal(employee.EmployeeID, m_shell.Ui(() => Faces.LastEmployeeFaceScan.EmployeeID));

            m_shell.WaitForView<PunchConfirmationView>();
            DateTime now = RootWorkItem.Services.Get<ITimeService>().GetCurrentTime();
            Assert.Single(RootWorkItem.Services.Get<IDataService>().GetPunchesByIDAndDate(employee.GetID(), now));
        }

        [Fact]
        public void FaceNobodyEnrolledIsNotIdentified()
        {
            EnrollFace(1);

            m_shell.Ui(() => m_shell.Navigation.NavigateForward<PinEntryScanView>());
            // Frames until one is matched: for 5 s after an identification none is.
            for (int i = 0; m_shell.Ui(() => Faces.FaceIdentifyStatus) != "Unknown face"; i++)
            {
                Assert.True(i < 100, "no frame matched");
                if (Directory.GetFiles(CameraFolder).Length == 0)
                    PutFrame(2, 0, 0, i);
                Thread.Sleep(100);
            }
            Assert.IsType<PinEntryScanView>(m_shell.Ui(() => m_shell.Navigation.CurrentView));
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TouchOnDeleteOfTheFaceSettingsDeletesTheFaceScan()
        {
            IEmployee employee = EnrollFace(1);
            m_shell.Ui(() => Faces.EditEnrollEmployee(employee));
            FaceSettingsView view = m_shell.WaitForView<FaceSettingsView>();

            // A touch reaches the topmost control at the middle of the Delete button.
            m_shell.Ui(() =>
            {
                Control delete = view.Controls.Find("delete", true)[0];
                Click(view.GetChildAtPoint(new Point(delete.Left + delete.Width / 2, delete.Top + delete.Height / 2)));
            });
            AlertView alert = m_shell.WaitForView<AlertView>();
            m_shell.Ui(() => Click(alert.Controls.Find("button2", true)[0]));

            bool? locked;
            Assert.False(m_shell.Ui(() => Faces.EmployeeHasEnrollments(employee, out locked)));
        }
    }
}
