namespace TeeChart
{
    /// <summary>
    /// Alignment of the chart titles.
    /// </summary>
    public enum ETitleAlignment
    {
        taLeftJustify,
        taCenter,
        taRightJustify
    }
}
