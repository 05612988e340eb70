/*
 * Static helpers that unbox, cast, stringify and serialize primitive values. The byte writers copy
 * a value into a buffer at an offset and return the number of bytes written, so callers can
 * advance their offset by the result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ValueConverter2
{
	public ValueConverter2()
	{
	}

	internal static long ToLong(object value)
	{
		// Unboxing needs the exact boxed type, so each type is tested before it is cast.
		if (value is long)
		{
			return (long)value;
		}
		if (value is int)
		{
			return (long)(((int)value));
		}
		if (value is short)
		{
			return (long)(((short)value));
		}
		return (long)(((short)value));
	}

	internal static double ObjectToDouble(object value)
	{
		return (double)value;
	}

	internal static int ObjectToInt(object value)
	{
		return (int)value;
	}

	internal static short ObjectToShort(object value)
	{
		return (short)value;
	}

	internal static bool ObjectToBool(object value)
	{
		return (bool)value;
	}

	internal static bool ParseBool(string value)
	{
		return bool.Parse(value);
	}

	/// <summary>
	/// Truncates toward zero, e.g. -2.7 gives -2.
	/// </summary>
	internal static int DoubleToInt(double value)
	{
		return (int)value;
	}

	internal static int ByteToInt(byte value)
	{
		return (int)value;
	}

	internal static int SByteToInt(sbyte value)
	{
		return (int)value;
	}

	internal static int ShortToInt(short value)
	{
		return (int)value;
	}

	internal static int UShortToInt(ushort value)
	{
		return (int)value;
	}

	/// <summary>
	/// Integer narrowing keeps the low bits in an unchecked context, e.g. uint 4294967295 gives -1.
	/// </summary>
	internal static int UIntToInt(uint value)
	{
		return (int)value;
	}

	internal static int ULongToInt(ulong value)
	{
		return (int)value;
	}

	internal static int LongToInt(long value)
	{
		return (int)value;
	}

	internal static double DecimalToDouble(decimal value)
	{
		return (double)value;
	}

	internal static short IntToShort(int value)
	{
		return (short)value;
	}

	internal static string IntToString(int value)
	{
		return value.ToString();
	}

	internal static string FloatToString(float value)
	{
		return value.ToString();
	}

	internal static string DoubleToString(double value)
	{
		// ToString uses the current culture, so the decimal separator can vary.
		return value.ToString();
	}

	internal static object ByteToObject(byte value)
	{
		return value;
	}

	public static int WriteInt64(byte[] buffer, int offset, long value)
	{
		// BitConverter follows the machine's byte order, whereas WriteInt32 and WriteInt16 write
		// the low byte first.
		Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 8);
		return 8;
	}

	public static int WriteDouble(byte[] buffer, int offset, double value)
	{
		Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 8);
		return 8;
	}

	public static int WriteInt32(byte[] buffer, int offset, int value)
	{
		// Low byte first: 0x01020304 is written as 04 03 02 01.
		buffer[offset++] = (byte)value;
		buffer[offset++] = (byte)((value & 65280) >> 8);
		buffer[offset++] = (byte)((value & 16711680) >> 16);
		buffer[offset] = (byte)((value & -16777216) >> 24);
		return 4;
	}

	public static int WriteInt16(byte[] buffer, int offset, short value)
	{
		buffer[offset++] = (byte)value;
		buffer[offset] = (byte)((value & 65280) >> 8);
		return 2;
	}
}
