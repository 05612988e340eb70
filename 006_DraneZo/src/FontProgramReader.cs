/// <summary>
/// Opens a CFF font program from a big-endian source. Reading is sequential: three shorts and an
/// offset size form the header, then the first index is skipped and the second is parsed as the top
/// dictionary. HasGlyphs reports whether that dictionary's value list is non-null.
/// </summary>
internal sealed class FontProgramReader : CharacterMapOptions
{
	private readonly CffReader reader;

	private readonly CffIndex topDictIndex;

	private readonly SeriesTable topDict;

	internal FontProgramReader(BigEndianReader2 source)
	{
		reader = new CffReader(source);
		ReadHeader();
		reader.ReadIndex();
		topDictIndex = reader.ReadIndex();
		CffDictParser cffDictParser = new CffDictParser(topDictIndex.GetData());
		topDict = new SeriesTable(cffDictParser.Parse());
	}

	internal bool HasGlyphs()
	{
		return topDict.GetValues() != null;
	}

	private void ReadHeader()
	{
		reader.ReadShort();
		reader.ReadShort();
		reader.ReadShort();
		reader.ReadOffSize();
	}
}
