/*
 * Keeps a table that maps codes to values for a FontFile and mirrors it into a PDF stream of
 * big-endian 16-bit entries. The table is loaded from an existing stream, starts empty, or is set
 * to passthrough, where each lookup returns its own code and nothing is stored. SetMapping stores
 * a value and rewrites the stream through WriteTable. The suspended flag lets LoadTable and
 * RefreshFrom make many updates without writing after each one. Mappings taken from text pair the
 * char codes of a TextFontHandler with the SymbolKey spans at the same positions.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class GlyphMapping
{
	private int maxCode;

	private bool isPassthrough;

	private FontFile font;

	private PdfStream table;

	private bool suspended;

	private Dictionary<int, int> map = new Dictionary<int, int>();

	public GlyphMapping(FontFile font)
	{
		this.font = font;
	}

	public GlyphMapping(PdfStream table, FontFile font)
	{
		this.font = font;
		this.table = table;
		LoadTable(this.table);
	}

	public GlyphMapping(string name, FontFile font)
	{
		this.font = font;
		isPassthrough = true;
	}

	/// <summary>
	/// A code with no entry maps to 0. AreAllMapped and IsMapped treat 0 as unmapped.
	/// </summary>
	public int Lookup(int code)
	{
		if (!isPassthrough)
		{
			if (map.ContainsKey(code))
			{
				return map[code];
			}
			return 0;
		}
		return code;
	}

	public bool AreAllMapped(ITextCursor cursor)
	{
		if (isPassthrough)
		{
			return true;
		}
		ITextLayout layout = font.GetTextLayout();
		if (layout is TextFontHandler handler)
		{
			int[] codes = handler.GetCharCodes(cursor);
			for (int i = 0; i < codes.Length; i++)
			{
				int key = codes[i];
				if (!map.ContainsKey(key) || map[key] == 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Unlike the cursor overload, this one skips code 0. It also returns false, not true, when the
	/// font layout is not a TextFontHandler.
	/// </summary>
	public bool AreAllMapped(ICollection<int> codes)
	{
		if (isPassthrough)
		{
			return true;
		}
		ITextLayout layout = font.GetTextLayout();
		if (layout is TextFontHandler)
		{
			int num = 0;
			foreach (int item in codes)
			{
				num = item;
				if (num == 0)
				{
					continue;
				}
				if (!map.ContainsKey(num) || map[num] == 0)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false only when the layout is a TextFontHandler. With any other layout, every code
	/// counts as mapped.
	/// </summary>
	public bool IsMapped(int code)
	{
		if (isPassthrough)
		{
			return true;
		}
		if (font.GetTextLayout() is TextFontHandler && (!map.ContainsKey(code) || map[code] == 0))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Writes are suspended during the loop so that each SetMapping does not rewrite the stream.
	/// The finally block clears the flag even if the loop throws, and one WriteTable follows.
	/// </summary>
	public void RefreshFrom(ITextCursor cursor)
	{
		if (isPassthrough)
		{
			return;
		}
		try
		{
			suspended = true;
			ITextLayout layout = font.GetTextLayout();
			if (layout is TextFontHandler handler)
			{
				int[] codes = handler.GetCharCodes(cursor);
				GlyphInfo[] glyphs = handler.GetSpans(cursor);
				for (int i = 0; i < codes.Length; i++)
				{
					// A code past the end of the span array, or whose span is not a SymbolKey,
					// keeps its current value.
					if (i < glyphs.Length && glyphs[i] is SymbolKey key)
					{
						SetMapping(codes[i], (int)key.GetRawValue());
					}
				}
			}
		}
		finally
		{
			suspended = false;
		}
		WriteTable();
	}

	/// <summary>
	/// Pairs codes and spans the same way as RefreshFrom but without suspending writes, so each
	/// SetMapping rewrites the stream.
	/// </summary>
	public void ApplyMappings(ITextCursor cursor)
	{
		if (isPassthrough)
		{
			return;
		}
		ITextLayout layout = font.GetTextLayout();
		if (layout is TextFontHandler handler)
		{
			int[] codes = handler.GetCharCodes(cursor);
			GlyphInfo[] glyphs = handler.GetSpans(cursor);
			for (int i = 0; i < codes.Length; i++)
			{
				if (i < glyphs.Length && glyphs[i] is SymbolKey key)
				{
					SetMapping(codes[i], (int)key.GetRawValue());
				}
			}
		}
	}

	public void ApplyMapping(int code, GlyphInfo glyph)
	{
		if (!isPassthrough && font.GetTextLayout() is TextFontHandler && glyph is SymbolKey key)
		{
			SetMapping(code, (int)key.GetRawValue());
		}
	}

	public void SetMapping(int code, int value)
	{
		// Missing keys between the old maxCode and the new code are filled with 0. Example: with
		// maxCode 3, SetMapping(6, 40) adds keys 4 and 5 with value 0, sets maxCode to 6 and
		// stores 40 at key 6.
		if (code > maxCode)
		{
			for (int i = maxCode + 1; i <= code; i++)
			{
				if (!map.ContainsKey(i))
				{
					map.Add(i, 0);
				}
			}
			maxCode = code;
		}
		map[code] = value;
		WriteTable();
	}

	public PdfStream GetTable()
	{
		WriteTable();
		return table;
	}

	public bool IsPassthrough()
	{
		return isPassthrough;
	}

	public FontFile GetSource()
	{
		return font;
	}

	/// <summary>
	/// Scans the keys in dictionary order and returns the first key holding the value. The result
	/// is 0 both when nothing matches and when the match is key 0.
	/// </summary>
	public uint FindKey(int value)
	{
		if (isPassthrough)
		{
			return (uint)value;
		}
		int num = 0;
		foreach (int key in map.Keys)
		{
			num = key;
			if (map[num] == value)
			{
				return (uint)num;
			}
		}
		return 0u;
	}

	public void Save()
	{
		WriteTable();
	}

	public void Suspend()
	{
		suspended = true;
	}

	public void Resume()
	{
		suspended = false;
	}

	/// <summary>
	/// Creates the stream on the first write. Later writes Flate-encode the bytes and write them
	/// into the existing stream.
	/// </summary>
	private void WriteTable()
	{
		if (!suspended)
		{
			byte[] data = BuildTableBytes();
			if (table == null)
			{
				table = CreateTableStream(data);
			}
			else
			{
				byte[] encoded = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(data, Array.Empty<object>());
				table.Source().Write(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), table, new MemoryStream(encoded));
			}
		}
	}

	private byte[] BuildTableBytes()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			// Each code from 0 to maxCode yields two bytes, high then low, so bits above 16 are
			// lost. Example: the value 0x1234 is written as 0x12 then 0x34.
			for (int i = 0; i <= maxCode; i++)
			{
				int num = Lookup(i);
				byte value = (byte)(num >> 8);
				byte value2 = (byte)num;
				binaryWriter.Write(value);
				binaryWriter.Write(value2);
			}
			memoryStream.Dispose();
			return memoryStream.ToArray();
		}
	}

	private PdfStream CreateTableStream(byte[] data)
	{
		table = PdfObjectFactory.CreateStreamFromBytes(font, ObjectKind3.FlateDecode, data);
		PdfObjectFactory.CreateDictionaryWithParent(font, font.GetReference().GetObjectNumber(), 0, table);
		return table;
	}

	private void LoadTable(PdfStream source)
	{
		try
		{
			suspended = true;
			using (IStreamSession session = source.Source())
			{
				Stream input = source.Source().GetReadStream();
				using BinaryReader binaryReader = new BinaryReader(input);
				int num = 0;
				// Reads byte pairs as big-endian values into consecutive codes starting at 0. An
				// odd trailing byte becomes the high byte with a low byte of 0, so a final byte
				// 0x05 gives 0x0500.
				while (input.Position < input.Length)
				{
					byte b = 0;
					byte b2 = 0;
					if (input.Position < input.Length)
					{
						b = binaryReader.ReadByte();
					}
					if (input.Position < input.Length)
					{
						b2 = binaryReader.ReadByte();
					}
					SetMapping(num++, (b << 8) + b2);
				}
			}
		}
		finally
		{
			suspended = false;
		}
	}
}
