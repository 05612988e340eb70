/*
 * Declares unmanaged value types that act as raw memory layouts. Some are padded blocks that
 * reserve a fixed number of bytes behind one typed field. The others are plain records that
 * combine those layouts with pointers to buffers, nodes and handles.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class MemoryLayouts
{
    internal partial struct SizedBlocks
    {
        /// <summary>
        /// Size forces the struct to 12 bytes although Value occupies 4, so the rest is space
        /// reachable only through pointer arithmetic from Value's address.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        [UnsafeValueType]
        internal struct Block12
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Size = 32)]
        [UnsafeValueType]
        internal struct Block32
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Size = 260)]
        [UnsafeValueType]
        internal struct Block260
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        internal struct IntBlock16
        {
            public int Value;
        }

        /// <summary>
        /// At 32 bytes this block holds sixteen ushort values starting at Value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        [UnsafeValueType]
        internal struct UShortBlock32
        {
            public ushort Value;
        }
    }

    internal struct DualRangeRecord
    {
        public MemoryLayouts.RangeRecord Primary;

        public uint Length;

        public unsafe byte* Data;

        public MemoryLayouts.RangeRecord Secondary;
    }

    internal struct IntQuintet
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;

        public int Flags;
    }

    internal struct NodeRefRecord
    {
        public unsafe MemoryLayouts.Node** NodeTable;

        public unsafe MemoryLayouts.Node* Node;

        public ushort Width;

        public ushort Height;
    }

    internal struct TypedHandleEntry
    {
        public MemoryLayouts.KeyRecord Key;

        public MemoryLayouts.ItemRecord Item;

        public unsafe void* Handle;
    }

    internal struct BufferHeaderRecord
    {
        public uint Flags;

        public uint Kind;

        public uint Checksum;

        public uint Offset;

        public uint Size;

        public uint Count;

        /// <summary>
        /// The garbage collector does not track these pointers, so whatever memory they reference
        /// must stay pinned or unmanaged while the record is used.
        /// </summary>
        public unsafe byte* Buffer;

        public unsafe byte* Cursor;
    }
}
