namespace TeeChart
{
    /// <summary>
    /// Horizontal axis a series is drawn against.
    /// </summary>
    public enum EHorizontalAxis
    {
        aBottomAxis
    }
}
