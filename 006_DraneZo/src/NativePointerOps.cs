internal static partial class NativePointerOps
{
    internal unsafe partial struct NativePointer
    {
        /// <summary>
        /// Subtraction from a byte pointer moves back by exactly b bytes: with b = 16 the result is
        /// 16 bytes lower, and a negative b moves the pointer forward.
        /// </summary>
        public static NativePointer operator -(NativePointer a, int b)
        {
            return new NativePointer((byte*)a.Value - b);
        }

        /// <summary>
        /// The uint operand is widened to nuint and subtracted from the address as an unsigned
        /// integer, not through pointer arithmetic.
        /// </summary>
        public static NativePointer operator -(NativePointer a, uint b)
        {
            return new NativePointer((void*)((nuint)a.Value - b));
        }

        public static NativePointer operator -(NativePointer a, long b)
        {
            // Both sides are treated as signed native integers; when nint is 32 bits wide, the
            // cast of b keeps only its low 32 bits in an unchecked context.
            return new NativePointer((void*)((nint)a.Value - (nint)b));
        }

        public static NativePointer operator -(NativePointer a, ulong b)
        {
            return new NativePointer((void*)((nuint)a.Value - (nuint)b));
        }

        public static NativePointer operator /(NativePointer a, NativePointer b)
        {
            // When hoag is false, both operands are narrowed to uint and divided in 32 bits, so
            // 100 / 7 gives 14. Otherwise the division runs in 64 bits. A zero divisor throws
            // DivideByZeroException on either path.
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a / (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a / (ulong)b));
        }

        public static NativePointer operator /(NativePointer a, int b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a / (uint)b));

            // A negative int divisor is reinterpreted as unsigned, so -1 becomes 4294967295, and a
            // / -1 yields 0 for any smaller address.
            return new NativePointer((void*)(nuint)((ulong)a / (uint)b));
        }

        public static NativePointer operator /(NativePointer a, uint b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a / b));

            return new NativePointer((void*)(nuint)((ulong)a / b));
        }

        public static NativePointer operator /(NativePointer a, long b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a / (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a / (ulong)b));
        }

        public static NativePointer operator /(NativePointer a, ulong b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a / (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a / b));
        }

        /// <summary>
        /// Multiplication follows the same hoag split as division. The 32-bit path keeps only the
        /// low 32 bits of the product.
        /// </summary>
        public static NativePointer operator *(NativePointer a, NativePointer b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a * (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a * (ulong)b));
        }

        public static NativePointer operator *(NativePointer a, int b)
        {
            // On this path the multiply is signed before the result is reinterpreted as uint, so a
            // = 8 with b = -1 gives 4294967288.
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)(uint)((int)(uint)a * b));

            return new NativePointer((void*)(nuint)((long)(ulong)a * b));
        }

        public static NativePointer operator *(NativePointer a, uint b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a * b));

            return new NativePointer((void*)(nuint)((ulong)a * (ulong)b));
        }

        public static NativePointer operator *(NativePointer a, long b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a * (uint)b));

            // The product is formed as ulong. The detour through long leaves its bits unchanged
            // before the conversion to nuint.
            return new NativePointer((void*)(nuint)((long)((ulong)a * (ulong)b)));
        }

        public static NativePointer operator *(NativePointer a, ulong b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a * (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a * (ulong)b));
        }

        /// <summary>
        /// The remainder keeps the same hoag split and the same unsigned reinterpretation of
        /// negative divisors as division.
        /// </summary>
        public static NativePointer operator %(NativePointer a, NativePointer b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a % (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a % (ulong)b));
        }

        public static NativePointer operator %(NativePointer a, int b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a % (uint)b));

            // Casting b to uint means a negative divisor such as -1 acts as 4294967295, so the
            // remainder equals a whenever a is smaller than that.
            return new NativePointer((void*)(nuint)((ulong)a % (uint)b));
        }

        public static NativePointer operator %(NativePointer a, uint b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a % b));

            return new NativePointer((void*)(nuint)((ulong)a % b));
        }

        public static NativePointer operator %(NativePointer a, long b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a % (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a % (ulong)b));
        }

        public static NativePointer operator %(NativePointer a, ulong b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a % (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a % b));
        }

        /// <summary>
        /// The bitwise AND of two NativePointer values is 32 or 64 bits wide depending on hoag.
        /// </summary>
        public static NativePointer operator &(NativePointer a, NativePointer b)
        {
            if (!NativePointerOps.hoag)
                return new NativePointer((void*)((uint)a & (uint)b));

            return new NativePointer((void*)(nuint)((ulong)a & (ulong)b));
        }

        /// <summary>
        /// Unlike the NativePointer overload, this one never checks hoag. The AND is always done in
        /// 32 bits, so any high half of a is zero in the result. With b = -16, only the low 32 bits
        /// of a are kept, rounded down to a multiple of 16.
        /// </summary>
        public static NativePointer operator &(NativePointer a, int b)
        {
            return new NativePointer((void*)(nuint)(uint)((int)(uint)a & b));
        }

        public static NativePointer operator &(NativePointer a, uint b)
        {
            // As with the int overload, the result is formed from the low 32 bits of a only.
            return new NativePointer((void*)(nuint)((uint)a & b));
        }
    }
}
