namespace TeeChart
{
    /// <summary>
    /// Coclass interface of the editor dialog component.
    /// </summary>
    public interface TeeEditor : ITeeEditor
    {
    }
}
