/*
 * Reads and writes signed and unsigned integers of 16, 32, 64, 128 and 256 bits in byte arrays. A
 * nullable flag chooses little-endian (true), big-endian (false) or the machine's order (null).
 * Unsigned methods reinterpret the bits and delegate to the signed ones, and the 128- and 256-bit
 * methods split values into 64-bit words stored at mirrored offsets. Every reader rejects a null
 * buffer, returns zero for an empty one and throws when the offset is at or past the end. Every
 * reader also pads a short tail, so missing bytes read as zero high-order bytes.
 */
using System;

// <summary>
// A support/helpers class that provides functions for reading and writing primitive data types
// from and into byte arrays in a chosen byte order.
// </summary>
internal static class EndianConverter
{
	/// <summary>
	/// Read once from BitConverter and used wherever a caller passes null for the order.
	/// </summary>
	public static readonly bool LittleEndian = BitConverter.IsLittleEndian;
	public static byte[] GetBytesInt16(this short value, bool? littleEndian)
	{
		byte[] array = new byte[2];
		value.WriteInt16(array, 0, littleEndian);
		return array;
	}
	/// <summary>
	/// Writes exactly two bytes at offset and offset + 1 with no length check, so a buffer without
	/// room for both makes the array indexer throw.
	/// </summary>
	public static void WriteInt16(this short value, byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614683));
		}
		if ((!littleEndian.HasValue) ? EndianConverter.LittleEndian : littleEndian.Value)
		{
			// Little-endian puts the low byte first, so 0x1234 becomes 0x34 0x12, while big-endian
			// gives 0x12 0x34.
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
			return;
		}
		buffer[offset] = (byte)(value >> 8);
		buffer[offset + 1] = (byte)value;
	}
	public static short ReadInt16(this byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614678));
		}
		// An empty buffer yields 0 before the offset is checked, so any offset on an empty array
		// returns 0 instead of throwing.
		if (buffer.Length == 0)
		{
			return 0;
		}
		if (buffer.Length <= offset)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843614657));
		}
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		// With one byte left, {0xAB} at offset 0 is padded to two bytes, so both orders read
		// 0x00AB = 171.
		EndianConverter.PadToSize(ref buffer, 2, ref offset, flag);
		// The cast keeps the low 16 bits, so 0xFF 0xFF reads as -1.
		return (short)(flag ? ((int)buffer[offset] | (int)buffer[offset + 1] << 8) : ((int)buffer[offset] << 8 | (int)buffer[offset + 1]));
	}
	public static byte[] GetBytesUInt16(this ushort value, bool? littleEndian)
	{
		// The cast to short keeps the bit pattern, so 65535 is written as 0xFF 0xFF, and
		// ReadUInt16 casts that back to 65535.
		return ((short)value).GetBytesInt16(littleEndian);
	}
	public static void WriteUInt16(this ushort value, byte[] buffer, int offset, bool? littleEndian)
	{
		((short)value).WriteInt16(buffer, offset, littleEndian);
	}
	public static ushort ReadUInt16(this byte[] buffer, int offset, bool? littleEndian)
	{
		return (ushort)buffer.ReadInt16(offset, littleEndian);
	}
	public static byte[] GetBytesInt32(this int value, bool? littleEndian)
	{
		byte[] array = new byte[4];
		value.WriteInt32(array, 0, littleEndian);
		return array;
	}
	public static void WriteInt32(this int value, byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614481));
		}
		if ((!littleEndian.HasValue) ? EndianConverter.LittleEndian : littleEndian.Value)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
			buffer[offset + 2] = (byte)(value >> 16);
			buffer[offset + 3] = (byte)(value >> 24);
			return;
		}
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}
	public static int ReadInt32(this byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614476));
		}
		if (buffer.Length == 0)
		{
			return 0;
		}
		if (buffer.Length <= offset)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843614657));
		}
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		EndianConverter.PadToSize(ref buffer, 4, ref offset, flag);
		if (!flag)
		{
			return (int)buffer[offset] << 24 | (int)buffer[offset + 1] << 16 | (int)buffer[offset + 2] << 8 | (int)buffer[offset + 3];
		}
		return (int)buffer[offset] | (int)buffer[offset + 1] << 8 | (int)buffer[offset + 2] << 16 | (int)buffer[offset + 3] << 24;
	}
	/// <summary>
	/// Only acts when fewer than size bytes remain after offset. It copies the remainder into a new
	/// zeroed array of exactly size bytes, at the start for little-endian and at the end for
	/// big-endian, so the missing bytes are always the most significant ones. The caller's local
	/// buffer and offset are replaced, with offset becoming 0, and the array passed in from outside
	/// is not modified. Example: a big-endian ReadInt32 of {1, 2, 3} at offset 1 builds {0, 0, 2,
	/// 3} and returns 515.
	/// </summary>
	private static void PadToSize(ref byte[] buffer, int size, ref int offset, bool littleEndian)
	{
		int available = buffer.Length - offset;
		if (available < size)
		{
			byte[] array = new byte[size];
			Buffer.BlockCopy(buffer, offset, array, littleEndian ? 0 : (size - available), available);
			buffer = array;
			offset = 0;
		}
	}
	/// <summary>
	/// Applies the same rule the writers use inline: null means the machine order cached in
	/// LittleEndian.
	/// </summary>
	private static bool ResolveLittleEndian(bool? littleEndian)
	{
		if (!littleEndian.HasValue)
		{
			return EndianConverter.LittleEndian;
		}
		return littleEndian.Value;
	}
	public static byte[] GetBytesUInt32(this uint value, bool? littleEndian)
	{
		return ((int)value).GetBytesInt32(littleEndian);
	}
	public static void WriteUInt32(this uint value, byte[] buffer, int offset, bool? littleEndian)
	{
		((int)value).WriteInt32(buffer, offset, littleEndian);
	}
	public static uint ReadUInt32(this byte[] buffer, int offset, bool? littleEndian)
	{
		return (uint)buffer.ReadInt32(offset, littleEndian);
	}
	public static byte[] GetBytesInt64(this long value, bool? littleEndian)
	{
		byte[] array = new byte[8];
		value.WriteInt64(array, 0, littleEndian);
		return array;
	}
	/// <summary>
	/// Writes eight bytes from offset, least significant first for little-endian and most
	/// significant first otherwise. The buffer is indexed directly, so it must hold offset + 8
	/// bytes.
	/// </summary>
	public static void WriteInt64(this long value, byte[] buffer, int offset, bool? littleEndian)
	{
		if ((!littleEndian.HasValue) ? EndianConverter.LittleEndian : littleEndian.Value)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
			buffer[offset + 2] = (byte)(value >> 16);
			buffer[offset + 3] = (byte)(value >> 24);
			buffer[offset + 4] = (byte)(value >> 32);
			buffer[offset + 5] = (byte)(value >> 40);
			buffer[offset + 6] = (byte)(value >> 48);
			buffer[offset + 7] = (byte)(value >> 56);
			return;
		}
		buffer[offset] = (byte)(value >> 56);
		buffer[offset + 1] = (byte)(value >> 48);
		buffer[offset + 2] = (byte)(value >> 40);
		buffer[offset + 3] = (byte)(value >> 32);
		buffer[offset + 4] = (byte)(value >> 24);
		buffer[offset + 5] = (byte)(value >> 16);
		buffer[offset + 6] = (byte)(value >> 8);
		buffer[offset + 7] = (byte)value;
	}
	public static long ReadInt64(this byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614471));
		}
		if (buffer.Length == 0)
		{
			return 0L;
		}
		if (buffer.Length <= offset)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843614657));
		}
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		EndianConverter.PadToSize(ref buffer, 8, ref offset, flag);
		if (!flag)
		{
			return (long)buffer[offset] << 56 | (long)buffer[offset + 1] << 48 | (long)buffer[offset + 2] << 40 | (long)buffer[offset + 3] << 32 | (long)buffer[offset + 4] << 24 | (long)buffer[offset + 5] << 16 | (long)buffer[offset + 6] << 8 | (long)buffer[offset + 7];
		}
		return (long)buffer[offset] | (long)buffer[offset + 1] << 8 | (long)buffer[offset + 2] << 16 | (long)buffer[offset + 3] << 24 | (long)buffer[offset + 4] << 32 | (long)buffer[offset + 5] << 40 | (long)buffer[offset + 6] << 48 | (long)buffer[offset + 7] << 56;
	}
	public static byte[] GetBytesUInt64(this ulong value, bool? littleEndian)
	{
		return ((long)value).GetBytesInt64(littleEndian);
	}
	public static void WriteUInt64(this ulong value, byte[] buffer, int offset, bool? littleEndian)
	{
		((long)value).WriteInt64(buffer, offset, littleEndian);
	}
	public static ulong ReadUInt64(this byte[] buffer, int offset, bool? littleEndian)
	{
		return (ulong)buffer.ReadInt64(offset, littleEndian);
	}
	/// <summary>
	/// Puts cbbb in the less significant eight bytes and cbba in the more significant eight. These
	/// sit at offset and offset + 8 in little-endian order and are swapped in big-endian order.
	/// </summary>
	public static void WriteUInt128(this UInt128Value value, byte[] buffer, int offset, bool? littleEndian)
	{
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		ulong num = value.cbbb();
		num.WriteUInt64(buffer, flag ? offset : (offset + 8), new bool?(flag));
		ulong num2 = value.cbba();
		num2.WriteUInt64(buffer, flag ? (offset + 8) : offset, new bool?(flag));
	}
	/// <summary>
	/// Builds a 16-byte array in the chosen order. When transform is true, the array and order are
	/// passed to zva.gqgt and its result is returned instead.
	/// </summary>
	public static byte[] GetBytesUInt128(this UInt128Value value, bool? littleEndian, bool transform)
	{
		byte[] array = new byte[16];
		value.WriteUInt128(array, 0, littleEndian);
		if (transform)
		{
			array = zva.gqgt(array, littleEndian);
		}
		return array;
	}
	public static UInt128Value ReadUInt128(this byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614578));
		}
		if (buffer.Length == 0)
		{
			return (UInt128Value)0;
		}
		if (buffer.Length <= offset)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843614657));
		}
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		EndianConverter.PadToSize(ref buffer, 16, ref offset, flag);
		// The first word read is the more significant half, and the constructor receives it first;
		// this mirrors the placement used by WriteUInt128.
		ulong value_ = buffer.ReadUInt64(flag ? (offset + 8) : offset, new bool?(flag));
		ulong value_2 = buffer.ReadUInt64(flag ? offset : (offset + 8), new bool?(flag));
		return new UInt128Value(value_, value_2);
	}
	/// <summary>
	/// Places the four words from cfyf in the least significant eight bytes up to cfyc in the most
	/// significant. Little-endian therefore writes cfyf at offset, and big-endian writes cfyc
	/// there.
	/// </summary>
	public static void WriteUInt256(this UInt256Value value, byte[] buffer, int offset, bool? littleEndian)
	{
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		ulong num = value.cfyf();
		num.WriteUInt64(buffer, flag ? offset : (offset + 24), new bool?(flag));
		ulong num2 = value.cfye();
		num2.WriteUInt64(buffer, flag ? (offset + 8) : (offset + 16), new bool?(flag));
		ulong num3 = value.cfyd();
		num3.WriteUInt64(buffer, flag ? (offset + 16) : (offset + 8), new bool?(flag));
		value.cfyc().WriteUInt64(buffer, flag ? (offset + 24) : offset, new bool?(flag));
	}
	/// <summary>
	/// Works like the 128-bit form with a 32-byte array; transform again routes the result through
	/// zva.gqgt.
	/// </summary>
	public static byte[] GetBytesUInt256(this UInt256Value value, bool? littleEndian, bool transform)
	{
		byte[] array = new byte[32];
		value.WriteUInt256(array, 0, littleEndian);
		if (transform)
		{
			array = zva.gqgt(array, littleEndian);
		}
		return array;
	}
	public static UInt256Value ReadUInt256(this byte[] buffer, int offset, bool? littleEndian)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614573));
		}
		if (buffer.Length == 0)
		{
			return (UInt256Value)0;
		}
		if (buffer.Length <= offset)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843614657));
		}
		bool flag = EndianConverter.ResolveLittleEndian(littleEndian);
		EndianConverter.PadToSize(ref buffer, 32, ref offset, flag);
		// Collects the four words from most to least significant and passes them to the
		// constructor in that order.
		ulong value_ = buffer.ReadUInt64(flag ? (offset + 24) : offset, new bool?(flag));
		ulong value_2 = buffer.ReadUInt64(flag ? (offset + 16) : (offset + 8), new bool?(flag));
		ulong value_3 = buffer.ReadUInt64(flag ? (offset + 8) : (offset + 16), new bool?(flag));
		ulong value_4 = buffer.ReadUInt64(flag ? offset : (offset + 24), new bool?(flag));
		return new UInt256Value(value_, value_2, value_3, value_4);
	}
}
