namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the chart control.
    /// </summary>
    public interface TChart : ITChart
    {
    }
}
