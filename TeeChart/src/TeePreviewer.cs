namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the print previewer dialog.
    /// </summary>
    public interface TeePreviewer : ITeePreviewer
    {
    }
}
