/*
 * Reads, rebuilds and writes a TrueType cmap format 4 subtable, the segmented mapping of 16-bit
 * character codes to glyph indexes. Load fills the segment arrays from the stream, and BuildGlyphs
 * and CreateFullMapping walk every code of every segment through them. Subset replaces the arrays
 * with one single-code segment per entry. Write emits a single encoding record followed by the
 * subtable built from whatever the arrays hold, so Subset must precede Write for subset output.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System;
using System.Text;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class CMapFormat4Subtable : CMapSubtableBase
	{
		/// <summary>
		/// Twice the segment count, as the format stores it. The four segment arrays each hold
		/// mSegCountX2 / 2 entries.
		/// </summary>
		int mSegCountX2;
		int SearchRange;
		int EntrySelector;
		int RangeShift;
		int[] mEndCodes;
		int[] mStartCodes;
		int[] IdDeltas;
		int[] IdRangeOffsets;
		int[] GlyphIds;

		internal CMapFormat4Subtable(int platformId, int encodingId):base(platformId, encodingId){}

		internal override void Load(BigEndianBinaryReader reader)
		{
			int startPosition = (int)reader.BaseStream.Position;
			int format = reader.ReadUInt16();
			if (format != 4)
                throw new InvalidOperationException("Unexpected cmap subtable format.");
			int length = reader.ReadUInt16();
			this.Language = reader.ReadUInt16();
			this.mSegCountX2 = reader.ReadUInt16();
			this.SearchRange = reader.ReadUInt16();
			this.EntrySelector = reader.ReadUInt16();
			this.RangeShift = reader.ReadUInt16();

			int SegCount = this.mSegCountX2 / 2;
			this.mEndCodes = ReadUInt16Array(reader, SegCount);
			// Skips the 16-bit reserved pad that sits between the end codes and the start codes.
			reader.ReadUInt16();
			this.mStartCodes = ReadUInt16Array(reader, SegCount);
			this.IdDeltas = ReadInt16Array(reader, SegCount);
			this.IdRangeOffsets = ReadUInt16Array(reader, SegCount);
			// Everything after the four segment arrays, up to the declared length, is the glyph id
			// array. It is counted in 16-bit entries and clamped at 0.
			int lastPosition = startPosition + length;
			int remainingLength = lastPosition - (int)reader.BaseStream.Position;
			int GlyphIdsCount = Math.Max(remainingLength / 2, 0);
			// When the stream holds at least four bytes beyond the subtable's declared end, two
			// more entries are read into GlyphIds.
			if (!(lastPosition + 4 > reader.BaseStream.Length))
				GlyphIdsCount += 2;

			this.GlyphIds = ReadUInt16Array(reader, GlyphIdsCount);

		}

		/// <summary>
		/// Each code from a segment's start to its end becomes a glyph with metrics from hMetrics.
		/// The character stored is the result of GetUnicodeChar.
		/// </summary>
		internal override TTGlyphHashtable BuildGlyphs(HorizontalMetrics hMetrics)
		{
			TTGlyphHashtable result = new TTGlyphHashtable();
			int segCount = mEndCodes.Length;

			for (int mSegment = 0; mSegment < segCount; mSegment++)
			{
				for (int charCodeInFont = this.mStartCodes[mSegment];
					charCodeInFont <= this.mEndCodes[mSegment];
					charCodeInFont++)
				{
					int oldGlyphIndex;
					// Code 0xFFFF, the code of the terminating segment, always maps to glyph 0.
					if (charCodeInFont == 0xffff)
					{
						oldGlyphIndex = 0;
					}
					else
					{
						#region calculate loop
						int rangeOffset = this.IdRangeOffsets[mSegment];
						switch (rangeOffset)
						{
							// With no range offset, the glyph is the code plus IdDelta modulo
							// 65536, and a result of 0xFFFF is treated as missing. Example: code
							// 65 with delta -62 gives 3.
							case 0:
								oldGlyphIndex = (charCodeInFont + this.IdDeltas[mSegment])
									& 0xffff;
								if (oldGlyphIndex == 0xffff)
								{
									oldGlyphIndex = 0;
								}
								break;
							case 0xffff:
								oldGlyphIndex = 0;
								break;
							// IdRangeOffset is a byte offset from this segment's own entry in
							// IdRangeOffsets, and GlyphIds starts segCount - mSegment entries
							// after that entry. The index is therefore offset/2 + (code - start) -
							// segCount + mSegment. Example: 4 segments, segment 1, offset 10 and a
							// code two past start give 5 + 2 - 4 + 1 = 4.
							default:
								int glyphIdIdx = charCodeInFont -
									this.mStartCodes[mSegment];
								int rdx = this.IdRangeOffsets[mSegment] / 2 +
									glyphIdIdx - segCount + mSegment;

								// An index outside GlyphIds resolves to glyph 0.
								if (rdx < 0 || rdx >= this.GlyphIds.Length)
								{
									oldGlyphIndex = 0;
									break;
								}

								oldGlyphIndex = this.GlyphIds[rdx];

								if (oldGlyphIndex != 0)
								{
									oldGlyphIndex = (oldGlyphIndex +
										this.IdDeltas[mSegment]) & 0xffff;
								}
								break;
						}
						#endregion
					}
					HorizontalMetric hMetric = hMetrics.GetHMetric(oldGlyphIndex);

					TTGlyph ttGlyph = new TTGlyph(
						this.GetUnicodeChar(charCodeInFont),
						oldGlyphIndex,
						hMetric.AdvanceWidth,
						hMetric.LeftSideBearing);

					result.Add(ttGlyph);
					// Each code that resolves to glyph 0 replaces MissingGlyph, so the last such
					// code walked is the one kept.
					if (ttGlyph.OldGlyphIndex == 0)
					{
						result.MissingGlyph = ttGlyph;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only platform 3, encoding 4 codes are converted, by splitting the code into its high and
		/// low bytes and decoding them as Big5. A zero high byte leaves a one-byte sequence, and
		/// 0xFFFF is returned unchanged.
		/// </summary>
		private int GetUnicodeChar(int charCode)
		{
			if (PlatformId != 3 ||
				EncodingId != 4)
			{
				return charCode;
			}
			if (charCode == 0xffff)
				return charCode;
			byte[] bytes = new byte[2];
			bytes[0] = (byte)((charCode >> 8) & 0xff);
			bytes[1] = (byte)(charCode & 0xff);
			if (bytes[0] == 0)
				bytes = new byte[] { bytes[1] };
			Encoding big5Encoding = Encoding.GetEncoding("Big5");
			string str = big5Encoding.GetString(bytes);

			return Int32CharUtil.Instance.StringToInt32CharArray(str)[0].CharCode;
		}

		/// <summary>
		/// Expects a list sorted by character whose last entry is 0xFFFF mapped to glyph 0, and
		/// throws otherwise. Each entry becomes its own segment with start = end = code, no range
		/// offset and no glyph id array. IdDelta is set so that code + delta equals the new glyph
		/// index.
		/// </summary>
		internal override void Subset(SortedIntegerList format4CharsToNewGlyphIndexes)
		{
			int count = format4CharsToNewGlyphIndexes.Count;
			if (format4CharsToNewGlyphIndexes.GetKey(count - 1) != 0xffff)
				throw new InvalidOperationException("Last character is supposed to be the 0xffff (the missing character).");
			if ((int)format4CharsToNewGlyphIndexes.GetByIndex(count - 1) != 0)
				throw new InvalidOperationException("Glyph index for the missing character is expected to be zero.");

			this.mSegCountX2 = count * 2;
			// SearchRange is twice the largest power of two not above count. For 5 segments,
			// floor(log2 5) = 2 gives 8, then EntrySelector log2(8/2) = 2 and RangeShift 10 - 8 =
			// 2.
			this.SearchRange = 2 << (
				(int)Math.Floor(Math.Log(count) / Math.Log(2))
				);

			this.EntrySelector = (int)(Math.Log(SearchRange / 2) / Math.Log(2));
			this.RangeShift = 2 * count - SearchRange;

			this.mEndCodes = new int[count];
			this.mStartCodes = new int[count];
			this.IdDeltas = new int[count];
			this.IdRangeOffsets = new int[count];
			this.GlyphIds = new int[0];

			for (int i = 0; i < format4CharsToNewGlyphIndexes.Count; i++)
			{
				int charCode = format4CharsToNewGlyphIndexes.GetKey(i);
				int newGlyphIndex = (int)format4CharsToNewGlyphIndexes.GetByIndex(i);
				this.mEndCodes[i] = charCode;
				this.mStartCodes[i] = charCode;
				this.IdDeltas[i] = newGlyphIndex - charCode;
			}
		}

		internal override void Write(BigEndianBinaryWriter writer, int CMapStart)
		{
			writer.WriteInt16(this.PlatformId);
			writer.WriteInt16(this.EncodingId);
			// Offset 12 is the 4-byte cmap header plus this single 8-byte encoding record, so the
			// subtable follows immediately.
			writer.WriteUInt32(12);
			this.WriteFormat4(writer);
		}

		/// <summary>
		/// Walks segments in order and keeps the first code met for each old glyph index, dropping
		/// later codes that share a glyph.
		/// </summary>
		internal override SortedIntegerList CreateFullMapping(TTGlyphHashtable glyphs)
		{
			SortedIntegerList result = new SortedIntegerList();
			int segCount = this.mSegCountX2 / 2;
			for (int mSegment = 0; mSegment < segCount; mSegment++)
			{
				int startCount = this.mStartCodes[mSegment];
				int endCount = this.mEndCodes[mSegment];
				for (int charCodeInFont = startCount;
					charCodeInFont <= endCount;
					charCodeInFont++)
				{
					TTGlyph glyph = glyphs.FetchGlyph(charCodeInFont);
					if (!result.ContainsValue(glyph.OldGlyphIndex))
					{
						result.Add(charCodeInFont, glyph.OldGlyphIndex);
					}
				}
			}
			return result;
		}

		private void WriteFormat4(BigEndianBinaryWriter writer)
		{
			writer.WriteInt16((int)4);
			// The first 16 bytes are the seven header fields plus the reserved pad, and the four
			// segment arrays take segCountX2 bytes each. Example: 5 segments and no glyph ids give
			// 16 + 40 = 56.
			int length = 16 + this.mSegCountX2 * 4 + this.GlyphIds.Length * 2;
			writer.WriteInt16((int)length);
			writer.WriteInt16((int)Language);
			writer.WriteInt16((int)mSegCountX2);
			writer.WriteInt16((int)SearchRange);
			writer.WriteInt16((int)EntrySelector);
			writer.WriteInt16((int)RangeShift);
			WriteInt16Array(this.mEndCodes, writer);
			writer.WriteInt16(0);
			WriteInt16Array(this.mStartCodes, writer);
			WriteInt16Array(this.IdDeltas, writer);
			WriteInt16Array(this.IdRangeOffsets, writer);
			WriteInt16Array(this.GlyphIds, writer);
		}
	}
}
