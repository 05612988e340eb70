/*
 * Maps a 16-bit field onto thirteen one-bit flags and a three-bit remainder. ReadFields splits the
 * word and WriteFields rebuilds it using the same bit positions, so reading and then writing
 * without changes reproduces the original word. Only bits 1, 8 and 9 have accessors.
 */
using System.IO;

internal sealed class PackedFlags : RecordBase
{
	private bool flagBit0;

	private bool flagBit1;

	private bool flagBit2;

	private bool flagBit3;

	private bool flagBit4;

	private bool flagBit5;

	private bool flagBit6;

	private bool flagBit7;

	private bool flagBit8;

	private bool flagBit9;

	private bool flagBit10;

	private bool flagBit11;

	private bool flagBit12;

	private short upperBits;

	public bool IsFlagBit1()
	{
		return flagBit1;
	}

	public void SetFlagBit1(bool value)
	{
		flagBit1 = value;
	}

	public bool IsFlagBit8()
	{
		return flagBit8;
	}

	public void SetFlagBit8(bool value)
	{
		flagBit8 = value;
	}

	public bool IsFlagBit9()
	{
		return flagBit9;
	}

	public void SetFlagBit9(bool value)
	{
		flagBit9 = value;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		// The reader may be any BinaryReader, and because ReadUInt16 is virtual, the byte order
		// depends on the reader passed in, for example a BigEndianReader4.
		var num = reader.ReadUInt16();
		flagBit0 = (num & 1) == 1;
		flagBit1 = ((num >> 1) & 1) == 1;
		flagBit2 = ((num >> 2) & 1) == 1;
		flagBit3 = ((num >> 3) & 1) == 1;
		flagBit4 = ((num >> 4) & 1) == 1;
		flagBit5 = ((num >> 5) & 1) == 1;
		flagBit6 = ((num >> 6) & 1) == 1;
		flagBit7 = ((num >> 7) & 1) == 1;
		flagBit8 = ((num >> 8) & 1) == 1;
		flagBit9 = ((num >> 9) & 1) == 1;
		flagBit10 = ((num >> 10) & 1) == 1;
		flagBit11 = ((num >> 11) & 1) == 1;
		flagBit12 = ((num >> 12) & 1) == 1;
		// Bits 13 to 15 are kept as a number from 0 to 7. For example, 0xE001 gives flagBit0 true
		// and upperBits 7.
		upperBits = (short)(num >> 13);
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		// Each flag contributes its own power of two. For example, flagBit0 and flagBit9 set with
		// upperBits 1 give 0x0001 | 0x0200 | 0x2000 = 0x2201.
		var value = (ushort)(((flagBit0 ? 1u : 0u) | (flagBit1 ? 2u : 0u) | (flagBit2 ? 4u : 0u) | (flagBit3 ? 8u : 0u) | (flagBit4 ? 0x10u : 0u) | (flagBit5 ? 0x20u : 0u) | (flagBit6 ? 0x40u : 0u) | (flagBit7 ? 0x80u : 0u) | (flagBit8 ? 0x100u : 0u) | (flagBit9 ? 0x200u : 0u) | (flagBit10 ? 0x400u : 0u) | (flagBit11 ? 0x800u : 0u) | (flagBit12 ? 0x1000u : 0u)) | (upperBits << 13));
		writer.Write(value);
	}
}
