/*
 * Declares a creatable COM control class whose two extern methods, AboutBox and UpdateSeries, are
 * forwarded to the native object by dispatch id. Events are raised through the ITeeListBoxEvents
 * source interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TeeChart.ITeeListBoxEvents\0\0"), Guid("B6C1052D-FB89-11D4-93C9-006008A7EED4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
	public class TeeListBoxClass : ITeeListBox, TeeListBox, ITeeListBoxEvents_Event
	{
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void UpdateSeries();
	}
}
