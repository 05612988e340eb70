/*
 * Gives NativePointer implicit conversions from integer types, explicit conversions from raw
 * pointers and floating-point values, byte-offset arithmetic, and address comparisons. Every
 * operator computes an address from its operands and wraps it in a new NativePointer. The
 * conversion from floating point and the NativePointer-to-NativePointer + and - operators branch
 * on hnkc, taking the operand through uint when it is false and through ulong otherwise. Their
 * results therefore depend on hnkc at the moment of the call.
 */
using System.Runtime.CompilerServices;

internal static partial class MinimumUpdate
{
    internal unsafe partial struct NativePointer
    {
        public static implicit operator NativePointer(byte value)
        {
            // The byte is widened through uint, so it is zero-extended: 200 becomes address 200.
            return new NativePointer((void*)(nuint)(uint)value);
        }

        public static implicit operator NativePointer(int value)
        {
            // Going through nint sign-extends the value, so -1 becomes an all-ones address of
            // pointer width rather than 0xFFFFFFFF.
            return new NativePointer((void*)(nint)value);
        }

        public static implicit operator NativePointer(uint value)
        {
            // A uint is zero-extended through nuint, so 0xFFFFFFFF stays 0xFFFFFFFF on a 64-bit
            // pointer.
            return new NativePointer((void*)(nuint)value);
        }

        public static implicit operator NativePointer(long value)
        {
            return new NativePointer((void*)(nuint)value);
        }

        public static implicit operator NativePointer(ulong value)
        {
            return new NativePointer((void*)(nuint)value);
        }

        public static explicit operator NativePointer(void* value)
        {
            return new NativePointer(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static explicit operator NativePointer(double value)
        {
            // Casting to an integer drops the fraction toward zero, so 4096.7 yields address 4096.
            nuint address;
            if (!hnkc)
            {
                address = (uint)value;
            }
            else
            {
                address = (nuint)(ulong)value;
            }
            return new NativePointer((void*)address);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static explicit operator NativePointer(float value)
        {
            nuint address;
            // This is the same width choice as the double overload.
            if (!hnkc)
            {
                address = (uint)value;
            }
            else
            {
                address = (nuint)(ulong)value;
            }
            return new NativePointer((void*)address);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator +(NativePointer left, NativePointer right)
        {
            // With hnkc false, right is converted to uint before being added. Otherwise it is
            // converted to ulong. Both additions are done on nuint.
            if (!hnkc)
            {
                return new NativePointer((void*)((nuint)(nint)(void*)left + (uint)right));
            }
            return new NativePointer((void*)((nuint)(nint)(void*)left + (nuint)(ulong)right));
        }

        public static NativePointer operator +(NativePointer left, int offset)
        {
            // byte* arithmetic makes this a signed byte offset, so a negative offset moves the
            // address backward.
            return new NativePointer((void*)((byte*)(void*)left + offset));
        }

        public static NativePointer operator +(NativePointer left, uint offset)
        {
            return new NativePointer((void*)((nuint)(nint)(void*)left + offset));
        }

        public static NativePointer operator +(NativePointer left, long offset)
        {
            // The long offset is narrowed to nint and added as a signed value.
            return new NativePointer((void*)((nint)(void*)left + (nint)offset));
        }

        public static NativePointer operator +(NativePointer left, ulong offset)
        {
            return new NativePointer((void*)((nuint)(nint)(void*)left + (nuint)offset));
        }

        public static bool operator >(NativePointer left, NativePointer right)
        {
            // Addresses are compared as unsigned values, so an address with its top bit set ranks
            // above low addresses.
            return (nuint)(nint)left.pointer > (nuint)(nint)right.pointer;
        }

        public static bool operator >=(NativePointer left, NativePointer right)
        {
            return (nuint)(nint)left.pointer >= (nuint)(nint)right.pointer;
        }

        public static bool operator <=(NativePointer left, NativePointer right)
        {
            return (nuint)(nint)left.pointer <= (nuint)(nint)right.pointer;
        }

        public static bool operator <(NativePointer left, NativePointer right)
        {
            return (nuint)(nint)left.pointer < (nuint)(nint)right.pointer;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static NativePointer operator -(NativePointer left, NativePointer right)
        {
            // This mirrors binary +, with the same hnkc-dependent width for right.
            if (!hnkc)
            {
                return new NativePointer((void*)((nuint)(nint)(void*)left - (uint)right));
            }
            return new NativePointer((void*)((nuint)(nint)(void*)left - (nuint)(ulong)right));
        }

        public static NativePointer operator -(NativePointer left, int offset)
        {
            // The int offset is subtracted as signed bytes, so a negative offset moves the address
            // forward.
            return new NativePointer((void*)((byte*)left.pointer - offset));
        }

        public static NativePointer operator -(NativePointer left, uint offset)
        {
            return new NativePointer((void*)((nuint)(nint)left.pointer - offset));
        }

        public static NativePointer operator -(NativePointer left, long offset)
        {
            return new NativePointer((void*)((nint)left.pointer - (nint)offset));
        }

        public static NativePointer operator -(NativePointer left, ulong offset)
        {
            // The offset is subtracted as an unsigned nuint value.
            return new NativePointer((void*)((nuint)(nint)left.pointer - (nuint)offset));
        }
    }
}
