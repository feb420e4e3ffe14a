// Stand-in for the terminal's badge reader (the proximity/magnetic card reader and its driver; no
// package registry serves it). Badges are files: each file put in the folder named by the
// appSettings key "BadgeReaderFolder" (default Badges beside the program) holds one badge number.
// The reader looks at the folder a few times a second; for each file it raises BadgeRead on its
// own timer thread with the number and deletes the file. Files whose name starts with "." or ends
// with ".tmp" are left alone, so a writer can create one of those and rename it when done.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using OpenNETCF;

namespace CT7x.Device
{
    public class BadgeReader : IDisposable
    {
        private const int PollIntervalMs = 200;

        private readonly object m_lock = new object();
        private readonly object m_readLock = new object();
        private readonly string m_folder;
        private Timer m_timer;

        /// <summary>Raised on the reader's thread with the badge number of each badge presented.</summary>
        public event EventHandler<GenericEventArgs<string>> BadgeRead;

        public BadgeReader()
        {
            string folder = ConfigurationManager.AppSettings["BadgeReaderFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = "Badges";
            }
            m_folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }

        /// <summary>Starts reading badges (creates the folder when it is missing).</summary>
        public void Start()
        {
            lock (m_lock)
            {
                if (m_timer != null)
                {
                    return;
                }
                Directory.CreateDirectory(m_folder);
                m_timer = new Timer(delegate { ReadBadges(); }, null, 0, PollIntervalMs);
            }
        }

        public void Stop()
        {
            lock (m_lock)
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void ReadBadges()
        {
            // One pass at a time: a slow handler must not let the next tick read the same file.
            if (!Monitor.TryEnter(m_readLock))
            {
                return;
            }
            try
            {
                if (!Directory.Exists(m_folder))
                {
                    return;
                }
                var files = new DirectoryInfo(m_folder).GetFiles()
                    .Where(f => !f.Name.StartsWith(".") && !f.Name.EndsWith(".tmp", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(f => f.LastWriteTimeUtc);
                foreach (FileInfo file in files)
                {
                    string number;
                    try
                    {
                        number = File.ReadAllText(file.FullName).Trim();
                        if (number.Length == 0 && DateTime.UtcNow - file.LastWriteTimeUtc < TimeSpan.FromSeconds(2))
                        {
                            // Still being written; read it on a later pass.
                            continue;
                        }
                        File.Delete(file.FullName);
                    }
                    catch (IOException)
                    {
                        continue;
                    }
                    if (number.Length > 0)
                    {
                        BadgeRead.Fire(this, new GenericEventArgs<string>(number));
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_readLock);
            }
        }
    }
}
