/*
 * Writes a font into a FontFile2 as compact data: the serialised font becomes one table, the name
 * and post tables are dropped, and for non-symbolic fonts with glyphs a cmap and a glyph-name map
 * are built from the font's encoding. WriteTail adds transform settings after the base tail.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ContentWriter6 : FontWriterBase
{
	protected override void WriteBody(FontFile2 fontFile)
	{
		MemoryStream memoryStream = new MemoryStream();
		using (memoryStream)
		{
			this.Font.WriteTo(memoryStream);
		}
		// MemoryStream.ToArray still returns the bytes after the stream has been disposed.
		byte[] buffer = memoryStream.ToArray();
		FontTable table = new FontTable(fontFile.GetTables(), fontFile);
		table.SetSource(new ByteArraySource2(buffer));
		fontFile.GetTables().AddTable(table);
		fontFile.SetDataKind(FontDataKind.Compact);
		fontFile.GetTables().SetNameTable(null);
		fontFile.GetTables().SetPostTable(null);
		bool flag = !this.Font.IsSymbolic() && this.Font.GetGlyphCount() != 0;
		if (flag)
		{
			fontFile.GetTables().GetCmap().Map(ushort.MaxValue, 0u);
			LookupTables lookup = this.Font.GetEncoding().GetLookup();
			NameList names = this.Font.GetEncoding().GetNameTable();
			Dictionary<string, uint> dictionary = new Dictionary<string, uint>();
			dictionary.Add(GlyphName.NotDef().GetText(), 0u);
			// Codes mapped to glyph 0 stay out of the cmap; the NotDef name is entered first, the
			// first code reaching a normalised name keeps it, and glyph ids beyond the name list
			// get no name.
			for (uint code = 0u; code < (uint)((ulong)(long)lookup.Codes.Length); code += 1u)
			{
				uint glyph = lookup.Codes[(int)code];
				bool flag2 = glyph > 0u;
				if (flag2)
				{
					fontFile.GetTables().GetCmap().Map(code, glyph);
					bool flag3 = (ulong)glyph < (ulong)((long)names.GetNames().Length);
					if (flag3)
					{
						string key = NameMapper.Normalize(names.GetNames()[(int)glyph]);
						bool flag4 = !dictionary.ContainsKey(key);
						if (flag4)
						{
							dictionary.Add(key, glyph);
						}
					}
				}
			}
			this.WriteGlyphNames(fontFile, dictionary);
		}
	}

	protected override void WriteTail(FontFile2 fontFile)
	{
		base.WriteTail(fontFile);
		this.WriteEpilogue(fontFile);
	}

	protected void WriteEpilogue(FontFile2 fontFile)
	{
		// The glyph count is truncated to 16 bits, so 70000 glyphs store 4464.
		fontFile.GetTables().GetTransform().SetFlags((ushort)this.Font.GetGlyphCount());
		fontFile.GetTables().GetTransform().SetMatrix(new FixedPoint(0, 20480));
	}
}
