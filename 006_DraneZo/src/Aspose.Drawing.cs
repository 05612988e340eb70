/*
 * Gives NativePointer modulo, bitwise and shift operators that treat the address as a 64-bit
 * integer when Is64Bit is set and as a 32-bit integer otherwise, wrapping each result in a new
 * NativePointer. Two plain structs group several NativePointer handles, one of them alongside byte
 * and uint pointers.
 */
using System.Runtime.CompilerServices;

internal static partial class NativeHandleOps
{
    /// <summary>
    /// Represent the native pointer of any platform
    /// </summary>
    internal unsafe partial struct NativePointer
    {
        /// <summary>
        /// On the 32-bit path the divisor is cast to uint and truncated, so b = 0x1_0000_0010
        /// divides by 0x10.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator %(NativePointer a, ulong b) => new NativePointer((void*)(Is64Bit ? (nuint)((ulong)a % b) : (uint)a % (uint)b));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator &(NativePointer a, NativePointer b) => new NativePointer((void*)(Is64Bit ? (nuint)((ulong)a & (ulong)b) : (uint)a & (uint)b));

        /// <summary>
        /// Both the int and the uint masks go through the 32-bit address on either platform, so the
        /// result never has bits above bit 31 set.
        /// </summary>
        public static NativePointer operator &(NativePointer a, int b) => new NativePointer((void*)(nuint)((uint)a & b));

        public static NativePointer operator &(NativePointer a, uint b) => new NativePointer((void*)(nuint)((uint)a & b));

        /// <summary>
        /// The long and ulong masks use the full 64-bit address only when Is64Bit is set, and
        /// otherwise use the zero-extended uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator &(NativePointer a, long b) => new NativePointer((void*)(nuint)((Is64Bit ? (ulong)a : (uint)a) & (ulong)b));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator &(NativePointer a, ulong b) => new NativePointer((void*)(nuint)((ulong)(Is64Bit ? (ulong)a : (uint)a) & b));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator |(NativePointer a, NativePointer b) => new NativePointer((void*)(Is64Bit ? (nuint)((ulong)a | (ulong)b) : (uint)a | (uint)b));
        /// <summary>
        /// The int is reinterpreted as uint before the OR, so -1 sets all low 32 bits.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator |(NativePointer a, int b) => new NativePointer((void*)(nuint)((Is64Bit ? (ulong)a : (uint)a) | (uint)b));
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator |(NativePointer a, uint b) => new NativePointer((void*)(nuint)((Is64Bit ? (ulong)a : (uint)a) | b));
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator |(NativePointer a, long b) => new NativePointer((void*)(nuint)((Is64Bit ? (ulong)a : (uint)a) | (ulong)b));
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator |(NativePointer a, ulong b) => new NativePointer((void*)(nuint)((Is64Bit ? (ulong)a : (uint)a) | b));

        /// <summary>
        /// C# masks the shift count to 6 bits for ulong and to 5 bits for uint, so on 32-bit a
        /// shift of 33 acts as a shift of 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator >>(NativePointer a, int b) => new NativePointer((void*)(Is64Bit ? (nuint)((ulong)a >> b) : (uint)a >> b));

        /// <summary>
        /// On 32-bit, bits shifted past bit 31 are lost, so 0x80000000 &lt;&lt; 1 gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator <<(NativePointer a, int b) => new NativePointer((void*)(Is64Bit ? (nuint)((ulong)a << b) : (uint)a << b));

        /// <summary>
        /// Complements only the active width, so ~0 gives 0xFFFFFFFF on 32-bit.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator ~(NativePointer a) => new NativePointer((void*)(Is64Bit ? (nuint)~(ulong)a : ~(uint)a));

        /// <summary>
        /// Prints the address as an unsigned decimal of the active width, so it is never negative.
        /// </summary>
        public override string ToString() => Is64Bit ? ((ulong)address).ToString() : ((uint)address).ToString();
    }

    /// <summary>
    /// C# structs default to sequential layout, so these fields keep their declared order.
    /// </summary>
    private unsafe struct HandleBlock
    {
        public NativePointer FirstHandle;
        public NativePointer SecondHandle;
        public byte* BytePointer;
        public uint* UintPointer;
        public NativePointer ThirdHandle;
        public NativePointer FourthHandle;
    }

    private struct HandlePair
    {
        public NativePointer FirstHandle;
        public NativePointer SecondHandle;
    }
}
