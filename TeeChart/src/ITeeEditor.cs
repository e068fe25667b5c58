namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the editor dialog component, implemented by TeeEditorClass.
    /// </summary>
    public interface ITeeEditor
    {
        void AboutBox();
        void ShowEditor();
    }
}
