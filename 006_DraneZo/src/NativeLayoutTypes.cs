/*
 * Declares the value types and pointer-taking delegates used to describe native memory layouts:
 * records of raw pointers, counters and NativeWord fields, plus fixed-size inline buffers. Each
 * buffer type declares a single element but reserves a larger byte size through StructLayout, so
 * the rest of its storage is reached only by pointer arithmetic from that element's address.
 * Larger records such as DeviceState, RecordBundle and TableRecord embed these buffers and other
 * records by value, so their sizes add up, and copying one copies every embedded byte.
 */
using System;
using System.Drawing;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class NativeLayoutTypes
{
    /// <summary>
    /// Being private, this comparer type over two SortItem pointers can only be named inside
    /// NativeLayoutTypes.
    /// </summary>
    private unsafe delegate bool PairComparer(SortItem* p0, SortItem* p1);

    internal unsafe delegate void* PointerTransform(void* p0, NativeWord p1);

    internal unsafe delegate void PointerAction(void* p0, void* p1);

    internal struct HandleValue
    {
        public ulong Bits;
    }

    internal struct ChannelDescriptor
    {
        public uint Word1;

        public uint Word2;

        public uint Word3;

        public uint Word4;

        public uint Word5;

        public uint Word6;

        public unsafe byte* Start;

        public unsafe byte* End;
    }

    /// <summary>
    /// Items and First are separate pointers, so nothing in this struct keeps them pointing into
    /// the same storage.
    /// </summary>
    internal struct ArrayHeader
    {
        public unsafe ByteUshortPair** Items;

        public unsafe ByteUshortPair* First;

        /// <summary>
        /// Count and Capacity are ushort, so each holds 0 through 65535; in an unchecked context,
        /// adding 1 to 65535 wraps to 0.
        /// </summary>
        public ushort Count;

        public ushort Capacity;
    }

    internal struct ElementDescriptor
    {
        public ElementKind Key;

        public int Width;

        public int Height;

        public int Depth;

        public NativeWord Origin;

        public bool IsEnabled;

        public IntegerSet5 Data;
    }

    internal struct BufferDescriptor
    {
        public NativeWord Owner;

        public uint Length;

        public unsafe byte* Buffer;

        public NativeWord Next;
    }

    /// <summary>
    /// Allocate and Notify are managed delegate references, so this record, and DeviceState which
    /// embeds it, holds object references alongside raw pointers.
    /// </summary>
    internal struct CallbackRecord
    {
        public PointerTransform Allocate;

        public PointerAction Notify;

        public unsafe void* Context;
    }

    /// <summary>
    /// DeviceState embeds all its buffers inline: 16+64+128+256+16+512+4096 gives at least 5088
    /// bytes of buffer storage. Assigning it or passing it by value copies all of that, so code
    /// that must share one instance needs a ref or a pointer.
    /// </summary>
    internal struct DeviceState
    {
        public ElementDescriptor Element;

        public CallbackRecord Mode;

        public CacheState Cache;

        public ulong Revision;

        public ChannelDescriptor Metrics;

        public NativeWord Anchor;

        public unsafe CursorRecord* Cursor;

        public NativeWord Head;

        public NativeWord Marker;

        public NativeWord Spare;

        public ulong Stamp;

        public ulong Token;

        public PadBuffer Pad;

        public SlotBuffer Slots;

        public byte Alpha;

        public byte Beta;

        public byte Gamma;

        public byte Delta;

        public NativeWord Position;

        public unsafe byte* Bytes;

        public BlockBuffer Block;

        public unsafe int* Counts;

        public NativeWord Extra;

        public TableBuffer Table;

        public WideBuffer Wide;

        public HoldBuffer Hold;

        public NativeWord Ref;

        public unsafe uint* Ids;

        public unsafe byte* Data1;

        public unsafe byte* Data2;

        public NativeWord Top;

        public NativeWord Bottom;

        public CoreBuffer Core;

        public uint Flags;

        public DeviceOptions Options;

        public bool IsReady;

        public bool IsLocked;

        /// <summary>
        /// Size = 16 reserves 16 bytes although only one int is declared, which is room for four
        /// ints; element i sits at the address of Element plus i.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        public struct SlotBuffer
        {
            public int Element;
        }

        /// <summary>
        /// 64 bytes gives room for sixteen ints, reached by pointer from Element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        [UnsafeValueType]
        public struct PadBuffer
        {
            public int Element;
        }

        /// <summary>
        /// 128 bytes, read as 128 single bytes starting at Element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 128)]
        [UnsafeValueType]
        public struct TableBuffer
        {
            public byte Element;
        }

        /// <summary>
        /// 256 bytes holds 128 ushort values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        [UnsafeValueType]
        public struct WideBuffer
        {
            public ushort Element;
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        public struct CoreBuffer
        {
            public byte Element;
        }

        /// <summary>
        /// 512 bytes, read as 512 single bytes starting at Element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 512)]
        [UnsafeValueType]
        public struct HoldBuffer
        {
            public byte Element;
        }

        /// <summary>
        /// 4096 bytes holds 1024 ints and is by far the largest part of DeviceState.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4096)]
        [UnsafeValueType]
        public struct BlockBuffer
        {
            public int Element;
        }
    }

    /// <summary>
    /// Five consecutive ints, 20 bytes, embedded by value in ElementDescriptor.Data.
    /// </summary>
    internal struct IntegerSet5
    {
        public int Component1;

        public int Component2;

        public int Component3;

        public int Component4;

        public int Component5;
    }
    
    private partial struct SizedBuffers
    {
        /// <summary>
        /// 258 bytes of byte storage behind the single declared Element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 258)]
        [UnsafeValueType]
        public struct ByteBuffer
        {
            public byte Element;
        }

        /// <summary>
        /// 52 bytes holds 26 ushort values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 52)]
        [UnsafeValueType]
        public struct WordBuffer
        {
            public ushort Element;
        }
    }

    private struct PositionedPart
    {
        public NativeWord Origin;

        public ExtentBuffer Extent;

        public float Width;

        public float Height;

        /// <summary>
        /// 16 bytes holds four ints, stored inline in each PositionedPart.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        public struct ExtentBuffer
        {
            public int Element;
        }
    }

    /// <summary>
    /// The eight parts are private with no accessors, and they sit back to back in declaration
    /// order ahead of Tag. Only code holding the struct's address can walk them as one block.
    /// </summary>
    private struct EightPartArray
    {
        private PositionedPart Part1;

        private PositionedPart Part2;

        private PositionedPart Part3;

        private PositionedPart Part4;

        private PositionedPart Part5;

        private PositionedPart Part6;

        private PositionedPart Part7;

        private PositionedPart Part8;

        public NativeWord Tag;
    }

    private struct RecordBundle
    {
        public NativeWord Part1;

        public NativeWord Part2;

        public NativeWord Part3;

        public NativeWord Part4;

        public double Scale;

        public NativeWord Anchor;

        public unsafe HeaderRecord* Header;

        public unsafe RunRecord* Table;

        public unsafe NativeWord* Link;

        public NativeWord Left;

        public NativeWord Right;

        public NativeWord Top;

        public NativeWord Bottom;

        public NativeWord Center;

        public BoundsBuffer Bounds;

        public NativeWord Pivot;

        /// <summary>
        /// 208 bytes holds 26 doubles.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 208)]
        [UnsafeValueType]
        public struct BoundsBuffer
        {
            public double Element;
        }
    }

    private struct PairRecord
    {
        public NativeWord First;

        public NativeWord Second;
    }

    /// <summary>
    /// Under the default sequential layout, Count is aligned to a 2-byte boundary, so one padding
    /// byte follows Level and the struct occupies 4 bytes.
    /// </summary>
    internal struct ByteUshortPair
    {
        public byte Level;

        public ushort Count;
    }
    
    private struct PointerBundle
    {
        public unsafe HeaderRecord* Source;

        public NativeWord Head;

        public NativeWord Tail;

        public NativeWord Mark;
    }
    
    private struct QuadRecord
    {
        public NativeWord Red;

        public NativeWord Green;

        public NativeWord Blue;

        public NativeWord Alpha;
    }

    private struct RawBufferRecord
    {
        public NativeWord A;

        public NativeWord B;

        public unsafe byte* Bytes;

        public unsafe uint* Words;

        public NativeWord Mark;

        public SizedBuffers Flags;

        public NativeWord C;

        public NativeWord D;

        public NativeWord E;

        public unsafe byte* Cells;

        public unsafe ushort* Shorts;
    }

    private struct HeaderRecord
    {
        public NativeWord Ax;

        public NativeWord Ay;

        public unsafe byte* Raw;

        public unsafe uint* Index;

        public NativeWord Bx;

        public NativeWord By;
    }

    /// <summary>
    /// The three HeaderRecords are embedded by value, while Map, Pool and Sink are pointers;
    /// copying a TableRecord duplicates the headers but shares the pointed-to records.
    /// </summary>
    private struct TableRecord
    {
        public HeaderRecord FirstRecord;

        public HeaderRecord SecondRecord;

        public HeaderRecord ThirdRecord;

        public unsafe uint* Ids;

        public NativeWord Owner;

        public unsafe uint* Offsets;

        public NativeWord Source;

        public unsafe RunRecord* Map;

        public NativeWord Anchor;

        public unsafe PoolRecord* Pool;

        public NativeWord Target;

        public unsafe SinkRecord* Sink;

        public NativeWord Handle;
    }
}
