/*
 * Overlays a char with its two bytes so each can be read or written separately.
 */
using System.Runtime.InteropServices;

namespace DraneZo
{
    [StructLayout(LayoutKind.Explicit)]
    internal struct ByteCharUnion
    {
        /// <summary>
        /// Byte order follows the machine: on little-endian, 'A' gives LowByte 0x41 and HighByte 0.
        /// </summary>
        [FieldOffset(1)]
        public byte HighByte;
        [FieldOffset(0)]
        public byte LowByte;
        [FieldOffset(0)]
        public char Value;
    }
}
