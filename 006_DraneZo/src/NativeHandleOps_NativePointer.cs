/*
 * Gives NativePointer integer-style arithmetic: subtracting a count from the address, and
 * dividing, multiplying and taking the remainder against another pointer or a 32- or 64-bit
 * integer. Each operator builds a new NativePointer from the computed value and leaves its
 * operands as they were. The division, multiplication and remainder operators branch on
 * Is64BitProcess. They compute in 64-bit math on a 64-bit process and in 32-bit math otherwise,
 * where operands are reduced to their low 32 bits.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

internal static partial class NativeHandleOps
{
    internal unsafe partial struct NativePointer
    {
        public static unsafe NativePointer operator -(NativePointer a, ulong b)
        {
            NativePointer c = a;
            void* address = c.address;
            ulong X = b;
            // Native-width unsigned subtraction wraps instead of failing: an address of 0x10 minus
            // 0x20 gives a value near the top of the address range. On a 32-bit process b is cut
            // to its low 32 bits first.
            NativePointer Y = new NativePointer((void*)((nuint)(nint)address - (nuint)X));
            return Y;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator /(NativePointer a, NativePointer b)
        {
            // Both operands go through the struct's explicit conversions. A divisor of zero throws
            // DivideByZeroException, as any integer division does.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a / (ulong)b) : (uint)a / (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator /(NativePointer a, int b)
        {
            // The int divisor is reinterpreted as unsigned, so -1 becomes 4294967295. On a 64-bit
            // process, a / -1 therefore gives 0 for any address below that value.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a / (uint)b) : (uint)a / (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator /(NativePointer a, uint b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a / b) : (uint)a / b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator /(NativePointer a, long b)
        {
            // On a 32-bit process only the low 32 bits of b are used. A divisor of 0x1_0000_0002
            // acts as 2, and 0x1_0000_0000 acts as 0 and throws.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a / (ulong)b) : (uint)a / (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator /(NativePointer a, ulong b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a / b) : (uint)a / (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator *(NativePointer a, NativePointer b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a * (ulong)b) : (uint)a * (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator *(NativePointer a, int b)
        {
            // The multiply is signed, so a negative b gives the two's-complement product: address
            // 0x100 times -1 gives the native-width value ending in FF00. Overflow wraps in the
            // default unchecked context.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((long)(ulong)a * b) : (uint)((int)(uint)a * b))
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator *(NativePointer a, uint b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a * b) : (uint)a * b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator *(NativePointer a, long b)
        {
            // The 64-bit path multiplies signed, like the int overload. The 32-bit path multiplies
            // the low 32 bits of b unsigned, which still yields the same low 32 bits of the
            // product.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((long)(ulong)a * b) : (uint)a * (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator *(NativePointer a, ulong b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a * b) : (uint)a * (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator %(NativePointer a, NativePointer b)
        {
            // Remainder follows the same width rules as division and throws on a zero divisor. For
            // example, 0x1003 % 0x1000 gives 3.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a % (ulong)b) : (uint)a % (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator %(NativePointer a, int b)
        {
            // As in the int division, a negative b becomes a large unsigned modulus, so small
            // addresses come back unchanged.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a % (uint)b) : (uint)a % (uint)b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator %(NativePointer a, uint b)
        {
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a % b) : (uint)a % b)
            };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe NativePointer operator %(NativePointer a, long b)
        {
            // On a 32-bit process a long modulus is reduced to its low 32 bits, so 0x1_0000_0000
            // acts as 0 and throws.
            return new NativePointer
            {
                address = (void*)(Is64BitProcess ? (nuint)((ulong)a % (ulong)b) : (uint)a % (uint)b)
            };
        }
    }
}
