/*
 * Applies one ligature at a glyph position. FindLigature picks the first ligature whose components
 * follow the glyph, skipping glyphs that IsGlyphMatch flags. The first glyph is then replaced by
 * the ligature glyph and the other components are removed. Class-three glyphs lying between
 * components, or directly after the last one, are attached to the ligature through their
 * ChunkRecord link. Each shares a newly allocated chunk id and records which component it follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Font.Glyphs;

internal sealed class LigatureSubstitution : SubstitutionBase
{
	private EntryList entries;

	private TableBase table;

	internal LigatureSubstitution(EntryList entries, TableBase table)
	{
		this.entries = entries;
		this.table = table;
	}

	/// <summary>
	/// Returns false and leaves the run untouched if nothing matches; position itself is never
	/// moved.
	/// </summary>
	public bool TryApplyLigature(FontContext2 context, ref int position)
	{
		List<int> matched;
		AlternateSubstitution ligature = FindLigature(context, position, out matched);
		if (ligature == null)
		{
			return false;
		}

		int count = matched.Count;
		int start = position;
		uint chunkStart = context.GetCache().AllocateChunkId();

		GlyphInfo glyph = new GlyphInfo(ligature.GetGlyphId());
		// Takes the smallest linkIndex among the components: components with 4, 2 and 7 give 2.
		glyph.linkIndex = GetMinimumLinkIndex(context, matched);
		context.GetCurrentItem()[start] = glyph;
		// chunkCount holds the component count, and chunkLength 0 distinguishes the ligature from
		// glyphs attached to it.
		context.GetCurrentItem()[start].link = new ChunkRecord { chunkStart = chunkStart, chunkLength = 0u, chunkCount = (uint)count };

		// A class-three glyph between components i and i+1 gets component number i+1. With matched
		// [3,5,6], index 4 gets 1.
		for (int i = 0; i < count - 1; i++)
		{
			int from = matched[i];
			int to = matched[i + 1];
			for (int index = from + 1; index < to; index++)
			{
				if (GlyphLoader.IsClassThreeGlyph(context, index))
				{
					AttachBetween(context, index, chunkStart, i + 1, start);
				}
			}
		}

		// Trailing class-three glyphs get component = count, and the loop stops at the first glyph
		// of any other class.
		for (int index = matched[count - 1] + 1; index < context.GetCurrentItem().GetCount(); index++)
		{
			if (GlyphLoader.IsClassThreeGlyph(context, index))
			{
				AttachAfter(context, index, chunkStart, count, start);
			}
			else
			{
				break;
			}
		}

		// Removing from the last component backwards keeps earlier indices valid. The loop stops
		// before k = 0, so matched[0], now holding the ligature, stays.
		for (int k = matched.Count - 1; k > 0; k--)
		{
			context.GetCurrentItem().RemoveAt(matched[k]);
		}
		return true;
	}

	/// <summary>
	/// A nonzero chunkLength already on the glyph is kept if it is smaller: an existing 1 with
	/// component 2 stays 1.
	/// </summary>
	private void AttachBetween(FontContext2 context, int index, uint chunkStart, int component, int ligaturePosition)
	{
		int length;
		if (context.GetCurrentItem()[index].link != null && context.GetCurrentItem()[index].link.chunkLength != 0u)
		{
			length = (int)Math.Min(context.GetCurrentItem()[index].link.chunkLength, component);
		}
		else
		{
			length = component;
		}
		GlyphLoader.SetGlyphPlacement(context.GetCurrentItem(), index, ligaturePosition, AlignmentMode.Attached);
		context.GetCurrentItem()[index].link.chunkStart = chunkStart;
		context.GetCurrentItem()[index].link.chunkCount = 0u;
		context.GetCurrentItem()[index].link.chunkLength = (uint)length;
	}

	/// <summary>
	/// Unlike AttachBetween, any existing nonzero chunkLength is kept as is, and chunkCount is left
	/// unchanged.
	/// </summary>
	private void AttachAfter(FontContext2 context, int index, uint chunkStart, int component, int ligaturePosition)
	{
		GlyphLoader.SetGlyphPlacement(context.GetCurrentItem(), index, ligaturePosition, AlignmentMode.Attached);
		context.GetCurrentItem()[index].link.chunkStart = chunkStart;
		if (context.GetCurrentItem()[index].link.chunkLength == 0u)
		{
			context.GetCurrentItem()[index].link.chunkLength = (uint)component;
		}
	}

	private AlternateSubstitution FindLigature(FontContext2 context, int position, out List<int> matched)
	{
		matched = null;
		// A result of -1 from IndexOf means the glyph has no entry, so no ligature applies.
		int entryIndex = this.entries.GetOwner().IndexOf(context.GetCurrentItem().GetAt(position).GlyphId());
		if (entryIndex == -1)
		{
			return null;
		}

		int first = position;
		// Ligatures are tried in order, and the first one whose every component matches wins.
		foreach (AlternateSubstitution ligature in this.entries[entryIndex].ToItemArray())
		{
			List<int> candidates = new List<int>();
			candidates.Add(first);
			bool found = true;
			int index = position + 1;

			for (int k = 0; k < ligature.GetAlternates().Length; k++)
			{
				// Glyphs flagged by IsGlyphMatch against the GDEF table are skipped before each
				// component is compared.
				while (index < context.GetCurrentItem().GetCount()
					&& GlyphLoader.IsGlyphMatch(context.GetCurrentItem().GetAt(index).GlyphId(), context.GetFont().TtfTables.GetGdefTable(), this.table))
				{
					index++;
				}

				// Running off the end of the run fails this ligature, and the next ligature is
				// tried.
				if (index >= context.GetCurrentItem().GetCount())
				{
					found = false;
					break;
				}

				GlyphId expected = new GlyphUInt32Id(ligature.GetAlternates()[k]);
				if (context.GetCurrentItem().GetAt(index).GlyphId() != expected)
				{
					found = false;
					break;
				}

				candidates.Add(index);
				index++;
			}

			if (found)
			{
				matched = candidates;
				return ligature;
			}
		}
		return null;
	}

	private int GetMinimumLinkIndex(FontContext2 context, List<int> matched)
	{
		return matched.Min(i => context.GetCurrentItem()[i].linkIndex);
	}
}
