// Stand-in for OpenNETCF.WindowsCE.MemoryManagement (not served by any package registry): the
// device memory figures, taken from the machine's real ones (/proc/meminfo for memory, the drive
// that holds the program for storage).
using System;
using System.IO;

namespace OpenNETCF.WindowsCE
{
    public static class MemoryManagement
    {
        /// <summary>Percentage of physical memory in use (0-100).</summary>
        public static int MemoryLoad
        {
            get
            {
                long total = 0;
                long available = -1;
                long free = 0;
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    // Lines look like "MemTotal:       16318460 kB".
                    string[] parts = line.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2)
                    {
                        continue;
                    }
                    switch (parts[0])
                    {
                        case "MemTotal":
                            total = long.Parse(parts[1]);
                            break;
                        case "MemAvailable":
                            available = long.Parse(parts[1]);
                            break;
                        case "MemFree":
                            free = long.Parse(parts[1]);
                            break;
                    }
                }
                if (available < 0)
                {
                    available = free;
                }
                return total == 0 ? 0 : (int)((total - available) * 100 / total);
            }
        }

        /// <summary>Size of the storage that holds the program, in kilobytes.</summary>
        public static int SystemStorageMemory
        {
            get
            {
                DriveInfo drive = new DriveInfo(AppDomain.CurrentDomain.BaseDirectory);
                return (int)Math.Min(drive.TotalSize / 1024, int.MaxValue);
            }
        }
    }
}
