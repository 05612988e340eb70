/*
 * Lays out the owner's glyph list into word boxes. RefreshLayout first runs the shared comparer
 * over the glyphs, then calls PlaceItem on each glyph in turn. PlaceItem clips the glyph to its
 * style bounds and widens the layout bounds. It then measures overlaps against the layout's
 * template boxes, drops glyphs that should merge, and stamps the rest with a row and a column.
 * Each placed glyph gets a word box, plus filler, bridge or tail boxes that join it to overlapping
 * neighbours. The owner's glyph list, counter and word-box list are shared state that these steps
 * mutate as they go.
 */
using System;

internal sealed class LayoutHelpers : DynamicMemberBase
{
	public LayoutHelpers()
	{
		InitializeOwner(this);
	}

	protected static void InitializeOwner(LayoutHelpers helpers)
	{
	}

	/// <summary>
	/// True when any facing pair of edges coincides within 0.5. The first pair is first.Left with
	/// second.XMin, the second is first.XMin with second.Left, and the Bottom/Top pairs are checked
	/// the same way, so edge contact in either axis counts.
	/// </summary>
	public static bool OverlapsInX(Glyph2 first, Glyph2 second)
	{
		return PixelMath.AreApproximatelyEqual(first.Left, second.XMin, new OptionalValue<double>(0.5, true))
			|| PixelMath.AreApproximatelyEqual(first.XMin, second.Left, new OptionalValue<double>(0.5, true))
			|| PixelMath.AreApproximatelyEqual(first.Bottom, second.Top, new OptionalValue<double>(0.5, true))
			|| PixelMath.AreApproximatelyEqual(first.Top, second.Bottom, new OptionalValue<double>(0.5, true));
	}

	/// <summary>
	/// Both overlap measures must exceed 5 percent; overlap in only one direction returns false.
	/// </summary>
	public static bool IsFarFrom(Glyph2 first, Glyph2 second)
	{
		return first.OverlapHeightPercent(second) > 5d && first.OverlapPercentage(second) > 5d;
	}

	/// <summary>
	/// Compares the glyph with every other glyph in the owner's list, skipping itself by reference.
	/// Because &amp;&amp; binds tighter than ||, edge contact alone counts as a conflict, while a
	/// mutual overlap above 5% counts only when this glyph's Column is lower than the other's.
	/// </summary>
	public static bool HasConflict(GridLayout3 layout, Glyph2 glyph)
	{
		DynamicArray<object> glyphs = layout.GetOwner().Glyphs;
		for (int i = 0; i < glyphs.Count; i++)
		{
			Glyph2 other = (Glyph2)glyphs[i];
			if ((object)other != (object)glyph)
			{
				if (OverlapsInX(glyph, other) || IsFarFrom(glyph, other) && glyph.Column < other.Column)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Classifies each template box by whether it overlaps the glyph by more than 15% in height, in
	/// width, or both, and collects the boxes that overlap in width only. The glyph's flags, bounds
	/// and Weight change as a side effect.
	/// </summary>
	public static DynamicArray<object> ComputeInterference(GridLayout3 layout, Glyph2 glyph, bool strict)
	{
		bool overlapsHeight = false;
		bool overlapsWidth = false;
		DynamicArray<object> neighbours = new DynamicArray<object>();
		// Weight starts as the distance from the layout baseline to the glyph bottom; boxes that
		// overlap only in height can lower it below.
		glyph.Weight = glyph.Bottom - layout.Baseline;
		IntervalNode node = glyph;
		DynamicArray<object> templates = layout.Templates;
		for (int i = 0; i < templates.Count; i++)
		{
			WordBox box = (WordBox)templates[i];
			overlapsHeight = box.OverlapHeightPercent(node) > 15d;
			overlapsWidth = box.OverlapPercentage(node) > 15d;
			if (overlapsHeight & overlapsWidth)
			{
				glyph.IsHovered = true;
				glyph.IsPressed = true;
				// Full overlap with a real template box activates the glyph, but only when the
				// glyph has no source.
				if (!box.IsSynthetic && !box.IsFiller && !glyph.HasSource)
				{
					glyph.IsActive = true;
				}
			}
			else if (overlapsWidth && !overlapsHeight)
			{
				// A width-only overlap marks the glyph hovered when the box lies below it and
				// pressed otherwise; in both cases the glyph's bounds take the box's vertical
				// extent.
				if (box.IsBelowOther(node))
				{
					glyph.IsHovered = true;
					glyph.UpdateBounds(box.Top, box.Bottom);
				}
				else
				{
					glyph.IsPressed = true;
					glyph.UpdateBounds(box.Top, box.Bottom);
				}
				neighbours.Add(box);
			}
			else if (overlapsHeight && !overlapsWidth && box.Top < node.Bottom)
			{
				// A Weight of exactly -1 is replaced by the gap from the box top to the glyph
				// bottom. Any other Weight keeps the smaller value, so a Weight of 12 and a gap of
				// 8 give 8.
				if (glyph.Weight == -1d)
				{
					glyph.Weight = node.Bottom - box.Top;
				}
				else
				{
					glyph.Weight = Math.Min(glyph.Weight, node.Bottom - box.Top);
				}
			}
		}
		// A conflicting glyph is always flagged, but it is made active only outside strict mode,
		// and an active glyph is not given a word box later.
		if (HasConflict(layout, glyph))
		{
			glyph.IsVisible4 = true;
			if (!strict)
			{
				glyph.IsActive = true;
			}
		}
		AddSharedMarker(neighbours);
		return neighbours;
	}

	/// <summary>
	/// Creates the shared EntryComparer on first use, then hands it to the list's ForEach.
	/// </summary>
	public static void AddSharedMarker(DynamicArray<object> items)
	{
		EntryComparer comparer = EntryComparer.Instance;
		if (comparer == null)
		{
			comparer = new EntryComparer();
			EntryComparer.Instance = comparer;
		}
		items.ForEach(comparer);
	}

	public static bool IsSmallHeight(Glyph2 glyph)
	{
		return glyph.Height() <= 3d || glyph.Width() <= 3d;
	}

	public static bool IsLocked(Glyph2 glyph)
	{
		return glyph.IsActive && glyph.HasSource;
	}

	/// <summary>
	/// Checks run in order. A locked glyph (active with a source) always merges. In strict mode, a
	/// glyph with a source or one with either side at or below 3 also merges. Outside strict mode
	/// nothing else merges. True makes PlaceItem remove the glyph.
	/// </summary>
	public static bool ShouldMerge(Glyph2 glyph, bool strict)
	{
		if (IsLocked(glyph))
		{
			return true;
		}
		if (strict && glyph.HasSource)
		{
			return true;
		}
		if (strict)
		{
			return IsSmallHeight(glyph);
		}
		return false;
	}

	/// <summary>
	/// The column comes from the owner-wide counter, which is incremented first, so columns rise
	/// across all glyphs: a counter at 4 gives column 5. In strict mode an active glyph keeps its
	/// old row and column.
	/// </summary>
	public static void AssignSequence(Glyph2 glyph, GridLayout3 layout, bool strict, int row)
	{
		if (!strict || !glyph.IsActive)
		{
			glyph.Row = row;
			layout.GetOwner().Counter.Value++;
			glyph.Column = layout.GetOwner().Counter.Value;
		}
	}

	/// <summary>
	/// Given the previous neighbour and the next one, adds a filler box across the glyph's width,
	/// spanning next's height, when SpacingPolicy rejects placing next after previous. The current
	/// box's Bottom is pulled to previous.Bottom only while no filler exists yet. The returned
	/// filler is passed back in on the next call, so that trim happens once. For the first
	/// neighbour, a bridge is tried instead.
	/// </summary>
	public static WordBox JoinSegment(GridLayout3 layout, Glyph2 glyph, WordBox current, WordBox next, WordBox previous, WordBox filler)
	{
		if (previous != null)
		{
			if (!SpacingPolicy.CanPlaceAt(previous, next, layout))
			{
				if (filler == null)
				{
					current.Bottom = previous.Bottom;
				}
				filler = CreateSegment(glyph.Left, next.Bottom, glyph.XMin, next.Top);
				filler.IsFiller = true;
				layout.GetOwner().AddWordBox(filler);
			}
		}
		else
		{
			AddBridge(layout, glyph, next, current);
		}
		return filler;
	}

	public static void ProcessConnections(GridLayout3 layout, Glyph2 glyph, WordBox current, IDynamicObject neighbours, bool strict)
	{
		if (strict && glyph.ShouldConnect())
		{
			WordBox previous = null;
			WordBox filler = null;
			int index = 0;
			// The neighbour count is looked up through the dynamic member accessor on every pass,
			// and each neighbour becomes the previous box for the next one. AddTail then receives
			// the last neighbour, or null when there were none.
			while (index < (int)StringOps.GetMember(neighbours, StringDecoder2.GetString(1580726757), 520590566, true))
			{
				object item = neighbours[index];
				index++;
				filler = JoinSegment(layout, glyph, current, (WordBox)item, previous, filler);
				previous = (WordBox)item;
			}
			AddTail(layout, glyph, previous);
		}
	}

	/// <summary>
	/// Builds a glyph-less word box from an empty-text token, with edges passed in left, bottom,
	/// right, top order.
	/// </summary>
	public static WordBox CreateSegment(double left, double bottom, double right, double top)
	{
		return new WordBox(new TextToken(string.Empty, left, bottom, right, top, NameMapper2.Fallback, ColorMatchOption.AutoColorValue, (string)null), (Glyph2)null);
	}

	/// <summary>
	/// Only when the glyph top exceeds next.Top by more than 1: a box two units tall is centred on
	/// next's vertical centre and spans next's width. The current box's Bottom moves to next.Top,
	/// and the bridge's Bottom is then recomputed from its Top minus its height times PixelToPoint.
	/// </summary>
	public static void AddBridge(GridLayout3 layout, Glyph2 glyph, WordBox next, WordBox current)
	{
		if (glyph.Top - next.Top > 1d)
		{
			WordBox bridge = CreateSegment(next.Left, next.CenterY() - 1d, next.XMin, next.CenterY() + 1d);
			current.Bottom = next.Top;
			bridge.Bottom = bridge.Top - bridge.Height() * PixelMath.PixelToPoint;
			layout.GetOwner().AddWordBox(bridge);
		}
	}

	public static void AddTail(GridLayout3 layout, Glyph2 glyph, WordBox last)
	{
		// With last.Bottom at 30, a height of 10 and a glyph bottom of 20, the excess of 10 is
		// above 5, so a filler runs from 20 to 30 across the glyph's width.
		if (last != null && last.Bottom - glyph.Bottom > last.Height() / 2d)
		{
			WordBox tail = CreateSegment(glyph.Left, glyph.Bottom, glyph.XMin, last.Bottom);
			tail.IsFiller = true;
			layout.GetOwner().AddWordBox(tail);
		}
	}

	/// <summary>
	/// Rows start at 1 and advance only when a glyph gets a word box.
	/// </summary>
	public static void RefreshLayout(GridLayout3 layout, bool strict)
	{
		Profiler2.StartProfile(StringOps.Concat(StringDecoder2.GetString(1579382220), StringOps.ToText(layout.GetOwner().GetIndex())));
		RegisterSink(layout.GetOwner().Glyphs);
		int row = 1;
		DynamicArray<object> glyphs = layout.GetOwner().Glyphs;
		for (int i = 0; i < glyphs.Count; i++)
		{
			Glyph2 glyph = (Glyph2)glyphs[i];
			if (PlaceItem(layout, glyph, strict, row))
			{
				row++;
			}
			else if (i >= glyphs.Count || (object)glyphs[i] != (object)glyph)
			{
				// When PlaceItem has removed the glyph, the next glyph has shifted into slot i, so
				// stepping back makes the loop visit it instead of skipping it.
				i--;
			}
		}
		Profiler2.StopProfile();
	}

	/// <summary>
	/// Clip edges in Top and Bottom are flipped through PageHeight before use. Margins are the
	/// clipped-off share of width or height and are computed before the edges are clamped. Example:
	/// Left 10, clip.Left 15 and a width of 50 give MarginLeft 0.1.
	/// </summary>
	public static void UpdateBounds(Glyph2 glyph, GridLayout3 layout)
	{
		LayoutBox2 clip = glyph.Style.GetClipBounds();
		glyph.MarginLeft = Math.Max(clip.Left - glyph.Left, 0d) / glyph.Width();
		glyph.MarginTop = Math.Max(glyph.XMin - clip.XMin, 0d) / glyph.Width();
		glyph.MarginRight = Math.Max(glyph.Top - (layout.GetOwner().PageHeight - clip.Bottom), 0d) / glyph.Height();
		glyph.MarginBottom = Math.Max(layout.GetOwner().PageHeight - clip.Top - glyph.Bottom, 0d) / glyph.Height();
		glyph.Left = Math.Max(glyph.Left, clip.Left);
		glyph.XMin = Math.Min(glyph.XMin, clip.XMin);
		glyph.Top = Math.Min(glyph.Top, layout.GetOwner().PageHeight - clip.Bottom);
		glyph.Bottom = Math.Max(glyph.Bottom, layout.GetOwner().PageHeight - clip.Top);
	}

	public static bool PlaceItem(GridLayout3 layout, Glyph2 glyph, bool strict, int row)
	{
		if (glyph.Style != null && glyph.Style.GetClipBounds() != null)
		{
			UpdateBounds(glyph, layout);
		}
		// The layout bounds grow to include the glyph after any clipping, even when the glyph is
		// later removed as merged.
		layout.UpdateBounds(glyph.Left, glyph.XMin, glyph.Top, glyph.Bottom, false);
		DynamicArray<object> neighbours = ComputeInterference(layout, glyph, strict);
		if (ShouldMerge(glyph, strict))
		{
			layout.GetOwner().Glyphs.Remove(glyph);
			return false;
		}
		AssignSequence(glyph, layout, strict, row);
		return TryAddItem(glyph, layout, neighbours, strict);
	}

	public static bool TryAddItem(Glyph2 glyph, GridLayout3 layout, DynamicArray<object> neighbours, bool strict)
	{
		// Only an inactive glyph can be added, and one with a source must also be in range for
		// LabelPlacer2. Its new word box is then connected to the width-only neighbours found
		// earlier.
		if (!glyph.IsActive)
		{
			if (!glyph.HasSource || LabelPlacer2.IsInRange(glyph))
			{
				WordBox box = new WordBox((TextToken)null, glyph);
				layout.GetOwner().AddWordBox(box);
				ProcessConnections(layout, glyph, box, neighbours, strict);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same lazy shared-instance pattern as AddSharedMarker, but with DataPointComparer;
	/// RefreshLayout runs it before placement starts.
	/// </summary>
	public static void RegisterSink(DynamicArray<object> items)
	{
		DataPointComparer comparer = DataPointComparer.Instance;
		if (comparer == null)
		{
			comparer = new DataPointComparer();
			DataPointComparer.Instance = comparer;
		}
		items.ForEach(comparer);
	}
}
