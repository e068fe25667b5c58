namespace TeeChart
{
    /// <summary>
    /// Event interface of the command toolbar control.
    /// </summary>
    public interface ITeeCommanderEvents_Event
    {
    }
}
