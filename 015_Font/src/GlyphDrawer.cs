/*
 * Runs glyph lookups over one glyph list, picked either by position or by tag in the entry
 * collection. The list first becomes the context's state. Then each glyph index in it is resolved
 * against the cmap, and any lookup found is applied to that context.
 */
using System;

internal sealed class GlyphDrawer : GlyphVisitorBase
{
	private TagEntryCollection entries;

	private CMapTable cmap;

	private GlyphResolver resolver;

	internal GlyphDrawer(TagEntryCollection entries, CMapTable cmap, GlyphResolver resolver)
	{
		if (entries == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(1905190371));
		}
		this.entries = entries;
		this.cmap = cmap;
		this.resolver = resolver;
	}

	public void fqy(int index, FontContext2 context)
	{
		fqy(entries[index], context);
	}

	public void fqy(string tag, FontContext2 context)
	{
		fqy(entries.FindByTag(tag), context);
	}

	/// <summary>
	/// Glyph indices for which the resolver returns null are skipped, and the remaining ones are
	/// processed in list order.
	/// </summary>
	private void fqy(GlyphIdList2 glyphs, FontContext2 context)
	{
		if (glyphs == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(1905190412));
		}
		context.SetState(glyphs);
		ushort[] array = glyphs.CopyToArray();
		foreach (ushort glyphIndex in array)
		{
			ChainedLookup lookup = resolver.dby(cmap, glyphIndex);
			if (lookup != null)
			{
				lookup.dsf(context);
			}
		}
	}
}
