/*
 * Maps character codes to glyph indexes for a TrueType cmap format 2 subtable, the high-byte
 * mapping used for mixed one- and two-byte encodings. Load reads the 256 subheader keys, the
 * subheaders and the trailing glyph index array into fields. GetCharBytes and GetGlyphIndex use
 * those fields to resolve one code. BuildGlyphs and CreateFullMapping walk codes 0 to 65534
 * through that lookup, so Load has to run before them.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System;
using System.Collections;

using System.Text;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
	internal class CMapFormat2Subtable : CMapSubtableBase
	{
		/// <summary>
		/// Indexed by the first byte of a character. Each value is a byte offset into the subheader
		/// array, so dividing by 8 (the size of one subheader) gives its index, and 0 selects the
		/// single-byte subheader.
		/// </summary>
		int[] subHeaderKeys = new int[256];
		CMapFormat2Subtable.SubHeader[] subHeaders;
		/// <summary>
		/// Raw 16-bit entries that follow the subheaders. glyphIndexArrayBegin holds the stream
		/// position of the first entry, so stream-relative offsets can be turned into indexes here.
		/// </summary>
		int[] glyphIndexArray;
		int glyphIndexArrayBegin;

		public CMapFormat2Subtable(int platformId, int encodingId)
				: base(platformId, encodingId)
		{
		}

		/// <summary>
		/// Returns -1 when the character cannot be encoded in the subtable's charset. Returns 0
		/// when the code falls outside the chosen subheader's range or outside the array. Otherwise
		/// returns the stored glyph index with IdDelta applied.
		/// </summary>
		private int GetGlyphIndex(int c)
		{
			byte[] charBytes = GetCharBytes((char)c);
			if (charBytes == null)
			{
				return -1;
			}

			byte firstByte = charBytes[0];
			int subHeaderKey;
			byte byteForMatching;
			if (charBytes.Length > 1)
			{
				// A key of 0 marks the first byte as a complete single-byte code, so the first
				// byte itself is matched against subheader 0.
				subHeaderKey = subHeaderKeys[firstByte] / 8;
				if (subHeaderKey == 0)
				{
					byteForMatching = firstByte;
				}
				else
				{
					byteForMatching = charBytes[1];
				}
			}
			else
			{
				subHeaderKey = 0;
				byteForMatching = firstByte;
			}

			// A key whose index lies past the subheaders read in Load resolves to glyph 0.
			if (subHeaderKey >= subHeaders.Length)
			{
				return 0;
			}

			CMapFormat2Subtable.SubHeader subHeader = subHeaders[subHeaderKey];
			int glyphIndex;
			if (subHeader.FirstCode <= byteForMatching &&
				byteForMatching < (subHeader.FirstCode + subHeader.EntryCount))
			{
				// IdRangeOffset counts bytes from the IdRangeOffset field itself, so Position plus
				// the offset is the stream position of the range's first entry; subtracting
				// glyphIndexArrayBegin and halving turns that into an index. Example: Position
				// 1000, IdRangeOffset 10, array start 1002, FirstCode 0x40 and byte 0x43 give
				// (1000+10-1002)/2+3 = 7.
				int glyphArrayIndex =
					(subHeader.Position
					+ subHeader.IdRangeOffset
					- glyphIndexArrayBegin) / 2
					+ (byteForMatching - subHeader.FirstCode);
				if (glyphArrayIndex < 0 || glyphArrayIndex >= glyphIndexArray.Length)
				{
					return 0;
				}
				glyphIndex = glyphIndexArray[glyphArrayIndex];
				// A stored 0 stays 0, the missing glyph. Any other value gets IdDelta added and is
				// reduced modulo 65536.
				if (glyphIndex != 0)
				{
					glyphIndex += subHeader.IdDelta;
					glyphIndex %= 65536;
				}
			}
			else
			{
				glyphIndex = 0;
			}
			return glyphIndex;
		}

		/// <summary>
		/// Adds a glyph with its horizontal metrics for every code from 0 to 65534 that the charset
		/// can encode, including codes that resolve to glyph 0. The loop stops before 0xFFFF, which
		/// is the code the notdef glyph is then added under and recorded as MissingGlyph.
		/// </summary>
		internal override TTGlyphHashtable BuildGlyphs(HorizontalMetrics hMetrics)
		{
			TTGlyphHashtable ttGlyphHashtable = new TTGlyphHashtable();

			for (int charCodeInFont = 0; charCodeInFont < 65535; charCodeInFont++)
			{
				int oldGlyphIndex = this.GetGlyphIndex(charCodeInFont);
				if (oldGlyphIndex < 0)
				{
					continue;
				}

				HorizontalMetric hMetric =
					hMetrics.GetHMetric(oldGlyphIndex);
				TTGlyph ttGlyph = new TTGlyph(
					charCodeInFont,
					oldGlyphIndex,
					hMetric.AdvanceWidth,
					hMetric.LeftSideBearing);

				ttGlyphHashtable.Add(ttGlyph);
			}

			TTGlyph notdefGlyph = GetNotdefGlyph(hMetrics);
			ttGlyphHashtable.Add(notdefGlyph);
			ttGlyphHashtable.MissingGlyph = notdefGlyph;
			return ttGlyphHashtable;
		}

		/// <summary>
		/// Platform 3 with encoding 2, 3 or 4 encodes through Shift-JIS, GB2312 or Big5; any other
		/// pair uses the two little-endian UTF-16 bytes of the character. A code-page result is
		/// decoded back, and null is returned when the first character differs, which drops
		/// characters the code page can only replace.
		/// </summary>
		private byte[] GetCharBytes(char c)
		{
			byte[] charBytes;
			Encoding charsetEncoding = null;
			if (this.PlatformId == 3)
			{
				switch (this.EncodingId)
				{
					case 2:
						charsetEncoding = Encoding.GetEncoding("Shift-JIS");
						break;
					case 3:
						charsetEncoding = Encoding.GetEncoding("GB2312");
						break;
					case 4:
						charsetEncoding = Encoding.GetEncoding("Big5");
						break;
				}
			}
			if (charsetEncoding != null)
			{
				charBytes = charsetEncoding.GetBytes(new char[] { c });
				char charBack = charsetEncoding.GetString(charBytes)[0];
				if (charBack != c)
				{
					return null;
				}
			}
			else
			{
				charBytes = Encoding.Unicode.GetBytes(new char[] { c });
			}
			return charBytes;
		}

		/// <summary>
		/// Keeps only the first, lowest code seen for each old glyph index. If codes 65 and 97 both
		/// map to glyph 5, only 65 → 5 is added.
		/// </summary>
		internal override SortedIntegerList CreateFullMapping(TTGlyphHashtable glyphs)
		{
			SortedIntegerList result = new SortedIntegerList();
			for (int ci = 0; ci < 65535; ci++)
			{
				TTGlyph glyph = glyphs.FetchGlyph(ci);
				if (!result.ContainsValue(glyph.OldGlyphIndex))
				{
					result.Add(ci, glyph.OldGlyphIndex);
				}
			}
			return result;
		}

		internal override void Load(BigEndianBinaryReader reader)
		{
			int startPosition = (int)reader.BaseStream.Position;
			int format = reader.ReadUInt16();
			if (format != 2)
			{
				throw new InvalidOperationException(
					"Unexpected cmap subtable format."
					);
			}
			int length = reader.ReadUInt16();
			this.Language = reader.ReadUInt16();
			// The subheader count is not stored in the table. It is taken as the number of
			// distinct key/8 values among the 256 keys, which this hashtable collects as its keys.
			Hashtable uniqueSubHeaders = new Hashtable();

			for (int i = 0; i < 256; i++)
			{
				int subHeaderKey = reader.ReadUInt16();
				subHeaderKeys[i] = subHeaderKey;
				uniqueSubHeaders[subHeaderKey / 8] = null;
			}

			subHeaders = new CMapFormat2Subtable.SubHeader[uniqueSubHeaders.Count];
			for (int i = 0; i < subHeaders.Length; i++)
			{
				subHeaders[i] = new CMapFormat2Subtable.SubHeader();
				subHeaders[i].FirstCode = reader.ReadUInt16();
				subHeaders[i].EntryCount = reader.ReadUInt16();
				subHeaders[i].IdDelta = reader.ReadInt16();
				// Position is taken before reading IdRangeOffset because that offset is relative
				// to the field's own location, as GetGlyphIndex uses it.
				subHeaders[i].Position = (int)reader.BaseStream.Position;
				subHeaders[i].IdRangeOffset = reader.ReadUInt16();
			}

			this.glyphIndexArrayBegin = (int)reader.BaseStream.Position;
			// The glyph array fills the rest of the declared length. Its count is clamped to 0
			// when the declared length ends before the current position.
			glyphIndexArray = new int[Math.Max((startPosition + length - this.glyphIndexArrayBegin) / 2, 0)];
			for (int i = 0; i < glyphIndexArray.Length; i++)
			{
				glyphIndexArray[i] = reader.ReadUInt16();
			}
		}


		internal override void Subset(SortedIntegerList charsToNewGlyphIndexes)
		{
			throw new NotSupportedException();
		}

		internal override void Write(BigEndianBinaryWriter writer, int CMapStart)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// One subheader record. Each field is read as unsigned 16-bit except IdDelta, which is
		/// signed.
		/// </summary>
		private struct SubHeader
		{
			public int FirstCode;
			public int EntryCount;
			public int IdDelta;
			public int IdRangeOffset;
			public int Position; //position in stream
		}
	}
}
