/*
 * Writes to a stream through a BinaryWriter, mixing byte-aligned values with a bit-packed mode.
 * Bits collect most-significant-first in currentByte, and bitCount counts how many are used. The
 * byte is emitted when all 8 bits fill, or when a caller passes true as the trailing flush
 * argument, in which case the rest is padded with zeros. Byte-aligned writes go straight to the
 * writer, so pending bits must be flushed first or they will land after those bytes. Shape-like
 * groups of numbers are prefixed with a 5-bit field width taken from BitLength.
 */
using System.IO;
using System;
using System.Text;
internal sealed class SumHelper
{
	byte currentByte;
	int bitCount;
	BinaryWriter m_binWriter;
	public SumHelper(Stream A_0)
	{
		this.m_binWriter = new BinaryWriter(A_0);
	}
	/// <summary>
	/// Only the low 8 bits of val are written.
	/// </summary>
	public void Write(int val)
	{
		this.m_binWriter.Write((byte)val);
	}
	public void Write(byte[] val)
	{
		this.m_binWriter.Write(val);
	}
	public void WriteShort(int val)
	{
		this.m_binWriter.Write((short)val);
	}
	public void WriteInt(int val)
	{
		this.m_binWriter.Write(val);
	}
	public void Write(double val)
	{
		// The value is converted by DoubleToFixedPoint and written as a 32-bit integer.
		this.WriteInt((int)UnitConverter2.DoubleToFixedPoint(val));
	}
	public void Write(bool flag, bool A_1)
	{
		this.bitCount++;
		if (flag)
		{
			// Bits fill from the top of the byte: the first bit sets 0x80, the second 0x40, and so
			// on.
			this.currentByte |= (byte)(1 << 8 - this.bitCount);
		}
		this.FlushIfFull(A_1);
	}
	/// <summary>
	/// Writes a sign bit and then A_1-1 value bits; a width of 1 or less writes only the sign. A
	/// negative value keeps the low bits of its 32-bit two's complement. For example, -3 at width 4
	/// writes sign 1 and then 101, giving 1101.
	/// </summary>
	public void Write(int val, int A_1, bool A_2)
	{
		this.Write(val < 0, false);
		if (A_1 <= 1)
		{
			return;
		}
		int val2 = (int)((val < 0) ? (4294967295L + val + 1L & 4294967295L >> 32 - A_1 + 1) : Math.Abs(val));
		this.WriteBits(val2, A_1 - 1, A_2);
	}
	/// <summary>
	/// Splits A_1 bits into ceil(A_1/8) bytes. The highest-indexed byte contributes only the
	/// leftover bits. For example, A_1 = 12 takes 4 bits from arr[1] and then 8 from arr[0]. A_1 =
	/// 0 writes nothing.
	/// </summary>
	public void WriteBits(int val, int A_1, bool A_2)
	{
		int i;
		int num2 = A_1 / 8 + ((A_1 % 8 > 0) ? 1 : 0);
		int num3;
		int num4 = 8 + A_1 - num2 * 8;
		byte[] arr = new byte[4];
		DataConversionHelper.WriteInt32ToBytes(val, arr, 0);
		num3 = num2 - 1;
		for (i = num3; i >= 0; i--)
		{
			if (i == num3)
			{
				this.WriteByteBits(arr[i], num4, false);
			}
			else
			{
				this.WriteByteBits(arr[i], 8, false);
			}
		}
		this.FlushIfFull(A_2);
	}
	/// <summary>
	/// The integer part is written as a signed field of A_1-16 bits, and the fraction as 16 bits
	/// scaled by 65536. For example, 1.5 with 20 bits writes 1 in 4 bits and then 32768. Negatives
	/// are shifted by 2^31 before the split, so -1.5 comes out as integer -1 with fraction 32768.
	/// </summary>
	public void Write(double val, int A_1, bool A_2)
	{
		if (A_1 < 17)
		{
			throw new ArgumentException("fracBits argument must be at least 17.");
		}
		bool flag = val < 0.0;
		if (flag)
		{
			val = 2147483647.0 + val + 1.0;
		}
		int num = (int)val;
		double num2 = val - num;
		int val2 = (int)(num2 * 65536.0);
		if (flag)
		{
			num -= 2147483647;
		}
		int num3 = A_1 - 16;
		this.Write(num, num3, false);
		this.WriteBits(val2, 16, false);
		this.FlushIfFull(A_2);
	}
	void WriteByteBits(byte val, int A_1, bool A_2)
	{
		while (A_1 > 0)
		{
			// Shifts the remaining low A_1 bits to the top of a byte, then right by bitCount so
			// they sit just after the bits already placed.
			this.currentByte |= (byte)(val << 8 - A_1 >> this.bitCount);
			int num = this.bitCount;
			// At most the free space is taken in each pass. For example, with 6 bits used and A_1
			// = 3, two bits go now, the byte is emitted, and one bit starts the next byte.
			this.bitCount += ((A_1 < 8 - this.bitCount) ? A_1 : (8 - this.bitCount));
			A_1 -= this.bitCount - num;
			this.FlushIfFull(false);
		}
		this.FlushIfFull(A_2);
	}
	public void Flush()
	{
		if (this.bitCount != 0)
		{
			if (this.bitCount != 8)
			{
				// Padding bits add nothing, because currentByte is only ever OR-ed into. The
				// partial byte goes out with its unused low bits left at zero.
				this.WriteBits(0, 8 - this.bitCount - 1, false);
			}
			this.m_binWriter.Write(this.currentByte);
			this.currentByte = 0;
			this.bitCount = 0;
		}
	}
	void FlushIfFull(bool val)
	{
		// Emits on a full byte, or on request when any bits are pending.
		if ((val && this.bitCount != 0) || this.bitCount == 8)
		{
			this.Flush();
		}
	}
	public void Write(string val)
	{
		// Written as UTF-8 bytes followed by a terminating zero byte.
		byte[] A_ = UTF8Encoding.UTF8.GetBytes(val);
		this.m_binWriter.Write(A_);
		this.m_binWriter.Write((byte)0);
	}
	/// <summary>
	/// Three bytes, red, green and blue. WriteBits appends alpha after them, and WriteBits2 puts
	/// alpha before them.
	/// </summary>
	public void Write(ArgbColor val)
	{
		this.m_binWriter.Write((byte)val.Red2());
		this.m_binWriter.Write((byte)val.Green2());
		this.m_binWriter.Write((byte)val.Blue2());
	}
	public void WriteBits(ArgbColor val)
	{
		this.Write(val);
		this.m_binWriter.Write((byte)val.Alpha());
	}
	public void WriteBits2(ArgbColor val)
	{
		this.m_binWriter.Write((byte)val.Alpha());
		this.Write(val);
	}
	public void Write(int val, int A_1, int A_2, int A_3)
	{
		int bits;
		int[] A_ = new int[4]
		{
				val,
				A_1,
				A_2,
				A_3
		};
		// One shared width covers all four values: a 5-bit width, then each value signed, with a
		// flush after the last one.
		bits = BitLength(A_);
		this.WriteBits(bits, 5, false);
		this.Write(val, bits, false);
		this.Write(A_1, bits, false);
		this.Write(A_2, bits, false);
		this.Write(A_3, bits, true);
	}
	public void WriteRectangle(TransformMatrix val)
	{
		int bits;
		// Each flag bit says whether its pair follows. The scale pair is written only when it
		// differs from 1, and the rotate pair only when it is non-zero.
		bool flag = val.M11() != 1f || val.M22() != 1f;
		bool flag2 = val.M12() != 0f || val.M21() != 0f;
		this.Write(flag, false);
		if (flag)
		{
			this.WriteFixedPair(val.M11(), val.M22());
		}
		this.Write(flag2, false);
		if (flag2)
		{
			this.WriteFixedPair(val.M12(), val.M21());
		}
		// Offsets are rounded to integers and get their own width field. Zero offsets give a width
		// of 2, since BitLength of [0,0] is 2.
		int num = DataConversionHelper.RoundToInt32((double)val.OffsetX());
		int num2 = DataConversionHelper.RoundToInt32((double)val.OffsetY());
		int[] A_ = new int[2]
		{
				num,
				num2
		};
		bits = BitLength(A_);
		this.WriteBits(bits, 5, false);
		this.Write(num, bits, false);
		this.Write(num2, bits, true);
	}
	void WriteFixedPair(float val, float A_1)
	{
		// Negative values are lowered by 1 before the integer split. So -1.5 is sent as -2.5 and
		// written as integer -2 with fraction 32768.
		val = ((val < 0f) ? (val - 1f) : val);
		A_1 = ((A_1 < 0f) ? (A_1 - 1f) : A_1);
		int num = (int)val;
		int num2 = (int)A_1;
		int bitCount;
		int[] A_ = new int[2]
		{
				num,
				num2
		};
		// The width covers the integer parts plus 16 fraction bits, and it must fit the 5-bit
		// field written next.
		bitCount = BitLength(A_) + 16;
		this.WriteBits(bitCount, 5, false);
		this.Write((double)val, bitCount, false);
		this.Write((double)A_1, bitCount, false);
	}
	public void WriteRecordType(EntryFlag2 A_0, int A_1)
	{
		int val = 0;
		// The type sits above the low six bits, which are all set. The 16-bit tag is followed by
		// A_1 as a 32-bit integer.
		val = (int)((int)A_0 << 6);
		val |= 0x3F;
		this.WriteShort((int)((short)val));
		this.WriteInt(A_1);
	}
	/// <summary>
	/// Uses magnitudes and adds one sign bit. For example, [5, -3] gives a maximum of 5, which
	/// needs 3 bits, for 4 bits in all. Math.Abs throws on int.MinValue.
	/// </summary>
	public static int BitLength(int[] A_0)
	{
		uint[] array = new uint[A_0.Length];
		for (int i = 0; i < A_0.Length; i++)
		{
			array[i] = (uint)Math.Abs(A_0[i]);
		}
		return MaxBitLength(array) + 1;
	}
	public static int MaxBitLength(uint[] A_0)
	{
		uint num = A_0[0];
		for (int i = 0; i < A_0.Length; i++)
		{
			num = Math.Max(num, A_0[i]);
		}
		// Returns floor(log2(max)) + 1, and a maximum of 0 still counts as 1 bit. An empty array
		// throws on the first element access.
		return ((num == 0) ? 0 : ((int)Math.Log(num, 2.0))) + 1;
	}
	public BinaryWriter Writer()
	{
		return this.m_binWriter;
	}
}
