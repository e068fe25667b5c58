/*
 * Exposes a chart ActiveX control to managed code as a COM-imported class. Creating it creates the
 * coclass named by the Guid. Every method is an extern stub with no managed body, so each call is
 * forwarded to the native object through the dispatch id it carries. Series are addressed by
 * integer index: AddSeries and CloneSeries return an int, and Series and GetLabelsSeries hand back
 * an ISeries interface. Events from the control arrive through the source interface named in
 * ComSourceInterfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    /// <summary>
    /// The source interface list is a null-separated string ending in a double null.
    /// ClassInterfaceType.None means no class interface is generated, so callers reach members
    /// through the implemented interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TeeChart.ITChartEvents\0\0"), Guid("B6C10489-FB89-11D4-93C9-006008A7EED4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
    public class TChartClass : ITChart, TChart, ITChartEvents_Event
    {
        /// <summary>
        /// -552 is the standard OLE dispatch id for an about box, and every control class here uses
        /// it for AboutBox.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void AboutBox();

        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual int AddSeries([In] ESeriesClass SeriesClass);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ChangeSeriesType([In] int SeriesIndex, [In] ESeriesClass NewSeriesType);

        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual int CloneSeries([In] int SourceSeriesIndex);

        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Draw([In] int DC, [In] int Left, [In] int Top, [In] int Right, [In] int Bottom);

        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ExchangeSeries([In] int Series1, [In] int Series2);

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual double GetDateTimeStep([In] EDateTimeStep DateTimeStep);

        /// <summary>
        /// The returned uint is an OLE_COLOR value, as the alias marks, not a managed Color.
        /// IsFreeSeriesColor takes a color in the same encoding.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        public extern virtual uint GetFreeSeriesColor([In] bool CheckBackgroundColor);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public extern virtual ISeries GetLabelsSeries([In] EAxisType DestAxis);

        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool IsFreeSeriesColor([In, ComAliasName("stdole.OLE_COLOR")] uint AColor, [In] bool CheckBackgroundColor);

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RemoveAllSeries();

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RemoveSeries([In] int SeriesIndex);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Repaint();

        [DispId(40)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string SeriesTitleLegend([In] int ASeriesIndex);

        /// <summary>
        /// Leaving out the argument passes -1 to the control.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ShowEditor(int SeriesIndex = -1);

        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void StopMouse();

        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void EditOneSeries([In] int SeriesIndex);

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ChartRect([In] int Left, [In] int Top, [In] int Right, [In] int Bottom);

        /// <summary>
        /// Dispatch ids need not follow declaration order: ClearChart uses 55 and RefreshData 54.
        /// Each id must match the control's own id for the call to reach the right member.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ClearChart();

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RefreshData();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(56)]
        public extern virtual ISeries Series([In] int SeriesIndex);
    }
}
