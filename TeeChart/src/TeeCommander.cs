namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the command toolbar control.
    /// </summary>
    public interface TeeCommander : ITeeCommander
    {
    }
}
