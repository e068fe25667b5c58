/*
 * Two integer coordinates, laid out sequentially with 4-byte packing to match the COM record.
 */
using System;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("FA0DD785-212A-11D6-9597-006008A7EED4")]
	public struct TeePoint2D
	{
		public int X;

		public int Y;
	}
}
