/*
 * Builds a map from glyph indices to 16-bit values read from a binary stream, using two record
 * layouts registered as handlers on the base dispatcher. The primary layout gives a start index, a
 * count and one value per consecutive glyph. The secondary layout gives ranges that share one
 * value. GetValue turns a Lookup result of -1 into 0.
 */
using System;
using System.Collections.Generic;

internal sealed class CounterMap : MessageDispatcherBase
{
	internal CounterMap(Int64 offset, Int64 originOffset)
		: base(offset, originOffset)
	{
		SetPrimaryHandler(ReadRange);
		SetSecondaryHandler((reader) => 
		{
			int rangeCount = reader.ReadUInt16();

			for (int i = 0; i < rangeCount; i++)
			{
				var firstGlyphIndex = reader.ReadUInt16();
				var lastGlyphIndex = reader.ReadUInt16();
				var advanceWidth = reader.ReadUInt16();

				// The range is inclusive: first 5, last 7, width 500 adds glyphs 5, 6 and 7 at
				// 500, while a last index below the first adds nothing.
				for (int glyphIndex = firstGlyphIndex; glyphIndex < lastGlyphIndex + 1; glyphIndex++)
				{
					AddUnique(glyphIndex, advanceWidth);
				}
			}
		});
	}

	internal Int32 GetLength2()
	{
		return MessageKind;
	}

	protected override String GetTypeName()
	{
		return StringDecoder2.GetString(1580478541);
	}

	public Boolean HasEntry(Int32 index)
	{
		return IndexMap.ContainsKey(index);
	}

	public Boolean HasValue(UInt16 width)
	{
		return IndexMap.ContainsValue(width);
	}

	public Int32 GetValue(Int32 glyph)
	{
		var result = Lookup(glyph);
		return result != -1 ? result : 0;
	}

	public IEnumerable<Int32> Keys()
	{
		return IndexMap.Keys;
	}

	public IEnumerable<Int32> Values()
	{
		return IndexMap.Values;
	}

	private void ReadRange(BinaryStreamReader reader)
	{
		var firstGlyphIndex = reader.ReadUInt16();
		int glyphCount = reader.ReadUInt16();

		for (var i = 0; i < glyphCount; i++)
		{
			ushort index = (ushort)(firstGlyphIndex + i);
			int lsb = reader.ReadUInt16();
			AddUnique(index, lsb);
		}
	}
}
