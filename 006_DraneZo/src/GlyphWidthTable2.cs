/*
 * Keeps a byte table of widths for codes 0 to 255 and builds a symbol map with one range per code
 * of non-zero width.
 */
using System;

internal sealed class GlyphWidthTable2 : CharEncoder
{
	private byte[] widths;
	[SkipPort(true)]
	internal override void Initialize(ReaderAdapter reader)
	{
		// Two big-endian 16-bit values are read and discarded so the 256 width bytes start at the
		// right offset before the base class reads further.
		reader.ReadBigEndianUInt16();
		reader.ReadBigEndianUInt16();
		widths = new byte[256];
		for (int index = 0; index < widths.Length; index++)
		{
			widths[index] = reader.ReadByte();
		}
		base.Initialize(reader);
	}
	public override int MeasureChar(char code)
	{
		if (code >= 0 && code <= 255)
		{
			return widths[code];
		}
		// Codes above 255 measure as 0, so they never get a map entry.
		return 0;
	}
	internal override SymbolMap BuildSymbolMap(PackedTable table)
	{
		SymbolMap map = new SymbolMap(((LookupSet)GetTarget()).HasVerticalSubtables());
		for (char code = (char)0; code <= 255; code++)
		{
			int width = MeasureChar(code);
			if (width != 0)
			{
				CodeRange range;
				WordPair entry = table.GetEntry(width);
				range = new CodeRange(code, width, entry.Index, entry.Value);
				map.AddEntry(range);
				if (range.GetStart() == 0)
				{
					// The range whose start is 0 also becomes the map's fallback.
					map.SetFallback(range);
				}
			}
		}
		return map;
	}
}
