// Stand-in for OpenNETCF.Media's tone and sound file player (not served by any package
// registry): the terminal has no speaker here, so each tone that would play is recorded as one
// line, "time<TAB>tone<TAB>frequency Hz<TAB>duration ms", and each sound file as "time<TAB>file
// <TAB>path", appended to the file named by the appSettings key "SoundLogPath" (default
// SoundLog.txt beside the program).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace OpenNETCF.Media
{
    public class Tone
    {
        /// <summary>Milliseconds.</summary>
        public int Duration { get; set; }

        /// <summary>Hertz.</summary>
        public int Frequency { get; set; }
    }

    public class SoundPlayer
    {
        private static readonly object s_lock = new object();

        private readonly string m_soundLocation;

        /// <summary>A player for one sound file.</summary>
        public SoundPlayer(string soundLocation)
        {
            m_soundLocation = soundLocation;
        }

        /// <summary>Plays the sound file.</summary>
        public void Play()
        {
            Record(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}\tfile\t{1}",
                DateTime.Now, m_soundLocation));
        }

        public static void PlayTone(Tone tone)
        {
            Record(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}\ttone\t{1} Hz\t{2} ms",
                DateTime.Now, tone.Frequency, tone.Duration));
        }

        private static void Record(string line)
        {
            string path = ConfigurationManager.AppSettings["SoundLogPath"];
            if (string.IsNullOrEmpty(path))
            {
                path = "SoundLog.txt";
            }
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            lock (s_lock)
            {
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
    }
}
