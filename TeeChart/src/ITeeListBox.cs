namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the series list box control, implemented by TeeListBoxClass.
    /// </summary>
    public interface ITeeListBox
    {
        void AboutBox();
        void UpdateSeries();
    }
}
