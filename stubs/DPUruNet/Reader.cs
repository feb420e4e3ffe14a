// Stand-in for the fingerprint reader of the reader SDK (DPUruNet.Reader and ReaderCollection, not
// served by any package registry). The device is a folder named by the appSettings key
// "FingerprintReaderFolder" (default FingerprintReader beside the program): each image file put
// there (.png, .bmp, .jpg, .gif, .tif) is one touch. Capture returns the oldest one as a grey
// image and removes it, or reports a timed-out capture when none arrives in time. Write a touch
// under another name (e.g. .tmp) and rename it, or it is read once it is 100 ms old.
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace DPUruNet
{
    /// <summary>The readers attached: one, the folder the settings name.</summary>
    public class ReaderCollection : IDisposable
    {
        private readonly Reader[] m_readers;

        private ReaderCollection(Reader[] readers)
        {
            m_readers = readers;
        }

        public static ReaderCollection GetReaders()
        {
            string folder = ConfigurationManager.AppSettings["FingerprintReaderFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = "FingerprintReader";
            }
            return new ReaderCollection(new[] { new Reader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder)) });
        }

        public int Count
        {
            get { return m_readers.Length; }
        }

        public Reader this[int index]
        {
            get { return m_readers[index]; }
        }

        public void Dispose()
        {
            foreach (Reader reader in m_readers)
            {
                reader.Dispose();
            }
        }
    }

    public class ReaderStatus
    {
        internal ReaderStatus(Constants.ReaderStatuses status)
        {
            Status = status;
        }

        public Constants.ReaderStatuses Status { get; private set; }
    }

    public class Capabilities
    {
        internal Capabilities(int[] resolutions)
        {
            Resolutions = resolutions;
        }

        /// <summary>Supported resolutions in dots per inch, the highest first.</summary>
        public int[] Resolutions { get; private set; }
    }

    /// <summary>A captured image: grey levels (0 black .. 255 white), row by row.</summary>
    public class Fid
    {
        internal Fid(int width, int height, int resolution, byte[] pixels)
        {
            Width = width;
            Height = height;
            Resolution = resolution;
            Pixels = pixels;
        }

        internal int Width { get; private set; }
        internal int Height { get; private set; }
        internal int Resolution { get; private set; }
        internal byte[] Pixels { get; private set; }
    }

    public class CaptureResult
    {
        internal CaptureResult(Constants.ResultCode resultCode, Constants.CaptureQuality quality, Fid data)
        {
            ResultCode = resultCode;
            Quality = quality;
            Data = data;
        }

        public Constants.ResultCode ResultCode { get; private set; }
        public Constants.CaptureQuality Quality { get; private set; }
        public Fid Data { get; private set; }
    }

    public class SDKException : Exception
    {
        public SDKException(string message)
            : base(message)
        {
        }
    }

    public class Reader : IDisposable
    {
        private const int PollMilliseconds = 50;
        // A file younger than this may still be being written.
        private const int SettleMilliseconds = 100;
        // A touch whose grey levels vary less than this (standard deviation) shows no finger.
        private const double MinimumContrast = 8.0;
        private static readonly string[] s_imageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif", ".tif", ".tiff" };

        private readonly string m_folder;
        private readonly ManualResetEvent m_cancel = new ManualResetEvent(false);
        private bool m_open;
        private bool m_disposed;

        internal Reader(string folder)
        {
            m_folder = folder;
            Status = new ReaderStatus(Constants.ReaderStatuses.DP_STATUS_FAILURE);
            Capabilities = new Capabilities(new[] { 500 });
        }

        public ReaderStatus Status { get; private set; }

        public Capabilities Capabilities { get; private set; }

        /// <summary>Opening the reader makes its folder if it is not there yet.</summary>
        public Constants.ResultCode Open(Constants.CapturePriority priority)
        {
            CheckNotDisposed();
            Directory.CreateDirectory(m_folder);
            m_open = true;
            return Constants.ResultCode.DP_SUCCESS;
        }

        public Constants.ResultCode GetStatus()
        {
            CheckNotDisposed();
            Status = new ReaderStatus(m_open && Directory.Exists(m_folder)
                ? Constants.ReaderStatuses.DP_STATUS_READY
                : Constants.ReaderStatuses.DP_STATUS_FAILURE);
            return Constants.ResultCode.DP_SUCCESS;
        }

        /// <summary>A folder has nothing to calibrate.</summary>
        public Constants.ResultCode Calibrate()
        {
            CheckNotDisposed();
            return m_open ? Constants.ResultCode.DP_SUCCESS : Constants.ResultCode.DP_INVALID_DEVICE;
        }

        public Constants.ResultCode CancelCapture()
        {
            m_cancel.Set();
            return Constants.ResultCode.DP_SUCCESS;
        }

        /// <summary>
        /// Waits up to timeoutMilliseconds (a negative value waits until a touch or CancelCapture)
        /// for a touch. A missing folder is a device that has gone away.
        /// </summary>
        public CaptureResult Capture(Constants.Formats.Fid format, Constants.CaptureProcessing processing, int timeoutMilliseconds, int resolution)
        {
            CheckNotDisposed();
            m_cancel.Reset();
            int start = Environment.TickCount;
            while (true)
            {
                if (!m_open || !Directory.Exists(m_folder))
                {
                    return new CaptureResult(Constants.ResultCode.DP_INVALID_DEVICE, Constants.CaptureQuality.DP_QUALITY_TIMED_OUT, null);
                }

                byte[] touch = TakeTouch();
                if (touch != null)
                {
                    return ReadTouch(touch, resolution);
                }

                int wait = PollMilliseconds;
                if (timeoutMilliseconds >= 0)
                {
                    int left = timeoutMilliseconds - (Environment.TickCount - start);
                    if (left <= 0)
                    {
                        return new CaptureResult(Constants.ResultCode.DP_SUCCESS, Constants.CaptureQuality.DP_QUALITY_TIMED_OUT, null);
                    }
                    wait = Math.Min(wait, left);
                }
                if (m_cancel.WaitOne(wait))
                {
                    return new CaptureResult(Constants.ResultCode.DP_SUCCESS, Constants.CaptureQuality.DP_QUALITY_CANCELED, null);
                }
            }
        }

        public void Dispose()
        {
            m_disposed = true;
            m_open = false;
            m_cancel.Set();
        }

        private void CheckNotDisposed()
        {
            if (m_disposed)
            {
                throw new SDKException("The reader has been disposed.");
            }
        }

        /// <summary>The bytes of the oldest settled image file, which is removed; null when there is none.</summary>
        private byte[] TakeTouch()
        {
            DateTime settled = DateTime.UtcNow.AddMilliseconds(-SettleMilliseconds);
            var files = new DirectoryInfo(m_folder).GetFiles()
                .Where(f => s_imageExtensions.Contains(f.Extension.ToLowerInvariant()) && f.LastWriteTimeUtc <= settled)
                .OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name, StringComparer.Ordinal);
            foreach (FileInfo file in files)
            {
                try
                {
                    byte[] bytes = File.ReadAllBytes(file.FullName);
                    File.Delete(file.FullName);
                    return bytes;
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return null;
        }

        private static CaptureResult ReadTouch(byte[] touch, int resolution)
        {
            Fid fid;
            try
            {
                using (var stream = new MemoryStream(touch))
                using (var bitmap = new Bitmap(stream))
                {
                    fid = ToGrey(bitmap, resolution);
                }
            }
            catch (ArgumentException)
            {
                // Not an image the reader can make sense of: a failed read.
                return new CaptureResult(Constants.ResultCode.DP_FAILURE, Constants.CaptureQuality.DP_QUALITY_NO_FINGER, null);
            }

            double mean = fid.Pixels.Average(p => (double)p);
            double deviation = Math.Sqrt(fid.Pixels.Average(p => (p - mean) * (p - mean)));
            return new CaptureResult(Constants.ResultCode.DP_SUCCESS,
                deviation < MinimumContrast ? Constants.CaptureQuality.DP_QUALITY_NO_FINGER : Constants.CaptureQuality.DP_QUALITY_GOOD,
                fid);
        }

        private static Fid ToGrey(Bitmap bitmap, int resolution)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var argb = new byte[data.Stride * height];
            try
            {
                Marshal.Copy(data.Scan0, argb, 0, argb.Length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }

            var grey = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * data.Stride + x * 4;
                    grey[y * width + x] = (byte)((argb[i + 2] * 299 + argb[i + 1] * 587 + argb[i] * 114) / 1000);
                }
            }
            return new Fid(width, height, resolution, grey);
        }
    }
}
