namespace TeeChart
{
    /// <summary>
    /// Axes of GetLabelsSeries; no member is named by the program.
    /// </summary>
    public enum EAxisType
    {
    }
}
