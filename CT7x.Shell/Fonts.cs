/*
 * Builds the shell's fixed set of GDI+ fonts from four Segoe WP families held in the internal name
 * constants. The Fonts constructor creates every font once, including a nested AlertFonts instance
 * reached through Alerts, so each Fonts instance owns its own Font objects and every caller
 * sharing that instance shares them. Weight comes only from the family name: every style that is
 * passed is FontStyle.Regular, and the bold and light variants pick the SemiBold or Light family
 * instead. Most standard fonts have public setters and can be swapped at runtime, while the
 * screen-saver, message-button, alert and legacy fonts can only be set here.
 */
using System;
using System.Drawing;

namespace CT7x.Shell
{
  public class Fonts
  {
    /// <summary>
    /// These constants are internal, so other code in the assembly can name the same families;
    /// AlertFonts spells the family strings out instead, so renaming a constant does not change the
    /// alert fonts.
    /// </summary>
    internal const String FontNormal = "Segoe WP";
    internal const String FontLight = "Segoe WP Light";
    internal const String FontSemiLight = "Segoe WP SemiLight";
    internal const String FontSemiBold = "Segoe WP SemiBold";

    public Fonts()
    {
      // HomeViewTime (SemiLight 146) and ScreenSaverTime (SemiLight 148) are separate objects two
      // points apart, so resizing one clock leaves the other as it is.
      HomeViewTime = new Font(FontSemiLight, 146, FontStyle.Regular);
      HomeViewDate = new Font(FontLight, 42, FontStyle.Regular);
      HomeAMPM = new Font(FontNormal, 24, FontStyle.Regular);
      TileText = new Font(FontNormal, 13, FontStyle.Regular);
      PINButtonPrimary = new Font(FontNormal, 26, FontStyle.Regular);
      PINButtonSecondary = new Font(FontNormal, 12, FontStyle.Regular);
      PinEntryTime = new Font(FontSemiLight, 96, FontStyle.Regular);
      PinEntryAMPM = new Font(FontNormal, 20, FontStyle.Regular);
      // The small pair fits the clock beside the face-scan picture (a 200x180 time label and a
      // 38x32 AM/PM label).
      PinEntryTimeSmall = new Font(FontSemiLight, 54, FontStyle.Regular);
      PinEntryAMPMSmall = new Font(FontNormal, 16, FontStyle.Regular);
      // PinDisplay8 and PinDisplay10 differ only in size, 64 against 36.
      PinDisplay8 = new Font(FontLight, 64, FontStyle.Regular);
      PinDisplay10 = new Font(FontLight, 36, FontStyle.Regular);
      PinCredentialPrompt = new Font(FontNormal, 16, FontStyle.Regular);
      HeaderBlockPrimary = new Font(FontNormal, 23, FontStyle.Regular);
      HeaderBlockSecondary = new Font(FontNormal, 20, FontStyle.Regular);
      GeneralButton = new Font(FontNormal, 12, FontStyle.Regular);
      EmployeeDetailsTiles = new Font(FontNormal, 14, FontStyle.Regular);
      EmployeeDetailsButton = new Font(FontSemiBold, 14, FontStyle.Regular);

      EmployeeListFirstName = new Font(FontNormal, 14, FontStyle.Regular);
      EmployeeListLastName = new Font(FontNormal, 16, FontStyle.Regular);
      EmployeeFilterLetterTile = new Font(FontSemiBold, 26, FontStyle.Regular);
      EmployeeFilterTitle = new Font(FontSemiLight, 50, FontStyle.Regular);
      CalendarDate = new Font(FontNormal, 14, FontStyle.Regular);
      CalendarDOW = new Font(FontSemiLight, 14, FontStyle.Regular);
      CalendarMonth = new Font(FontSemiBold, 14, FontStyle.Regular);
      // DayTileDay, DayTileDate and PunchTimeList are built with the same family and size, 24, yet
      // each is its own Font object, so replacing one through its setter leaves the others
      // unchanged.
      DayTileDay = new Font(FontNormal, 24, FontStyle.Regular);
      DayTileDate = new Font(FontNormal, 24, FontStyle.Regular);
      PunchTimeList = new Font(FontNormal, 24, FontStyle.Regular);
      PunchListHeaders = new Font(FontSemiBold, 14, FontStyle.Regular);
      PageInstructions = new Font(FontNormal, 18, FontStyle.Regular);
      // At 78, NumericSelectorPrimary is the largest font apart from the 146, 148 and 96 point
      // time fonts.
      NumericSelectorPrimary = new Font(FontNormal, 78, FontStyle.Regular);
      NumericSelectorSecondary = new Font(FontNormal, 24, FontStyle.Regular);
      SettingsText = new Font(FontNormal, 14, FontStyle.Regular);
      SettingsTextBold = new Font(FontSemiBold, 18, FontStyle.Regular);
      SettingsCurrentValue = new Font(FontNormal, 32, FontStyle.Regular);
      SettingsCurrentValueLabel = new Font(FontNormal, 18, FontStyle.Regular);
      SettingsButton = new Font(FontNormal, 12, FontStyle.Regular);
      MessageButtonText = new Font(FontNormal, 14, FontStyle.Regular);
      ScreenSaverTime = new Font(FontSemiLight, 148, FontStyle.Regular);
      ScreenSaverDate = new Font(FontSemiLight, 34, FontStyle.Regular);
      ScreenSaverAMPM = new Font(FontNormal, 24, FontStyle.Regular);

      // Alerts is built here, between the standard and legacy fonts, and its setter is private, so
      // the alert font set cannot be replaced after construction; only its own constructor fills
      // it.
      Alerts = new AlertFonts();

      // The legacy fonts use the two-argument constructor and pass no style, so, as with the
      // standard fonts, Bold in a name means the SemiBold family and Light means the Light family.
      Normal64pt = new Font(FontNormal, 64);
      Bold64pt = new Font(FontSemiBold, 64);
      Normal48pt = new Font(FontNormal, 48);
      Bold48pt = new Font(FontSemiBold, 48);
      Normal40pt = new Font(FontNormal, 40);

      Normal35pt = new Font(FontNormal, 35);
      Normal36pt = new Font(FontNormal, 36);
      Bold36pt = new Font(FontSemiBold, 36);
      Normal28pt = new Font(FontNormal, 28);
      Bold28pt = new Font(FontSemiBold, 28);
      Normal24pt = new Font(FontNormal, 24);
      Bold24pt = new Font(FontSemiBold, 24);
      Normal22pt = new Font(FontNormal, 22);
      Normal20pt = new Font(FontNormal, 20);
      Bold16pt = new Font(FontSemiBold, 16);
      Bold20pt = new Font(FontSemiBold, 20);
      Normal18pt = new Font(FontNormal, 18);
      Normal16pt = new Font(FontNormal, 16);
      Normal14pt = new Font(FontNormal, 14);
      Normal12pt = new Font(FontNormal, 12);
      Light16pt = new Font(FontLight, 16);
      Light20pt = new Font(FontLight, 20);
    }

    #region Shell Standard Fonts

    public AlertFonts Alerts { get; private set; }
    /// <summary>
    /// The setters from here through SettingsButton are public, so a screen can swap in a different
    /// Font for everyone sharing this instance.
    /// </summary>
    public Font GeneralButton { get; set; }
    public Font HomeViewTime { get; set; }
    public Font HomeViewDate { get; set; }
    public Font HomeAMPM { get; set; }
    public Font TileText { get; set; }
    public Font PINButtonPrimary { get; set; }
    public Font PINButtonSecondary { get; set; }
    public Font PinEntryTime { get; set; }
    public Font PinEntryAMPM { get; set; }
    public Font PinEntryTimeSmall { get; set; }
    public Font PinEntryAMPMSmall { get; set; }
    public Font PinDisplay8 { get; set; }
    public Font PinDisplay10 { get; set; }
    public Font PinCredentialPrompt { get; set; }
    public Font HeaderBlockPrimary { get; set; }
    public Font HeaderBlockSecondary { get; set; }
    public Font EmployeeDetailsTiles { get; set; }
    public Font EmployeeDetailsButton { get; set; }
    public Font EmployeeListFirstName { get; set; }
    public Font EmployeeListLastName { get; set; }
    public Font EmployeeFilterLetterTile { get; set; }
    public Font EmployeeFilterTitle { get; set; }
    public Font CalendarDate { get; set; }
    public Font CalendarDOW { get; set; }
    public Font CalendarMonth { get; set; }
    public Font DayTileDay { get; set; }
    public Font DayTileDate { get; set; }
    public Font PunchTimeList { get; set; }
    public Font PunchListHeaders { get; set; }
    public Font PageInstructions { get; set; }
    public Font NumericSelectorPrimary { get; set; }
    public Font NumericSelectorSecondary { get; set; }
    public Font SettingsText { get; set; }
    public Font SettingsTextBold { get; set; }
    public Font SettingsCurrentValue { get; set; }
    public Font SettingsCurrentValueLabel { get; set; }
    public Font SettingsButton { get; set; }
    /// <summary>
    /// From MessageButtonText on, setters are private, so these four keep the fonts made in the
    /// constructor.
    /// </summary>
    public Font MessageButtonText { get; private set; }
    public Font ScreenSaverTime { get; private set; }
    public Font ScreenSaverDate { get; private set; }
    public Font ScreenSaverAMPM { get; private set; }

    #endregion

    #region Legacy CT7x Fonts

    /// <summary>
    /// Every legacy font has a private setter and is fixed at the size in its name, for example
    /// Bold28pt is SemiBold at 28.
    /// </summary>
    public Font Normal64pt { get; private set; }
    public Font Bold64pt { get; private set; }
    public Font Normal48pt { get; private set; }
    public Font Bold48pt { get; private set; }
    public Font Normal40pt { get; private set; }
    public Font Normal35pt { get; private set; }

    public Font Normal36pt { get; private set; }
    public Font Bold36pt { get; private set; }
    public Font Normal28pt { get; private set; }
    public Font Bold28pt { get; private set; }
    public Font Normal24pt { get; private set; }
    public Font Bold24pt { get; private set; }
    public Font Normal22pt { get; private set; }
    public Font Normal20pt { get; private set; }
    public Font Bold16pt { get; private set; }
    public Font Bold20pt { get; private set; }
    public Font Normal18pt { get; private set; }
    public Font Normal16pt { get; private set; }
    public Font Normal14pt { get; private set; }
    public Font Normal12pt { get; private set; }
    public Font Light16pt { get; private set; }
    public Font Light20pt { get; private set; }

    #endregion
  }

  /// <summary>
  /// Font set exposed as Fonts.Alerts; it is built once by the Fonts constructor, and its
  /// properties can be set only from its own constructor.
  /// </summary>
  public class AlertFonts
  {
    public AlertFonts()
    {
      ButtonText = new Font("Segoe WP SemiBold", 12);
      Text = new Font("Segoe WP", 18);
      ButtonText = new Font("Segoe WP", 18);
      // Large and small variants differ by size and, for the secondary pair, also by family:
      // SecondaryTextLarge is SemiBold 26 while SecondaryTextSmall is plain Segoe WP 20.
      PrimaryTextLarge = new Font("Segoe WP SemiBold", 28);
      PrimaryTextSmall = new Font("Segoe WP SemiBold", 24);
      SecondaryTextLarge = new Font("Segoe WP SemiBold", 26);
      SecondaryTextSmall = new Font("Segoe WP", 20);
      // Title, at SemiBold 32, is the largest alert font.
      Title = new Font("Segoe WP SemiBold", 32);
    }

    public Font ButtonText { get; private set; }
    public Font Text { get; private set; }
    public Font PrimaryTextLarge { get; private set; }
    public Font SecondaryTextSmall { get; private set; }
    public Font Title { get; private set; }
    public Font SecondaryTextLarge { get; private set; }
    public Font PrimaryTextSmall { get; private set; }
  }
}
