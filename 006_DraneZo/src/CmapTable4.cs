/*
 * Serves glyph names from a CodeMap of character codes to names, and turns names into codes
 * through an INameCodec that GlyphIndexFactory creates lazily. GetPage builds a NameSet from codes
 * 0–255 once. The cid lookup uses it to pick the first candidate name that has a nonzero code.
 * Creating or setting entries is not supported.
 */
using System;

internal sealed class CmapTable4 : IHandleTable, IPageSource
{
	private volatile NameSet nameSet;

	private ActiveItem activeItem;

	private CodeMap codeMap;

	private INameCodec glyphIndex;

	private object glyphIndexLock = new object();

	private object nameSetLock = new object();

	internal CmapTable4(ActiveItem item)
	{
		codeMap = new CodeMap();
		activeItem = item;
	}

	internal CodeMap GetCodeMap()
	{
		return codeMap;
	}

	internal INameCodec GetGlyphIndex()
	{
		if (glyphIndex == null)
		{
			lock (glyphIndexLock)
			{
				if (glyphIndex == null)
				{
					glyphIndex = GlyphIndexFactory.bilz();
				}
			}
		}
		return glyphIndex;
	}

	internal void SetGlyphIndex(INameCodec value)
	{
		glyphIndex = value;
	}

	public Glyph FindEntry(uint ucs4Code)
	{
		// A code missing from the map yields a GlyphName holding null, not null itself.
		return new GlyphName((!GetCodeMap().ContainsKey((int)ucs4Code)) ? null : GetCodeMap()[(int)ucs4Code]);
	}

	public Glyph CreateEntry(GlyphQuery reader, uint cidCode)
	{
		throw new NotSupportedException();
	}

	public void SetEntry(uint cid, uint ucs4)
	{
		throw new NotSupportedException();
	}

	public uint Register(Glyph ucs4)
	{
		if (ucs4 is GlyphName glyphName && glyphName != null)
		{
			// The codec's result is cut to its low 16 bits. Anything that is not a GlyphName gives
			// 0.
			return (ushort)GetGlyphIndex().__n648de23d91037ffae3bb8325(glyphName.eiqg());
		}
		return 0u;
	}

	public Glyph __n7bfd0437728ecef116668b04(uint cid)
	{
		int count = GetGlyphIndex().CountEntries(cid);
		for (int i = 0; i < count; i++)
		{
			string text = GetGlyphIndex().GetEntry(cid, i);
			if (GetPage().axpy(text) && GetPage()[text] != 0)
			{
				return new GlyphName(text);
			}
		}
		// Reached when no candidate name is in the page with a nonzero code.
		return GlyphName.eiqi();
	}

	public NameSet GetPage()
	{
		if (nameSet == null)
		{
			lock (nameSetLock)
			{
				if (nameSet == null)
				{
					NameSet set = new NameSet();
					for (int i = 0; i < 256; i++)
					{
						if (GetCodeMap().ContainsKey(i) && GetCodeMap()[i] != null && !set.axpy(GetCodeMap()[i]))
						{
							set.axpw(GetCodeMap()[i], (uint)i);
						}
					}
					nameSet = set;
				}
			}
		}
		return nameSet;
	}
}
