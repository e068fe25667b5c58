namespace TeeChart
{
    /// <summary>
    /// Line styles of the chart pens.
    /// </summary>
    public enum EChartPenStyle
    {
        cpsSolid,
        cpsDot
    }
}
