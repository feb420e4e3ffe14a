/*
 * Defines the shell's fixed color palette. Colors builds its own AlertColors and EmployeeColors
 * instances in its constructor and exposes them beside a flat list of screen colors. Every value
 * is set once in a constructor from fixed RGB triples. The top-level Colors properties have
 * private setters, so only the constructor sets them, while the alert and employee colors keep
 * public setters and any holder of the instance can change them.
 */
using System.Drawing;

namespace CT7x.Shell
{
    public class Colors
    {
      public Colors()
      {

        // Each Colors instance owns its own Alert and Employee objects, so changing a color on one
        // instance's Alert leaves other instances untouched.
        Alert = new AlertColors();
        Employee = new EmployeeColors();

        TextColor = Color.White;
        ViewBack = Color.Black;

        // Color.FromArgb with three arguments builds a fully opaque color; the leading zero in 022
        // is still decimal 22, since C# has no octal literals.
        ThemeColor = Color.FromArgb(022, 178, 255);
        MenuBackColor = Color.FromArgb(31, 31, 31);
        HeaderBackColor = Color.FromArgb(0, 0, 0);
        // SettingsTheme (208,139,56) and SettingsBar (207,139,56) are separate values one step
        // apart in red, and TotalsTile repeats SettingsBar's triple; ClockTile, EmployeeDetailTile
        // and MessagingMenuTile likewise share 52,134,208 as separate properties, so changing one
        // leaves the others as they are.
        SettingsTheme = Color.FromArgb(208, 139, 56);
        SettingsBar = Color.FromArgb(207, 139, 56);
        ClockTile = Color.FromArgb(052, 134, 208);
        TotalsTile = Color.FromArgb(207, 139, 056);
        TransferTile = Color.FromArgb(100, 191, 70);
        AmountsTile = Color.FromArgb(131, 111, 100);
        PINButtonFore = Color.White;
        PINButtonBack = Color.Black;
        EmployeeDetailTile = Color.FromArgb(052, 134, 208);
        MessagingMenuTile = Color.FromArgb(52, 134, 208);
        EmployeeDetailTileOffline = Color.FromArgb(70, 70, 70);
        EmployeeFilterTileNotAvailable = Color.FromArgb(70, 70, 70);
        EmployeeFilterTileNotAvailableText = Color.FromArgb(179, 179, 179);
        Disabled = Color.FromArgb(77, 77, 77);
        SettingsDisabledText = Color.FromArgb(232, 197, 156);
        
      }

      public AlertColors Alert { get; private set; }
      public EmployeeColors Employee { get; private set; }

      public Color TextColor { get; private set; }
      public Color ViewBack { get; private set; }
      public Color ThemeColor { get; private set; }
      public Color MenuBackColor { get; private set; }
      public Color HeaderBackColor { get; private set; }
      public Color SettingsTheme { get; private set; }
      public Color ClockTile { get; private set; }
      public Color TotalsTile { get; private set; }
      public Color TransferTile { get; private set; }
      public Color AmountsTile { get; private set; }
      public Color PINButtonFore { get; private set; }
      public Color PINButtonBack { get; private set; }
      public Color EmployeeDetailTile { get; private set; }
      public Color EmployeeDetailTileOffline { get; private set; }
      public Color EmployeeFilterTileNotAvailable { get; private set; }
      public Color EmployeeFilterTileNotAvailableText { get; private set; }
      public Color SettingsBar { get; private set; }
      public Color Disabled { get; private set; }
      public Color SettingsDisabledText { get; private set; }
      public Color MessagingMenuTile { get; private set; }
    }

    public class AlertColors
    {
      public AlertColors()
      {
        // Each alert kind has three shades that darken from Back to Band to Select; for errors the
        // red channel falls 255, 185, 140.
        ErrorBack = Color.FromArgb(255, 22, 0);
        ErrorBand = Color.FromArgb(185, 17, 0);
        ErrorSelect = Color.FromArgb(140, 12, 0);

        WarnBack = Color.FromArgb(255, 192, 0);
        WarnBand = Color.FromArgb(215, 162, 0);
        WarnSelect = Color.FromArgb(208, 142, 0);

        SuccessBack = Color.FromArgb(108, 185, 28);
        SuccessBand = Color.FromArgb(0, 152, 0);
        SuccessSelect = Color.FromArgb(0, 125, 0);
      }
      public Color ErrorBack { get; set; }
      public Color ErrorBand { get; set; }
      public Color ErrorSelect { get; set; }
      public Color WarnBack { get; set; }
      public Color WarnBand { get; set; }
      public Color WarnSelect { get; set; }
      public Color SuccessBack { get; set; }
      public Color SuccessBand { get; set; }
      public Color SuccessSelect { get; set; }
    }

    public class EmployeeColors 
    {
      public EmployeeColors()
      {
        In = Color.FromArgb(089, 204, 047);
        Out = Color.FromArgb(255, 036, 014);
        Offline = Color.FromArgb(163, 163, 163);
      }
      public Color In { get; set; }
      public Color Out { get; set; }
      public Color Offline { get; set; }
    }
}
