namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Result of one connection test, shown by TestMetroButton.UpdateTestState.
    /// </summary>
    public enum TestProgressState
    {
        Waiting,
        InProgress,
        Success,
        Failure
    }
}
