/*
 * Static helpers that unbox or narrow values to fixed numeric types and write or read numbers in
 * byte arrays; each writer returns the byte count it wrote.
 */
using System;
using System.Text;

internal sealed class ValueConverter
{
	public ValueConverter()
	{
	}

	internal static long ObjectToInt64(object c)
	{
		if (c is long)
		{
			return (long)c;
		}
		if (c is int)
		{
			return (long)((int)c);
		}
		// Any boxed type other than long, int or short throws InvalidCastException here, because
		// unboxing needs the exact type; a boxed byte fails too.
		return (long)((short)c);
	}

	internal static double ObjectToDouble(object c)
	{
		return (double)c;
	}

	internal static double ObjectToSingle(object c)
	{
		return (double)((float)c);
	}

	internal static int ObjectToInt32(object c)
	{
		return (int)c;
	}

	internal static short ObjectToInt16(object c)
	{
		return (short)c;
	}

	internal static bool ObjectToBoolean(object c)
	{
		return (bool)c;
	}

	internal static int DoubleToInt32(double c)
	{
		// Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
		return (int)c;
	}

	internal static int ByteToInt32(byte c)
	{
		return (int)c;
	}

	internal static int SByteToInt32(sbyte c)
	{
		return (int)c;
	}

	internal static int ShortToInt32(short c)
	{
		return (int)c;
	}

	internal static int UShortToInt32(ushort c)
	{
		return (int)c;
	}

	internal static int UInt32ToInt32(uint c)
	{
		return (int)((ulong)c);
	}

	internal static int UInt64ToInt32(ulong c)
	{
		return (int)c;
	}

	internal static int Int64ToInt32(long c)
	{
		// In an unchecked context the high bits are dropped, so 4294967297 gives 1.
		return (int)c;
	}

	internal static double DecimalToDouble(decimal c)
	{
		return (double)c;
	}

	internal static short Int32ToInt16(int c)
	{
		return (short)c;
	}

	internal static object ByteToObject(byte c)
	{
		return c;
	}

	public static int WriteInt64(byte[] c, int e, long g)
	{
		// BitConverter uses platform byte order, while WriteInt32 and WriteInt16 always write the
		// low byte first, e.g. 0x12345678 as 78 56 34 12.
		Buffer.BlockCopy(BitConverter.GetBytes(g), 0, c, e, 8);
		return 8;
	}

	public static int WriteDouble(byte[] c, int e, double g)
	{
		Buffer.BlockCopy(BitConverter.GetBytes(g), 0, c, e, 8);
		return 8;
	}

	public static int WriteInt32(byte[] c, int e, int g)
	{
		c[e++] = (byte)g;
		c[e++] = (byte)((g & 65280) >> 8);
		c[e++] = (byte)((g & 16711680) >> 16);
		c[e] = (byte)((g & (int)(-16777216)) >> 24);
		return 4;
	}

	public static int WriteInt16(byte[] c, int e, short g)
	{
		c[e++] = (byte)g;
		c[e] = (byte)((g & 65280) >> 8);
		return 2;
	}

	public static double ReadDecimal(byte[] c, int e)
	{
		if (c == null)
		{
			throw new ArgumentNullException("data");
		}
		if (e < 0 || e + 16 > c.Length)
		{
			throw new ArgumentOutOfRangeException("pos");
		}
		// The words at e, e+4 and e+8 form the 96-bit integer, and the sign is the top bit of byte
		// 15.
		int num = BitConverter.ToInt32(c, e);
		int num2 = BitConverter.ToInt32(c, e + 4);
		int num3 = BitConverter.ToInt32(c, e + 8);
		bool isNegative = (c[e + 15] & 128) != 0;
		// Subtraction binds before the shift: byte 60 gives (64-60)>>1 = 2, while byte 70 gives
		// -3, which the byte cast wraps to 253 and the cap then cuts to 28.
		byte scale = (byte)(64 - c[e + 14] >> 1);
		if (scale > 28)
		{
			scale = 28;
		}
		return (double)new decimal(num, num2, num3, isNegative, scale);
	}
}
