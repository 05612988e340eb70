/*
 * Parses a "TIMB" header followed by a table of 16-bit big-endian offsets, each pointing to a size
 * word and its payload, and appends each payload to Blocks and its top flag bit to Flags at the
 * same index. Both lists persist between calls, so repeated ReadBlocks calls keep filling them,
 * and any offset or length that runs past the data throws a FileFormat CellsException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;

internal sealed class StreamBlockReader
{
	public List<byte[]> Blocks = new List<byte[]> ();
	public BitList Flags = new BitList ();

	public StreamBlockReader ()
	{
	}

	private static readonly int SignatureLength = 4;
	private static readonly int CountOffset = 8;
	private static readonly int ShiftOffset = 12;
	private static readonly int DataOffset = 16;
	private static readonly int SizeMask = 0x7fff;

	private static readonly int FlagMask = 0x8000;

	public void ReadBlocks (byte[] data)
	{
		if (data.Length < DataOffset || Encoding.ASCII.GetString(data, 0, SignatureLength) != "TIMB")
			throw new CellsException (ExceptionType.FileFormat, "Incorrect timeline cache data!");

		uint itemTotal = BinaryHelper2.ReadUInt32BE (data, CountOffset);
		uint shift = BinaryHelper2.ReadUInt32BE (data, ShiftOffset);

		//Get the number of data items
		long itemcnt = Math.Min((long)(1 << (int)shift), itemTotal - Blocks.Count);

		//Parse the data items
		int i;
		for (i = 0; i < itemcnt; i++)
		{
			//Get the item offset
			if ((long)DataOffset + (long)i * 0x02 + sizeof (ushort) > data.Length)
				throw new CellsException (ExceptionType.FileFormat, "Incorrect timeline cache data!");
			ushort itemOffset = BinaryHelper2.ReadUInt16BE (data, DataOffset + i * 0x02);
			if (DataOffset + itemOffset + sizeof (ushort) > data.Length)
				throw new CellsException (ExceptionType.FileFormat, "Incorrect timeline cache data!");
			ushort itemSize = BinaryHelper2.ReadUInt16BE (data, DataOffset + itemOffset);
			// The low 15 bits of the size word give the payload length and the top bit becomes the
			// flag; 0x8005 reads 5 bytes with the flag set.
			if (DataOffset + itemOffset + sizeof (ushort) + (itemSize & SizeMask) > data.Length)
				throw new CellsException (ExceptionType.FileFormat, "Incorrect timeline cache data!");

			//Read the data and put it in the vector
			Blocks.Add (BinaryHelper2.SliceBytes (data, (long)(DataOffset + itemOffset + sizeof (ushort)), (long)(itemSize & SizeMask)));

			//Read the flag bit
			Flags.Add ((itemSize & FlagMask) > 0);
		}
	}
}
