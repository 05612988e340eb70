/*
 * Static geometry helpers compare layout items and their bounding rectangles to decide how pieces
 * of text relate on a page. Per-axis overlap ratios, computed from RectangleF bounds, feed
 * threshold tests for alignment, containment, disjointness and same-block checks. Gaps are edge
 * distances divided by an averaged scale, so they are expressed in scale units rather than raw
 * coordinates. The LayoutItem3 overloads read bounds through GetBounds2 and scale through
 * GetScale, then defer to the rectangle forms. A font section measures one space width per font
 * and caches it in the current AppContext, so GetFont and GetSpaceWidth share a single lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextBlockGeometry
{
	/// <summary>
	/// One measurer instance is shared by every call that fills the font measure cache.
	/// </summary>
	private static readonly TextMeasurer5 measurer = new TextMeasurer5();

	internal static bool AreClose(float first, float second)
	{
		// Coordinates within 0.025 of each other count as equal; the overlap ratios use this to
		// decide whether two leading edges start together.
		return WithinTolerance(first, second, 0.025f);
	}

	internal static bool WithinTolerance(double first, double second, double tolerance)
	{
		return Math.Abs(first - second) <= tolerance;
	}

	internal static double Distance(PointF start, PointF end)
	{
		double sum = 0.0;
		sum += Math.Pow(start.X - end.X, 2.0);
		sum += Math.Pow(start.Y - end.Y, 2.0);
		return Math.Sqrt(sum);
	}

	internal static double Angle(PointF start, PointF end)
	{
		float dx = end.X - start.X;
		float dy = end.Y - start.Y;
		// Atan2 returns radians in the range -π to π, measured from the positive X axis toward
		// end.
		return Math.Atan2(dy, dx);
	}

	internal static float Area(RectangleF rect)
	{
		return rect.Width * rect.Height;
	}

	internal static bool HasSignificantVerticalOverlap(RectangleF first, RectangleF second, float height)
	{
		// RectangleF.Intersect yields an empty rectangle when the two do not meet, so disjoint
		// rectangles give height 0 and the test fails.
		return RectangleF.Intersect(first, second).Height > height * 0.75f;
	}

	internal static double HorizontalGap(RectangleF first, RectangleF second, double scale)
	{
		// The gap is the smallest absolute distance between any left or right edge of one
		// rectangle and any edge of the other, so overlapping boxes still give a positive value.
		// For example, first spanning 0–10 and second spanning 15–30 give min(15, 30, 5, 20) = 5,
		// which becomes 2.5 at scale 2.
		double gap = Math.Min(Math.Abs(first.Left - second.Left), Math.Abs(first.Left - second.Right));
		gap = Math.Min(gap, Math.Abs(first.Right - second.Left));
		gap = Math.Min(gap, Math.Abs(first.Right - second.Right));
		return gap / scale;
	}

	internal static double HorizontalGap(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return 0.0;
		}
		return HorizontalGap(first.GetBounds2(), second.GetBounds2(), GetAverageScale(first, second));
	}

	internal static double VerticalGap(RectangleF first, RectangleF second, double scale)
	{
		double gap = Math.Min(Math.Abs(first.Top - second.Top), Math.Abs(first.Top - second.Bottom));
		gap = Math.Min(gap, Math.Abs(first.Bottom - second.Top));
		// The bottom-to-bottom distance counts unless the output mode is Flow and the text layout
		// mode is Default together. In that combination, only top-top, top-bottom and bottom-top
		// pairs are compared.
		if (AppContext.GetCurrent().GetExportOptions().GetOutputMode() != OutputMode.Flow || AppContext.GetCurrent().GetExportOptions().GetTextLayoutMode() != TextLayoutMode.Default)
		{
			gap = Math.Min(gap, Math.Abs(first.Bottom - second.Bottom));
		}
		return gap / scale;
	}

	internal static double VerticalGap(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return 0.0;
		}
		return VerticalGap(first.GetBounds2(), second.GetBounds2(), GetAverageScale(first, second));
	}

	internal static double VerticalGap(LayoutItem3 item, RectangleF bounds, float scale)
	{
		// A null item, an empty rectangle or a zero scale gives a gap of 0, which
		// IsNearOrOverlapping treats as close.
		if (item == null || bounds.IsEmpty || scale == 0f)
		{
			return 0.0;
		}
		return VerticalGap(item.GetBounds2(), bounds, AverageScale(item.GetScale(), scale));
	}

	internal static bool IsHorizontallyContained(LayoutItem3 first, LayoutItem3 second)
	{
		return HorizontalOverlapRatio(first, second) == 1f;
	}

	internal static float VerticalOverlapRatio(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return 0f;
		}
		return VerticalOverlapRatio(first.GetBounds2(), second.GetBounds2());
	}

	internal static float VerticalOverlapRatioResolved(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return 0f;
		}
		// For BlockWrapper items, the rectangle returned by fxzm replaces GetBounds2; other items
		// use their normal bounds.
		return VerticalOverlapRatio((first is BlockWrapper) ? ((BlockWrapper)first).fxzm() : first.GetBounds2(), (second is BlockWrapper) ? ((BlockWrapper)second).fxzm() : second.GetBounds2());
	}

	/// <summary>
	/// The ratio is normally measured against first's height, so swapping the arguments can change
	/// the result.
	/// </summary>
	internal static float VerticalOverlapRatio(RectangleF first, RectangleF second)
	{
		float ratio = 0f;
		if (first.IsEmpty || second.IsEmpty)
		{
			return ratio;
		}
		// When the tops coincide, the ratio is 1 if first is no taller than second; otherwise it
		// is second.Height / first.Height.
		if (AreClose(first.Y, second.Y))
		{
			ratio = ((!(first.Height <= second.Height)) ? (second.Height / first.Height) : 1f);
		}
		else
		{
			bool firstLeads = default(bool);
			RectangleF leading;
			RectangleF trailing;
			if (first.Y < second.Y)
			{
				leading = first;
				trailing = second;
				firstLeads = true;
			}
			else
			{
				leading = second;
				trailing = first;
				firstLeads = false;
			}
			// The overlap is how far the upper rectangle's bottom reaches past the lower one's
			// top; zero or negative leaves the ratio at 0.
			float overlap = leading.Bottom - trailing.Top;
			if (overlap > 0f)
			{
				// If the upper rectangle covers the whole lower one, the result is 1 when second
				// is the upper one. When first is upper, the result is second.Height /
				// first.Height. For example, first at Y 0 with height 20 and second at Y 5 with
				// height 5 give overlap 15 > 5, so the ratio is 5/20 = 0.25.
				if (overlap > trailing.Height)
				{
					ratio = (firstLeads ? (second.Height / first.Height) : 1f);
				}
				else
				{
					// In a partial overlap, first at Y 0 with height 10 and second at Y 5 with
					// height 10 give 5/10 = 0.5.
					ratio = overlap / first.Height;
				}
			}
		}
		return ratio;
	}

	internal static float HorizontalOverlapRatio(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return 0f;
		}
		return HorizontalOverlapRatio(first.GetBounds2(), second.GetBounds2());
	}

	/// <summary>
	/// This mirrors VerticalOverlapRatio along X, using Left, Right and Width in place of Top,
	/// Bottom and Height.
	/// </summary>
	internal static float HorizontalOverlapRatio(RectangleF first, RectangleF second)
	{
		float ratio = 0f;
		if (first.IsEmpty || second.IsEmpty)
		{
			return ratio;
		}
		if (AreClose(first.X, second.X))
		{
			ratio = ((!(first.Width <= second.Width)) ? (second.Width / first.Width) : 1f);
		}
		else
		{
			bool firstLeads = default(bool);
			RectangleF leading;
			RectangleF trailing;
			if (first.X < second.X)
			{
				leading = first;
				trailing = second;
				firstLeads = true;
			}
			else
			{
				leading = second;
				trailing = first;
				firstLeads = false;
			}
			float overlap = leading.Right - trailing.Left;
			if (overlap > 0f)
			{
				if (overlap > trailing.Width)
				{
					ratio = (firstLeads ? (second.Width / first.Width) : 1f);
				}
				else
				{
					ratio = overlap / first.Width;
				}
			}
		}
		return ratio;
	}

	internal static bool IsSignificantOverlap(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return false;
		}
		float horizontal = HorizontalOverlapRatio(first, second);
		float vertical = VerticalOverlapRatio(first, second);
		// Both ratios are multiplied, so 0.2 horizontal by 0.3 vertical gives 0.06, which passes
		// the 0.05 threshold.
		return horizontal * vertical >= 0.05f;
	}

	internal static bool IsSignificantOverlap(RectangleF first, RectangleF second)
	{
		float horizontal = HorizontalOverlapRatio(first, second);
		float vertical = VerticalOverlapRatio(first, second);
		return horizontal * vertical >= 0.05f;
	}

	internal static bool IsNearlyHorizontallyContained(LayoutItem3 first, LayoutItem3 second)
	{
		// The arguments are swapped, so partial overlaps are divided by second's width rather than
		// first's.
		float ratio = HorizontalOverlapRatio(second, first);
		return ratio > 0.95f;
	}

	internal static bool IsNearlyHorizontallyContained(RectangleF first, RectangleF second)
	{
		float ratio = HorizontalOverlapRatio(second, first);
		return ratio > 0.95f;
	}

	internal static bool IsHorizontallyAligned(LayoutItem3 first, LayoutItem3 second)
	{
		float ratio = HorizontalOverlapRatio(second, first);
		return ratio > 0.75f;
	}

	internal static bool IsHorizontallyAligned(RectangleF first, RectangleF second)
	{
		float ratio = HorizontalOverlapRatio(second, first);
		return ratio > 0.75f;
	}

	internal static bool IsVerticallyAligned(LayoutItem3 first, LayoutItem3 second)
	{
		float ratio = VerticalOverlapRatio(second, first);
		return ratio > 0.75f;
	}

	internal static bool IsVerticallyAligned(RectangleF first, RectangleF second)
	{
		float ratio = VerticalOverlapRatio(second, first);
		return ratio > 0.75f;
	}

	internal static bool IsHorizontallyDisjoint(LayoutItem3 first, LayoutItem3 second)
	{
		float ratio = HorizontalOverlapRatio(first, second);
		return ratio < 0.05f;
	}

	internal static bool IsHorizontallyDisjoint(RectangleF first, RectangleF second)
	{
		float ratio = HorizontalOverlapRatio(first, second);
		return ratio < 0.05f;
	}

	internal static bool IsVerticallyDisjoint(LayoutItem3 first, LayoutItem3 second)
	{
		float ratio = VerticalOverlapRatio(first, second);
		return ratio < 0.05f;
	}

	internal static bool IsVerticallyDisjoint(RectangleF first, RectangleF second)
	{
		float ratio = VerticalOverlapRatio(first, second);
		return ratio < 0.05f;
	}

	/// <summary>
	/// Alignment must hold in both directions, because each call normalises the overlap by a
	/// different rectangle.
	/// </summary>
	internal static bool AreMutuallyVerticallyAligned(LayoutItem3 first, LayoutItem3 second)
	{
		if (IsVerticallyAligned(first, second))
		{
			return IsVerticallyAligned(second, first);
		}
		return false;
	}

	internal static bool AreMutuallyHorizontallyContained(LayoutItem3 first, LayoutItem3 second)
	{
		if (IsNearlyHorizontallyContained(first, second))
		{
			return IsNearlyHorizontallyContained(second, first);
		}
		return false;
	}

	internal static bool IsTall(LayoutItem3 item)
	{
		if (item == null)
		{
			return false;
		}
		// An item counts as tall when its height exceeds twice its scale.
		return item.GetBounds2().Height > 2f * item.GetScale();
	}

	internal static bool HasLargeAspectRatio(LayoutItem3 item)
	{
		if (item == null || !(item.GetBounds2().Width > 0f))
		{
			return false;
		}
		return item.GetBounds2().Height / item.GetBounds2().Width > 1.05f;
	}

	internal static float AspectRatio(LayoutItem3 item)
	{
		if (item == null)
		{
			return 0f;
		}
		if (item.GetScale() == 0f)
		{
			return 0f;
		}
		// The result is height expressed in scale units, with 0 returned for a missing item or a
		// zero scale.
		return item.GetBounds2().Height / item.GetScale();
	}

	internal static bool IsNearOrOverlapping(LayoutItem3 first, LayoutItem3 second)
	{
		// Gaps are in scale units, so 0.3 means within three tenths of the average scale.
		if (VerticalGap(first, second) <= 0.3f)
		{
			return true;
		}
		return HasVerticalOverlap(first, second);
	}

	internal static bool HasHorizontalOverlap(LayoutItem3 first, LayoutItem3 second)
	{
		return HorizontalOverlapRatio(first, second) > 0f;
	}

	internal static bool HasVerticalOverlap(LayoutItem3 first, LayoutItem3 second)
	{
		return VerticalOverlapRatio(first, second) > 0f;
	}

	internal static bool AreWithinOnePixel(float first, float second)
	{
		// The one-unit tolerance is strict, so a difference of exactly 1 does not count as
		// similar.
		return Math.Abs(first - second) < 1f;
	}

	internal static bool HasSimilarHeight(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			return false;
		}
		return AreWithinOnePixel(first.GetScale(), second.GetScale());
	}

	internal static bool IsSameBlock(LayoutItem3 first, LayoutItem3 second)
	{
		if (HasStrongHorizontalOverlap(first, second))
		{
			return HasStrongVerticalOverlap(first, second);
		}
		return false;
	}

	internal static bool HasStrongHorizontalOverlap(LayoutItem3 first, LayoutItem3 second)
	{
		return HorizontalOverlapRatio(first, second) > 0.75f;
	}

	internal static bool HasStrongVerticalOverlap(LayoutItem3 first, LayoutItem3 second)
	{
		return VerticalOverlapRatio(first, second) > 0.75f;
	}

	internal static bool IsLongLine(LayoutItem3 item)
	{
		if (item == null)
		{
			return false;
		}
		// A width more than twice the height marks the item as a long line.
		return item.GetBounds2().Width / item.GetBounds2().Height > 2f;
	}

	internal static bool HasZeroSpaceWidth(StyledFont font)
	{
		// For fonts already cached, the answer is whether the cached resolved font is the same
		// font rather than a substitute. Uncached fonts are checked directly in their glyph table.
		if (AppContext.GetCurrent().GetFontMeasureCache().ContainsKey(font))
		{
			return AppContext.GetCurrent().GetFontMeasureCache()[font].Key.Equals(font);
		}
		try
		{
			// A font without a space glyph, or one whose glyph table throws, is reported as not
			// having a zero-width space.
			if (!font.Font().GetGlyphTable().GetGlyphs().ContainsKey(' '))
			{
				return false;
			}
			return font.Font().GetGlyphTable()[' '].GetWidth() == 0;
		}
		catch (Exception)
		{
			return false;
		}
	}

	internal static StyledFont ResolveFont(StyledFont font)
	{
		if (HasZeroSpaceWidth(font))
		{
			return font;
		}
		// Otherwise a regular-style font is built from the looked-up family name, keeping the
		// original size.
		return FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844735122), font.Size(), FontStyle.Regular);
	}

	internal static KeyValuePair<StyledFont, float> GetCachedMeasure(StyledFont font)
	{
		if (font == null)
		{
			return new KeyValuePair<StyledFont, float>(null, 0f);
		}
		try
		{
			if (AppContext.GetCurrent().GetFontMeasureCache().ContainsKey(font))
			{
				return AppContext.GetCurrent().GetFontMeasureCache()[font];
			}
			StyledFont resolved = ResolveFont(font);
			// The cached width is 0.35 of the measured width of a looked-up string in the resolved
			// font; the cache key is the requested font, not the resolved one.
			float spaceWidth = measurer.MeasureString(StringTable5.Lookup(-844756260), resolved).Width * 0.35f;
			AppContext.GetCurrent().GetFontMeasureCache()[font] = new KeyValuePair<StyledFont, float>(resolved, spaceWidth);
			return AppContext.GetCurrent().GetFontMeasureCache()[font];
		}
		catch (Exception)
		{
			// On any failure, a regular-style font with the same name and size is resolved and
			// measured instead, and the result is cached under the original key.
			StyledFont fallback = FontFactory.GetDefault().CreateFont(font.FontName(), font.Size(), FontStyle.Regular);
			fallback = ResolveFont(fallback);
			if (fallback == null)
			{
				return new KeyValuePair<StyledFont, float>(null, 0f);
			}
			float fallbackWidth = measurer.MeasureString(StringTable5.Lookup(-844756260), fallback).Width * 0.35f;
			AppContext.GetCurrent().GetFontMeasureCache()[font] = new KeyValuePair<StyledFont, float>(fallback, fallbackWidth);
			return AppContext.GetCurrent().GetFontMeasureCache()[font];
		}
	}

	internal static StyledFont GetFont(StyledFont font)
	{
		// Both accessors go through GetCachedMeasure, so whichever is called first fills the cache
		// for the other.
		return GetCachedMeasure(font).Key;
	}

	internal static float GetSpaceWidth(StyledFont font)
	{
		return GetCachedMeasure(font).Value;
	}

	internal static double AverageScale(float first, float second)
	{
		// Zero scales are replaced by 1 before averaging, so 0 and 4 give (1 + 4) / 2 = 2.5. A sum
		// of exactly zero, such as 1 and -1, returns 1 so that callers never divide by zero.
		double firstScale = (first.Equals(0f) ? 1f : first);
		float secondScale = (second.Equals(0f) ? 1f : second);
		if ((firstScale + (double)secondScale).Equals(0.0))
		{
			return 1.0;
		}
		return (firstScale + (double)secondScale) / 2.0;
	}

	internal static double GetAverageScale(LayoutItem3 first, LayoutItem3 second)
	{
		if (first == null || second == null)
		{
			// A null item yields 0 here, but the gap overloads check for null before calling, so
			// they never divide by this value.
			return 0.0;
		}
		return AverageScale(first.GetScale(), second.GetScale());
	}
}
