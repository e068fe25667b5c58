namespace TeeChart
{
    /// <summary>
    /// Interface of one chart series; no wrapper here calls a series member.
    /// </summary>
    public interface ISeries
    {
    }
}
