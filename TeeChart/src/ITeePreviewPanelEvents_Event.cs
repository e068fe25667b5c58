namespace TeeChart
{
    /// <summary>
    /// Event interface of the preview panel control.
    /// </summary>
    public interface ITeePreviewPanelEvents_Event
    {
    }
}
