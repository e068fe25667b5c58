namespace TeeChart
{
    /// <summary>
    /// Event interface of the series list box control.
    /// </summary>
    public interface ITeeListBoxEvents_Event
    {
    }
}
