namespace TeeChart
{
    /// <summary>
    /// Directions in which the chart scrolls with the mouse.
    /// </summary>
    public enum EChartScroll
    {
        pmVertical
    }
}
