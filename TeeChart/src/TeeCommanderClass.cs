/*
 * Declares a creatable COM control class whose only member, AboutBox, has no managed body and is
 * forwarded to the native object. Events come through ITeeCommanderEvents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TeeChart.ITeeCommanderEvents\0\0"), Guid("B6C10532-FB89-11D4-93C9-006008A7EED4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
	public class TeeCommanderClass : ITeeCommander, TeeCommander, ITeeCommanderEvents_Event
	{
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
	}
}
