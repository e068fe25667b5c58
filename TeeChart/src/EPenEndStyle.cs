namespace TeeChart
{
    /// <summary>
    /// End styles of the chart pens.
    /// </summary>
    public enum EPenEndStyle
    {
        esSquare
    }
}
