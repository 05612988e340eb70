/*
 * Reads a CFF font's FDSelect data into a range lookup table. It seeks to the offset recorded in
 * the top dictionary, stores the format byte, then copies a block of bytes whose length depends on
 * that format.
 */
using Aspose.Font;
using Aspose.Font.Cff;

internal sealed class CffCharsetWriter
{
	private OffsetStreamReader reader;

	private CffFont font;

	public CffCharsetWriter(CffFont cffFont, OffsetStreamReader cs)
	{
		reader = cs;
		font = cffFont;
	}

	public void WriteCharStrings(RangeLookupTable operand)
	{
		reader.Seek(font.GetTopDict().GetFdSelectEntry().GetOffset());
		operand.SetFormat(reader.ReadUInt8());
		// Any format other than 0 or 3 leaves the length at 0, so the table gets an empty array
		// and no more bytes are read.
		int num = 0;
		switch (operand.GetFormat())
		{
		case 0:
			// Format 0 holds one byte per glyph, so the block is NumGlyphs bytes long.
			num = font.NumGlyphs;
			break;
		case 3:
			// Format 3 gives a 16-bit range count, 3 bytes per range and a 2-byte sentinel after
			// them; 4 ranges give 4 * 3 + 2 = 14 bytes.
			num = reader.ReadUInt16Copy() * 3 + 2;
			break;
		}
		operand.SetData(new byte[num]);
		for (int i = 0; i < operand.GetData().Length; i++)
		{
			operand.GetData()[i] = reader.ReadUInt8();
		}
	}
}
