namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the command toolbar control, implemented by TeeCommanderClass.
    /// </summary>
    public interface ITeeCommander
    {
        void AboutBox();
    }
}
