/*
 * Declares a creatable COM control class whose extern methods are forwarded to the native object
 * by dispatch id. Charts are added either as an interface through AddChart or as an integer
 * through AddChartLink. The panel can then be repainted or printed, and events arrive through
 * ITeePreviewPanelEvents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TeeChart.ITeePreviewPanelEvents\0\0"), Guid("1FDB3FEB-A12B-4A8F-9BA7-CC342949D9AF")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
    public class TeePreviewPanelClass : ITeePreviewPanel, TeePreviewPanel, ITeePreviewPanelEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Repaint();

        /// <summary>
        /// The chart is marshaled as a COM interface pointer, so a TChartClass instance, which
        /// implements TChart, can be passed directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void AddChart([In, MarshalAs(UnmanagedType.Interface)] TChart Value);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrintPage();

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddChartLink([In] int Value);
    }
}
