/*
 * Reads and writes integers and floating-point values in little-endian byte order, whatever the
 * host's byte order. Each method uses BitConverter directly when the host is little-endian, and
 * otherwise assembles or splits the bytes by shifting, lowest byte first.
 */
using System;
using System.IO;

static class LittleEndianConverter
{
	/// <summary>
	/// Stores the lowest byte first, so 0x01020304 becomes 04 03 02 01; the buffer needs four bytes
	/// from offset.
	/// </summary>
	public static void WriteInt32(int value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)(value >> 0);
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 3] = (byte)(value >> 24);
	}
	
	public static void WriteInt64(long value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)(value >> 0);
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 3] = (byte)(value >> 24);
		buffer[offset + 4] = (byte)(value >> 32);
		buffer[offset + 5] = (byte)(value >> 40);
		buffer[offset + 6] = (byte)(value >> 48);
		buffer[offset + 7] = (byte)(value >> 56);
	}
	
	public static byte[] GetInt32Bytes(int value)
	{
		if (BitConverter.IsLittleEndian)
			return BitConverter.GetBytes(value);
		var bytes = new byte[4];
		WriteInt32(value, bytes, 0);
		return bytes;
	}
	
	public static byte[] GetInt64Bytes(long value)
	{
		if (BitConverter.IsLittleEndian)
			return BitConverter.GetBytes(value);
		var bytes = new byte[8];
		WriteInt64(value, bytes, 0);
		return bytes;
	}
	
	public static int ReadInt32(byte[] buffer, int offset)
	{
		if (BitConverter.IsLittleEndian)
			return BitConverter.ToInt32(buffer, offset);
		var result = 0;
		result |= buffer[offset + 0] << 0;
		result |= buffer[offset + 1] << 8;
		result |= buffer[offset + 2] << 16;
		// The top byte lands in the sign bit, so bytes FF FF FF FF read back as -1.
		result |= buffer[offset + 3] << 24;
		return result;
	}
	
	public static long ReadInt64(byte[] buffer, int offset)
	{
		if (BitConverter.IsLittleEndian)
			return BitConverter.ToInt64(buffer, offset);
		long result = 0;
		// Each byte is widened to long before shifting, because an int shifted by 32 or more uses
		// only the low five bits of the count and would wrap around.
		result |= ((long)buffer[offset + 0]) << 0;
		result |= ((long)buffer[offset + 1]) << 8;
		result |= ((long)buffer[offset + 2]) << 16;
		result |= ((long)buffer[offset + 3]) << 24;
		result |= ((long)buffer[offset + 4]) << 32;
		result |= ((long)buffer[offset + 5]) << 40;
		result |= ((long)buffer[offset + 6]) << 48;
		result |= ((long)buffer[offset + 7]) << 56;
		return result;
	}
	
	public static float ReadSingle(byte[] buffer, int offset)
	{
		// When either condition is false, the four bytes go through a BinaryReader, which always
		// decodes little-endian.
		if (BitConverter.IsLittleEndian && FloatUIntUnion.BitsMatch)
			return BitConverter.ToSingle(buffer, offset);
		var reader = new BinaryReader(new MemoryStream(buffer, offset, 4, false));
		var result = reader.ReadSingle();
		reader.Close();
		return result;
	}
	
	public static double ReadDouble(byte[] buffer, int offset)
	{
		// Same fallback as ReadSingle, over eight bytes.
		if (BitConverter.IsLittleEndian && DoubleReadFlags.cej)
			return BitConverter.ToDouble(buffer, offset);
		var reader = new BinaryReader(new MemoryStream(buffer, offset, 8, false));
		var result = reader.ReadDouble();
		reader.Close();
		return result;
	}
}
