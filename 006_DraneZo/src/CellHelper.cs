/*
 * Static helpers that read and edit tables on an OpenTypeFont: cell keys and flags, charts added
 * as glyph records, name and code lookups, and coverage ranges. The coverage helpers go two ways:
 * GetZones turns a bit mask, a character map or glyph names into UnicodeBlock ranges, while
 * BuildFlagMask turns ranges back into a 128-bit mask. Both directions index the same
 * ResourceStrings.glyphTables, so bit n always stands for table n. The only mutable shared state
 * is the lazily created comparer that BuildFlagMask uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

internal static class CellHelper
{
	/// <summary>
	/// Indexed directly by table count in CreateBitInfo, so a count past its length throws.
	/// </summary>
	private static readonly ushort[] floorLog2Table;

	/// <summary>
	/// Created on first use by GetComparer and reused afterwards.
	/// </summary>
	private static CellHelper.ZoneComparer comparer;

	/// <summary>
	/// With a single entry, every index returns entry 0's key. Otherwise an in-range index returns
	/// its own key, an index below edcx().dbwy() repeats the last key, and anything else falls to
	/// eddf().bhtq(), or 0 when that table is absent.
	/// </summary>
	internal static int ReadCellIndex(OpenTypeFont font, int index)
	{
		int result = 0;
		if (font.GetTables().eddh() == null)
		{
			return result;
		}
		if ((int)font.GetTables().eddh().GetEntries().bgnl() == 1)
		{
			result = (int)font.GetTables().eddh().GetEntries().bgnm(0).GetKey();
		}
		else
		{
			if (index <= (int)(font.GetTables().eddh().GetEntries().bgnl() - 1))
			{
				result = (int)font.GetTables().eddh().GetEntries().bgnm(index).GetKey();
				return result;
			}
			if (index < font.GetTables().edcx().dbwy())
			{
				result = font.GetTables().eddh().GetLastKey();
			}
			else if (font.GetTables().eddf() != null)
			{
				result = font.GetTables().eddf().bhtq();
			}
		}
		return result;
	}

	/// <summary>
	/// The split point is eddf().bhto(), not the entry list length. Indices past it read
	/// GetExtraValues() shifted down; for example, with a split of 3, index 5 reads extra value 2.
	/// Indices at or beyond Depth() return 0.
	/// </summary>
	internal static short ReadCellFlags(OpenTypeFont font, int index)
	{
		short result = 0;
		if (font.GetTables().eddh() == null || font.GetTables().eddf() == null)
		{
			return result;
		}
		int entryCount = font.GetTables().eddf().bhto();
		if (index < entryCount)
		{
			result = font.GetTables().eddh().GetEntries().bgnm(index).GetValue();
		}
		else if (index < (int)font.Depth())
		{
			result = font.GetTables().eddh().GetExtraValues()[index - entryCount];
		}
		return result;
	}

	/// <summary>
	/// Only the key is replaced, truncated toward zero (12.7 becomes 12); the existing value is
	/// carried into the new entry. SetOwnsSource(true) is set only on success, and an index outside
	/// the entry list returns false.
	/// </summary>
	public static bool TrySetCellValue(OpenTypeFont font, int index, double value)
	{
		if (font.GetTables().eddh() == null)
		{
			return false;
		}
		if (index <= (int)(font.GetTables().eddh().GetEntries().bgnl() - 1))
		{
			ushort key = (ushort)value;
			PairTable.PairEntry current = font.GetTables().eddh().GetEntries().bgnm(index);
			PairTable.PairEntry entry = new PairTable.PairEntry(key, current.GetValue());
			font.GetTables().eddh().GetEntries().bgnn(index, entry);
			font.GetTables().eddh().SetOwnsSource(true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Without the eddv table this falls back to a default-constructed CharacterFlags.
	/// </summary>
	public static CharacterFlags GetStyleHandle(OpenTypeFont font)
	{
		EncryptionContext context = font.GetTables().eddv();
		if (context != null)
		{
			return new CharacterFlags(context.GetBlockSize2());
		}
		return new CharacterFlags();
	}

	/// <summary>
	/// A missing eddv table counts as default, the same as block size 0 or 8.
	/// </summary>
	public static bool IsDefaultStyle(OpenTypeFont font)
	{
		EncryptionContext context = font.GetTables().eddv();
		if (context == null)
		{
			return true;
		}
		uint blockSize = context.GetBlockSize2();
		return blockSize == 0u || blockSize == 8u;
	}

	public static int HashFourCharTag(string tag)
	{
		return CellHelper.PackTag(tag.ToCharArray());
	}

	/// <summary>
	/// Each char is narrowed to its low byte and packed big-endian. Shorter tags are space-padded,
	/// so "abc" becomes "abc " = 0x61626320, and a tag longer than 4 makes Array.Copy throw.
	/// </summary>
	private static int PackTag(char[] chars)
	{
		if (chars.Length == 4)
		{
			return (byte)chars[0] << 24 | (byte)chars[1] << 16 | (byte)chars[2] << 8 | (byte)chars[3];
		}
		char[] padded = new char[4];
		int length = chars.Length;
		Array.Copy(chars, padded, length);
		for (int i = length; i < 4; i++)
		{
			padded[i] = ' ';
		}
		return (byte)padded[0] << 24 | (byte)padded[1] << 16 | (byte)padded[2] << 8 | (byte)padded[3];
	}

	/// <summary>
	/// AddItem(null) and RemoveItem(null) bracket the build and write. They are not in a finally
	/// block, so an exception in between skips the removal.
	/// </summary>
	public static void WriteDocument(OpenTypeFont font, Stream stream, PdfElement.SaveFlags flags, ICollectionEditor editor)
	{
		editor.AddItem(null);
		ChunkWriter2 writer = new ChunkWriter2(flags);
		ByteBuffer2 buffer = writer.Build(font);
		buffer.WriteTo(new StreamWriter(stream));
		editor.RemoveItem(null);
	}

	/// <summary>
	/// Outline 600 units wide, with edct().GetWidth() as its height: an outer five-point loop, then
	/// an inner loop inset by 5 and traversed in the opposite order. For height 1000 the inner
	/// corners are (5,5), (595,5), (595,995) and (5,995). Each loop ends by repeating its first
	/// point.
	/// </summary>
	public static ShapeContainer CreateChart(OpenTypeFont font)
	{
		ShapeContainer shape = new ShapeContainer();
		shape.SetOffsetX(600d);
		shape.GetGeometry().fmga().Add(new Point2D3(0d, 0d));
		shape.GetGeometry().fmga().Add(new Point2D2(0d, font.GetTables().edct().GetWidth()));
		shape.GetGeometry().fmga().Add(new Point2D2(shape.GetOffsetX(), font.GetTables().edct().GetWidth()));
		shape.GetGeometry().fmga().Add(new Point2D2(shape.GetOffsetX(), 0d));
		shape.GetGeometry().fmga().Add(new Point2D(0d, 0d));
		int margin = 5;
		shape.GetGeometry().fmga().Add(new Point2D3(margin, margin));
		shape.GetGeometry().fmga().Add(new Point2D2(shape.GetOffsetX() - margin, margin));
		shape.GetGeometry().fmga().Add(new Point2D2(shape.GetOffsetX() - margin, font.GetTables().edct().GetWidth() - margin));
		shape.GetGeometry().fmga().Add(new Point2D2(margin, font.GetTables().edct().GetWidth() - margin));
		shape.GetGeometry().fmga().Add(new Point2D(margin, margin));
		return shape;
	}

	/// <summary>
	/// Same two-loop outline with caller-supplied size. The inset arithmetic is int, so a width or
	/// height below 5 yields negative inner coordinates.
	/// </summary>
	public static ShapeContainer CreateChart(ushort width, ushort height)
	{
		ShapeContainer shape = new ShapeContainer();
		shape.SetOffsetX(width);
		shape.GetGeometry().fmga().Add(new Point2D3(0d, 0d));
		shape.GetGeometry().fmga().Add(new Point2D2(0d, height));
		shape.GetGeometry().fmga().Add(new Point2D2(width, height));
		shape.GetGeometry().fmga().Add(new Point2D2(width, 0d));
		shape.GetGeometry().fmga().Add(new Point2D(0d, 0d));
		int margin = 5;
		shape.GetGeometry().fmga().Add(new Point2D3(margin, margin));
		shape.GetGeometry().fmga().Add(new Point2D2(width - margin, margin));
		shape.GetGeometry().fmga().Add(new Point2D2(width - margin, height - margin));
		shape.GetGeometry().fmga().Add(new Point2D2(margin, height - margin));
		shape.GetGeometry().fmga().Add(new Point2D(margin, margin));
		return shape;
	}

	/// <summary>
	/// Builds the fixed-size outline, then registers it exactly as AddChart does.
	/// </summary>
	public static uint AddDefaultChart(OpenTypeFont font)
	{
		ShapeContainer shape = CellHelper.CreateChart(font);
		ushort glyphIndex = font.AddGlyphRecord(shape);
		font.GetTables().eddd().VisitPair(65535u, glyphIndex);
		return glyphIndex;
	}

	/// <summary>
	/// The glyph record is added first so that its returned index can be passed to
	/// eddd().VisitPair.
	/// </summary>
	public static uint AddChart(OpenTypeFont font, ShapeContainer shape)
	{
		ushort glyphIndex = font.AddGlyphRecord(shape);
		font.GetTables().eddd().VisitPair(65535u, glyphIndex);
		return glyphIndex;
	}

	/// <summary>
	/// A SymbolKey returns its raw value directly. Any other glyph is treated as a LabelValue2 and
	/// its text is looked up in the eddj name table. The method returns -1 when that table is
	/// missing.
	/// </summary>
	public static int GetSeriesIndex(OpenTypeFont font, GlyphInfo glyph)
	{
		object key = glyph;
		if (key is SymbolKey)
		{
			return (int)(key as SymbolKey).GetRawValue();
		}
		StringTable6 names = font.GetTables().eddj();
		if (names == null)
		{
			return -1;
		}
		return (int)names.GetIndex((key as LabelValue2).GetText());
	}

	/// <summary>
	/// Length is preserved: each character outside '!' to '~', or listed in
	/// ResourceStrings.separators, becomes '_', so "a b" gives "a_b".
	/// </summary>
	public static string SanitizeFileName(string name)
	{
		StringBuilder builder = new StringBuilder(name);
		for (int length = builder.Length, i = 0; i < length; i++)
		{
			if (CellHelper.IsReservedChar(builder[i]))
			{
				builder[i] = '_';
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// If the table entry for tableCount is e, searchRange is 2^e*16 and rangeShift is
	/// (tableCount-2^e)*16. For example, 10 tables with e = 3 give 128 and 32.
	/// </summary>
	public static FileHeader CreateBitInfo(int tableCount, uint version)
	{
		ushort entrySelector = CellHelper.floorLog2Table[tableCount];
		ushort searchRange = (ushort)((1 << entrySelector) * 16);
		ushort rangeShift = (ushort)((tableCount - (1 << entrySelector)) * 16);
		return new FileHeader(version, (ushort)tableCount, searchRange, entrySelector, rangeShift);
	}

	/// <summary>
	/// The search order is the primary entry, then platform 3 encoding 0, then platform 1 encoding
	/// 0, then the first key in GetAllEntries with any records. isPrimary is false for every
	/// fallback, encodingId stays 0 except in the last search, and the result is null when nothing
	/// matches.
	/// </summary>
	public static ComponentRecord2 FindMatchingRule(LookupTable4 table, out bool isPrimary, out ushort platformId, out ushort encodingId)
	{
		isPrimary = true;
		platformId = 0;
		encodingId = 0;
		ComponentRecord2[] records;
		ComponentRecord2 record = table.GetPrimaryEntry();
		if (record == null)
		{
			isPrimary = false;
			records = table.GetEntries(3, 0);
			if (records.Length != 0)
			{
				record = records[0];
				platformId = 3;
			}
			else
			{
				records = table.GetEntries(1, 0);
				if (records.Length != 0)
				{
					record = records[0];
					platformId = 1;
				}
				else
				{
					foreach (LookupTable4.EntryKey key in table.GetAllEntries())
					{
						records = table.GetEntries(key.GetPlatformId(), key.GetEncodingId());
						if (records.Length != 0)
						{
							record = records[0];
							platformId = key.GetPlatformId();
							encodingId = key.GetEncodingId();
							break;
						}
					}
				}
			}
		}
		return record;
	}

	public static void GetAxisBounds(OpenTypeFont font, out double upper, out double lower)
	{
		upper = 0d;
		lower = 0d;
		// upper takes the first of two values that is positive.
		if (font.FontSet().__na6e30ea0d6012482827e9314() > 0d)
		{
			upper = font.FontSet().__na6e30ea0d6012482827e9314();
		}
		else if (font.FontSet().__n7c2c5e0dcc9af07cd36a59fa() > 0d)
		{
			upper = font.FontSet().__n7c2c5e0dcc9af07cd36a59fa();
		}
		// lower takes the first of two values that is non-zero, so a negative value qualifies.
		if (Math.Abs(font.FontSet().__n0311219521379f23c0428b12()) > 0d)
		{
			lower = font.FontSet().__n0311219521379f23c0428b12();
		}
		else if (Math.Abs(font.FontSet().__n8f2597b1149621a2e1d73bbf()) > 0d)
		{
			lower = font.FontSet().__n8f2597b1149621a2e1d73bbf();
		}
		// A fallback font overrides both bounds unconditionally, even with zeros, and uses only
		// its first candidate for each.
		if (font.GetFallbackFont() != null)
		{
			upper = font.GetFallbackFont().FontSet().__na6e30ea0d6012482827e9314();
			lower = font.GetFallbackFont().FontSet().__n0311219521379f23c0428b12();
		}
	}

	/// <summary>
	/// Returns eddv's threshold when it is non-zero. Otherwise it parses Title() when Kind() is not
	/// the default, or else a fixed string. An unmatched code yields "0".
	/// </summary>
	public static string GetLanguageTag(OpenTypeFont font)
	{
		EncryptionContext context = font.GetTables().eddv();
		if (context != null && context.GetThreshold() != 0)
		{
			return context.GetThreshold().ToString();
		}
		ElementKind6 kind = font.Kind();
		if (kind != default(ElementKind6))
		{
			return CellHelper.ParseTierCode(font.Title()).ToString();
		}
		return CellHelper.ParseTierCode(StringDecoder2.GetString(1580580566)).ToString();
	}

	/// <summary>
	/// The switch dispatches on length, and for some lengths on the first character, before the
	/// full string comparison. A null or unmatched code returns 0.
	/// </summary>
	public static ushort ParseTierCode(string code)
	{
		if (code != null)
		{
			int length = code.Length;
			switch (length)
			{
			case 4:
				switch (code[0])
				{
				case 'B':
					if (code == StringDecoder2.GetString(1580570268))
					{
						return 700;
					}
					break;
				case 'T':
					if (code == StringDecoder2.GetString(1580470223))
					{
						return 100;
					}
					break;
				}
				break;
			case 5:
				switch (code[0])
				{
				case 'B':
					if (code == StringDecoder2.GetString(1580570248))
					{
						return 900;
					}
					break;
				case 'L':
					if (code == StringDecoder2.GetString(1580570282))
					{
						return 300;
					}
					break;
				}
				break;
			case 6:
				switch (code[0])
				{
				case 'M':
					if (code == StringDecoder2.GetString(1580570302))
					{
						return 500;
					}
					break;
				case 'N':
					if (code == StringDecoder2.GetString(1580714667))
					{
						return 400;
					}
					break;
				}
				break;
			case 7:
				{
					string text = StringDecoder2.GetString(1580580566);
					if (code == text)
					{
						return 400;
					}
					break;
				}
			case 9:
				{
					string text = StringDecoder2.GetString(1580470226);
					if (code == text)
					{
						return 600;
					}
					break;
				}
			case 10:
				{
					string text = StringDecoder2.GetString(1580470242);
					if (code == text)
					{
						return 800;
					}
					break;
				}
			case 11:
				{
					string text = StringDecoder2.GetString(1580470208);
					if (code == text)
					{
						return 200;
					}
					break;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Code 5 and every code outside 1 to 9 return the same string.
	/// </summary>
	public static string GetSizeName(ushort sizeCode)
	{
		switch (sizeCode)
		{
		case 1:
			return StringDecoder2.GetString(1580470157);
		case 2:
			return StringDecoder2.GetString(1580470171);
		case 3:
			return StringDecoder2.GetString(1580470177);
		case 4:
			return StringDecoder2.GetString(1580470193);
		case 5:
			return StringDecoder2.GetString(1580714667);
		case 6:
			return StringDecoder2.GetString(1580469852);
		case 7:
			return StringDecoder2.GetString(1580469864);
		case 8:
			return StringDecoder2.GetString(1580469881);
		case 9:
			return StringDecoder2.GetString(1580469764);
		default:
			return StringDecoder2.GetString(1580714667);
		}
	}

	/// <summary>
	/// For codes 1–4 and 6–9 this compares against the same string ids that GetSizeName returns, so
	/// those names round-trip. Null, length 12 and anything unmatched give 5, matching
	/// GetSizeName's default.
	/// </summary>
	public static ushort ParseSizeCode(string name)
	{
		if (name != null)
		{
			int length = name.Length;
			switch (length)
			{
			case 3:
				{
					string text = StringDecoder2.GetString(1580467970);
					if (name == text)
					{
						return 5;
					}
					break;
				}
			case 6:
				{
					string text = StringDecoder2.GetString(1580671978);
					if (name == text)
					{
						return 5;
					}
					break;
				}
			case 8:
				{
					string text = StringDecoder2.GetString(1580469864);
					if (name == text)
					{
						return 7;
					}
					break;
				}
			case 9:
				{
					string text = StringDecoder2.GetString(1580470177);
					if (name == text)
					{
						return 3;
					}
					break;
				}
			case 12:
				break;
			case 13:
				{
					string text = StringDecoder2.GetString(1580469852);
					if (name == text)
					{
						return 6;
					}
					break;
				}
			case 14:
				switch (name[0])
				{
				case 'E':
					if (name == StringDecoder2.GetString(1580469881))
					{
						return 8;
					}
					break;
				case 'S':
					if (name == StringDecoder2.GetString(1580470193))
					{
						return 4;
					}
					break;
				case 'U':
					if (name == StringDecoder2.GetString(1580469764))
					{
						return 9;
					}
					break;
				}
				break;
			case 15:
				switch (name[0])
				{
				case 'E':
					if (name == StringDecoder2.GetString(1580470171))
					{
						return 2;
					}
					break;
				case 'U':
					if (name == StringDecoder2.GetString(1580470157))
					{
						return 1;
					}
					break;
				}
				break;
			}
		}
		return 5;
	}

	/// <summary>
	/// Sources are tried in order, and the first non-empty result wins: eddv's bit mask, then the
	/// character map's primary entry, then glyph names. The glyph-name result is returned even when
	/// empty.
	/// </summary>
	public static UnicodeBlock[] GetZones(OpenTypeFont font)
	{
		EncryptionContext context = font.GetTables().eddv();
		if (context != null)
		{
			UnicodeBlock[] array = CellHelper.GetBlocksFromBits(context);
			if (array.Length != 0)
			{
				return array;
			}
		}
		LookupTable4 charMap = font.GetTables().eddd();
		if (charMap != null)
		{
			UnicodeBlock[] array = CellHelper.GetBlocksFromCharMap(charMap);
			if (array.Length != 0)
			{
				return array;
			}
		}
		StringTable6 names = font.GetTables().eddj();
		if (names != null)
		{
			return CellHelper.GetBlocksFromGlyphNames(font, names);
		}
		return new UnicodeBlock[0];
	}

	/// <summary>
	/// Each bound is cast to short, dropping any fraction.
	/// </summary>
	public static void CopyBorderSettings(CheckpointRecord record, BoundingBox2 box)
	{
		record.SetShiftA((short)box.GetMinX());
		record.SetLimit((short)box.GetMaxX());
		record.SetShiftB((short)box.GetMinY());
		record.SetBound((short)box.GetMaxY());
	}

	/// <summary>
	/// Each working-key word holds 32 bits, so bitIndex = 32*i + bitInWord. runStart persists
	/// across words, letting a run of set bits span word boundaries. With bits 0–2 set and bit 3
	/// clear, the run 0..2 expands to glyphTables 0, 1 and 2.
	/// </summary>
	private static UnicodeBlock[] GetBlocksFromBits(EncryptionContext context)
	{
		List<UnicodeBlock> list = new List<UnicodeBlock>();
		int runStart = -1;
		for (int i = 0; i < context.GetWorkingKey().Length; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				for (ushort bit = 0; bit < 8; bit += 1)
				{
					int bitIndex = bit + 8 * (i * 4 + j);
					// Stops at bit 126. The break exits only the bit loop, but every later byte
					// hits it immediately.
					if (bitIndex + 1 > 127)
					{
						break;
					}
					ushort bitInWord = (ushort)(bit + 8 * j);
					if (ValueHelpers2.IsBitSet(context.GetWorkingKey()[i], bitInWord))
					{
						if (runStart == -1)
						{
							runStart = bitIndex;
						}
					}
					else if (runStart != -1)
					{
						int runEnd = bitIndex - 1;
						list.AddRange(CellHelper.GetBlocksInRange(runStart, runEnd));
						runStart = -1;
					}
				}
			}
		}
		// Closes a run still open at the end, capped at the last bit examined.
		if (runStart != -1)
		{
			list.AddRange(CellHelper.GetBlocksInRange(runStart, Math.Min(context.GetWorkingKey().Length * 32, 127) - 1));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Yields one block from the smallest to the largest offset of the primary entry, or nothing if
	/// there is no entry or no offsets.
	/// </summary>
	private static UnicodeBlock[] GetBlocksFromCharMap(LookupTable4 charMap)
	{
		ComponentRecord2 record = charMap.GetPrimaryEntry();
		if (record == null)
		{
			return new UnicodeBlock[0];
		}
		List<uint> offsets = record.GetOffsets();
		if (offsets.Count == 0)
		{
			return new UnicodeBlock[0];
		}
		int first = 0;
		int last = 0;
		first = (int)offsets.Min();
		last = (int)offsets.Max();
		return new UnicodeBlock[]
		{
			new UnicodeBlock(first, last, FeatureSet.Reserved)
		};
	}

	/// <summary>
	/// Glyph 0 is skipped. A parsed code of 0 means no code, and min == 0 doubles as "nothing seen
	/// yet". For example, codes 0x41 and 0x30 give a block from 0x30 to 0x41.
	/// </summary>
	private static UnicodeBlock[] GetBlocksFromGlyphNames(OpenTypeFont font, StringTable6 names)
	{
		if (font.Depth() < 2 || names.IsEmpty())
		{
			return new UnicodeBlock[0];
		}
		uint code = 0u;
		uint min = 0u;
		uint max = 0u;
		for (uint glyph = 1u; glyph < font.Depth(); glyph += 1u)
		{
			string glyphName = names.NameAt(glyph);
			code = CharacterClassifier2.dhuk().ParseCode(glyphName);
			if (code != 0u)
			{
				if (min == 0u || min > code)
				{
					min = code;
				}
				if (max < code)
				{
					max = code;
				}
			}
		}
		if (min != 0u)
		{
			return new UnicodeBlock[]
			{
				new UnicodeBlock((int)min, (int)max, FeatureSet.Reserved)
			};
		}
		return new UnicodeBlock[0];
	}

	/// <summary>
	/// Concatenates glyphTables[first] through glyphTables[last], both inclusive.
	/// </summary>
	private static UnicodeBlock[] GetBlocksInRange(int first, int last)
	{
		List<UnicodeBlock> list = new List<UnicodeBlock>();
		int index = first;
		while (index < last + 1)
		{
			list.AddRange(ResourceStrings.glyphTables[index]);
			index++;
		}
		return list.ToArray();
	}

	/// <summary>
	/// Sorts the caller's array in place by start. For each block it finds the table holding its
	/// start and the table holding its end, then sets every bit between them. For example, a start
	/// in table 2 and an end in table 4 sets bits 2, 3 and 4. A block whose end matches no table
	/// sets nothing.
	/// </summary>
	public static uint[] BuildFlagMask(UnicodeBlock[] blocks)
	{
		uint[] array = new uint[4];
		Array.Sort<UnicodeBlock>(blocks, CellHelper.GetComparer());
		int lastTable = ResourceStrings.glyphTables.Length - 1;
		int searchStart = 0;
		int firstBit = 0;
		int lastBit = 0;
		for (int i = 0; i < blocks.Length; i++)
		{
			UnicodeBlock block = blocks[i];
			for (int table = searchStart; table <= lastTable; table++)
			{
				UnicodeBlock[] ranges = ResourceStrings.glyphTables[table];
				for (int j = 0; j < ranges.Length; j++)
				{
					UnicodeBlock range = ranges[j];
					if (CellHelper.IsInBlock(block.grdi, range))
					{
						firstBit = table;
					}
					if (CellHelper.IsInBlock(block.rangeEnd, range))
					{
						lastBit = table;
						for (int k = firstBit; k <= lastBit; k++)
						{
							array[k / 32] = ValueHelpers2.SetBit(array[k / 32], k);
						}
						// The blocks are sorted, so the next search can resume at this block's
						// first table.
						searchStart = firstBit;
						firstBit = 0;
						lastBit = 0;
						// Setting table to lastTable before the break ends the table loop as well.
						table = lastTable;
						break;
					}
				}
			}
		}
		return array;
	}

	private static CellHelper.ZoneComparer GetComparer()
	{
		if (CellHelper.comparer == null)
		{
			CellHelper.comparer = new CellHelper.ZoneComparer();
		}
		return CellHelper.comparer;
	}

	/// <summary>
	/// Both ends are inclusive.
	/// </summary>
	private static bool IsInBlock(int value, UnicodeBlock block)
	{
		return value >= block.grdi && value <= block.rangeEnd;
	}

	/// <summary>
	/// Ids are tried in order, and lookups that throw are skipped. The first non-null record's
	/// preferred name is returned, or an empty string if none is found.
	/// </summary>
	private static string FindPreferredName(ResourceTable3 table, ResourceTable3.ResourceId[] ids)
	{
		foreach (ResourceTable3.ResourceId id in ids)
		{
			try
			{
				LocaleTable2 entry = table.GetRecords(id);
				if (entry != null)
				{
					return entry.GetPreferredName();
				}
			}
			catch (Exception)
			{
			}
		}
		return string.Empty;
	}

	private static bool IsReservedChar(char value)
	{
		return value < '!' || value > '~' || Array.IndexOf<char>(ResourceStrings.separators, value) != -1;
	}

	/// <summary>
	/// Orders by start only. Blocks with equal starts compare equal, and Array.Sort is unstable, so
	/// their relative order is unspecified.
	/// </summary>
	private sealed class ZoneComparer : IComparer<UnicodeBlock>
	{
		public int Compare(UnicodeBlock x, UnicodeBlock y)
		{
			return x.grdi.CompareTo(y.grdi);
		}
	}
}
