/*
 * Gives NativePointer its numeric conversions, pointer arithmetic and unsigned comparisons, so a
 * wrapped address can be mixed with integers and floating-point values. Several operators branch
 * on PointerArithmetic2.hpcs: when it is false they read an operand through its uint form,
 * otherwise through its ulong form. Every result is built through the constructor taking void*,
 * and the comparisons read the dje_zBB59EPPA_ejd field directly as an unsigned native integer.
 */
using System;
using System.Runtime.CompilerServices;

internal static partial class PointerArithmetic2
{
	internal partial struct NativePointer
	{
		public static explicit operator float(PointerArithmetic2.NativePointer a)
		{
			// Both branches widen to ulong, giving one unsigned type before the conversion to
			// float, so an address never becomes negative.
			ulong result;
			if (!PointerArithmetic2.hpcs)
			{
				result = (uint)a;
			}
			else
			{
				result = (ulong)a;
			}
			return (float)result;
		}

		public static explicit operator double(PointerArithmetic2.NativePointer a)
		{
			ulong result;
			if (!PointerArithmetic2.hpcs)
			{
				result = (uint)a;
			}
			else
			{
				result = (ulong)a;
			}
			return result;
		}

		/// <summary>
		/// Byte and ushort widen through uint and are zero-extended, while the int and long
		/// overloads go straight to void*, so a negative value such as -1 becomes an all-ones
		/// address.
		/// </summary>
		public static unsafe implicit operator PointerArithmetic2.NativePointer(ushort a)
		{
			return new PointerArithmetic2.NativePointer((void*)(uint)a);
		}

		public static unsafe implicit operator PointerArithmetic2.NativePointer(byte a)
		{
			return new PointerArithmetic2.NativePointer((void*)(uint)a);
		}

		public static unsafe implicit operator PointerArithmetic2.NativePointer(int a)
		{
			return new PointerArithmetic2.NativePointer((void*)a);
		}

		public static unsafe implicit operator PointerArithmetic2.NativePointer(uint a)
		{
			return new PointerArithmetic2.NativePointer((void*)a);
		}

		public static unsafe implicit operator PointerArithmetic2.NativePointer(long a)
		{
			return new PointerArithmetic2.NativePointer((void*)a);
		}

		public static unsafe implicit operator PointerArithmetic2.NativePointer(ulong a)
		{
			return new PointerArithmetic2.NativePointer((void*)a);
		}

		public static unsafe explicit operator PointerArithmetic2.NativePointer(void* a)
		{
			return new PointerArithmetic2.NativePointer(a);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static unsafe explicit operator PointerArithmetic2.NativePointer(double a)
		{
			// Casting a double to uint or ulong drops the fraction, so 4096.9 becomes 4096.
			UIntPtr value;
			if (!PointerArithmetic2.hpcs)
			{
				value = (uint)a;
			}
			else
			{
				value = (UIntPtr)(ulong)a;
			}
			return new PointerArithmetic2.NativePointer((void*)value);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static unsafe explicit operator PointerArithmetic2.NativePointer(float a)
		{
			UIntPtr value;
			if (!PointerArithmetic2.hpcs)
			{
				value = (uint)a;
			}
			else
			{
				value = (UIntPtr)(ulong)a;
			}
			return new PointerArithmetic2.NativePointer((void*)value);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static unsafe PointerArithmetic2.NativePointer operator +(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			// The right operand is taken as a plain byte count, so adding a NativePointer holding
			// 16 to address 0x1000 gives 0x1010 with no scaling by element size.
			if (!PointerArithmetic2.hpcs)
			{
				return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a + (uint)b));
			}
			return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a + (ulong)b));
		}

		public static unsafe PointerArithmetic2.NativePointer operator +(PointerArithmetic2.NativePointer a, int b)
		{
			// Going through byte* moves exactly b bytes, and a negative b moves backward, so
			// 0x1000 plus -16 gives 0x0FF0.
			return new PointerArithmetic2.NativePointer((void*)((byte*)(void*)a + b));
		}

		public static unsafe PointerArithmetic2.NativePointer operator +(PointerArithmetic2.NativePointer a, uint b)
		{
			return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a + b));
		}

		public static unsafe PointerArithmetic2.NativePointer operator +(PointerArithmetic2.NativePointer a, long b)
		{
			// The long is narrowed to nint before adding, so in a 32-bit process only its low 32
			// bits count in unchecked code.
			return new PointerArithmetic2.NativePointer((void*)((nint)(void*)a + (nint)b));
		}

		public static unsafe PointerArithmetic2.NativePointer operator +(PointerArithmetic2.NativePointer a, ulong b)
		{
			return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a + (UIntPtr)b));
		}

		public static unsafe bool operator >(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			// Addresses compare as unsigned, so an address with its high bit set ranks above every
			// lower one rather than counting as negative.
			return (UIntPtr)(nint)a.dje_zBB59EPPA_ejd > (UIntPtr)(nint)b.dje_zBB59EPPA_ejd;
		}

		public static unsafe bool operator >=(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			return (UIntPtr)(nint)a.dje_zBB59EPPA_ejd >= (UIntPtr)(nint)b.dje_zBB59EPPA_ejd;
		}

		public static unsafe bool operator <=(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			return (UIntPtr)(nint)a.dje_zBB59EPPA_ejd <= (UIntPtr)(nint)b.dje_zBB59EPPA_ejd;
		}

		public static unsafe bool operator <(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			return (UIntPtr)(nint)a.dje_zBB59EPPA_ejd < (UIntPtr)(nint)b.dje_zBB59EPPA_ejd;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static unsafe PointerArithmetic2.NativePointer operator -(PointerArithmetic2.NativePointer a, PointerArithmetic2.NativePointer b)
		{
			// The difference is returned as a NativePointer, not a signed distance, so subtracting
			// a larger b from a smaller a wraps around to a large unsigned value in unchecked
			// code.
			if (!PointerArithmetic2.hpcs)
			{
				return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a - (uint)b));
			}
			return new PointerArithmetic2.NativePointer((void*)((UIntPtr)(nint)(void*)a - (UIntPtr)(ulong)b));
		}

		public static unsafe PointerArithmetic2.NativePointer operator -(PointerArithmetic2.NativePointer a, int b)
		{
			// A positive b steps back b bytes, and a negative b moves forward.
			return new PointerArithmetic2.NativePointer((void*)((byte*)a.dje_zBB59EPPA_ejd - b));
		}
	}
}
