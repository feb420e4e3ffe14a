/*
 * Drives face identification through the running shell by writing made grey faces as PNG frames
 * into the camera folder. MakeFace draws a synthetic face whose features depend on kind, and
 * PutFrame turns it into a numbered bitmap. EnrollFace feeds 18 slightly shifted frames to the
 * enrollment view and then returns home. Tests then open the PIN entry scan view and check which
 * view follows and which employee FaceIdPresenter last matched. Other tests build a template with
 * FaceVerify itself and deliver it through a host sync file, check that an unknown face is not
 * identified, and delete a face scan from the face settings view.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CT7x.Shell;
using FaceID;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Shares the "Shell" collection, so these tests run one at a time against the single shell
    /// fixture.
    /// </summary>
    [Collection("Shell")]
    public class FaceIdTests : ShellTest
    {
        /// <summary>
        /// Numbers frame files across all tests so each frame gets a new file name, zero-padded to
        /// six digits; the twelfth frame is 000012.png.
        /// </summary>
        private static int s_frames;

        public FaceIdTests(ShellFixture shell) : base(shell, "CameraFolder")
        {
        }

        // A made grey face, 240 x 200: an oval on a dark ground with eyes, brows, nose and mouth.
        // Kind picks the features; dx, dy, scale and noise make another frame of the same face.
        private static byte[,] MakeFace(int kind, int dx = 0, int dy = 0, double scale = 1.0, Random noise = null)
        {
            // Indexed [row, column], so the height of 200 comes first.
            var img = new byte[200, 240];
            double cx = 120 + dx, cy = 100 + dy, s = scale;
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 240; x++)
                {
                    // Offset from the shifted centre, divided by scale, so a larger scale enlarges
                    // every feature.
                    double fx = (x - cx) / s, fy = (y - cy) / s;
                    int v = 30;
                    // Tests for a point inside an ellipse 48 wide and 64 high in face units. For
                    // example, pixel (168, 100) with default arguments gives fx = 48 and fy = 0,
                    // which lies on the edge.
                    if (fx * fx / (48 * 48) + fy * fy / (64 * 64) <= 1)
                    {
                        v = 180;
                        if (kind == 1 && fy < -40) v = 50;                                     // hair
                        if (kind == 2 && fy > 30) v = 90;                                      // beard
                        if (Math.Abs(Math.Abs(fx) - 18) < 9 && Math.Abs(fy + 27 + kind * 2) < 2) v = 70; // brows
                        if (Math.Abs(fx) < 2 + kind && fy > -8 && fy < 12 + kind * 4) v = 120;  // nose
                        // Mouth half-width and row depend on kind: kind 0 is widest at 18, kind 1
                        // is narrowest at 8 and sits lower at 36, and other kinds use 13 and 30.
                        int mw = kind == 0 ? 18 : kind == 1 ? 8 : 13, my = kind == 1 ? 36 : 30;
                        if (Math.Abs(fx) < mw && Math.Abs(fy - my) < 3 + kind) v = 60;         // mouth
                        // Tested last, so an eye pixel overrides anything set above. Each eye is a
                        // circle of radius 6 centred at fx = ±18, fy = -15.
                        if ((Math.Abs(fx) - 18) * (Math.Abs(fx) - 18) + (fy + 15) * (fy + 15) < 36) v = 25; // eyes
                    }
                    // Adds noise in [-8, 8] (the upper bound of Next is exclusive) and clamps the
                    // result to byte range.
                    img[y, x] = (byte)Math.Max(0, Math.Min(255, v + (noise == null ? 0 : noise.Next(-8, 9))));
                }
            return img;
        }

        private static string CameraFolder
        {
            get { return Setting("CameraFolder"); }
        }

        private FaceIdPresenter Faces
        {
            // Resolved on the UI thread through m_shell.Ui; GetOrAdd returns the registered
            // presenter or adds one.
            get { return m_shell.Ui(() => RootWorkItem.Services.GetOrAdd<FaceIdPresenter>()); }
        }

        // One camera frame of a made face (MakeFace): kind picks the features; dx, dy and seed make
        // another frame of the same face.
        private static void PutFrame(int kind, int dx, int dy, int seed)
        {
            byte[,] face = MakeFace(kind, dx, dy, 1.0, new Random(seed));
            // The same 240 x 200 size as MakeFace; each grey value is copied into R, G and B.
            using (var frame = new Bitmap(240, 200))
            {
                for (int y = 0; y < 200; y++)
                    for (int x = 0; x < 240; x++)
                        frame.SetPixel(x, y, Color.FromArgb(face[y, x], face[y, x], face[y, x]));
                PutFile(Path.Combine(CameraFolder, string.Format("{0:D6}.png", ++s_frames)), f => frame.Save(f, ImageFormat.Png));
            }
        }

        // Frames of a face of the kind until done: for 5 s after an identification none is matched.
        private void ScanUntil(Func<bool> done, int kind)
        {
            // Polls at most 100 times, 100 ms apart, so a scan gives up after about 10 s. This
            // outlasts the 5 s no-match period after an identification.
            for (int i = 0; !done(); i++)
            {
                Assert.True(i < 100, "no frame matched");
                // A new frame is written only once the folder is empty, so frames do not pile up;
                // seed i gives each one fresh noise.
                if (Directory.GetFiles(CameraFolder).Length == 0)
                    PutFrame(kind, 0, 0, i);
                Thread.Sleep(100);
            }
        }

        // A new employee whose face is enrolled from the enrollment view; leaving the completion
        // view saves the template.
        private IEmployee EnrollFace(int kind)
        {
            IEmployee employee = AddEmployee("Face", UserValidationTypes.FaceScan);

            m_shell.Ui(() => Faces.EnrollEmployee(employee));
            // dx cycles through -1, 0, 1 and dy alternates 0, 1, so enrollment sees slightly
            // shifted copies of one face.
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
            // No transaction is chosen on the select view, yet exactly one punch is stored for
            // today.
            Assert.Single(PunchesToday(employee));
        }

        [Fact]
        public void AFaceTemplateSyncedFromTheHostRecognisesItsSupervisorWithEnrollShown()
        {
            // A template made from a frame of face kind 3 (enrolled by no other test), as face
            // enrollment makes one, held by the host for a supervisor of its own.
            byte[] template;
            using (var verify = new FaceVerify())
            {
                byte[,] gray = MakeFace(3);
                FaceLayout face;
                EyesLayout eyes;
                // Detect on the unshifted, noise-free face fills eyes, which AddTemplate then
                // takes.
                Assert.Equal(HWFR_ErrorCode.HW_OK, verify.Detect(gray, true, out face, out eyes));
                // The cell's buffer is sized to the matcher's maximum template size; AddTemplate
                // fills the cell through ref.
                var cell = new FaceTemplateCell(0, 0, new byte[verify.MaxTemplateBufferSize]);
                Assert.Equal(HWFR_ErrorCode.HW_OK, verify.AddTemplate(gray, eyes, ref cell));
                template = cell.Template;
            }
            string pin = NextPIN();
            string hostData = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N") + ".xml");
            // The host file names this terminal by its serial number. It holds one supervisor
            // employee, ID 900, allowed face scan, and that template in base64 as FaceNumber 1.
            new XElement("Host", new XElement("Terminals", new XElement("Terminal", Store.GetSystemInfo().DeviceSerialNumber)), new XElement("DataStore",
                new XElement("Employees", new XElement("Employee",
                    new XElement("EmployeeID", 900), new XElement("GUID", Guid.NewGuid()), new XElement("EmployeePIN", pin),
                    new XElement("LastName", "Host" + pin), new XElement("EmployeeClass", new XElement("EmployeeClassID", EntityService.SupervisorClass.EmployeeClassID)),
                    new XElement("SupportedUserValidationTypes", (int)UserValidationTypes.FaceScan))),
                new XElement("FaceTemplates", new XElement("FaceIdTemplate",
                    new XElement("EmployeeID", 900), new XElement("FaceNumber", 1), new XElement("Template", Convert.ToBase64String(template))))))
                .Save(hostData);
            try
            {
                SyncNow(hostData);
            }
            finally
            {
                // Removes the host file even when the sync throws.
                File.Delete(hostData);
            }

            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            m_shell.Ui(() => m_shell.Navigation.NavigateForward<PinEntryScanView>());
            ScanUntil(() => m_shell.Ui(() => m_shell.Navigation.CurrentView) is SelectTransactionView, 3);
            SelectTransactionView view = m_shell.WaitForView<SelectTransactionView>();
            Assert.Equal(pin, m_shell.Ui(() => Faces.LastEmployeeFaceScan.EmployeePIN));
            // A supervisor matched by face sees the enroll tile; the private field is read through
            // Field on the UI thread.
            Assert.True(m_shell.Ui(() => Field<Control>(view, "mTileEnrollMenu").Visible));
        }

        [Fact]
        public void FaceNobodyEnrolledIsNotIdentified()
        {
            EnrollFace(1);

            m_shell.Ui(() => m_shell.Navigation.NavigateForward<PinEntryScanView>());
            // Kind 2 differs from the enrolled kind 1, so scanning continues until the presenter
            // reports "Unknown face".
            ScanUntil(() => m_shell.Ui(() => Faces.FaceIdentifyStatus) == "Unknown face", 2);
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
            // Deleting asks for confirmation first; Yes answers the alert.
            Yes(m_shell.WaitForView<AlertView>());

            bool? locked;
            // Only the return value is checked; locked is not.
            Assert.False(m_shell.Ui(() => Faces.EmployeeHasEnrollments(employee, out locked)));
        }
    }
}
