using Aspose.Font.Glyphs;
using System.Collections.Generic;

internal sealed class GlyphIndexTable2 : FontTable
{
	internal GlyphIndexTable2(long offset, long length) : base (offset, length, StringDecoder.GetString(1905190284))
	{
		// Registers the two format readers with the base table; both fill the same key-to-glyph
		// map.
		this.iwk(new FontTable.afg(ReadTrimmedArray));
		this.iwm(new FontTable.afi(ReadGroups));
	}

	/// <summary>
	/// Gets the length of this table.
	/// </summary>
	public int GetTableLength()
	{
		return this.iwa;
	}

	/// <summary>
	/// Gets the four character identifier string used to identify this table.
	/// </summary>
	protected override string TableTag()
	{
		return StringDecoder.GetString(1905190284);
	}

	/// <summary>
	/// Checks whether the given key is mapped in this table.
	/// </summary>
	/// <param name="index">The key to test.</param>
	/// <returns>True if the table contains the given key, else False.</returns>
	public bool ContainsGlyph(Aspose.Font.Glyphs.GlyphId index)
	{
		return this.ivz.ContainsKey(index);
	}

	/// <summary>
	/// Checks whether the given glyph index is a mapped value in this table.
	/// </summary>
	/// <param name="index">The glyph index to test.</param>
	/// <returns>True if the table maps some key to the given glyph index, else False.</returns>
	public bool ContainsId(ushort index)
	{
		return this.ivz.ContainsValue(index);
	}

	/// <summary>
	/// Gets the glyph index mapped to the given key, or 0 if there is none.
	/// </summary>
	/// <param name="index">The key to look up.</param>
	/// <returns>The mapped glyph index, or 0.</returns>
	public int GetGlyphIndex(Aspose.Font.Glyphs.GlyphId index)
	{
		// A lookup result of -1 means the key is unmapped, and that is reported as glyph 0.
		int unicode = this.iwi(index);
		return ((unicode != -1) ? unicode : 0);
	}

	/// <summary>
	/// A collection of all keys mapped in this table.
	/// </summary>
	public IEnumerable<Aspose.Font.Glyphs.GlyphId> GetGlyphs()
	{
		return this.ivz.Keys;
	}

	/// <summary>
	/// A collection of all glyph indices mapped in this table.
	/// </summary>
	public IEnumerable<int> GetIds()
	{
		return this.ivz.Values;
	}

	/// <summary>
	/// Reads a first code, an entry count and one glyph index per consecutive code.
	/// </summary>
	/// <param name="reader">The reader to use.</param>
	private void ReadTrimmedArray(BinaryFontReader reader)
	{
		// An entry count of 0 adds nothing.
		var firstCode = reader.ReadUInt16();
		var entryCount = reader.ReadUInt16();

		for (var i = 0; i < entryCount; i++)
		{
			// The ushort cast wraps, so firstCode 0xFFFF with i = 1 gives code 0.
			var charCode = (ushort)(firstCode + i);
			var glyphIndex = reader.ReadUInt16();
			this.iwh(new Aspose.Font.Glyphs.GlyphUInt32Id(charCode), glyphIndex);
		}
	}

	/// <summary>
	/// Reads groups of consecutive codes that all map to one glyph.
	/// </summary>
	/// <param name="reader">The reader to use.</param>
	private void ReadGroups(BinaryFontReader reader)
	{
		var groupCount = reader.ReadUInt16();
		for (var i = 0; i < groupCount; i++)
		{
			var firstCode = reader.ReadUInt16();
			var endCode = reader.ReadUInt16();
			var glyphCode = reader.ReadUInt16();

			// The bound is computed as uint so endCode 0xFFFF does not wrap to 0. A group
			// 0x41..0x43 with glyph 5 maps three codes to 5, and a group whose first code exceeds
			// its end code adds nothing.
			for (uint c = firstCode; c < (endCode + 1u); c++)
			{
				this.iwh(new Aspose.Font.Glyphs.GlyphUInt32Id(c), glyphCode);
			}
		}
	}
}
