/*
 * Reads, writes and subsets the OpenType 'post' table. The constructor reads the fixed header. For
 * version 2.0 (131072) it also reads the per-glyph name indices and the custom Pascal-string
 * names. Versions 1.0 (65536) and 3.0 (196608) carry nothing more, and any other version throws.
 * The write method emits the fields in the same order they were read. Compact zeroes the memory
 * hints and renumbers the version 2.0 data to a new glyph order.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class PostTable : RecordWriter2
{
	internal int Version;

	internal int ItalicAngle;

	internal short UnderlinePosition;

	internal short UnderlineThickness;

	internal int IsFixedPitch;

	internal int MinMemType42;

	internal int MaxMemType42;

	internal int MinMemType1;

	internal int MaxMemType1;

	internal int NumGlyphs;

	/// <summary>
	/// Holds one entry per glyph. Values below 258 name a standard Macintosh glyph, and values from
	/// 258 to 32767 point into GlyphNames at the value minus 258.
	/// </summary>
	internal int[] GlyphNameIndex;

	internal List<string> GlyphNames;

	internal PostTable(BinaryStreamReader reader)
	{
		Version = reader.ReadInt32();
		ItalicAngle = reader.ReadInt32();
		UnderlinePosition = reader.ReadInt16();
		UnderlineThickness = reader.ReadInt16();
		IsFixedPitch = reader.ReadInt32();
		MinMemType42 = reader.ReadInt32();
		MaxMemType42 = reader.ReadInt32();
		MinMemType1 = reader.ReadInt32();
		MaxMemType1 = reader.ReadInt32();
		int num;
		int num2;
		switch (Version)
		{
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
		case 196608:
			break;
		case 131072:
			NumGlyphs = reader.ReadUInt16();
			GlyphNameIndex = new int[NumGlyphs];
			num2 = 0;
			for (num = 0; num < GlyphNameIndex.Length; num++)
			{
				ushort num3 = reader.ReadUInt16();
				GlyphNameIndex[num] = num3;
				if (num3 <= 32767)
				{
					num2 = Math.Max(num3, num2);
				}
			}
			// The number of custom names is the largest custom index minus 257, clamped at zero,
			// and indices above 32767 are left out. Example: a largest index of 260 gives 3 names.
			// A table using only standard names, whose largest index is below 258, gives 0.
			num2 = num2 - 258 + 1;
			num2 = ((num2 >= 0) ? num2 : 0);
			GlyphNames = new List<string>(num2);
			{
				for (int i = 0; i < num2; i++)
				{
					GlyphNames.Add(ReadPascalString(reader));
				}
				break;
			}
		case 65536:
			break;
		}
	}

	/// <summary>
	/// Returns 0 when the name is not among the custom names, so standard Macintosh names never
	/// resolve here. A hit returns the glyph whose GlyphNameIndex entry points to the name.
	/// </summary>
	public int GetGlyphIndex(string name)
	{
		NameMatcher matcher = new NameMatcher
		{
			TargetName = name
		};
		if (GlyphNames == null || !GlyphNames.Contains(matcher.TargetName))
		{
			return 0;
		}
		// The name's position plus 258 is the index value searched for, and the first glyph
		// carrying that value wins.
		int glyphId = Array.IndexOf(GlyphNameIndex, GlyphNames.FindIndex(matcher.Matches) + 258);
		return (glyphId >= 0) ? glyphId : 0;
	}

	internal override void __nc8fb41e595cffe61f801d7f9(BinaryPrimitiveWriter writer)
	{
		writer.WriteInt32(Version);
		writer.WriteInt32(ItalicAngle);
		writer.WriteInt16(UnderlinePosition);
		writer.WriteInt16(UnderlineThickness);
		writer.WriteInt32(IsFixedPitch);
		writer.WriteInt32(MinMemType42);
		writer.WriteInt32(MaxMemType42);
		writer.WriteInt32(MinMemType1);
		writer.WriteInt32(MaxMemType1);
		int num;
		switch (Version)
		{
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
		case 196608:
			break;
		case 131072:
		{
			// Version 2.0 needs GlyphNameIndex and GlyphNames to be set, either as read or as left
			// by Compact.
			writer.WriteInt16(NumGlyphs);
			int[] array = GlyphNameIndex;
			foreach (int value in array)
			{
				writer.WriteInt16(value);
			}
			for (num = 0; num < GlyphNames.Count; num++)
			{
				WritePascalString(GlyphNames[num], writer);
			}
			break;
		}
		case 65536:
			break;
		}
	}

	internal void Compact(SortedIntMap glyphMap)
	{
		MinMemType42 = 0;
		MaxMemType42 = 0;
		MinMemType1 = 0;
		MaxMemType1 = 0;
		switch (Version)
		{
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
		case 196608:
			break;
		case 131072:
			CompactGlyphNames(glyphMap);
			break;
		case 65536:
			break;
		}
	}

	/// <summary>
	/// glyphMap maps each kept old glyph ID (key) to its new ID (value), and new IDs must be below
	/// its count. Standard and out-of-range indices are copied unchanged. Each custom name is
	/// appended to a fresh list in map order and renumbered. Example: old glyph 5 with index 261,
	/// visited first, moves GlyphNames[3] to position 0, which gives index 258. A name used by two
	/// kept glyphs is appended twice.
	/// </summary>
	private void CompactGlyphNames(SortedIntMap glyphMap)
	{
		int num = glyphMap.GetCount();
		int[] array = new int[num];
		List<string> list = new List<string>();
		for (int i = 0; i < glyphMap.GetCount(); i++)
		{
			int num2 = glyphMap.GetKeyAt(i);
			int num3 = (int)glyphMap.GetValueAt(i);
			int num4 = GlyphNameIndex[num2];
			if (num4 < 258 || num4 > 32767)
			{
				array[num3] = (ushort)num4;
				continue;
			}
			string item = GlyphNames[num4 - 258];
			list.Add(item);
			int num5 = list.Count - 1;
			array[num3] = (ushort)(num5 + 258);
		}
		NumGlyphs = (ushort)glyphMap.GetCount();
		GlyphNameIndex = array;
		GlyphNames = list;
	}

	private static string ReadPascalString(BinaryStreamReader reader)
	{
		int count = reader.ReadByte();
		byte[] bytes = reader.ReadBytes(count);
		return Encoding.ASCII.GetString(bytes);
	}

	private static void WritePascalString(string text, BinaryPrimitiveWriter writer)
	{
		// The length is checked in characters. ASCII encoding gives one byte per character, with
		// non-ASCII characters becoming '?', so the byte count fits in the single length byte.
		if (text.Length > 255)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364229));
		}
		byte[] bytes = Encoding.ASCII.GetBytes(text);
		writer.WriteByte((byte)bytes.Length);
		writer.WriteBytes(bytes, 0, bytes.Length);
	}

	private sealed partial class NameMatcher
	{
		public string TargetName;
	}
}
