/*
 * Wraps raw addresses in small value types so unsafe code can move between pointers, integers of
 * several widths and floating-point numbers through conversion operators, and declares fixed-size
 * structs whose size comes only from StructLayout. NativePointer holds one void* and does
 * byte-granular arithmetic and unsigned comparisons; several of its operators branch on hoag,
 * using only the low 32 bits of an operand when it is false and the full 64 bits when it is true.
 * BytePointer is a thinner wrapper that only converts to and from void*. No operator checks for
 * null or overflow; results wrap or truncate exactly as the underlying casts do.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class NativePointerOps
{
    private sealed partial class LayoutHolders : PointerBase
    {
        internal partial struct FixedBlocks
        {
            /// <summary>
            /// The Size in StructLayout, not the declared field, sets the footprint: the named
            /// field covers only the first bytes and the rest of the stated size is unnamed space
            /// reachable only through pointers.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 2)]
            [UnsafeValueType]
            internal struct Word16Block
            {
                public ushort Value;
            }

            /// <summary>
            /// A Block64K occupies 65536 bytes even though only one byte is named, so embedding or
            /// copying it moves the whole block.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 65536)]
            [UnsafeValueType]
            internal struct Block64K
            {
                public byte Value;
            }

            [StructLayout(LayoutKind.Sequential, Size = 262144)]
            [UnsafeValueType]
            internal struct Block256K
            {
                public ushort Value;
            }
        }

        /// <summary>
        /// Two 16-bit halves in declaration order, Low first, so the pair spans four bytes.
        /// </summary>
        internal struct WordPair
        {
            public ushort Low;

            public ushort High;
        }

        /// <summary>
        /// Embeds a 262144-byte block as a private field, so the holder is at least that large and
        /// copying it by value copies the whole block.
        /// </summary>
        internal struct LargeBlockHolder
        {
            private Block256KData Storage;

            [StructLayout(LayoutKind.Sequential, Size = 262144)]
            [UnsafeValueType]
            internal struct Block256KData
            {
                public ushort Value;
            }
        }
    }

    /// <summary>
    /// Stores the address as byte* and keeps its bits unchanged in both conversion directions.
    /// </summary>
    internal struct BytePointer
    {
        private unsafe byte* bytePtr;

        public unsafe BytePointer(void* a)
        {
            bytePtr = (byte*)a;
        }

        public unsafe static implicit operator void*(BytePointer a)
        {
            BytePointer pointer = a;
            return pointer.bytePtr;
        }

        public unsafe static implicit operator BytePointer(void* a)
        {
            void* address = a;
            return new BytePointer(address);
        }
    }

    internal partial struct NativePointer
    {
        /// <summary>
        /// The only state; every conversion and operator below reads or rebuilds this address and
        /// never touches the memory it points to.
        /// </summary>
        private unsafe void* Value;

        public unsafe NativePointer(void* a)
        {
            Value = a;
        }

        public unsafe static implicit operator nuint(NativePointer a)
        {
            NativePointer pointer = a;
            return (nuint)pointer.Value;
        }

        public unsafe static implicit operator NativePointer(nuint a)
        {
            return new NativePointer(a.ToPointer());
        }

        public unsafe static implicit operator ulong(NativePointer a)
        {
            NativePointer pointer = a;
            return (ulong)pointer.Value;
        }

        /// <summary>
        /// Implicit yet lossy where pointers are 8 bytes: the cast keeps only the low 32 bits, so
        /// address 0x1_0000_0010 becomes 0x10.
        /// </summary>
        public unsafe static implicit operator uint(NativePointer a)
        {
            NativePointer pointer = a;
            return (uint)pointer.Value;
        }

        /// <summary>
        /// Narrowing conversions keep the low bits only, so 0x12345 yields 0x2345 here and 0xFFFF
        /// yields -1 for short below.
        /// </summary>
        public unsafe static explicit operator ushort(NativePointer a)
        {
            NativePointer pointer = a;
            return (ushort)pointer.Value;
        }

        public unsafe static explicit operator short(NativePointer a)
        {
            NativePointer pointer = a;
            return (short)pointer.Value;
        }

        /// <summary>
        /// Goes through ulong so the address bits are reinterpreted rather than range-checked; an
        /// address with the top bit set gives a negative long.
        /// </summary>
        public unsafe static explicit operator long(NativePointer a)
        {
            NativePointer pointer = a;
            return (long)(ulong)pointer.Value;
        }

        public unsafe static explicit operator int(NativePointer a)
        {
            NativePointer pointer = a;
            return (int)pointer.Value;
        }

        public unsafe static explicit operator byte(NativePointer a)
        {
            NativePointer pointer = a;
            return (byte)pointer.Value;
        }

        public unsafe static explicit operator sbyte(NativePointer a)
        {
            NativePointer pointer = a;
            return (sbyte)pointer.Value;
        }

        public unsafe static explicit operator void*(NativePointer a)
        {
            NativePointer pointer = a;
            return pointer.Value;
        }

        /// <summary>
        /// hoag decides how much of the address is read: when false it is first cut to 32 bits
        /// through the uint conversion, so 0x1_0000_0002 yields 2; when true all 64 bits are used,
        /// and large values lose low bits in float's 24-bit significand.
        /// </summary>
        public static explicit operator float(NativePointer a)
        {
            ulong num = (!hoag) ? (uint)a : (ulong)a;
            return num;
        }

        public static explicit operator double(NativePointer a)
        {
            ulong num = (!hoag) ? (uint)a : (ulong)a;
            return num;
        }

        public unsafe static implicit operator NativePointer(ushort a)
        {
            return new NativePointer((void*)a);
        }

        public unsafe static implicit operator NativePointer(byte a)
        {
            return new NativePointer((void*)a);
        }

        /// <summary>
        /// A negative int is sign-extended into the pointer, so -1 becomes an all-ones address; the
        /// ushort, byte and uint overloads zero-extend instead.
        /// </summary>
        public unsafe static implicit operator NativePointer(int a)
        {
            return new NativePointer((void*)a);
        }

        public unsafe static implicit operator NativePointer(uint a)
        {
            return new NativePointer((void*)a);
        }

        public unsafe static implicit operator NativePointer(long a)
        {
            return new NativePointer((void*)a);
        }

        public unsafe static implicit operator NativePointer(ulong a)
        {
            return new NativePointer((void*)(nuint)a);
        }

        public unsafe static explicit operator NativePointer(void* a)
        {
            return new NativePointer(a);
        }

        /// <summary>
        /// The integer cast drops the fraction before the value becomes an address, so 12.9 gives
        /// address 12; with hoag false the value passes through uint first.
        /// </summary>
        public unsafe static explicit operator NativePointer(double a)
        {
            return new NativePointer((!hoag) ? ((void*)(uint)a) : ((void*)(nuint)(ulong)a));
        }

        public unsafe static explicit operator NativePointer(float a)
        {
            return new NativePointer((!hoag) ? ((void*)(uint)a) : ((void*)(nuint)(ulong)a));
        }

        /// <summary>
        /// With hoag false only the low 32 bits of b are added, zero-extended, to a's full address;
        /// with hoag true all of b is added. For a = 0x1000 and b = 0x1_0000_0020 that gives 0x1020
        /// and 0x1_0000_1020 respectively.
        /// </summary>
        public unsafe static NativePointer operator +(NativePointer a, NativePointer b)
        {
            if (!hoag)
            {
                NativePointer pointer = a;
                void* value = pointer.Value;
                NativePointer other = b;
                return new NativePointer((void*)((byte*)value + (uint)other.Value));
            }
            NativePointer pointer2 = a;
            return new NativePointer((void*)((nuint)(nint)pointer2.Value + (nuint)(ulong)b));
        }

        /// <summary>
        /// The int offset is signed, so adding -4 steps four bytes back; the uint and ulong
        /// overloads can move backwards only by wrapping around.
        /// </summary>
        public unsafe static NativePointer operator +(NativePointer a, int b)
        {
            NativePointer pointer = a;
            return new NativePointer((void*)((byte*)pointer.Value + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, uint b)
        {
            NativePointer pointer = a;
            return new NativePointer((void*)((nuint)(nint)pointer.Value + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, long b)
        {
            NativePointer pointer = a;
            return new NativePointer((void*)((nint)pointer.Value + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, ulong b)
        {
            NativePointer pointer = a;
            return new NativePointer((void*)((nuint)(nint)pointer.Value + b));
        }

        /// <summary>
        /// Addresses compare as unsigned values, so one with the top bit set orders above every
        /// address without it.
        /// </summary>
        public unsafe static bool operator >(NativePointer a, NativePointer b)
        {
            NativePointer pointer = a;
            void* value = pointer.Value;
            NativePointer other = b;
            return (nuint)(nint)value > (nuint)(nint)other.Value;
        }

        public unsafe static bool operator >=(NativePointer a, NativePointer b)
        {
            NativePointer pointer = a;
            void* value = pointer.Value;
            NativePointer other = b;
            return (nuint)(nint)value >= (nuint)(nint)other.Value;
        }

        public unsafe static bool operator <=(NativePointer a, NativePointer b)
        {
            NativePointer pointer = a;
            void* value = pointer.Value;
            NativePointer other = b;
            return (nuint)(nint)value <= (nuint)(nint)other.Value;
        }

        public unsafe static bool operator <(NativePointer a, NativePointer b)
        {
            NativePointer pointer = a;
            void* value = pointer.Value;
            NativePointer other = b;
            return (nuint)(nint)value < (nuint)(nint)other.Value;
        }

        /// <summary>
        /// Mirrors operator +: with hoag false only b's low 32 bits are subtracted. The result is
        /// an address rather than an element count and wraps below zero, so 0x10 minus 0x20 gives
        /// an address ending in F0 with all higher bits set.
        /// </summary>
        public unsafe static NativePointer operator -(NativePointer a, NativePointer b)
        {
            if (!hoag)
            {
                NativePointer pointer = a;
                void* value = pointer.Value;
                NativePointer other = b;
                return new NativePointer((void*)((nuint)(nint)value - (uint)other.Value));
            }
            NativePointer pointer2 = a;
            return new NativePointer((void*)((nuint)(nint)pointer2.Value - (nuint)(ulong)b));
        }
    }
}
