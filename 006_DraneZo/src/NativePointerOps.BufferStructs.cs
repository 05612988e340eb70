internal static partial class NativePointerOps {
    internal partial struct NativePointer {
        /// <summary>
        /// The mask is sign-extended to 64 bits, so a negative mask keeps the high bits. For
        /// example, 0x1237 &amp; -16 gives 0x1230, since -16 is 0xFFFFFFFFFFFFFFF0. On a 32-bit
        /// process both sides are cut to their low 32 bits first.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator &(NativePointerOps.NativePointer a, long b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = num2 & (uint)b;
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 & (ulong)b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// On a 32-bit process the uint address is widened to ulong before the AND. Its upper 32
        /// bits are zero, so the result always fits back into a 32-bit nuint.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator &(NativePointerOps.NativePointer a, ulong b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = (nuint)(num2 & b);
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 & b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// Combines two addresses bit by bit at the process's native width. On 32-bit each side is
        /// cut to its low 32 bits first.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator |(NativePointerOps.NativePointer a, NativePointerOps.NativePointer b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = num2 | (uint)b;
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 | (ulong)b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// The two branches treat a negative b differently. On 32-bit, b = -1 sets all 32 bits. On
        /// 64-bit, b is first reinterpreted as uint and then zero-extended, so -1 sets only the low
        /// 32 bits and leaves a's upper 32 bits as they were.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator |(NativePointerOps.NativePointer a, int b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = (uint)((int)num2 | b);
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 | (uint)b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// A uint operand is zero-extended on 64-bit, so it can only set bits in the low half of
        /// the address.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator |(NativePointerOps.NativePointer a, uint b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = (uint)(num2 | b);
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 | b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// Unlike the int overload, a negative long is sign-extended on 64-bit, so -1 sets every
        /// bit. On 32-bit only b's low 32 bits are used.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator |(NativePointerOps.NativePointer a, long b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = num2 | (uint)b;
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 | (ulong)b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// On 32-bit the OR is done in 64 bits and then narrowed to nuint. In the default unchecked
        /// context, any bits of b above bit 31 are dropped.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator |(NativePointerOps.NativePointer a, ulong b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = (nuint)(num2 | b);
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 | b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// The shift is logical because both branches shift unsigned values, so no sign bit is
        /// copied in. C# masks the count to 5 bits for uint and 6 bits for ulong. For example, b =
        /// 32 leaves a 32-bit value unchanged, but on 64-bit it moves the upper half down.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator >>(NativePointerOps.NativePointer a, int b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = num2 >> b;
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 >> b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// Bits shifted past the native width are lost. The same count masking as the right shift
        /// applies, so b = 64 on 64-bit returns a unchanged.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator <<(NativePointerOps.NativePointer a, int b)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                uint num2 = (uint)a;
                num = num2 << b;
            }
            else
            {
                ulong num3 = (ulong)a;
                num = (nuint)(num3 << b);
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// The complement is taken at native width. A null address becomes 0xFFFFFFFF on 32-bit and
        /// 0xFFFFFFFFFFFFFFFF on 64-bit.
        /// </summary>
        public static unsafe NativePointerOps.NativePointer operator ~(NativePointerOps.NativePointer a)
        {
            nuint num;
            if (!NativePointerOps.Is64Bit)
            {
                num = ~(uint)a;
            }
            else
            {
                num = (nuint)~(ulong)a;
            }

            return new NativePointerOps.NativePointer((void*)num);
        }

        /// <summary>
        /// Prints the address as an unsigned decimal number, not hexadecimal. The width is chosen
        /// by the same Is64Bit check the operators use, so the text never shows sign-extended
        /// values.
        /// </summary>
        public override unsafe string ToString()
        {
            if (!NativePointerOps.Is64Bit)
            {
                return ((uint)Value).ToString();
            }

            return ((ulong)Value).ToString();
        }
    }

    /// <summary>
    /// A struct's fields are laid out in declaration order by default. The byte* and uint* fields
    /// therefore sit between the first two and last two pointer-sized fields, and every field here
    /// is pointer-sized, so the struct is six pointers wide.
    /// </summary>
    private struct BufferHeader
    {
        public NativePointerOps.NativePointer Start;
        public NativePointerOps.NativePointer Extent;
        public unsafe byte* Bytes;
        public unsafe uint* Words;
        public NativePointerOps.NativePointer Position;
        public NativePointerOps.NativePointer Limit;
    }

    /// <summary>
    /// Two pointer-sized values with nothing between them, so the struct is twice the native
    /// pointer size.
    /// </summary>
    private struct PointerRange
    {
        public NativePointerOps.NativePointer Begin;
        public NativePointerOps.NativePointer End;
    }

    /// <summary>
    /// Factor is a double placed among pointer-sized fields. On a 32-bit process it may add
    /// alignment padding, so field offsets here differ between 32-bit and 64-bit builds.
    /// </summary>
    private struct StateBlock
    {
        public NativePointerOps.NativePointer First;
        public NativePointerOps.NativePointer Second;
        public NativePointerOps.NativePointer Third;
        public NativePointerOps.NativePointer Fourth;
        public double Factor;
        public NativePointerOps.NativePointer Fifth;
        /// <summary>
        /// Header, Nodes and Pointers are raw pointers into memory this struct does not own.
        /// Copying a StateBlock copies the pointers, not the data they point to.
        /// </summary>
        public unsafe NativePointerOps.BufferHeader* Header;
        public unsafe NativePointerOps.NodeEntry* Nodes;
        public unsafe NativePointerOps.NativePointer* Pointers;
        public NativePointerOps.NativePointer Sixth;
        public NativePointerOps.NativePointer Seventh;
        public NativePointerOps.NativePointer Eighth;
        public NativePointerOps.NativePointer Ninth;
        public NativePointerOps.NativePointer Tenth;
        public NativePointerOps.StateBlock.LargeBuffer Buffer;
        public NativePointerOps.NativePointer Eleventh;

        /// <summary>
        /// The declared Size of 208 bytes fits 26 doubles, but only the first is named. The rest
        /// are reached by pointer arithmetic from Element, and the UnsafeValueType attribute marks
        /// the struct as holding an inline array that can be overrun.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 208)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct LargeBuffer
        {
            public double Element;
        }
    }

    /// <summary>
    /// Low comes before High in declaration order, so the struct is 8 bytes with Low at offset 0
    /// and High at offset 4.
    /// </summary>
    private struct UIntPair
    {
        public uint Low;

        public uint High;
    }

    /// <summary>
    /// Code needs 2-byte alignment, so one padding byte follows Length. Code therefore sits at
    /// offset 2 and the struct is 4 bytes.
    /// </summary>
    internal struct ByteShortPair
    {
        public byte Length;

        public ushort Code;
    }

    /// <summary>
    /// The payloads are stored inline one after another behind the PointerRange. Their sizes are
    /// 258, 516, 26 and 52 bytes, so the body alone adds 852 bytes.
    /// </summary>
    private struct LayoutBlock
    {
        public NativePointerOps.PointerRange Header;
        public NativePointerOps.LayoutBlock.BytePayload FirstBody;
        public NativePointerOps.LayoutBlock.WordPayload SecondBody;
        public NativePointerOps.LayoutBlock.TinyPayload ThirdBody;
        public NativePointerOps.LayoutBlock.ShortPayload Trailer;

        /// <summary>
        /// 52 bytes hold 26 ushorts, and only Word is named. The remaining elements are reached by
        /// offsetting from its address.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 52)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct ShortPayload
        {
            public ushort Word;
        }

        /// <summary>
        /// 258 bytes hold 258 single-byte elements starting at Octet.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 258)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct BytePayload
        {
            public byte Octet;
        }

        /// <summary>
        /// 516 bytes hold 258 ushorts, one for each element of BytePayload.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 516)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct WordPayload
        {
            public ushort Unit;
        }

        /// <summary>
        /// 26 bytes hold 26 byte elements, one for each ushort in ShortPayload.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 26)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct TinyPayload
        {
            public byte Nibble;
        }
    }

    /// <summary>
    /// Eight Placement values sit back to back, followed by one pointer-sized value. Because the
    /// slots are private, only code inside this struct can name them.
    /// </summary>
    private struct FixedSlots
    {
        private NativePointerOps.Placement Slot0;

        private NativePointerOps.Placement Slot1;

        private NativePointerOps.Placement Slot2;

        private NativePointerOps.Placement Slot3;

        private NativePointerOps.Placement Slot4;

        private NativePointerOps.Placement Slot5;

        private NativePointerOps.Placement Slot6;

        private NativePointerOps.Placement Slot7;

        public NativePointerOps.NativePointer Extra;
    }

    /// <summary>
    /// The parameters are raw pointers, so any method bound to this delegate, and any call to it,
    /// must be in an unsafe context.
    /// </summary>
    private unsafe delegate bool EqualityCallback(NativePointerOps.CompareEntry* left, NativePointerOps.CompareEntry* right);

    /// <summary>
    /// The IntBlock between Address and the two floats takes 16 bytes, which is four ints.
    /// </summary>
    private struct Placement
    {
        public NativePointerOps.NativePointer Address;
        public NativePointerOps.Placement.IntBlock Block;
        public float Start;
        public float End;

        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct IntBlock
        {
            public int Element;
        }
    }

    /// <summary>
    /// Field order puts the bool between a HandleValue and two pointer-sized fields, so padding is
    /// likely around IsSet.
    /// </summary>
    private struct FlaggedPointers
    {
        public NativePointerOps.HandleValue Handle;
        public bool IsSet;
        public NativePointerOps.NativePointer First;
        public NativePointerOps.NativePointer Second;
    }

    /// <summary>
    /// Three BufferHeader values are stored inline. After them, each raw pointer is followed by a
    /// pointer-sized field named as its count. A reader has to use that count field, because
    /// nothing else here bounds the pointer.
    /// </summary>
    private struct HandleTable
    {
        public NativePointerOps.BufferHeader FirstHeader;
        public NativePointerOps.BufferHeader SecondHeader;
        public NativePointerOps.BufferHeader ThirdHeader;
        public unsafe uint* FirstPtr;
        public NativePointerOps.NativePointer FirstCount;
        public unsafe uint* SecondPtr;
        public NativePointerOps.NativePointer SecondCount;
        public unsafe NativePointerOps.NodeEntry* Nodes;
        public NativePointerOps.NativePointer NodeCount;
        public unsafe NativePointerOps.TableEntry* Entries;
        public NativePointerOps.NativePointer EntryCount;
        public unsafe NativePointerOps.CodeEntry* Codes;
        public NativePointerOps.NativePointer CodeCount;
    }

    /// <summary>
    /// Two float arrays are stored inline: 2816 bytes (704 floats) and 2080 bytes (520 floats).
    /// They are followed by a float pointer, a float and a pointer-sized count.
    /// </summary>
    private struct FloatBuffers
    {
        public NativePointerOps.FloatBuffers.LargeFloatBlock Large;
        public NativePointerOps.FloatBuffers.MediumFloatBlock Medium;
        public unsafe float* Cursor;
        public float Scale;
        public NativePointerOps.NativePointer Count;

        /// <summary>
        /// Only Element is named. The other 703 floats are reached by pointer offset from it.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 2816)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct LargeFloatBlock
        {
            public float Element;
        }

        /// <summary>
        /// Only Element is named. The other 519 floats are reached the same way.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 2080)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        internal struct MediumFloatBlock
        {
            public float Element;
        }
    }

    /// <summary>
    /// Holds a pointer to a BufferHeader stored elsewhere, plus three pointer-sized values of its
    /// own. Copying a view copies the pointer, not the header it points to.
    /// </summary>
    private struct BufferView
    {
        public unsafe NativePointerOps.BufferHeader* Header;
        public NativePointerOps.NativePointer Start;
        public NativePointerOps.NativePointer Position;
        public NativePointerOps.NativePointer End;
    }

    /// <summary>
    /// Wraps one StateBlock by value, so the wrapper has exactly the StateBlock's size and layout.
    /// </summary>
    private struct StateWrapper
    {
        public NativePointerOps.StateBlock State;
    }

    /// <summary>
    /// The first five fields match BufferHeader in type and order. Because the large LayoutBlock is
    /// inserted before Limit, the two structs share a layout only up to and including Position.
    /// </summary>
    private struct PointerSet
    {
        public NativePointerOps.NativePointer Start;
        public NativePointerOps.NativePointer Extent;
        public unsafe byte* Bytes;
        public unsafe uint* Words;
        public NativePointerOps.NativePointer Position;
        public NativePointerOps.LayoutBlock Layout;
        public NativePointerOps.NativePointer Limit;
        public NativePointerOps.NativePointer Gamma;
        public NativePointerOps.NativePointer Delta;
        public unsafe byte* Flags;
        public unsafe ushort* IdPtr;
    }

    /// <summary>
    /// Two uints fill the first 8 bytes, so both doubles start 8-byte aligned with no padding. The
    /// struct is 24 bytes.
    /// </summary>
    private struct WideRecord
    {
        public uint Seed;
        public uint Salt;
        public double FirstValue;
        public double SecondValue;
    }
}
