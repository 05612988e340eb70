/// <summary>
/// Reads a byte-encoding character map subtable: it skips two 16-bit fields and loads 256 one-byte
/// glyph ids indexed by character code. Characters 0–255 map through that table, and any other
/// character maps to 0. Lookup lists each mapped character with its metrics and also collects those
/// whose minimum Y is 0.
/// </summary>
internal sealed class SingleByteEncoding : CmapSubtable2
{
	private byte[] glyphIds;

	internal override void Visit(BigEndianReader2 r)
	{
		r.ReadUInt16();
		r.ReadUInt16();
		glyphIds = new byte[256];
		for (int i = 0; i < glyphIds.Length; i++)
		{
			glyphIds[i] = r.ReadByte();
		}
		base.Visit(r);
	}

	public override int GetGlyphIndex(char c)
	{
		if (c >= '\0' && c <= 'ÿ')
		{
			return glyphIds[c];
		}
		return 0;
	}

	internal override CharacterMapResult Lookup(CharacterMapFilter filter)
	{
		CharacterMapResult characterMapResult = new CharacterMapResult(((CharWriter)GetTable()).GetEncoding());
		for (char c = '\0'; c <= 'ÿ'; c++)
		{
			int num = GetGlyphIndex(c);
			if (num != 0)
			{
				Margins4 margins = new Margins4(c, num, filter.GetMetrics(num).Width, filter.GetMetrics(num).Height);
				characterMapResult.AddEntry(margins);
				if (margins.GetMinY() == 0)
				{
					characterMapResult.AddBaselineEntry(margins);
				}
			}
		}
		return characterMapResult;
	}
}
