// Stand-in for Ralnenex.FaceReader's camera (the face reader's camera library, not served by any
// package registry). The camera is a folder named by the appSettings key "CameraFolder" (default
// "Camera" beside the program): each image file put there is one frame. Frames are taken oldest
// first and the file is removed once taken.
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ralnenex.FaceReader
{
    public class Camera
    {
        private static readonly string[] s_imageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

        private readonly string m_folder;

        public Camera()
        {
            string folder = ConfigurationManager.AppSettings["CameraFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = "Camera";
            }
            m_folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }

        /// <summary>
        /// The next frame as a BitmapPool bitmap (free it with BitmapPool.Instance.Free), or null
        /// when no frame is waiting or the newest file cannot be read yet (still being written).
        /// </summary>
        public Bitmap GetFrame()
        {
            if (!Directory.Exists(m_folder))
            {
                return null;
            }
            FileInfo file = new DirectoryInfo(m_folder).GetFiles()
                .Where(f => s_imageExtensions.Contains(f.Extension.ToLowerInvariant()))
                .OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name)
                .FirstOrDefault();
            if (file == null)
            {
                return null;
            }

            Bitmap frame;
            try
            {
                using (MemoryStream data = new MemoryStream(File.ReadAllBytes(file.FullName)))
                using (Image image = Image.FromStream(data))
                {
                    frame = BitmapPool.Instance.Get(image.Width, image.Height);
                    using (Graphics g = Graphics.FromImage(frame))
                    {
                        // A reused bitmap is overwritten whole, transparent parts included.
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.DrawImage(image, 0, 0, image.Width, image.Height);
                    }
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            file.Delete();
            return frame;
        }

        /// <summary>The frame as grey levels, [row, column], as the face engine takes it.</summary>
        public static byte[,] GetGrayImage(Bitmap frame)
        {
            int width = frame.Width;
            int height = frame.Height;
            BitmapData bits = frame.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly,
                                             PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[bits.Stride * height];
            Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
            frame.UnlockBits(bits);

            byte[,] gray = new byte[height, width];
            for (int y = 0; y < height; y++)
            {
                int row = y * bits.Stride;
                for (int x = 0; x < width; x++)
                {
                    // Bytes are blue, green, red, alpha.
                    int i = row + x * 4;
                    gray[y, x] = (byte)((pixels[i + 2] * 299 + pixels[i + 1] * 587 + pixels[i] * 114) / 1000);
                }
            }
            return gray;
        }
    }
}
