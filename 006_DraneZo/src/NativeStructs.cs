#nullable enable

using System;
using System.Collections.Generic;

#pragma warning disable 0169, 0649
// ReSharper disable InconsistentNaming, UnreferencedVariable, RedundantCast, EmptyNamespace, ArrangeTypeModifiers

internal static partial class NativeStructs
{
    /// <summary>
    /// Sequential layout by default: field order here is the native order, so reordering or
    /// inserting a field moves every offset after it.
    /// </summary>
    private unsafe struct StateBlock
    {
        public Cell FirstCell;
        public Cell SecondCell;
        public Cell ThirdCell;
        public uint* FirstCounter;
        public Handle FirstHandle;
        public uint* SecondCounter;
        public Handle SecondHandle;
        public Descriptor* FirstDescriptor;
        public Handle ThirdHandle;
        public Entry* FirstEntry;
        public Handle FourthHandle;
        public Node* FirstNode;
        public Handle FifthHandle;
    }

    /// <summary>
    /// Embedded by value in DeviceDescriptor, so its size feeds directly into the offsets of every
    /// descriptor field that follows Header.
    /// </summary>
    internal struct RecordHeader
    {
        public Point Location;
        public int Width;
        public int Height;
        public int Depth;
        public Handle Parent;
        /// <summary>
        /// A managed bool marshals as a 4-byte value by default, not 1 byte; the native side must
        /// match that width.
        /// </summary>
        public bool IsEnabled;
        public ScalingParams Scaling;
    }

    internal struct Segment
    {
        public Handle Base;
        public uint Length;
        public unsafe byte* DataPtr;
        public Handle Tail;
    }

    /// <summary>
    /// Delegate fields built from this type are marshalled as native function pointers; the
    /// delegate instance must stay referenced for as long as native code may call it, or the
    /// collector can free the thunk.
    /// </summary>
    internal unsafe delegate void CompareCallback(void* first, void* second);

    internal struct VersionInfo
    {
        public uint Major;
        public uint Minor;
        public uint Build;
        public uint Revision;
        public uint Patch;
        public uint Variant;
        public unsafe byte* NamePtr;
        public unsafe byte* DescriptionPtr;
    }

    internal unsafe delegate void* ResolveCallback(void* context, Handle key);

    internal struct Token64
    {
        public ulong Value;
    }

    /// <summary>
    /// Resolve and Compare are both called with Context as their first argument, so all three are
    /// set together.
    /// </summary>
    internal struct CallbackTable
    {
        public ResolveCallback Resolve;
        public CompareCallback Compare;
        public unsafe void* Context;
    }

    /// <summary>
    /// This descriptor carries managed delegate and bool fields, so it is not blittable and is
    /// copied by the marshaller rather than pinned when passed.
    /// </summary>
    internal struct DeviceDescriptor
    {
        public RecordHeader Header;
        public CallbackTable Callbacks;
        public Vector Direction;
        public ulong Identifier;
        public VersionInfo Version;
        public Handle Owner;
        public unsafe Region* RegionPtr;
        public Handle Primary;
        public Handle Secondary;
        public Handle Tertiary;
        public ulong Serial;
        public ulong Nonce;
        public Block64 Signature;
        public Vector16 Weights;
        public byte Major;
        public byte Minor;
        public byte Patch;
        public byte Build;
        public Handle Root;
        public unsafe byte* NamePtr;
        public PageBuffer Page;
        public unsafe int* CounterPtr;
        public Handle Source;
        public Block128 Extra;
        public Block256 Lookup;
        public Block512 Firmware;
        public Handle Gateway;
        public unsafe uint* FlagsPtr;
        public unsafe byte* PathPtr;
        public unsafe byte* ArgsPtr;
        public Handle Left;
        public Handle Right;
        public Reserved16 Reserved;
        public uint Timeout;
        public Spec Config;
        /// <summary>
        /// Two trailing bools each marshal as 4 bytes unless annotated otherwise.
        /// </summary>
        public bool IsActive;
        public bool IsReady;

        /// <summary>
        /// Size fixes the struct at 4096 bytes regardless of its single field, which only gives the
        /// block a start address; native code reads the whole span, so index past Data only through
        /// a pointer into this block.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4096)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct PageBuffer
        {
            public int Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Reserved16
        {
            public byte Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Block64
        {
            public int Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 128)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Block128
        {
            public byte Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Vector16
        {
            public int Data;
        }

        /// <summary>
        /// Block256 covers 256 bytes, 128 ushort values when read through Data's type.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 256)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Block256
        {
            public ushort Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 512)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Block512
        {
            public byte Data;
        }
    }

    internal struct ScalingParams
    {
        public int ScaleX;
        public int ScaleY;
        public int OffsetX;
        public int OffsetY;
        public int Rotation;
    }

    /// <summary>
    /// ItemCount is expected not to exceed ItemLimit; both are 16-bit, so counts above 65535 cannot
    /// be represented.
    /// </summary>
    internal struct ListHead
    {
        public unsafe Slot** SlotTable;
        public unsafe Slot* FirstSlot;
        public ushort ItemCount;
        public ushort ItemLimit;
    }

    internal partial struct ControlBlock
    {
        public Bounds Extent;
        public int Flags;
        public Segment Header;
        /// <summary>
        /// Resolver and Comparer are marshalled to function pointers and must be kept alive by the
        /// caller while native code holds this block.
        /// </summary>
        public ResolveCallback Resolver;
        public CompareCallback Comparer;
        public unsafe void* UserContext;
        public Token64 Key;
        public uint Revision;
        public int Phase;
        public int Index;
        public int Count;
        public int Capacity;
        public int Limit;
        public int Threshold;
        public Buffer16 Scratch;
        public int Generation;
        public uint Stamp;
        public unsafe byte* NamePtr;
        public unsafe byte* ValuePtr;
        public unsafe Slot* FirstSlot;
        public unsafe byte* KeyPtr;
        public unsafe byte* DataPtr;
        public unsafe byte* MetaPtr;
        public unsafe byte* TagPtr;
        public ListHead PrimaryList;
        public ListHead SecondaryList;
        public ListHead TertiaryList;
        public unsafe Slot* HeadSlot;
        public unsafe Slot* TailSlot;
        public int Width;
        public int Height;
        public int Depth;
        public uint Mode;
        public Buffer12 Meta;
        public Border Edge;
        public Margin Inset;
        public uint Checksum;
        public uint Hash;
        public int Shift;
        public uint Offset;
        public unsafe byte* CursorPtr;
        public unsafe Slot* PendingSlot;
        public byte State;
        public uint Tick;
        public uint Epoch;
        public int Order;
        public int Rank;
        public Handle Origin;
        public Handle Target;
        public uint Weight;
        public uint Bias;
        public uint BitMask;

        /// <summary>
        /// The marshaller copies exactly 32 elements inline here; a shorter or null array fails or
        /// is padded, and a longer one is truncated, so native code always sees 32 slots at this
        /// offset.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 32)]
        public Slot[] Slots;

        public Buffer1440 Payload;
        public Buffer128 Cache;
        public Tile CurrentTile;
        public Buffer32 Caption;
        public int Alignment;
        public unsafe Slot* CursorSlot;
        public uint Length;
        public uint Position;
        public uint Span;

        /// <summary>
        /// Same inline-array rule with 646 elements; changing SizeConst shifts every later field
        /// and breaks the native view of TableSize onward.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 646)]
        public Slot[] Table;

        public uint TableSize;
        public Padding Gutter;
        public unsafe byte* BufferPtr;
        public int Scale;
        public Anchor Focus;
        public Link Parent;
        public Palette Colors;
        public Matrix Transform;
        public Range Selection;
        public Stride Step;
        public Mask Filter;
        public bool IsVisible;
        public bool IsEnabled;
        public bool IsLocked;
        public bool IsDirty;
        public byte Kind;
        public uint Status;
        public int Priority;
        public uint Cookie;
        public unsafe byte* ScratchPtr;
        public unsafe byte* StatePtr;
        public unsafe byte* ErrorPtr;
        public ViewportState Viewport;

        /// <summary>
        /// These sized blocks stand in for fixed native arrays: the declared Size, not the field
        /// type, sets how many bytes they occupy, so changing Size moves every field after the
        /// owning member.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Buffer16
        {
            public int Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 128)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Buffer128
        {
            public int Data;
        }

        /// <summary>
        /// Buffer1440 spans 1440 bytes, i.e. 720 ushort values when read as the field type, since
        /// 1440 / 2 = 720.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
            Size = 1440)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Buffer1440
        {
            public ushort Data;
        }

        /// <summary>
        /// Buffer12 spans 12 bytes, three uint values at 4 bytes each.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Buffer12
        {
            public uint Data;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        internal unsafe struct Buffer32
        {
            public ushort Data;
        }
    }
}

// ReSharper restore InconsistentNaming, UnreferencedVariable, RedundantCast, EmptyNamespace, ArrangeTypeModifiers
#pragma warning restore 0169, 0649
