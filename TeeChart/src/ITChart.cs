/*
 * Declares the chart control's methods: adding, cloning, exchanging and removing series, drawing
 * into a device context, colour queries, editor dialogs, and repaint and refresh. Series are
 * addressed by integer index throughout, as frmMain does with Series(0) after RemoveAllSeries and
 * AddSeries.
 */
namespace TeeChart
{
    /// <summary>
    /// Dispatch interface of the chart control, implemented by TChartClass.
    /// </summary>
    public interface ITChart
    {
        void AboutBox();
        int AddSeries(ESeriesClass SeriesClass);
        void ChangeSeriesType(int SeriesIndex, ESeriesClass NewSeriesType);
        int CloneSeries(int SourceSeriesIndex);
        void Draw(int DC, int Left, int Top, int Right, int Bottom);
        void ExchangeSeries(int Series1, int Series2);
        double GetDateTimeStep(EDateTimeStep DateTimeStep);
        uint GetFreeSeriesColor(bool CheckBackgroundColor);
        ISeries GetLabelsSeries(EAxisType DestAxis);
        bool IsFreeSeriesColor(uint AColor, bool CheckBackgroundColor);
        void RemoveAllSeries();
        void RemoveSeries(int SeriesIndex);
        void Repaint();
        string SeriesTitleLegend(int ASeriesIndex);
        /// <summary>
        /// Calling ShowEditor() without an argument passes -1 as SeriesIndex.
        /// </summary>
        void ShowEditor(int SeriesIndex = -1);
        void StopMouse();
        void EditOneSeries(int SeriesIndex);
        void ChartRect(int Left, int Top, int Right, int Bottom);
        void ClearChart();
        void RefreshData();
        /// <summary>
        /// This returns an ISeries, which declares no members here.
        /// </summary>
        ISeries Series(int SeriesIndex);
    }
}
