/*
 * Attaches nearby layout candidates to a PriceBand as its left and right bounds and its two
 * labels, then lifts those choices to rows and staves. ResetLabelState runs the per-band sequence:
 * it clears all four, finds the left bound, then the right bound, then places LeftLabel and
 * RightLabel. Label searches narrow their x range to bounds found earlier, so this order matters.
 * ApplyLayoutToRows copies labels to a row only when every band in it has one. ResolveCollisions
 * merges labels per staff and, where adjacent staves share a label position, resets links on one
 * of them.
 */
using System;

internal sealed class Merger : MemberAccessor
{
	/// <summary>
	/// Vertical margin kept between the label search window and both the slot floor and the band
	/// top.
	/// </summary>
	public static int LabelPadding = 4;

	public Merger()
	{
		InitializeInstance(this);
	}

	protected static void InitializeInstance(Merger merger)
	{
	}

	/// <summary>
	/// Looks for a bound to the right of the band and stores the nearest one.
	/// </summary>
	public static ElementList3<object> TryPlaceLeftLabel(PriceBand band, RangeNode3 next, IntervalLayout layout, double fallbackEnd)
	{
		// The x range runs from the band's right minus its peak height to the next node's left, or
		// to fallbackEnd when there is no next node. The y window is the middle two thirds of the
		// band, so center 100 and height 30 give 110 down to 90.
		double end = 0d;
		if (next == null)
		{
			end = fallbackEnd;
		}
		else
		{
			end = next.Left;
		}

		double start = band.Right - band.GetPeakHeight();
		ElementList3<object> candidates = layout.SelectNear(
			start,
			end,
			band.GetCenterY() + band.GetHeight() / 3d,
			band.GetCenterY() - band.GetHeight() / 3d);
		// The candidate with the smallest x becomes RightBound. The full list is returned either
		// way, and an empty list leaves RightBound unchanged.
		if (candidates.Count > 0)
		{
			band.RightBound = new SaveState();
			object candidate = IntervalLayout.FindMinByX(candidates);
			ValueConverter2.Consume(ValueConverter2.SetMember(candidate, StringTable5.Lookup(-843931009), 764073791, true));
			band.RightBound.lowerBound = ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844174610), 847852583, true);
			band.RightBound.ReadFrom(candidate);
		}

		return candidates;
	}

	/// <summary>
	/// Floor for searches below the band: the previous chain's bottom, or the caller's fallback
	/// when the band's binding starts its chain.
	/// </summary>
	public static double GetSlotOffset(PriceBand band, double fallback)
	{
		if (band.GetBinding().IsFirstInChain())
		{
			return fallback;
		}

		return band.GetBinding().PreviousChain.Bottom;
	}

	/// <summary>
	/// Compares a member of the left bound on the first link of the staff's last voice with the
	/// same member of the label, within a tolerance of 1. Having no left bound counts as no
	/// overlap.
	/// </summary>
	public static bool IsOverlapWithPrevious(Staff staff, object label)
	{
		if (!staff.LastVoice().GetFirstLink().HasLeftBound())
		{
			return false;
		}

		double value = ValueConverter2.GetDouble(staff.LastVoice().GetFirstLink().LeftBound.extra, StringTable5.Lookup(-844175305), 437082891, true);
		return DoubleComparer.AreApproximatelyEqual(
			value,
			ValueConverter2.GetDouble(label, StringTable5.Lookup(-844175305), 437082891, true),
			new Tolerance<double>(1d, true));
	}

	/// <summary>
	/// Same test on the first voice, but the bound is read through a different member key than the
	/// label.
	/// </summary>
	public static bool IsOverlapWithNext(Staff staff, object label)
	{
		if (!staff.FirstVoice().GetFirstLink().HasLeftBound())
		{
			return false;
		}

		double value = ValueConverter2.GetDouble(staff.FirstVoice().GetFirstLink().LeftBound.extra, StringTable5.Lookup(-844186389), 4202101, true);
		return DoubleComparer.AreApproximatelyEqual(
			value,
			ValueConverter2.GetDouble(label, StringTable5.Lookup(-844175305), 437082891, true),
			new Tolerance<double>(1d, true));
	}

	/// <summary>
	/// True when the band's left label overlaps the next staff but not this staff, or through the
	/// right-label route below. A missing staff, a last staff or a different host gives false.
	/// </summary>
	public static bool CanShiftToPrevious(PriceBand band)
	{
		Staff staff = band.GetBoundTarget();
		if (staff != null)
		{
			if (!staff.IsLast() && band.GetBinding().HasSameHost())
			{
				Staff next = staff.Next;
				object label = band.LeftLabel.extra;
				if (IsOverlapWithPrevious(next, label))
				{
					if (!IsOverlapWithNext(staff, label))
					{
						return true;
					}
				}

				// The next staff's last link already has a right label at the label's coordinate,
				// and that coordinate is closer to the next staff's bottom than to this staff's
				// top. Example: bottom 520, coordinate 500, top 470 gives 20 < 30, so the result
				// is true.
				if (next.LastVoice().GetLastLink().HasRightLabel() &&
					next.LastVoice().GetLastLink().RightLabel.position == ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) &&
					next.LastVoice().Bottom - ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) <
					ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) - staff.FirstVoice().Top)
				{
					return true;
				}
			}
		}

		return false;
	}

	public static void ResolveLeftCollision(PriceBand band)
	{
		if (!band.HasLeftLabel())
		{
			return;
		}

		// When the left label qualifies, the band's staff drops its top links.
		if (CanShiftToPrevious(band))
		{
			band.GetBoundTarget().ResetTopLinks();
		}
	}

	public static void ResolveRightCollision(PriceBand band)
	{
		if (!band.HasRightLabel())
		{
			return;
		}

		// When the right label qualifies, the band's staff drops its bottom links.
		if (CanShiftToNext(band))
		{
			band.GetBoundTarget().ResetBottomLinks();
		}
	}

	/// <summary>
	/// Mirror of CanShiftToPrevious for the right label, checked against the previous staff.
	/// </summary>
	public static bool CanShiftToNext(PriceBand band)
	{
		Staff staff = band.GetBoundTarget();
		if (staff != null)
		{
			if (!staff.IsFirst() && band.GetBinding().HasSameHost())
			{
				Staff previous = staff.Previous;
				object label = band.RightLabel.extra;
				if (!IsOverlapWithPrevious(staff, label))
				{
					if (IsOverlapWithNext(previous, label))
					{
						return true;
					}
				}

				if (previous.FirstVoice().GetFirstLink().HasLeftLabel() &&
					previous.FirstVoice().GetFirstLink().LeftLabel.position == ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) &&
					staff.LastVoice().Bottom - ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) <
					ValueConverter2.GetDouble(label, StringTable5.Lookup(-844186389), 4202101, true) - previous.FirstVoice().Top)
				{
					return true;
				}
			}
		}

		return false;
	}

	public static void PlaceLabelInSlot(PriceBand band, IntervalLayout layout, double fallback)
	{
		double offset = GetSlotOffset(band, fallback);
		ElementList3<object> candidates = null;
		// With both bounds, the x range stays 1 inside each bound; otherwise it uses the band's
		// own extent. The y range runs from the floor plus LabelPadding to the band top minus
		// LabelPadding, so floor 100 and top 160 give 104 to 156.
		if (band.LeftBound != null && band.RightBound != null)
		{
			candidates = layout.SelectWithin(band.LeftBound.lowerBound + 1d, band.RightBound.lowerBound - 1d, offset + LabelPadding, band.Top - LabelPadding, true);
		}
		else
		{
			candidates = layout.SelectWithin(band.Left, band.Right, offset + LabelPadding, band.Top - LabelPadding, true);
		}

		if (candidates.Count > 0)
		{
			object candidate = IntervalLayout.FindNearestBelow(band, candidates);
			band.LeftLabel = new SaveState();
			ValueConverter2.Consume(ValueConverter2.SetMember(candidate, StringTable5.Lookup(-843931009), 764073791, true));
			band.LeftLabel.position = ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844175305), 437082891, true);
			band.LeftLabel.ReadFrom(candidate);
			// Requires the band and its lower neighbour to both have two bounds and the gap below
			// to be smaller than the band height. The binding top then becomes the larger of top
			// minus the label scale and the label position; top 200, scale 10 and position 195
			// give 195.
			if (band.HasLeftBound() && band.HasRightBound() && band.LowerNeighbour != null &&
				band.GetLowerGap() < band.GetHeight() &&
				band.LowerNeighbour.HasLeftBound() && band.LowerNeighbour.HasRightBound())
			{
				double top = Math.Max(band.GetBinding().Top - band.LeftLabel.scale, band.LeftLabel.position);
				band.GetBinding().Top = top;
			}

			ResolveLeftCollision(band);
		}
	}

	/// <summary>
	/// Limit for the right-label search: the next chain's top, else the previous staff's top, else
	/// 0 when there is no bound staff or it is first.
	/// </summary>
	public static double GetAvailableSpaceLeft(PriceBand band)
	{
		if (!band.GetBinding().IsLastInChain())
		{
			return band.GetBinding().NextChain.Top;
		}

		if (band.GetBoundTarget() == null)
		{
			return 0d;
		}

		if (!band.GetBoundTarget().IsFirst())
		{
			return band.GetBoundTarget().Previous.Top;
		}

		return 0d;
	}

	/// <summary>
	/// True only when the previous node has a right label whose position differs exactly from the
	/// candidate's coordinate. With no previous node or no label, the result is false.
	/// </summary>
	public static bool DiffersFromNeighbour(PriceBand band, object candidate)
	{
		if (band.PreviousNode == null)
		{
			return false;
		}

		if (!band.PreviousNode.HasRightLabel())
		{
			return false;
		}

		return !(band.PreviousNode.RightLabel.position == ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844186389), 4202101, true));
	}

	public static void PlaceRightSide(PriceBand band, IntervalLayout layout)
	{
		// The y range runs from the band's center to the limit. With both bounds, the x range
		// stays 2 inside each bound.
		double limit = GetAvailableSpaceLeft(band);
		ElementList3<object> candidates = null;
		if (band.HasLeftBound() && band.HasRightBound())
		{
			candidates = layout.SelectWithin(band.LeftBound.lowerBound + 2d, band.RightBound.lowerBound - 2d, band.GetCenterY(), limit, true);
		}
		else
		{
			candidates = layout.SelectWithin(band.Left, band.Right, band.GetCenterY(), limit, true);
		}

		if (candidates.Count > 0)
		{
			band.RightLabel = new SaveState();
			// Starts from the candidate with the largest y. If it disagrees with the previous
			// node's right label, a candidate at that label's y replaces it when the two lie
			// closer than the first entry's height, or the band height when there is no entry.
			// Example: 250 against 240 with an entry height of 12 switches to the aligned
			// candidate.
			object candidate = IntervalLayout.FindMaxByY(candidates);
			if (DiffersFromNeighbour(band, candidate))
			{
				object aligned = IntervalLayout.FindByY(candidates, band.PreviousNode.RightLabel.position);
				if (aligned != null)
				{
					if (band.GetFirstEntry() != null &&
						ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844186389), 4202101, true) - ValueConverter2.GetDouble(aligned, StringTable5.Lookup(-844186389), 4202101, true) < band.GetFirstEntry().GetHeight() ||
						band.GetFirstEntry() == null &&
						ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844186389), 4202101, true) - ValueConverter2.GetDouble(aligned, StringTable5.Lookup(-844186389), 4202101, true) < band.GetHeight())
					{
						candidate = aligned;
					}
				}
			}

			ValueConverter2.Consume(ValueConverter2.SetMember(candidate, StringTable5.Lookup(-843931009), 764073791, true));
			band.RightLabel.position = ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844175305), 437082891, true);
			band.RightLabel.ReadFrom(candidate);
			// The binding bottom never grows: it takes the minimum of bottom, bottom plus scale,
			// and position. Bottom 300, scale 10 and position 290 give 290, while position 320
			// leaves 300.
			if (band.HasLeftBound() && band.HasRightBound() && band.GetUpperGap() < band.GetHeight() &&
				band.UpperNeighbour != null && band.UpperNeighbour.HasLeftBound() && band.UpperNeighbour.HasRightBound())
			{
				double bottom = Math.Min(band.GetBinding().Bottom, Math.Min(band.GetBinding().Bottom + band.RightLabel.scale, band.RightLabel.position));
				band.GetBinding().Bottom = bottom;
			}

			ResolveRightCollision(band);
		}
	}

	/// <summary>
	/// Looks for a bound to the left of the band and stores the nearest one.
	/// </summary>
	public static ElementList3<object> FindRightLabelCandidates(PriceBand band, RangeNode3 previous, IntervalLayout layout)
	{
		// Fills LeftBound using the largest x. The x range starts at the previous node's right
		// minus the peak height, or at 0 with no previous node, and runs to the band's left; the y
		// window matches the right-bound search.
		double start = 0d;
		if (previous == null)
		{
			start = 0d;
		}
		else
		{
			start = previous.Right - band.GetPeakHeight();
		}

		ElementList3<object> candidates = layout.SelectNear(
			start,
			band.Left,
			band.GetCenterY() + band.GetHeight() / 3d,
			band.GetCenterY() - band.GetHeight() / 3d);
		if (candidates.Count > 0)
		{
			band.LeftBound = new SaveState();
			object candidate = IntervalLayout.FindMaxByX(candidates);
			ValueConverter2.Consume(ValueConverter2.SetMember(candidate, StringTable5.Lookup(-843931009), 764073791, true));
			band.LeftBound.lowerBound = ValueConverter2.GetDouble(candidate, StringTable5.Lookup(-844174610), 847852583, true);
			band.LeftBound.ReadFrom(candidate);
		}

		return candidates;
	}

	/// <summary>
	/// Sets the staff label only when every link of the first voice has a left label at exactly the
	/// same position, taking the text from the first link. A missing label or a mismatch leaves the
	/// staff label untouched. With no links, the staff gets position 0 and null text.
	/// </summary>
	public static void MergeLeftLabelValues(Staff staff)
	{
		bool uniform = true;
		double position = 0d;
		string text = null;
		int index = 0;
		ElementList3<object> links = staff.FirstVoice().GetLinks();
		while (index < links.Count)
		{
			PriceBand band = (PriceBand)links[index];
			int current = index++;
			if (!band.HasLeftLabel())
			{
				uniform = false;
				break;
			}

			if (current == 0)
			{
				position = band.LeftLabel.position;
				text = band.LeftLabel.text;
			}
			else if (position != band.LeftLabel.position)
			{
				uniform = false;
				break;
			}
		}

		if (uniform)
		{
			staff.LeftLabel = new SaveState();
			staff.LeftLabel.position = position;
			staff.LeftLabel.text = text;
		}
	}

	/// <summary>
	/// Mirror for right labels on the last voice.
	/// </summary>
	public static void MergeRightLabelValues(Staff staff)
	{
		bool uniform = true;
		double position = 0d;
		string text = null;
		int index = 0;
		ElementList3<object> links = staff.LastVoice().GetLinks();
		while (index < links.Count)
		{
			PriceBand band = (PriceBand)links[index];
			int current = index++;
			if (!band.HasRightLabel())
			{
				uniform = false;
				break;
			}

			if (current == 0)
			{
				position = band.RightLabel.position;
				text = band.RightLabel.text;
			}
			else if (position != band.RightLabel.position)
			{
				uniform = false;
				break;
			}
		}

		if (uniform)
		{
			staff.RightLabel = new SaveState();
			staff.RightLabel.position = position;
			staff.RightLabel.text = text;
		}
	}

	public static void MergeSlotValues(Staff staff)
	{
		// Staves without voices are skipped before FirstVoice or LastVoice is reached.
		if (staff.Voices.Count == 0)
		{
			return;
		}

		MergeLeftLabelValues(staff);
		MergeRightLabelValues(staff);
	}

	public static void ResolveCollisions(LayoutSegment segment)
	{
		Staff previous = null;
		int index = 0;
		ElementList3<object> staves = segment.Staves;
		while (index < staves.Count)
		{
			Staff staff = (Staff)staves[index];
			index++;
			// Merging must come first, because the comparison reads the staff-level labels it
			// sets.
			MergeSlotValues(staff);
			if (previous != null && previous.HasRightLabel() && staff.HasLeftLabel() &&
				previous.RightLabel.position == staff.LeftLabel.position)
			{
				// Resets the side farther from the shared position. Example: previous bottom 500,
				// position 480, staff top 470 gives 20 > 10, so the previous staff drops its
				// bottom links.
				double position = staff.LeftLabel.position;
				if (previous.LastVoice().Bottom - position > position - staff.FirstVoice().Top)
				{
					previous.ResetBottomLinks();
				}
				else
				{
					staff.ResetTopLinks();
				}
			}

			// Every staff is refreshed, whether or not links were reset.
			staff.Refresh();
			previous = staff;
		}
	}

	public static void ResetLabelState(PriceBand band)
	{
		// All four are cleared first so that the bound checks below start fresh.
		band.LeftBound = null;
		band.RightBound = null;
		band.LeftLabel = null;
		band.RightLabel = null;
		LayoutSegment segment = band.GetBinding().Segment;
		// Bindings using the fallback width end with all four cleared and no search.
		if (band.GetBinding().UsesFallbackWidth)
		{
			return;
		}

		if (!band.HasLeftBound())
		{
			FindRightLabelCandidates(band, band.PreviousNode, segment.layout);
		}

		if (!band.HasRightBound())
		{
			TryPlaceLeftLabel(band, band.NextNode, segment.layout, segment.GetPlot().RightEdge);
		}

		// Plot edges stand in for a missing previous chain and a missing next node.
		PlaceLabelInSlot(band, segment.layout, segment.GetPlot().BottomEdge);
		PlaceRightSide(band, segment.layout);
	}

	public static void ApplyLayoutToRows(LayoutSegment segment)
	{
		int index = 0;
		ElementList3<object> rows = segment.Voices;
		while (index < rows.Count)
		{
			BindingInfo binding = (BindingInfo)rows[index];
			index++;
			// Each voice of the segment is processed in order.
			PropagateRowExtent(binding);
		}
	}

	public static void PropagateRowExtent(BindingInfo binding)
	{
		ProfilerScope.Begin(StringTable5.Lookup(-843931097));
		PriceBand band;
		bool allLeft = true;
		bool allRight = true;
		int index;
		SaveState leftLabel = null;
		SaveState rightLabel = null;
		index = 0;
		ElementList3<object> links = binding.GetLinks();
		while (index < links.Count)
		{
			band = (PriceBand)links[index];
			index++;
			if (allLeft && !band.HasLeftLabel())
			{
				allLeft = false;
			}

			if (allRight && !band.HasRightLabel())
			{
				allRight = false;
			}

			// These are overwritten on each pass, so the row receives the label objects of the
			// last band visited, shared rather than copied.
			leftLabel = band.LeftLabel;
			rightLabel = band.RightLabel;
			// Stops once neither side can be uniform. The band that ended the loop and any bands
			// after it are not checked for HasLinkedRightBound.
			if (!allLeft && !allRight)
			{
				break;
			}

			// Set once a band with a next node has a right bound; this method never clears it.
			if (!binding.HasLinkedRightBound && band.NextNode != null && band.HasRightBound())
			{
				binding.HasLinkedRightBound = true;
			}
		}

		// With no links, both flags stay true and the row's labels become null.
		if (allLeft)
		{
			binding.LeftLabel = leftLabel;
		}

		if (allRight)
		{
			binding.RightLabel = rightLabel;
		}

		ProfilerScope.End();
	}
}
