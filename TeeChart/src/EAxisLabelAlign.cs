namespace TeeChart
{
    /// <summary>
    /// Alignment of axis labels.
    /// </summary>
    public enum EAxisLabelAlign
    {
        laDefault
    }
}
