/*
 * Holds a process-wide cache, reached through GetInstance, with maps keyed by source font. These
 * hold the loaded fonts, each font's glyph outlines, the widths and glyph indices recorded per
 * character code, revisions, and reverse cmap maps. BuildSubsets turns the recorded metrics into
 * subset TrueType fonts, reparses each one from memory, and then clears the metrics and revisions.
 * The other maps last until ClearCaches. The add and build methods take syncRoot before changing
 * any map.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class GlyphSubsetCache
{
	private static GlyphSubsetCache instance;
	private readonly Dictionary<FontData2, ElementBase5> fonts = new Dictionary<FontData2, ElementBase5>();
	/// <summary>
	/// Glyph outlines per loaded font, keyed by glyph index and filled by AddGlyph.
	/// </summary>
	private readonly Dictionary<ElementBase5, Dictionary<int, PathElement>> glyphs = new Dictionary<ElementBase5, Dictionary<int, PathElement>>();
	/// <summary>
	/// For each source font, the glyph index and width recorded per character code. BuildSubsets
	/// reads this map and then clears it.
	/// </summary>
	private readonly Dictionary<FontData2, Dictionary<uint, GlyphSubsetCache.GlyphMetric>> metrics = new Dictionary<FontData2, Dictionary<uint, GlyphSubsetCache.GlyphMetric>>();
	private readonly Dictionary<FontData2, uint> revisions = new Dictionary<FontData2, uint>();
	/// <summary>
	/// Reverse cmap per font, from glyph id to the 16-bit codes that map to it. FindGlyphIndices
	/// builds it once per font.
	/// </summary>
	private readonly Dictionary<FontData2, Dictionary<uint, List<uint>>> glyphCodes = new Dictionary<FontData2, Dictionary<uint, List<uint>>>();

	public GlyphSubsetCache()
	{
	}

	private static object syncRoot = new object();

	internal static GlyphSubsetCache GetInstance()
	{
		// Creates the instance under syncRoot, so all callers share one.
		lock (syncRoot)
		{
			GlyphSubsetCache result = instance;
			if (result == null)
			{
				result = new GlyphSubsetCache();
				instance = result;
			}
			return result;
		}
	}

	internal bool TryGetFont(FontData2 data, out ElementBase5 font)
	{
		return fonts.TryGetValue(data, out font);
	}

	internal void AddFont(FontData2 data, ElementBase5 font)
	{
		// The check without the lock skips locking when the key already exists. The second check
		// under the lock keeps the first font added when two callers add the same key at once.
		if (fonts.ContainsKey(data))
		{
			return;
		}
		lock (syncRoot)
		{
			if (fonts.ContainsKey(data))
			{
				return;
			}
			fonts.Add(data, font);
		}
	}

	internal bool TryGetGlyph(ElementBase5 font, int index, out PathElement glyph)
	{
		glyph = null;
		Dictionary<int, PathElement> fontGlyphs = null;
		if (!glyphs.TryGetValue(font, out fontGlyphs))
		{
			return false;
		}
		return fontGlyphs.TryGetValue(index, out glyph);
	}

	internal void AddGlyph(ElementBase5 font, int index, PathElement glyph)
	{
		lock (syncRoot)
		{
			Dictionary<int, PathElement> fontGlyphs = null;
			// The first glyph for a font creates that font's inner map, and a later glyph for an
			// index already present is ignored.
			if (!glyphs.TryGetValue(font, out fontGlyphs))
			{
				fontGlyphs = new Dictionary<int, PathElement>();
				glyphs.Add(font, fontGlyphs);
				fontGlyphs.Add(index, glyph);
				return;
			}
			if (!fontGlyphs.ContainsKey(index))
			{
				fontGlyphs.Add(index, glyph);
			}
		}
	}

	internal void AddGlyphMetric(FontData2 data, uint code, uint glyphIndex, double width)
	{
		lock (syncRoot)
		{
			Dictionary<uint, GlyphSubsetCache.GlyphMetric> fontMetrics;
			if (!metrics.TryGetValue(data, out fontMetrics))
			{
				metrics.Add(data, fontMetrics = new Dictionary<uint, GlyphSubsetCache.GlyphMetric>());
			}
			// Unlike AddGlyph, Dictionary.Add throws ArgumentException when the same code is
			// recorded twice for one font.
			fontMetrics.Add(code, new GlyphSubsetCache.GlyphMetric(glyphIndex, width));
		}
	}

	internal GlyphSubsetCache.GlyphMetric GetGlyphMetric(FontData2 data, uint code)
	{
		Dictionary<uint, GlyphSubsetCache.GlyphMetric> fontMetrics;
		if (!metrics.TryGetValue(data, out fontMetrics))
		{
			// Returns null when either the font or the code is unknown.
			return null;
		}
		GlyphSubsetCache.GlyphMetric metric;
		if (!fontMetrics.TryGetValue(code, out metric))
		{
			return null;
		}
		return metric;
	}

	internal void SetRevision(FontData2 data, uint revision)
	{
		lock (syncRoot)
		{
			// Overwrites any earlier revision, and GetRevision returns 0 for a font that was never
			// set.
			revisions[data] = revision;
		}
	}

	internal uint GetRevision(FontData2 data)
	{
		uint revision;
		if (!revisions.TryGetValue(data, out revision))
		{
			return 0u;
		}
		return revision;
	}

	internal Dictionary<FontData2, FontData2> BuildSubsets()
	{
		Dictionary<FontData2, FontData2> result = new Dictionary<FontData2, FontData2>();
		lock (syncRoot)
		{
		foreach (KeyValuePair<FontData2, Dictionary<uint, GlyphSubsetCache.GlyphMetric>> pair in metrics)
		{
			ElementBase5 source = LoadFont(pair.Key);
			// Builds a TrueType font from the source, copies five format fields and the
			// description into it, and writes that description into three name records.
			FontFile2 subset = ElementBase5.Build(FontFormat2.TTF, source, new FontOptionsTrue(true)) as FontFile2;
			subset.GetFormat().__nf220a668104f335a91748415(source.GetFormat().__n4b4cbbf07e12d4c97fccf92d());
			subset.GetFormat().__n82c32c82ad5c6f964cef8f92(source.GetFormat().__n57b5927fdf33faaabf2e95ad());
			subset.GetFormat().__n00b74e0f215cea01efc27d99(source.GetFormat().__n6973086f4ac0dca66f358a01());
			subset.GetFormat().__n4fb8ee6f380a8de699e2a9f0(source.GetFormat().__n54105ddb9d5676f395a75254());
			subset.GetFormat().__nf3f24014b600d7edcc34f13f(source.GetFormat().__nc43337b974e03b1c5763d1f2());
			subset.SetDescription(source.GetDescription());
			subset.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.FontFamily, subset.GetDescription());
			subset.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.UniqueFontId, subset.GetDescription());
			subset.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.Description, subset.GetDescription());
			subset.__n0b73f6506d65c31e0cda82bf().flzp().goko();
			subset.cguf(source);
			// Maps every glyph index below subset.GetIndex() to the codes that the source cmap
			// gave it.
			for (uint glyph = 0u; glyph < (uint)subset.GetIndex(); glyph++)
			{
				List<uint> codes = FindGlyphIndices(pair.Key, new Version2(glyph));
				if (codes != null)
				{
					foreach (uint code in codes)
					{
						subset.GetEncoding().__n6c04551140b4a8a87170a6d6(glyph, (ushort)code);
					}
				}
			}
			foreach (KeyValuePair<uint, GlyphSubsetCache.GlyphMetric> metric in pair.Value)
			{
				// Only codes up to 65535 are written. Code 0 goes through cgue on glyph 0 instead
				// of being mapped directly.
				if (metric.Key <= 65535u)
				{
					if (metric.Key == 0u)
					{
						subset.GetEncoding().__n6c04551140b4a8a87170a6d6(subset.cgue(subset.__n7fe438af5a3c804bfdec2caf(new Version2(0u))), metric.Value.glyphIndex);
					}
					else
					{
						subset.GetEncoding().__n6c04551140b4a8a87170a6d6(metric.Key, metric.Value.glyphIndex);
					}
				}
			}
			// Saves the subset to memory and parses those bytes, so each source key maps to a new
			// FontData2.
			using (MemoryStream stream = new MemoryStream())
			{
				subset.Save(stream);
				result.Add(pair.Key, new FontParser().aqpy(new ByteArraySource(stream.ToArray()), subset.GetDescription()));
			}
		}
		// Clearing metrics means a second call with no new metrics returns an empty map.
		metrics.Clear();
		revisions.Clear();
		}
		return result;
	}

	private ElementBase5 LoadFont(FontData2 data)
	{
		ElementBase5 font;
		// On a cache hit the stored font is returned. Otherwise the whole stream is read into a
		// byte array and parsed as TrueType.
		if (TryGetFont(data, out font))
		{
			return font;
		}
		using (Stream stream = data.crzm().GetStream())
		{
			font = ElementBase5.Create(new FontFile3(FontFormat2.TTF, new ByteArraySource2(new BinaryReader(stream).ReadBytes((int)stream.Length))));
			// Stored through AddFont, which keeps the first font added for the key.
			AddFont(data, font);
			return font;
		}
	}

	internal List<uint> FindGlyphIndices(FontData2 data, Version2 glyph)
	{
		FontFile2 font = LoadFont(data) as FontFile2;
		CmapTable3 cmap = font.__n0b73f6506d65c31e0cda82bf().flzr().cgvz();
		// A font without a cmap returns null before any reverse map is built.
		if (cmap == null)
		{
			return null;
		}
		Dictionary<uint, List<uint>> map;
		lock (syncRoot)
		{
		// Built once per font under the lock. Each code goes through the cmap, glyph 0 results are
		// dropped, and a code is listed only once per glyph. Example: if codes 65 and 97 both map
		// to glyph 36, map[36] holds 65 and 97.
		if (!glyphCodes.TryGetValue(data, out map))
		{
			map = new Dictionary<uint, List<uint>>();
			glyphCodes.Add(data, map);
			foreach (uint code in cmap.GetIds())
			{
				uint glyphId = cmap.MapId((ushort)code);
				if (glyphId != 0u)
				{
					List<uint> codes;
					if (!map.TryGetValue(glyphId, out codes))
					{
						map.Add(glyphId, codes = new List<uint>());
					}
					if (!codes.Contains((ushort)code))
					{
						codes.Add((ushort)code);
					}
				}
			}
		}
		}
		// Ids at or past the count from eolt() return null, as do glyphs that no code maps to.
		if (glyph.GetValue() >= 0u && glyph.GetValue() < font.__n0b73f6506d65c31e0cda82bf().flzl().eolt())
		{
			List<uint> result;
			if (!map.TryGetValue(glyph.GetValue(), out result))
			{
				return null;
			}
			return result;
		}
		return null;
	}

	internal void ClearCaches()
	{
		// Drops everything, including the fonts, glyphs and reverse maps that BuildSubsets keeps.
		fonts.Clear();
		glyphs.Clear();
		metrics.Clear();
		revisions.Clear();
		glyphCodes.Clear();
	}

	/// <summary>
	/// Holds the glyph index and advance width recorded for one character code.
	/// </summary>
	internal sealed class GlyphMetric
	{
		internal uint glyphIndex;
		internal double width;

		internal GlyphMetric(uint glyphIndex, double width)
		{
			this.glyphIndex = glyphIndex;
			this.width = width;
		}
	}
}
