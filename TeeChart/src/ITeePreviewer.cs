namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the print previewer dialog, implemented by TeePreviewerClass.
    /// </summary>
    public interface ITeePreviewer
    {
        void AboutBox();
        void ShowPreview();
    }
}
