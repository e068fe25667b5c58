namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the series list box control.
    /// </summary>
    public interface TeeListBox : ITeeListBox
    {
    }
}
