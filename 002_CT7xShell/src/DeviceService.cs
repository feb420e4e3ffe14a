using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using OpenNETCF.WindowsCE.Input;
using OpenNETCF.WindowsCE.Extensions;

using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using OpenNETCF.IoC;

using PC600.Infrastructure;

namespace CT7x.Shell
{
    class DeviceService
    {
        #region Native Function Calls

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(
           uint uiAction,
           uint uiParam,
           ref int pvParam,
           uint fWinIni);

        [DllImport("coredll.dll")]
        static extern int AddFontResource(string lpszFilename);

        #endregion

        #region Constants

        const uint SPI_SETFONTSMOOTHING = 0x004B;
        const uint SPI_UPDATEINI = 0x0001;

        private const string SCREEN_TAP = @"ControlPanel\Volume";
        private const string SCREEN = "Screen";

        #endregion

        /// <summary>
        /// All three device settings are applied every time an instance is constructed.
        /// </summary>
        public DeviceService()
        {
            LoadLocalFonts();
            SetClearType();
            MakeScreenTapsSilent();
        }

        static void SetClearType()
        {
            int i = 0x0000;
            // SPI_UPDATEINI writes the setting to the user profile so it outlasts this call; the
            // return value is not checked.
            SystemParametersInfo(SPI_SETFONTSMOOTHING, 0x0001, ref i, SPI_UPDATEINI);
        }

        static void LoadLocalFonts()
        {
            string dir = Path.GetDirectoryName(Assembly.GetCallingAssembly().GetName().CodeBase);
            // Only .ttf files directly in the assembly's directory are added; a font that fails to
            // load is skipped without notice.
            foreach (var file in Directory.GetFiles(dir, "*.ttf"))
            {
                AddFontResource(file);
            }
        }

        static void MakeScreenTapsSilent()
        {
            // Opened for writing; if the key is absent, nothing is changed.
            using (var key = Registry.CurrentUser.OpenSubKey(SCREEN_TAP, true))
            {
                if (key != null)
                {
                    key.SetValue(SCREEN, 0x10000);
                    // Flush commits the value to the registry store now rather than at some later
                    // point.
                    key.Flush();
                }
            }
        }
    }
}
