/// <summary>
/// Walks the staves of a block's owner and inserts a split Staff segment wherever a run of
/// mergeable staves meets a non-mergeable one. A staff is mergeable with at least two points, no
/// pending update, and each later point passing CanMergeInto against its predecessor. Anchored
/// staves are skipped without affecting the run.
/// </summary>
internal sealed class SegmentLayouter : MemberAccessor
{
	public SegmentLayouter()
	{
		Initialize(this);
	}

	protected static void Initialize(SegmentLayouter layouter)
	{
	}

	public static void LayoutSegments(BlockNode block, CompareOptions2 options)
	{
		ProfilerScope.Begin(StringTable5.Lookup(-843930806));
		int insertIndex = 0;
		Staff previous = null;
		bool merging = false;
		int position = 0;
		ElementList3<object> staves = block.Owner.Children;
		while (position < staves.Count)
		{
			Staff staff = (Staff)staves[position];
			position = checked(position + 1);
			if (staff.HasAnchor())
			{
				insertIndex++;
				continue;
			}
			if (!IsMergeable(staff))
			{
				if (merging)
				{
					CreateSegment(block, previous, insertIndex);
					insertIndex++;
					// The segment lands before the current staff and shifts it one slot, so
					// position is bumped to stay past it.
					position = checked(position + 1);
					merging = false;
				}
				previous = staff;
				insertIndex++;
				continue;
			}
			if (!merging && previous != null)
			{
				CreateSegment(block, previous, insertIndex);
				insertIndex++;
				position = checked(position + 1);
			}
			staff.PointCount = staff.Points.Count;
			// The gap between the first two points: left 50 minus right 40 gives 10; IsMergeable
			// guarantees both points exist.
			staff.Spacing = ((BoundingBox5)staff.Points[1]).Left - ((BoundingBox5)staff.Points[0]).Right;
			StaffAligner.Align(staff, options);
			merging = true;
			previous = staff;
			insertIndex++;
		}
		// Needs at least one unanchored staff, or previous is still null.
		block.PointCount = previous.PointCount;
		ProfilerScope.End();
	}

	public static bool MatchesBoundary(BoundingBox5 point, Staff staff)
	{
		if (!point.HasSpacing())
		{
			return false;
		}
		return point.Spacing != staff.Block.GetDimensions().Weight;
	}

	public static bool HasBoundaryMarks(Staff staff)
	{
		int position = 0;
		ElementList3<object> voices = staff.Voices;
		while (position < voices.Count)
		{
			int current = position++;
			BindingInfo binding = (BindingInfo)voices[current];
			// Only inner edges count, so a left anchor on the first voice or a bottom anchor on
			// the last one is ignored.
			if (current != 0 && binding.HasLeftAnchor())
			{
				return true;
			}
			if (current != staff.Voices.Count - 1 && binding.HasBottomAnchor())
			{
				return true;
			}
		}
		return false;
	}

	public static bool CanMergeInto(Staff staff, BoundingBox5 previousPoint, BoundingBox5 point)
	{
		if (MatchesBoundary(point, staff))
		{
			return false;
		}
		if (HasBoundaryMarks(staff))
		{
			return false;
		}
		double width = point.Width;
		// Weight 100 with 3 points: width 20 gives 60, under 70, and fails, while width 25 gives
		// 75 and passes.
		if (width * (double)staff.Points.Count < staff.Block.GetDimensions().Weight * 0.7)
		{
			return false;
		}
		if (!DoubleComparer.IsWithinPercent(width, previousPoint.Width, 10.0))
		{
			return false;
		}
		return true;
	}

	public static bool IsMergeable(Staff staff)
	{
		if (staff.PendingUpdate || staff.Points.Count <= 1)
		{
			return false;
		}
		BoundingBox5 previousPoint = null;
		bool first = true;
		int position = 0;
		ElementList3<object> points = staff.Points;
		while (position < points.Count)
		{
			BoundingBox5 point = (BoundingBox5)points[position];
			position++;
			if (first)
			{
				first = false;
			}
			else if (!CanMergeInto(staff, previousPoint, point))
			{
				return false;
			}
			previousPoint = point;
		}
		return true;
	}

	public static Dimensions3 CreateSegment(BlockNode block, Staff staff, int insertIndex)
	{
		// Set before cloning so the new dimensions carry the staff's point count.
		block.PointCount = staff.PointCount;
		Dimensions3 dimensions = block.Clone();
		dimensions.IsSplit = true;
		dimensions.Gutter = staff.Spacing;
		Staff segment = new Staff(block.Owner);
		segment.Dimensions = dimensions;
		staff.SegmentDimensions = dimensions;
		block.Owner.Children.Insert(insertIndex, segment);
		return dimensions;
	}
}
