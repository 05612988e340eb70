/*
 * Gives the NativePointer struct conversions from integer, floating-point and raw pointer values,
 * plus byte-offset addition, subtraction and ordering. Every operator reduces its operands to
 * byte*, so offsets count single bytes, then wraps the result in a new NativePointer. The double,
 * float and pointer-pair operators choose a 64-bit or 32-bit path from hpcs, which they read but
 * never set.
 */
using System.Runtime.CompilerServices;

internal static partial class NativeHandleOps
{
    internal partial struct NativePointer
    {
        /// <summary>
        /// Each integer overload turns its value straight into an address, so 0x10 given as ushort
        /// or as ulong yields the same pointer.
        /// </summary>
        public unsafe static implicit operator NativePointer(ushort a)
        {
            return new NativePointer((void*)a);
        }

        public unsafe static implicit operator NativePointer(byte a)
        {
            return new NativePointer((void*)a);
        }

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
            return new NativePointer((void*)a);
        }

        /// <summary>
        /// Explicit rather than implicit, so a raw void* becomes a NativePointer only through a
        /// cast.
        /// </summary>
        public unsafe static explicit operator NativePointer(void* a)
        {
            return new NativePointer(a);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe static explicit operator NativePointer(double a)
        {
            // The cast to ulong or uint drops any fraction, so 4096.7 becomes address 4096, and
            // hpcs chooses which of the two widths is used.
            return new NativePointer(hpcs ? ((void*)(ulong)a) : ((void*)((uint)a)));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe static explicit operator NativePointer(float a)
        {
            // Uses the same width choice and truncation as the double overload.
            return new NativePointer(hpcs ? ((void*)(ulong)a) : ((void*)((uint)a)));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe static NativePointer operator +(NativePointer a, NativePointer b)
        {
            // b is read as a byte count in the width hpcs selects, so 0x1000 + 0x20 yields 0x1020.
            return new NativePointer(hpcs ? (void*)((byte*)(void*)a + (ulong)b) : (void*)((byte*)(void*)a + (uint)b));
        }

        public unsafe static NativePointer operator +(NativePointer a, int b)
        {
            // Adding through byte* makes b a byte offset whatever the address points to, so p + 4
            // advances exactly four bytes.
            return new NativePointer((void*)((byte*)(void*)a + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, uint b)
        {
            return new NativePointer((void*)((byte*)(void*)a + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, long b)
        {
            return new NativePointer((void*)((byte*)(void*)a + b));
        }

        public unsafe static NativePointer operator +(NativePointer a, ulong b)
        {
            return new NativePointer((void*)((byte*)(void*)a + b));
        }

        public unsafe static bool operator >(NativePointer a, NativePointer b)
        {
            // Compares the raw addresses as byte pointers, which C# orders as unsigned values.
            return (byte*)(void*)a > (byte*)(void*)b;
        }

        public unsafe static bool operator >=(NativePointer a, NativePointer b)
        {
            return (byte*)(void*)a >= (byte*)(void*)b;
        }

        public unsafe static bool operator <=(NativePointer a, NativePointer b)
        {
            return (byte*)(void*)a <= (byte*)(void*)b;
        }

        public unsafe static bool operator <(NativePointer a, NativePointer b)
        {
            return (byte*)(void*)a < (byte*)(void*)b;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe static NativePointer operator -(NativePointer a, NativePointer b)
        {
            // Mirrors the pointer-pair addition: b is a byte count, so 0x1000 - 0x10 gives the
            // pointer 0xFF0 rather than a distance.
            return new NativePointer(hpcs ? (void*)((byte*)(void*)a - (ulong)b) : (void*)((byte*)(void*)a - (uint)b));
        }

        public unsafe static NativePointer operator -(NativePointer a, int b)
        {
            // Steps back b bytes, the inverse of the matching + overload.
            return new NativePointer((void*)((byte*)(void*)a - b));
        }

        public unsafe static NativePointer operator -(NativePointer a, uint b)
        {
            return new NativePointer((void*)((byte*)(void*)a - b));
        }

        public unsafe static NativePointer operator -(NativePointer a, long b)
        {
            return new NativePointer((void*)((byte*)(void*)a - b));
        }
    }
}
