/*
 * Writes 16-, 32- and 64-bit signed and unsigned integers to a BinaryWriter. Each pair of methods
 * either passes the value through a byte-order helper or leaves it unchanged, depending on
 * BitConverter.IsLittleEndian. The two methods of a pair take opposite branches, so on any host
 * exactly one of them transforms the value. 16-bit values use BitRotation.RotateLeft, 32-bit
 * values use BitOperations.ReverseBytes and 64-bit values use BitRotator.onb.
 */
using System;
using System.IO;

internal static class EndianBinaryWriter
{
	public static void WriteLittleEndian(BinaryWriter writer, short value)
	{
		// The host byte order is checked on every call, and BinaryWriter then writes whichever
		// value results.
		short value2 = (System.BitConverter.IsLittleEndian ? BitRotation.RotateLeft(value) : value);
		writer.Write(value2);
	}

	public static void WriteBigEndian(BinaryWriter writer, short value)
	{
		short value2 = (System.BitConverter.IsLittleEndian ? value : BitRotation.RotateLeft(value));
		writer.Write(value2);
	}

	public static void WriteLittleEndian(BinaryWriter writer, int value)
	{
		int value2 = (System.BitConverter.IsLittleEndian ? BitOperations.ReverseBytes(value) : value);
		writer.Write(value2);
	}

	public static void WriteBigEndian(BinaryWriter writer, int value)
	{
		int value2 = (System.BitConverter.IsLittleEndian ? value : BitOperations.ReverseBytes(value));
		writer.Write(value2);
	}

	public static void WriteLittleEndian(BinaryWriter writer, long value)
	{
		long value2 = (System.BitConverter.IsLittleEndian ? BitRotator.onb(value) : value);
		writer.Write(value2);
	}

	public static void WriteBigEndian(BinaryWriter writer, long value)
	{
		long value2 = (System.BitConverter.IsLittleEndian ? value : BitRotator.onb(value));
		writer.Write(value2);
	}

	/// <summary>
	/// Unsigned types fall outside the Common Language Specification, hence CLSCompliant(false) on
	/// these overloads.
	/// </summary>
	[CLSCompliant(false)]
	public static void WriteLittleEndian(BinaryWriter writer, ushort value)
	{
		ushort value2 = (System.BitConverter.IsLittleEndian ? BitRotation.RotateLeft(value) : value);
		writer.Write(value2);
	}

	[CLSCompliant(false)]
	public static void WriteBigEndian(BinaryWriter writer, ushort value)
	{
		ushort value2 = (System.BitConverter.IsLittleEndian ? value : BitRotation.RotateLeft(value));
		writer.Write(value2);
	}

	[CLSCompliant(false)]
	public static void WriteLittleEndian(BinaryWriter writer, uint value)
	{
		uint value2 = (System.BitConverter.IsLittleEndian ? BitOperations.ReverseBytes(value) : value);
		writer.Write(value2);
	}

	[CLSCompliant(false)]
	public static void WriteBigEndian(BinaryWriter writer, uint value)
	{
		uint value2 = (System.BitConverter.IsLittleEndian ? value : BitOperations.ReverseBytes(value));
		writer.Write(value2);
	}

	[CLSCompliant(false)]
	public static void WriteLittleEndian(BinaryWriter writer, ulong value)
	{
		ulong value2 = (System.BitConverter.IsLittleEndian ? BitRotator.onb(value) : value);
		writer.Write(value2);
	}

	[CLSCompliant(false)]
	public static void WriteBigEndian(BinaryWriter writer, ulong value)
	{
		ulong value2 = (System.BitConverter.IsLittleEndian ? value : BitRotator.onb(value));
		writer.Write(value2);
	}
}
