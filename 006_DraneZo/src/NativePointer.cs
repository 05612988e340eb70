internal static partial class NativeInterop
{
	internal partial struct NativePointer
	{
		/// <summary>
		/// Keeps only the low 16 bits of the address, so an address of 0x12345678 becomes 0x5678.
		/// </summary>
		public static unsafe explicit operator short(NativePointer pointer)
		{
			return (short)pointer.address;
		}

		public static unsafe explicit operator long(NativePointer pointer)
		{
			// The address is read as unsigned first, so in a 32-bit process an address of
			// 0x80000000 gives 2147483648 rather than a negative number.
			return (long)(ulong)pointer.address;
		}

		public static unsafe explicit operator int(NativePointer pointer)
		{
			return (int)pointer.address;
		}

		public static unsafe explicit operator byte(NativePointer pointer)
		{
			return (byte)pointer.address;
		}

		public static unsafe explicit operator sbyte(NativePointer pointer)
		{
			return (sbyte)pointer.address;
		}

		public static unsafe explicit operator void*(NativePointer pointer)
		{
			return pointer.address;
		}

		public static explicit operator float(NativePointer pointer)
		{
			// When NativeInterop.hpen is false the value is read through the 32-bit uint
			// conversion; otherwise it is read through the 64-bit ulong one before widening to
			// float.
			if (!NativeInterop.hpen)
			{
				return (uint)pointer;
			}
			ulong num = (ulong)pointer;
			return num;
		}

		public static explicit operator double(NativePointer pointer)
		{
			// Same hpen choice as the float conversion, widening to double instead.
			if (!NativeInterop.hpen)
			{
				return (uint)pointer;
			}
			ulong num = (ulong)pointer;
			return num;
		}

		public static unsafe implicit operator NativePointer(ushort value)
		{
			// The ushort is zero-extended through uint, so 0xFFFF becomes address 0xFFFF.
			return new NativePointer((void*)(uint)value);
		}

		public static unsafe implicit operator NativePointer(byte value)
		{
			return new NativePointer((void*)(uint)value);
		}

		public static unsafe implicit operator NativePointer(int value)
		{
			// A negative int is sign-extended, so -1 gives an address with every bit set.
			return new NativePointer((void*)value);
		}

		public static unsafe implicit operator NativePointer(uint value)
		{
			return new NativePointer((void*)value);
		}

		public static unsafe implicit operator NativePointer(long value)
		{
			return new NativePointer((void*)value);
		}

		public static unsafe implicit operator NativePointer(ulong value)
		{
			return new NativePointer((void*)value);
		}

		public static unsafe explicit operator NativePointer(void* value)
		{
			return new NativePointer(value);
		}

		public static unsafe explicit operator NativePointer(double value)
		{
			// Any fraction is dropped before the value becomes an address, so 3.9 gives address 3;
			// hpen picks a 32-bit or 64-bit conversion.
			if (!NativeInterop.hpen)
			{
				return new NativePointer((void*)(uint)value);
			}
			return new NativePointer((void*)(ulong)value);
		}

		public static unsafe explicit operator NativePointer(float value)
		{
			if (!NativeInterop.hpen)
			{
				return new NativePointer((void*)(uint)value);
			}
			return new NativePointer((void*)(ulong)value);
		}

		public static unsafe NativePointer operator +(NativePointer left, NativePointer right)
		{
			// Both operands are summed as byte addresses, with the right side read as uint or
			// ulong by hpen: 0x1000 plus 0x20 gives 0x1020.
			if (!NativeInterop.hpen)
			{
				return new NativePointer((void*)((byte*)(void*)left + (uint)right));
			}
			return new NativePointer((void*)((byte*)(void*)left + (ulong)right));
		}

		public static unsafe NativePointer operator +(NativePointer left, int right)
		{
			// Offsets are counted in bytes because the left side is cast to byte*, whatever the
			// pointer really refers to.
			return new NativePointer((void*)((byte*)(void*)left + right));
		}

		public static unsafe NativePointer operator +(NativePointer left, uint right)
		{
			return new NativePointer((void*)((byte*)(void*)left + right));
		}

		public static unsafe NativePointer operator +(NativePointer left, long right)
		{
			return new NativePointer((void*)((byte*)(void*)left + right));
		}

		public static unsafe NativePointer operator +(NativePointer left, ulong right)
		{
			return new NativePointer((void*)((byte*)(void*)left + right));
		}

		public static unsafe bool operator >(NativePointer left, NativePointer right)
		{
			// Casting through nuint makes every comparison unsigned, so high addresses never
			// compare below low ones as negative numbers would.
			return (nuint)(nint)left.address > (nuint)(nint)right.address;
		}

		public static unsafe bool operator >=(NativePointer left, NativePointer right)
		{
			return (nuint)(nint)left.address >= (nuint)(nint)right.address;
		}

		public static unsafe bool operator <=(NativePointer left, NativePointer right)
		{
			return (nuint)(nint)left.address <= (nuint)(nint)right.address;
		}

		public static unsafe bool operator <(NativePointer left, NativePointer right)
		{
			return (nuint)(nint)left.address < (nuint)(nint)right.address;
		}

		public static unsafe NativePointer operator -(NativePointer left, NativePointer right)
		{
			// The result is another address, not a distance: 0x1020 minus 0x20 gives 0x1000, and
			// hpen picks 32-bit or 64-bit reading of the right side.
			if (!NativeInterop.hpen)
			{
				return new NativePointer((void*)((byte*)(void*)left - (uint)right));
			}
			return new NativePointer((void*)((byte*)(void*)left - (ulong)right));
		}

		public static unsafe NativePointer operator -(NativePointer left, int right)
		{
			// A negative right side moves the address forward, so subtracting -4 adds four bytes.
			return new NativePointer((void*)((byte*)(void*)left - right));
		}

		public static unsafe NativePointer operator -(NativePointer left, uint right)
		{
			return new NativePointer((void*)((byte*)(void*)left - right));
		}

		public static unsafe NativePointer operator -(NativePointer left, long right)
		{
			return new NativePointer((void*)((byte*)(void*)left - right));
		}

		public static unsafe NativePointer operator -(NativePointer left, ulong right)
		{
			// The ulong offset is subtracted in bytes.
			return new NativePointer((void*)((byte*)(void*)left - right));
		}
	}
}
