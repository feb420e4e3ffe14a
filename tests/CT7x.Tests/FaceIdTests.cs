using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    [Collection("Shell")]
    public class FaceIdTests : ShellTest
    {
        private static int s_frames;

        public FaceIdTests(ShellFixture shell) : base(shell, "CameraFolder")
        {
        }

        private static string CameraFolder
        {
            get { return Setting("CameraFolder"); }
        }

        private FaceIdPresenter Faces
        {
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<FaceIdPresenter>()); }
        }

        // One camera frame of a made face (FaceVerifyTests.MakeFace): kind picks the features; dx,
        // dy and seed make another frame of the same face.
        private static void PutFrame(int kind, int dx, int dy, int seed)
        {
            byte[,] face = FaceVerifyTests.MakeFace(kind, dx, dy, 1.0, new Random(seed));
            using (var frame = new Bitmap(240, 200))
            {
                for (int y = 0; y < 200; y++)
                    for (int x = 0; x < 240; x++)
                        frame.SetPixel(x, y, Color.FromArgb(face[y, x], face[y, x], face[y, x]));
                PutFile(Path.Combine(CameraFolder, string.Format("{0:D6}.png", ++s_frames)), f => frame.Save(f, ImageFormat.Png));
            }
        }

        // A new employee whose face is enrolled from the enrollment view; leaving the completion
        // view saves the template.
        private IEmployee EnrollFace(int kind)
        {
            IEmployee employee = AddEmployee("Face", UserValidationTypes.FaceScan);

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
            Assert.Single(PunchesToday(employee));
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

        [Fact]
        public void TouchOnDeleteOfTheFaceSettingsDeletesTheFaceScan()
        {
            IEmployee employee = EnrollFace(1);
            m_shell.Ui(() => Faces.EditEnrollEmployee(employee));
            FaceSettingsView view = m_shell.WaitForView<FaceSettingsView>();

            // A touch reaches the topmost control at the middle of the Delete button.
            Click(m_shell.Ui(() =>
            {
                Control delete = view.Controls.Find("delete", true)[0];
                return view.GetChildAtPoint(new Point(delete.Left + delete.Width / 2, delete.Top + delete.Height / 2));
            }));
            Yes(m_shell.WaitForView<AlertView>());

            bool? locked;
            Assert.False(m_shell.Ui(() => Faces.EmployeeHasEnrollments(employee, out locked)));
        }
    }
}
