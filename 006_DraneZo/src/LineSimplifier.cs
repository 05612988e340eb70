/*
 * Breaks laid-out text lines into smaller line groups. SplitRecursive clusters rows around the
 * tightest gaps, and ExpandSegments splits two-row lines that differ or many-row lines at width
 * spikes. GroupByGap can optionally regroup rows by vertical spacing. SimplifyAll applies this to
 * every eligible line in a group and returns whether any line produced several pieces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LineSimplifier
{
	internal static bool SimplifyAll(ElementGroup group, SortedItems excluded)
	{
		if (group == null)
		{
			return false;
		}
		bool flag = false;
		ElementGroup collected = new ElementGroup();
		// The pieces are gathered in collected and added after the loop, so the group is not
		// changed while it is being enumerated. Each source slot is cleared.
		foreach (GridCursor cursor in group)
		{
			if (cursor.GetCurrent() is TextLineLayout3 && !excluded.Contains(cursor))
			{
				TextLineLayout3 line = (TextLineLayout3)cursor.GetCurrent();
				line.PruneEmptyGroups();
				List<PathNode2> list = Simplify(line);
				foreach (PathNode2 node in list)
				{
					collected.AddElement(node);
				}
				cursor.ClearCurrent();
				if (list.Count > 1)
				{
					flag = true;
				}
			}
		}
		group.AddFromGroup(collected);
		return flag;
	}

	internal static List<PathNode2> Simplify(TextLineLayout3 line)
	{
		return Simplify(line, false, true);
	}

	internal static List<PathNode2> Simplify(TextLineLayout3 line, bool groupByGap, bool preserve)
	{
		if (line == null)
		{
			return null;
		}
		List<PathNode2> list = new List<PathNode2>();
		if (line.CountElements() != 0)
		{
			// Rows that no cluster took are wrapped one per line below, so every element ends up
			// in some result line.
			List<PathNode2> list2 = SplitRecursive(line, 0, line.RowCount() - 1, preserve);
			line.PruneEmptyGroups();
			if (!line.IsEmptyGroup())
			{
				foreach (GridCursor cursor in line)
				{
					TextLineLayout3 single = new TextLineLayout3();
					single.AddElement(cursor.GetCurrent());
					cursor.ClearCurrent();
					list2.Add(single);
				}
			}
			list.AddRange(list2);
		}
		ExpandSegments(list, preserve);
		if (!groupByGap)
		{
			return list;
		}
		// The factor 1.3 scales the line's GetRotation value into the vertical-gap threshold.
		return GroupByGap(list, 1.3f);
	}

	internal static List<PathNode2> GroupByGap(List<PathNode2> lines, float factor)
	{
		if (lines == null)
		{
			return null;
		}
		List<PathNode2> list = new List<PathNode2>(lines.Count);
		foreach (TextLineLayout3 line in lines)
		{
			if (line.RowCount() <= 1)
			{
				list.Add(line);
				continue;
			}
			// Example: rotation 10 gives a threshold of 13, and rows at Y 0, 12 and 30 yield the
			// part [row0, row1]. The 18 gap breaks the run, and since num is now the last index,
			// row2 gets its own part.
			int num = 1;
			while (num < line.RowCount())
			{
				TextLineLayout3 part = new TextLineLayout3();
				part.AddElement(line[num - 1][0]);
				bool close;
				do
				{
					PointF location = line[num].GetLocation();
					float y = location.Y;
					location = line[num - 1].GetLocation();
					close = y - location.Y < factor * line.GetRotation();
					if (!close)
					{
						break;
					}
					part.AddElement(line[num][0]);
					num++;
				}
				while (num != line.RowCount() && close);
				list.Add(part);
				if (!close && num == line.RowCount() - 1)
				{
					part = new TextLineLayout3();
					part.AddElement(line[num][0]);
					list.Add(part);
				}
				num++;
			}
		}
		return list;
	}

	internal static void ExpandSegments(List<PathNode2> lines, bool preserve)
	{
		if (lines == null)
		{
			return;
		}
		List<PathNode2> list = new List<PathNode2>();
		List<int> list2 = new List<int>();
		for (int i = 0; i < lines.Count; i++)
		{
			TextLineLayout3 line = (TextLineLayout3)lines[i];
			if (line.RowCount() != 1)
			{
				List<PathNode2> list3;
				if (line.RowCount() == 2)
				{
					list3 = new List<PathNode2>();
					if (NeedsSplit(line))
					{
						TextLineLayout3 first = new TextLineLayout3();
						LayoutHelper2.MoveChild(line, 0, first, preserve);
						list3.Add(first);
						TextLineLayout3 second = new TextLineLayout3();
						LayoutHelper2.MoveChild(line, 1, second, preserve);
						list3.Add(second);
					}
					else
					{
						list3.Add(line);
					}
				}
				else
				{
					list3 = SplitAtSpikes(line);
				}
				list2.Add(i);
				list.AddRange(list3);
			}
		}
		// Indices are removed from the back so earlier indices stay valid. The replacements are
		// appended at the end, which moves replaced lines, including unsplit two-row lines, to the
		// end of the list.
		for (int j = list2.Count - 1; j >= 0; j--)
		{
			lines.RemoveAt(list2[j]);
		}
		lines.AddRange(list);
	}

	internal static bool NeedsSplit(TextLineLayout3 line)
	{
		if (line == null)
		{
			throw new ArgumentException();
		}
		RectangleF rectangleF = line[1].GetBounds2();
		float width = rectangleF.Width;
		rectangleF = line[0].GetBounds2();
		// For example, widths of 120 and 100 give a ratio of 1.2, which exceeds 1.1 and forces a
		// split. Titles equal to a fixed string also force a split.
		bool flag = width / rectangleF.Width > 1.1f;
		flag |= line[0].GetTitle() == StringDecoder2.GetString(1580688917) || line[1].GetTitle() == StringDecoder2.GetString(1580688917);
		if (!flag)
		{
			// Rotation and title are compared only when the width and title tests have not already
			// decided on a split.
			flag |= Math.Abs(line[0].GetRotation() - line[1].GetRotation()) >= 1.5f || line[0].GetTitle() != line[1].GetTitle();
		}
		return flag;
	}

	internal static List<PathNode2> SplitAtSpikes(TextLineLayout3 line)
	{
		RectangleF rectangleF = default(RectangleF);
		if (line == null)
		{
			return null;
		}
		List<PathNode2> list = new List<PathNode2>();
		List<double> list2 = new List<double>();
		for (int i = 0; i < line.RowCount(); i++)
		{
			rectangleF = line[i].GetBounds2();
			double width = rectangleF.Width;
			rectangleF = line.GetBounds2();
			// Each row's width is taken as a share of the line width. The first row's share also
			// gains its left indent relative to the line, so an indented opening row counts as
			// wider.
			list2.Add(width / rectangleF.Width);
		}
		rectangleF = line[0].GetBounds2();
		float left = rectangleF.Left;
		rectangleF = line.GetBounds2();
		float offset = left - rectangleF.Left;
		rectangleF = line.GetBounds2();
		list2[0] = list2[0] + offset / rectangleF.Width;
		double mean;
		double deviation;
		// When widths vary strongly, only the first row is split off, and the rest is expanded
		// again with preserve set to true.
		if (Statistics.CoefficientOfVariation(list2, out mean, out deviation) > 0.65)
		{
			TextLineLayout3 head = new TextLineLayout3();
			LayoutHelper2.MoveChild(line, 0, head, true);
			list.Add(head);
			line.PruneEmptyGroups();
			List<PathNode2> rest = new List<PathNode2>(1);
			rest.Add(line);
			ExpandSegments(rest, true);
			list.AddRange(rest);
		}
		else
		{
			// Otherwise any row narrower than mean/1.1 closes a part. For example, shares 0.9,
			// 0.95, 0.5 and 0.9 give a mean of 0.8125 and a threshold of about 0.739. Rows 0 to 2
			// become one part, and row 3 stays in line.
			double threshold = mean / 1.1f;
			int start = 0;
			for (int i = 0; i < line.RowCount(); i++)
			{
				if (list2[i] < threshold)
				{
					TextLineLayout3 part = new TextLineLayout3();
					for (int j = start; j < i + 1; j++)
					{
						LayoutHelper2.MoveChild(line, j, part, true);
					}
					start = i + 1;
					list.Add(part);
				}
			}
			line.PruneEmptyGroups();
			if (line.CountElements() != 0)
			{
				list.Add(line);
			}
		}
		return list;
	}

	/// <summary>
	/// Works on rows first to last inclusive; ranges of one or two rows become a single part.
	/// </summary>
	internal static List<PathNode2> SplitRecursive(TextLineLayout3 line, int first, int last, bool preserve)
	{
		if (line == null)
		{
			return null;
		}
		line.PrepareItems();
		List<PathNode2> list = new List<PathNode2>();
		if (last - first <= 1)
		{
			TextLineLayout3 part = new TextLineLayout3(line);
			LayoutHelper2.MoveChild(line, first, part, preserve);
			if (last - first == 1)
			{
				LayoutHelper2.MoveChild(line, last, part, preserve);
			}
			list.Add(part);
		}
		else
		{
			// The pair across the smallest gap seeds a part. It then grows outward in each
			// direction while neighbouring gaps are within 0.15 times the part's rotation of that
			// minimum, or while a ShapeSequence starts the row.
			List<double> gaps = line.GetGapList(first, last + 1);
			int minIndex;
			double minGap = StatisticsHelper.Minimum(gaps, out minIndex);
			TextLineLayout3 part = new TextLineLayout3(line);
			LayoutHelper2.MoveChild(line, first + minIndex, part, preserve);
			LayoutHelper2.MoveChild(line, first + minIndex + 1, part, preserve);
			list.Add(part);
			double rotation = part.GetRotation();
			int before = 0;
			int after = 0;
			for (int direction = 0; direction < 2; direction++)
			{
				int step = 0;
				bool inRange;
				do
				{
					step++;
					// Going left, index names the row to move; going right, gaps[index-first] lies
					// between rows index and index+1, so row index+1 is moved.
					int index = direction == 0 ? first + minIndex - step : first + minIndex + step;
					inRange = index >= first & index < last;
					if (inRange)
					{
						if (direction == 0)
						{
							before = step;
						}
						else
						{
							after = step;
						}
						if (!LayoutMath.WithinTolerance(gaps[index - first], minGap, 0.15f * rotation) && !(line[index][0] is ShapeSequence) && !(line[first][0] is ShapeSequence))
						{
							break;
						}
						LayoutHelper2.MoveChild(line, index + direction, part, preserve);
					}
				}
				while (inRange);
			}
			// before and after hold the last step tried, even when that step stopped the growth.
			// Rows outside the part are split recursively, and rows left over are later wrapped
			// one per line by Simplify.
			int leftEnd = first + minIndex - before;
			if (leftEnd > first)
			{
				list.AddRange(SplitRecursive(line, first, leftEnd, true));
			}
			int rightStart = first + minIndex + after + 1;
			if (rightStart < last)
			{
				list.AddRange(SplitRecursive(line, rightStart, last, true));
			}
		}
		return list;
	}
}
