namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the preview panel control.
    /// </summary>
    public interface TeePreviewPanel : ITeePreviewPanel
    {
    }
}
