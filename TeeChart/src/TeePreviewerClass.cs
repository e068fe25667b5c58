/*
 * Declares a creatable COM control class with no event source interface. AboutBox and ShowPreview
 * have no managed body and are forwarded to the native object by dispatch id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [ClassInterface(ClassInterfaceType.None), Guid("B6C10531-FB89-11D4-93C9-006008A7EED4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
	public class TeePreviewerClass : ITeePreviewer, TeePreviewer
	{
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ShowPreview();
	}
}
