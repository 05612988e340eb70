using System;
using System.Drawing;

/// <summary>
/// Static tests that decide whether two laid-out text elements belong together, using their bounds,
/// rotation, extent and fonts. IsAdjacent, which AreAligned forwards to, first requires AreSimilar.
/// AreSimilar may in turn call ShouldMerge in both orders.
/// </summary>
internal sealed class GeometryRules
{
	internal static bool AreAligned(PathNode2 c1, PathNode2 c2)
	{
		return IsAdjacent(c1, c2);
	}

	internal static bool OverlapsBox(PathNode2 c, ScriptedAtom tempWord)
	{
		return LayoutMath.VerticalOverlapOfElements(c, (PathNode2)tempWord) > 0.3f;
	}

	internal static bool AreMergeable(PathNode2 c1, PathNode2 c2, RegionLayout fragmentRect)
	{
		if (c1 == null)
		{
			return false;
		}
		if (c2 == null)
		{
			return false;
		}
		if (fragmentRect == null)
		{
			return false;
		}
		bool flag = true;
		RectangleF dims = RectangleF.Union(c1.GetBounds2(), c2.GetBounds2());
		// The union of both bounds may pick up at most two items within tolerance 0.1; a third
		// item blocks the merge.
		if (fragmentRect.SelectNear(dims, 0.1f).GetCount() > 2)
		{
			flag = false;
		}
		return flag;
	}

	internal static bool IsHyphenSplit(ShapeElement3 c1, ShapeElement3 c2, TextPosition pRel)
	{
		// The result is true if c2's first character or c1's last character passes
		// IsLeadingWordChar.
		if (ScriptLinker.IsLeadingWordChar(c2.GetLabel()[0]))
		{
			return true;
		}
		string text = c1.GetLabel();
		return ScriptLinker.IsLeadingWordChar(text[c1.GetLabel().Length - 1]);
	}

	private static bool EnclosesHorizontally(PathNode2 c1, PathNode2 c2)
	{
		if (!(c1.GetBounds2().Left < c2.GetBounds2().Left))
		{
			return false;
		}
		return c2.GetBounds2().Right < c1.GetBounds2().Right;
	}

	internal static bool ShouldMerge(PathNode2 c1, PathNode2 c2)
	{
		if (c1 == null || c2 == null)
		{
			return false;
		}
		if (c2.GetExtent() <= 0.0001)
		{
			return false;
		}
		bool result = false;
		bool heightRatioOk = true;
		// The height test applies only when the layout engine is enabled, and then c1 must be more
		// than 1.2 times as tall as c2. Heights 13 and 10 pass; 12 and 10 fail.
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().IsEnabled())
		{
			float height = c1.GetBounds2().Height;
			heightRatioOk = height / c2.GetBounds2().Height > 1.2f;
		}
		if (c1.GetRotation() > c2.GetRotation() && heightRatioOk)
		{
			if (EnclosesHorizontally(c1, c2) || LayoutMath.HorizontalGapBetween(c1, c2) < 0.75)
			{
				if (LayoutMath.VerticalGapBetween(c1, c2) < 0.75)
				{
					double verticalOverlap = LayoutMath.VerticalOverlapOfElements(c1, c2);
					double horizontalOverlap = LayoutMath.HorizontalOverlapOfElements(c1, c2);
					ScriptedAtom atom = c2 as ScriptedAtom;
					bool spaced = false;
					// When c1 does not enclose c2, a gap of at least 0.6 space widths marks the
					// two as separate. If c2's font has no space glyph, the space width is
					// measured in the default font at that font's size.
					if (!EnclosesHorizontally(c1, c2))
					{
						TextFont font = null;
						if (atom != null)
						{
							font = atom.GetLastFont();
						}
						else
						{
							ShapeElement3 shape = c2 as ShapeElement3;
							if (shape != null)
							{
								font = shape.GetStyle();
							}
						}
						if (font != null)
						{
							float leftGap = Math.Abs(c1.GetBounds2().Left - c2.GetBounds2().Right);
							float gap = Math.Min(leftGap, Math.Abs(c1.GetBounds2().Right - c2.GetBounds2().Left));
							float spaceWidth;
							if (font.GetFont().GetGlyphs()[' '] == null)
							{
								spaceWidth = TextMeasureContext.GetDefaultFont().GetFont().MeasureChar(' ', font.GetSize());
							}
							else
							{
								spaceWidth = font.GetCharWidth(' ');
							}
							if (gap >= spaceWidth * 0.6f)
							{
								spaced = true;
							}
						}
					}
					atom = c1 as ScriptedAtom;
					bool superscript = false;
					if (atom != null)
					{
						superscript = atom.IsSuperscriptBottomAt(c2.GetBounds2().Bottom);
					}
					// Overlap of 0.5 or more on both axes rejects the pair. Otherwise the pair
					// merges when vertical overlap exceeds 0.3, horizontal overlap is below 0.25,
					// and the pair is neither spaced nor superscript.
					if (verticalOverlap >= 0.5 && horizontalOverlap >= 0.5)
					{
						result = false;
					}
					else if (verticalOverlap > 0.3f && horizontalOverlap < 0.25 && !spaced && !superscript)
					{
						result = true;
					}
				}
			}
		}
		return result;
	}

	internal static bool AreSimilar(PathNode2 c1, PathNode2 c2)
	{
		ShapeElement3 shape1 = c1 as ShapeElement3;
		ShapeElement3 shape2 = c2 as ShapeElement3;
		// Two shapes match when both path styles are null, or when both styles exist, the zooms
		// are equal and the font sizes are within a ratio of 1.7. Sizes 10 and 16 pass; 10 and 18
		// fail.
		if (shape1 != null && shape2 != null)
		{
			TextFont style1 = shape1.GetPathStyle();
			TextFont style2 = shape2.GetPathStyle();
			if (style1 == null || style2 == null)
			{
				return ReferenceEquals(style1, style2);
			}
			return shape1.GetZoom().Equals(shape2.GetZoom()) && Math.Max(style1.GetSize(), style2.GetSize()) / Math.Min(style1.GetSize(), style2.GetSize()) < 1.7f;
		}
		bool same = ReferenceEquals(shape1, shape2);
		// Other non-null pairs match if neither is a shape and their rotation ratio is below 1.7,
		// or if ShouldMerge accepts them in either order.
		if (c1 != null && c2 != null)
		{
			if (!same || !(Math.Max(c1.GetRotation(), c2.GetRotation()) / Math.Min(c1.GetRotation(), c2.GetRotation()) < 1.7f))
			{
				if (!ShouldMerge(c1, c2))
				{
					return ShouldMerge(c2, c1);
				}
			}
			return true;
		}
		return same;
	}

	internal static bool IsAdjacent(PathNode2 c1, PathNode2 c2)
	{
		if (c1.GetExtent() <= 0.0001 || c2.GetExtent() <= 0.0001)
		{
			return false;
		}
		if (!AreSimilar(c1, c2))
		{
			return false;
		}
		ShapeElement3 shape = c2 as ShapeElement3;
		TextFont font = null;
		if (shape != null)
		{
			font = shape.GetStyle();
		}
		// The gap must stay below the space width of c2's font, or below the current line spacing
		// when c2 has no font.
		double gap = LayoutMath.HorizontalGapBetween(c1, c2);
		float limit;
		if (font != null)
		{
			limit = LayoutMath.GetSpaceWidth(font);
		}
		else
		{
			limit = TextMeasureContext.GetCurrent().GetLineSpacing();
		}
		return gap < limit;
	}
}
