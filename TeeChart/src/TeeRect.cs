/*
 * Four integer edges in Left, Top, Right, Bottom order. Sequential layout with 4-byte packing
 * keeps this order for marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace TeeChart
{
    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("105CD928-ED20-11D4-93AC-006008A7EED4")]
    public struct TeeRect
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;
    }
}
