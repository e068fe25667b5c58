namespace TeeChart
{
    /// <summary>
    /// Mouse buttons the chart reacts to.
    /// </summary>
    public enum EMouseButton
    {
        mbRight
    }
}
