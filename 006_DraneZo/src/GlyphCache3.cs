/*
 * Holds font metric tables for a measurable font whose kerning and offset queries return zero. A
 * static helper returns glyph outlines, reusing entries from a shared cache when one is registered
 * under key 0.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GlyphCache3 : IMeasurable3
{
	public Dictionary<string, string> kerning = new Dictionary<string, string>();

	public Dictionary<string, string> advances = new Dictionary<string, string>();

	internal Dictionary<string, string> offsets = new Dictionary<string, string>();

	internal Dictionary<string, string> ligatures = new Dictionary<string, string>();

	/// <summary>
	/// Shared by all instances; GetCachedGlyph only reads key 0, so lookups and stores happen only
	/// once that entry exists.
	/// </summary>
	internal static readonly IDictionary<int, GlyphCache> glyphCaches = new Dictionary<int, GlyphCache>();

	/// <summary>
	/// -1 marks an unset value, and GetDefaultSize returns it as is.
	/// </summary>
	internal float ascent = -1f;

	internal float descent = -1f;

	public string family = string.Empty;

	public string style = string.Empty;

	public IMeasurable3 CreateNew(float size)
	{
		// Returns an empty instance; size is not used and no tables are carried over.
		return new GlyphCache3();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public string GetFontName()
	{
		return string.Empty;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public float GetDefaultSize()
	{
		return ascent;
	}

	public float GetKerning(int first, int second)
	{
		return 0f;
	}

	public float GetOffset(int first, int second)
	{
		return 0f;
	}

	public static GlyphCache.GlyphEntry GetCachedGlyph(GlyphCache3 font, char character, GlyphLayout layout, int index, PointF origin)
	{
		GlyphCache cache = null;
		if (glyphCaches.ContainsKey(0))
		{
			cache = glyphCaches[0];
		}
		GlyphCache.GlyphEntry entry = null;
		if (cache != null)
		{
			entry = cache.Find(character);
		}
		// On a miss the outline comes from the layout; if the layout has no box for the index,
		// null is returned and nothing is stored.
		if (entry == null)
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = layout.GetGlyphPath(index);
			PlacementInfo placement = layout.GetGlyphBox(index);
			if (placement != null)
			{
				RectangleF bounds = placement.GetBounds();
				if (TextPathLayout.IsDefaultFlagSet())
				{
					using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix())
					{
						// Moves the outline so the origin lands at (0,0); for example, origin
						// (10,20) shifts every point by (-10,-20).
						matrix.Translate(0f - origin.X, 0f - origin.Y);
						graphicsPath.Transform(matrix);
					}
				}
				entry = new GlyphCache.GlyphEntry(graphicsPath, bounds);
				if (cache != null)
				{
					cache.Store(character, entry);
				}
			}
		}
		return entry;
	}
}
