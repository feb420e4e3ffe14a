namespace CT7x.Shell
{
    /// <summary>
    /// The buttons an alert shows. In the Yes/No layout button1 means No and button2 means Yes.
    /// </summary>
    public enum AlertViewButtons
    {
        None,
        OK,
        Back,
        YesNo
    }

    /// <summary>
    /// The colour scheme of an alert and of the header block. Black is the plain view look.
    /// </summary>
    public enum ViewColoring
    {
        Black,
        Red,
        Yellow,
        Green
    }

    /// <summary>
    /// The keypad TextEntryView shows.
    /// </summary>
    public enum TextEntryType
    {
        Lowercase,
        Uppercase,
        Numbers,
        Symbols
    }

    /// <summary>
    /// Whether a view shows its menu bar.
    /// </summary>
    public enum MenuState
    {
        Visible,
        Hidden
    }

    /// <summary>
    /// The network adapter a network settings screen edits.
    /// </summary>
    public enum AdapterType
    {
        LAN,
        WiFi
    }
}
