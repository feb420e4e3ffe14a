namespace CT7x.Shell
{
    /// <summary>
    /// Marks a view that the NavigationService does not keep on its stack: once another view is
    /// shown on top of it, it is closed instead of waiting underneath.
    /// </summary>
    public interface INonStackableView
    {
    }
}
