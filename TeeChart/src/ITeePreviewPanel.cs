namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the preview panel control, implemented by TeePreviewPanelClass.
    /// </summary>
    public interface ITeePreviewPanel
    {
        void AboutBox();
        void Repaint();
        void AddChart(TChart Value);
        void PrintPage();
        void AddChartLink(int Value);
    }
}
