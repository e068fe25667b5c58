namespace TeeChart
{
    /// <summary>
    /// Event interface of the chart control; no wrapper here raises an event.
    /// </summary>
    public interface ITChartEvents_Event
    {
    }
}
