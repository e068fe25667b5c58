namespace TeeChart
{
    /// <summary>
    /// Kinds of series that AddSeries creates.
    /// </summary>
    public enum ESeriesClass
    {
        scLine
    }
}
