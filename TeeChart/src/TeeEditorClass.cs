/*
 * Declares a creatable COM control class with no event source interface. Its two extern methods,
 * AboutBox and ShowEditor, have no managed body and are forwarded to the native object by dispatch
 * id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [ClassInterface(ClassInterfaceType.None), Guid("B6C10530-FB89-11D4-93C9-006008A7EED4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
	public class TeeEditorClass : ITeeEditor, TeeEditor
	{
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void AboutBox();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ShowEditor();
	}
}
