namespace TeeChart
{
    /// <summary>
    /// Vertical axis a series is drawn against.
    /// </summary>
    public enum EVerticalAxis
    {
        aBothVertAxis
    }
}
