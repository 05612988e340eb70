/*
 * Holds a fixed header of five fields and moves it to and from binary streams, reading and writing
 * the same fields in the same order so that the output of WriteTo can be read back by ReadFrom.
 */
using System.IO;

internal sealed class BitmapFileHeader2
{
	internal ushort Signature = 19778;

	internal uint FileSize;

	internal ushort Reserved1;

	internal ushort Reserved2;

	internal uint DataOffset;

	internal void ReadFrom(BinaryReader A_0)
	{
		Signature = A_0.ReadUInt16();
		FileSize = A_0.ReadUInt32();
		Reserved1 = A_0.ReadUInt16();
		Reserved2 = A_0.ReadUInt16();
		DataOffset = A_0.ReadUInt32();
	}

	/// <summary>
	/// Each field is written at the same width it is read with (2, 4, 2, 2 and 4 bytes, 14 in all),
	/// so the casts to signed types do not change the layout.
	/// </summary>
	internal void WriteTo(BinaryWriter A_0)
	{
		BinaryWriter binaryWriter = A_0;
		binaryWriter.Write((short)Signature);
		A_0.Write((int)FileSize);
		A_0.Write((short)Reserved1);
		A_0.Write((short)Reserved2);
		A_0.Write((int)DataOffset);
	}
}
