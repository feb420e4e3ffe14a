using System;
using FaceID;
using Xunit;

namespace CT7x.Tests
{
    public class FaceVerifyTests
    {
        // A made grey face, 240 x 200: an oval on a dark ground with eyes, brows, nose and mouth.
        // Kind picks the features; dx, dy, scale and noise make another frame of the same face.
        internal static byte[,] MakeFace(int kind, int dx = 0, int dy = 0, double scale = 1.0, Random noise = null)
        {
            var img = new byte[200, 240];
            double cx = 120 + dx, cy = 100 + dy, s = scale;
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 240; x++)
                {
                    double fx = (x - cx) / s, fy = (y - cy) / s;
                    int v = 30;
                    if (fx * fx / (48 * 48) + fy * fy / (64 * 64) <= 1)
                    {
                        v = 180;
                        if (kind == 1 && fy < -40) v = 50;                                     // hair
                        if (kind == 2 && fy > 30) v = 90;                                      // beard
                        if (Math.Abs(Math.Abs(fx) - 18) < 9 && Math.Abs(fy + 27 + kind * 2) < 2) v = 70; // brows
                        if (Math.Abs(fx) < 2 + kind && fy > -8 && fy < 12 + kind * 4) v = 120;  // nose
                        int mw = kind == 0 ? 18 : kind == 1 ? 8 : 13, my = kind == 1 ? 36 : 30;
                        if (Math.Abs(fx) < mw && Math.Abs(fy - my) < 3 + kind) v = 60;         // mouth
                        if ((Math.Abs(fx) - 18) * (Math.Abs(fx) - 18) + (fy + 15) * (fy + 15) < 36) v = 25; // eyes
                    }
                    img[y, x] = (byte)Math.Max(0, Math.Min(255, v + (noise == null ? 0 : noise.Next(-8, 9))));
                }
            return img;
        }

        [Fact]
        public void DetectFindsTheFaceAndItsEyes()
        {
            using (var verify = new FaceVerify(3))
            {
                FaceLayout face;
                EyesLayout eyes;
                Assert.Equal(HWFR_ErrorCode.HW_OK, verify.Detect(MakeFace(0), true, out face, out eyes));
                Assert.InRange(face.Left, 66, 80);
                Assert.InRange(face.Right, 160, 174);
                Assert.InRange(eyes.LeftX, 100, 104);
                Assert.InRange(eyes.RightX, 136, 140);
                Assert.InRange(eyes.LeftY, 83, 87);
            }
        }

        [Fact]
        public void FlatImageHasNoFace()
        {
            var flat = new byte[200, 240];
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 240; x++)
                    flat[y, x] = 128;
            using (var verify = new FaceVerify(3))
            {
                FaceLayout face;
                EyesLayout eyes;
                Assert.Equal(HWFR_ErrorCode.HW_INVALID, verify.Detect(flat, false, out face, out eyes));
            }
        }

        [Fact]
        public void EnrolledFacesAreRecognisedAsTheirOwnersFromStoredTemplates()
        {
            using (var verify = new FaceVerify(3))
            {
                var cells = new FaceTemplateCell[2];
                for (int i = 0; i < 2; i++)
                {
                    var cell = new FaceTemplateCell(i, 0, new byte[verify.MaxTemplateBufferSize]);
                    Assert.Equal(HWFR_ErrorCode.HW_OK, verify.AddTemplate(MakeFace(i), ref cell));
                    // Rebuilt from the stored bytes, as FaceIdStorageService does.
                    cells[i] = new FaceTemplateCell(i, cell.FaceNumber, cell.Template);
                    cell.Dispose();
                }

                FaceComparisonResult answer;
                Assert.Equal(HWFR_ErrorCode.HW_OK, verify.Recognize(MakeFace(0, 5, -4, 1.08, new Random(7)), cells, out answer));
                Assert.Equal(0, answer.Owner);
                Assert.Equal(HWFR_ErrorCode.HW_OK, verify.Recognize(MakeFace(1, -9, 6, 0.9, new Random(3)), cells, out answer));
                Assert.Equal(1, answer.Owner);
                // A face nobody enrolled is not recognised.
                Assert.Equal(HWFR_ErrorCode.HW_FAIL, verify.Recognize(MakeFace(2), cells, out answer));
                foreach (var cell in cells)
                    cell.Dispose();
            }
        }
    }
}
