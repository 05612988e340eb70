/*
 * Lays out pie-chart data labels that crowd together by moving the bvkw rectangle of each label,
 * reached through series.GetSeriesCollection().opb(i).atmb(). ArrangeChain takes a run of label
 * indices and stacks them outward from a middle label, following that label's bvmw() kind. It then
 * clamps them into the host's ClipBounds. When the clamp pushed them only against the top edge and
 * they sit side by side, it re-seats them along the pie circle using IsChainContiguous and
 * ClampValue. ArrangeChainRecursive instead consumes its index list one bvmw() kind at a time,
 * gathering each group with MoveSameKindItems and adding groups that run past the host to
 * overflow. PushAwayFromNeighbor separates one label from the label before it, and
 * GroupItemsByKind buckets indices by kinds 1 to 4.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct PieChartRenderer
{
	/// <summary>
	/// Changes label rectangles in place. The first stretch of indices that is consecutive, or
	/// separated only by zero-sized labels, forms the chain; any entries after it are placed ahead
	/// of it before anything moves.
	/// </summary>
	private static void ArrangeChain(ChartSeriesNode series, IndexList indices, Rectangle plotArea, Rectangle pieBounds, IndexList overflow)
	{
		DataLabel3 current;
		// Every edge nudge and the final clamp keep labels inside this rectangle.
		Rectangle clip = series.GetHost().ClipBounds;
		// With lxt() of one or less there is nothing to space apart, so no label is moved.
		if (indices.lxt() <= 1)
			return;
		// Gap left between stacked labels by every stacking loop and by IsChainContiguous.
		float spacing = 2f;
		IndexList chain = new IndexList();
		chain.lxu(indices[0]);
		int nextIndex;
		// nextIndex outlives the loop: it ends equal to lxt() when every entry joined the chain,
		// or at the first entry that could not join.
		for (nextIndex = 1; nextIndex < indices.lxt(); nextIndex++)
		{
			int lastInChain = chain[chain.lxt() - 1];
			int candidate = indices[nextIndex];
			if (candidate == lastInChain + 1)
				chain.lxu(indices[nextIndex]);
			else
			{
				// A jump in index is accepted only when every label skipped over has zero width or
				// zero height. Example: indices {3, 4, 7} with labels 5 and 6 zero-sized form one
				// chain; if label 5 has a size, the chain stops at {3, 4}.
				int gapIndex = lastInChain + 1;
				for (; gapIndex < candidate; gapIndex++)
				{
					DataLabel3 gapLabel = series.GetSeriesCollection().opb(gapIndex).atmb();
					if (gapLabel.bvkw.Width != 0f && gapLabel.bvkw.Height != 0f)
						break;
				}
				// The scan stopped on a label with a size, so the chain ends here.
				if (gapIndex != candidate)
					break;
				chain.lxu(indices[nextIndex]);
			}
		}
		IndexList ordered = new IndexList();
		// When the chain is broken, the leftover tail goes first and then the chain; in the {3, 4,
		// 7} example with a sized label 5, ordered becomes {7, 3, 4}.
		if (nextIndex == indices.lxt())
			ordered.lxu(indices);
		else
		{
			for (int j = nextIndex; j < indices.lxt(); j++)
			{
				ordered.lxu(indices[j]);
			}
			ordered.lxu(chain);
		}
		// Every case moves the middle label first and stacks the others outward from it in both
		// directions. Five entries give middle 2; two entries give 0, so the second label is
		// stacked off the first.
		int middle = ordered.lxt() / 2;
		if (ordered.lxt() == 2)
			middle = 0;
		DataLabel3 middleLabel = series.GetSeriesCollection().opb(ordered[middle]).atmb();
		// Pie radius with the GetLineWidth() percentage taken out: a pieBounds 200 wide with line
		// width 10 gives 100 / 1.1, about 90.9. Only the top-edge placement at the end uses it.
		double radius = pieBounds.Width / 2d / (1f + series.GetLineWidth() / 100f);
		int kind = middleLabel.bvmw();
		// Each case picks the direction of the middle nudge and the stacking axis from the middle
		// label's bvmw() kind; kinds outside 1 to 8 go straight to the clamp.
		switch (kind)
		{
		case 1:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Raise the middle label by half its height, but not above the clip top; then move it
			// right by half its width, with its right edge capped at the clip right.
			if (current.bvkw.Y > clip.Y)
			{
				if (current.bvkw.Y - current.bvkw.Height / 2f > clip.Y)
					current.bvkw.Y -= current.bvkw.Height / 2f;
				else
					current.bvkw.Y = (float)clip.Y;
			}
			if (current.bvkw.Right < clip.Right)
			{
				if (current.bvkw.Right + current.bvkw.Width / 2f < clip.Right)
					current.bvkw.X += current.bvkw.Width / 2f;
				else
					current.bvkw.X = clip.Right - current.bvkw.Width;
			}
			// Labels before the middle go left in a row and are each raised a full height. The
			// shift is the absolute distance between facing edges plus spacing, so a pair
			// overlapping by d ends exactly spacing apart.
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.X - preceding.bvkw.Right);
				preceding.bvkw.X -= gap + spacing;
				current = preceding;
				if (current.bvkw.Y > clip.Y)
				{
					if (current.bvkw.Y - current.bvkw.Height > clip.Y)
						current.bvkw.Y -= current.bvkw.Height;
					else
						current.bvkw.Y = (float)clip.Y;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Labels after the middle are stacked downward under the previous one, and each is
			// nudged right by half its width, capped at the clip right edge.
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - following.bvkw.Y);
				following.bvkw.Y += gap + spacing;
				current = following;
				if (current.bvkw.Right < clip.Right)
				{
					if (current.bvkw.Right + current.bvkw.Width / 2f < clip.Right)
						current.bvkw.X += current.bvkw.Width / 2f;
					else
						current.bvkw.X = clip.Right - current.bvkw.Width;
				}
			}
			break;
		}
		case 2:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Kind 2 first nudges every label right. It then stacks the earlier labels upward and
			// the later ones downward around the middle.
			for (int j = 0; j < ordered.lxt(); j++)
			{
				current = series.GetSeriesCollection().opb(ordered[j]).atmb();
				if (current.bvkw.Right < clip.Right)
				{
					if (current.bvkw.Right + current.bvkw.Width / 2f < clip.Right)
						current.bvkw.X += current.bvkw.Width / 2f;
					else
						current.bvkw.X = clip.Right - current.bvkw.Width;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				// Each earlier label is lifted by the distance from its bottom to the previous
				// label's top plus spacing.
				float gap = Math.Abs(current.bvkw.Y - preceding.bvkw.Bottom);
				preceding.bvkw.Y -= gap + spacing;
				current = preceding;
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - following.bvkw.Y);
				following.bvkw.Y += gap + spacing;
				current = following;
			}
			break;
		}
		case 3:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Kind 3 lowers the middle by half its height and nudges it right. It then stacks
			// earlier labels upward, nudging each right, and later labels downward.
			if (current.bvkw.Bottom < clip.Bottom)
			{
				if (current.bvkw.Bottom + current.bvkw.Height / 2f < clip.Bottom)
					current.bvkw.Y += current.bvkw.Height / 2f;
				else
					current.bvkw.Y = clip.Bottom - current.bvkw.Height;
			}
			if (current.bvkw.Right < clip.Right)
			{
				if (current.bvkw.Right + current.bvkw.Width / 2f < clip.Right)
					current.bvkw.X += current.bvkw.Width / 2f;
				else
					current.bvkw.X = clip.Right - current.bvkw.Width;
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Y - preceding.bvkw.Bottom);
				preceding.bvkw.Y -= gap + spacing;
				current = preceding;
				if (current.bvkw.Right < clip.Right)
				{
					if (current.bvkw.Right + current.bvkw.Width / 2f < clip.Right)
						current.bvkw.X += current.bvkw.Width / 2f;
					else
						current.bvkw.X = clip.Right - current.bvkw.Width;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - following.bvkw.Y);
				following.bvkw.Y += gap + spacing;
				current = following;
			}
			break;
		}
		case 4:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// bvlh is compared as radians here: above -π/2 and with more than two labels, the
			// middle is shifted left by half its width before it drops a full height.
			if (current.bvlh > -1.5707963267948966 && ordered.lxt() > 2)
				current.bvkw.X -= current.bvkw.Width / 2f;
			if (current.bvkw.Bottom < clip.Bottom)
			{
				if (current.bvkw.Bottom + current.bvkw.Height < clip.Bottom)
					current.bvkw.Y += current.bvkw.Height;
				else
					current.bvkw.Y = clip.Bottom - current.bvkw.Height;
			}
			// Earlier labels are laid out rightward in a row from the middle.
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Right - preceding.bvkw.X);
				preceding.bvkw.X += gap + spacing;
				current = preceding;
			}
			// Labels 1 to middle-1 are then spread downward in steps of the room below label
			// middle-1. Clip bottom 400, that label's bottom 340 and middle 3 give a step of 30. A
			// label closer than one step to the previous one moves by that distance plus spacing,
			// otherwise by the step; a step of zero or less moves nothing.
			if (middle >= 2)
			{
				DataLabel3 beforeMiddle = series.GetSeriesCollection().opb(ordered[middle - 1]).atmb();
				float step = clip.Bottom - beforeMiddle.bvkw.Bottom;
				step /= middle - 1;
				current = series.GetSeriesCollection().opb(ordered[0]).atmb();
				for (int j = 1; j < middle; j++)
				{
					DataLabel3 label = series.GetSeriesCollection().opb(ordered[j]).atmb();
					float gap = Math.Abs(current.bvkw.Bottom - label.bvkw.Y);
					if (gap < step)
						label.bvkw.Y += gap + spacing;
					else if (step > 0f)
						label.bvkw.Y += step;
					current = label;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Later labels are laid out leftward in a row from the middle, then spread downward
			// from the last one back toward the middle.
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.X - following.bvkw.Right);
				following.bvkw.X -= gap + spacing;
				current = following;
			}
			if (ordered.lxt() - (middle + 1) >= 2)
			{
				current = series.GetSeriesCollection().opb(ordered[ordered.lxt() - 1]).atmb();
				DataLabel3 afterMiddle = series.GetSeriesCollection().opb(ordered[middle + 1]).atmb();
				float step = clip.Bottom - afterMiddle.bvkw.Bottom;
				step /= middle - 1;
				for (int j = ordered.lxt() - 2; j > middle; j--)
				{
					DataLabel3 label = series.GetSeriesCollection().opb(ordered[j]).atmb();
					float gap = Math.Abs(current.bvkw.Bottom - label.bvkw.Y);
					if (gap < step)
						label.bvkw.Y += gap + spacing;
					else if (step > 0f)
						label.bvkw.Y += step;
					current = label;
				}
			}
			break;
		}
		case 5:
		{
			// Kind 5 lowers the middle by half its height and moves it left by half its width.
			// Earlier labels then go right in a row and drop; later labels stack upward and move
			// left.
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			if (current.bvkw.Bottom < clip.Bottom)
			{
				if (current.bvkw.Bottom + current.bvkw.Height / 2f < clip.Bottom)
					current.bvkw.Y += current.bvkw.Height / 2f;
				else
					current.bvkw.Y = clip.Bottom - current.bvkw.Height;
			}
			if (current.bvkw.X > clip.X)
			{
				if (current.bvkw.X + current.bvkw.Width / 2f > clip.X)
					current.bvkw.X -= current.bvkw.Width / 2f;
				else
					current.bvkw.X = clip.X + current.bvkw.Width;
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Right - preceding.bvkw.X);
				preceding.bvkw.X += gap + spacing;
				current = preceding;
				if (current.bvkw.Bottom < clip.Bottom)
				{
					if (current.bvkw.Bottom + current.bvkw.Height < clip.Bottom)
						current.bvkw.Y += current.bvkw.Height;
					else
						current.bvkw.Y = clip.Bottom - current.bvkw.Height;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Y - following.bvkw.Bottom);
				following.bvkw.Y -= gap + spacing;
				current = following;
				if (current.bvkw.X > clip.X)
				{
					if (current.bvkw.X + current.bvkw.Width > clip.X)
						current.bvkw.X -= current.bvkw.Width;
					else
						current.bvkw.X = clip.X + current.bvkw.Width;
				}
			}
			break;
		}
		case 6:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Kind 6 moves every label left by half its width. It then stacks later labels upward
			// and earlier labels downward around the middle.
			for (int j = 0; j < ordered.lxt(); j++)
			{
				current = series.GetSeriesCollection().opb(ordered[j]).atmb();
				if (current.bvkw.X > clip.X)
				{
					if (current.bvkw.X + current.bvkw.Width / 2f > clip.X)
						current.bvkw.X -= current.bvkw.Width / 2f;
					else
						current.bvkw.X = clip.X + current.bvkw.Width;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Y - following.bvkw.Bottom);
				following.bvkw.Y -= gap + spacing;
				current = following;
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - preceding.bvkw.Y);
				preceding.bvkw.Y += gap + spacing;
				current = preceding;
			}
			break;
		}
		case 7:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// Kind 7 raises the middle by half its height and moves it left. Earlier labels stack
			// downward and move left a full width; later labels go right in a row and rise.
			if (current.bvkw.Y > clip.Y)
			{
				if (current.bvkw.Y - current.bvkw.Height / 2f > clip.Y)
					current.bvkw.Y -= current.bvkw.Height / 2f;
				else
					current.bvkw.Y = (float)clip.Y;
			}
			if (current.bvkw.X > clip.X)
			{
				if (current.bvkw.X + current.bvkw.Width / 2f > clip.X)
					current.bvkw.X -= current.bvkw.Width / 2f;
				else
					current.bvkw.X = clip.X + current.bvkw.Width;
			}
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - preceding.bvkw.Y);
				preceding.bvkw.Y += gap + spacing;
				current = preceding;
				if (current.bvkw.X > clip.X)
				{
					if (current.bvkw.X + current.bvkw.Width > clip.X)
						current.bvkw.X -= current.bvkw.Width;
					else
						current.bvkw.X = clip.X + current.bvkw.Width;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Right - following.bvkw.X);
				following.bvkw.X += gap + spacing;
				current = following;
				if (current.bvkw.Y > clip.Y)
				{
					if (current.bvkw.Y - current.bvkw.Height > clip.Y)
						current.bvkw.Y -= current.bvkw.Height;
					else
						current.bvkw.Y = (float)clip.Y;
				}
			}
			break;
		}
		case 8:
		{
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			// bvlh is converted from radians to degrees. Strictly between 168 and 173 degrees, the
			// middle's raise and the rightward push of later labels are skipped.
			double angleDegrees = current.bvlh * 180d / Math.PI;
			bool nearHorizontal = angleDegrees > 168d && angleDegrees < 173d;
			// A bvlh between -3π/2 and 0, with more than two labels, shifts the middle right by
			// half its width.
			if (current.bvlh < 0d && current.bvlh > -4.71238898038469 && ordered.lxt() > 2)
				current.bvkw.X += current.bvkw.Width / 2f;
			if (current.bvkw.Y > clip.Y)
			{
				if (current.bvkw.Y - current.bvkw.Height > clip.Y)
				{
					if (!nearHorizontal)
						current.bvkw.Y -= current.bvkw.Height;
				}
				else
					current.bvkw.Y = (float)clip.Y;
			}
			for (int j = middle - 1; j >= 0; j--)
			{
				DataLabel3 preceding = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.X - preceding.bvkw.Right);
				preceding.bvkw.X -= gap + spacing;
				current = preceding;
			}
			if (middle >= 2)
			{
				// This mirrors the kind 4 spread, but upward: the step is the room between label
				// middle-1's top and the clip top, divided by middle-1.
				float step = series.GetSeriesCollection().opb(ordered[middle - 1]).atmb().bvkw.Y - clip.Y;
				step /= middle - 1;
				current = series.GetSeriesCollection().opb(ordered[0]).atmb();
				for (int j = 1; j < middle; j++)
				{
					DataLabel3 label = series.GetSeriesCollection().opb(ordered[j]).atmb();
					float gap = Math.Abs(current.bvkw.Y - label.bvkw.Bottom);
					if (gap < step)
						label.bvkw.Y -= gap + spacing;
					else if (step > 0f)
						label.bvkw.Y -= step;
					current = label;
				}
			}
			current = series.GetSeriesCollection().opb(ordered[middle]).atmb();
			for (int j = middle + 1; j < ordered.lxt(); j++)
			{
				DataLabel3 following = series.GetSeriesCollection().opb(ordered[j]).atmb();
				float gap = Math.Abs(current.bvkw.Right - following.bvkw.X);
				if (!nearHorizontal)
				{
					// Near -270 degrees, a gap over 10 pulls both labels left, the later one by
					// three gaps and the current one by two. Otherwise the later label is pushed
					// right past the current one.
					if (DoubleMath.AlmostEqual(angleDegrees, -270d) && gap > 10f)
					{
						following.bvkw.X -= gap * 3f;
						current.bvkw.X -= gap * 2f;
					}
					else
						following.bvkw.X += gap + spacing;
				}
				current = following;
			}
			if (ordered.lxt() - (middle + 1) >= 2)
			{
				current = series.GetSeriesCollection().opb(ordered[ordered.lxt() - 1]).atmb();
				float step = series.GetSeriesCollection().opb(ordered[middle + 1]).atmb().bvkw.Y - clip.Y;
				step /= middle - 1;
				for (int j = ordered.lxt() - 2; j > middle; j--)
				{
					DataLabel3 label = series.GetSeriesCollection().opb(ordered[j]).atmb();
					float gap = Math.Abs(current.bvkw.Y - label.bvkw.Bottom);
					if (gap < step)
						label.bvkw.Y -= gap + spacing;
					else if (step > 0f)
						label.bvkw.Y -= step;
					current = label;
				}
			}
			break;
		}
		}
		// Final clamp: each label is pulled back inside clip, checking the left, top, right and
		// bottom edges in turn. side holds the last edge hit (1 left, 2 top, 3 right, 4 bottom, 0
		// none). sameSide turns false once two different edges have been hit, even by the same
		// label.
		int side = 0;
		bool sameSide = true;
		for (int k = 0; k < ordered.lxt(); k++)
		{
			current = series.GetSeriesCollection().opb(ordered[k]).atmb();
			if (current.bvkw.X < clip.X)
			{
				current.bvkw.X = (float)clip.X;
				if (side != 1 && side != 0)
					sameSide = false;
				side = 1;
			}
			if (current.bvkw.Y < clip.Y)
			{
				current.bvkw.Y = (float)clip.Y;
				if (side != 2 && side != 0)
					sameSide = false;
				side = 2;
			}
			if (current.bvkw.Right > clip.Right)
			{
				current.bvkw.X = clip.Right - current.bvkw.Width;
				if (side != 3 && side != 0)
					sameSide = false;
				side = 3;
			}
			if (current.bvkw.Bottom > clip.Bottom)
			{
				current.bvkw.Y = clip.Bottom - current.bvkw.Height;
				if (side != 4 && side != 0)
					sameSide = false;
				side = 4;
			}
		}
		// A chain is re-seated around the pie only when it was clamped against the top edge alone
		// and its labels lie side by side.
		bool contiguous = IsChainContiguous(series, ordered, side, spacing);
		Point center = new Point(pieBounds.X + pieBounds.Width / 2, pieBounds.Y + pieBounds.Height / 2);
		if (contiguous && side != 0 && sameSide && side == 2)
		{
			// split is the first label whose left edge lies right of the pie center. Labels before
			// it go left of center and the rest go right; if none lies left, the list is cut in
			// half.
			int split = 0;
			for (; split < ordered.lxt(); split++)
			{
				current = series.GetSeriesCollection().opb(ordered[split]).atmb();
				if (current.bvkw.X > center.X)
					break;
			}
			if (split == 0 && ordered.lxt() > 1)
				split = ordered.lxt() / 2;
			if (split > 0)
			{
				current = series.GetSeriesCollection().opb(ordered[split - 1]).atmb();
				// dy is the vertical distance from the center to the label's bottom, and dx is the
				// truncated half-chord of the circle at that height, so the label's right edge
				// lands on the circle. When ClampValue caps dx at three label widths, the label is
				// instead moved up and left by two widths.
				double dy = center.Y - current.bvkw.Y - current.bvkw.Height;
				double dx = (int)Math.Sqrt(radius * radius - dy * dy);
				if (!ClampValue(current.bvkw.Width, ref dx))
					current.bvkw.X = center.X - (float)dx - current.bvkw.Width;
				else
				{
					current.bvkw.Y -= current.bvkw.Width * 2f;
					current.bvkw.X -= current.bvkw.Width * 2f;
				}
				// The remaining left-side labels are packed leftward, edge to edge and spacing
				// apart.
				float edge = current.bvkw.X - spacing;
				for (int j = split - 2; j >= 0; j--)
				{
					current = series.GetSeriesCollection().opb(ordered[j]).atmb();
					current.bvkw.X = edge - current.bvkw.Width;
					edge = current.bvkw.X - spacing;
				}
			}
			if (split < ordered.lxt())
			{
				current = series.GetSeriesCollection().opb(ordered[split]).atmb();
				// This works like the left side, but the label's left edge goes on the circle and
				// later labels are packed rightward.
				double dy = center.Y - current.bvkw.Y - current.bvkw.Height;
				double dx = (int)Math.Sqrt(radius * radius - dy * dy);
				if (!ClampValue(current.bvkw.Width, ref dx))
					current.bvkw.X = center.X + (float)dx;
				else
				{
					current.bvkw.Y -= current.bvkw.Width * 2f;
					current.bvkw.X += current.bvkw.Width;
				}
				float edge = current.bvkw.X + current.bvkw.Width + spacing;
				for (int j = split + 1; j < ordered.lxt(); j++)
				{
					current = series.GetSeriesCollection().opb(ordered[j]).atmb();
					current.bvkw.X = edge;
					edge = current.bvkw.X + current.bvkw.Width + spacing;
				}
			}
		}
	}

	/// <summary>
	/// Caps value to within three times size on either side of zero and reports whether it capped.
	/// With size 20 the limit is 60: 75 becomes 60 and -75 becomes -60, both returning true; 40 and
	/// 0 are left alone and return false.
	/// </summary>
	private static bool ClampValue(float size, ref double value)
	{
		double limit = size * 3f;
		if (value > 0d)
		{
			if (value > limit)
			{
				value = limit;
				return true;
			}
		}
		else if (value < 0d && value < 0d - limit)
		{
			value = 0d - limit;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only when label.bvna() is true. It compares the label with the one before it in
	/// indices; for position 0 it uses the point just before indices[0], wrapping to the last point
	/// of the collection.
	/// </summary>
	private static void PushAwayFromNeighbor(DataLabel3 label, ChartSeriesNode series, IndexList indices, int position, Rectangle pieBounds, Rectangle plotArea, float spacing)
	{
		if (label.bvna())
		{
			double radius = pieBounds.Width / 2d / (1f + series.GetLineWidth() / 100f);
			float centerX = pieBounds.X + pieBounds.Width / 2;
			int neighborIndex = position > 0 ? indices[position - 1] : indices[position] - 1;
			if (neighborIndex < 0)
				neighborIndex = series.GetSeriesCollection().Count - 1;
			DataLabel3 neighbor = series.GetSeriesCollection().opb(neighborIndex).atmb();
			bool overlapsX = label.bvkw.X < neighbor.bvkw.Right && label.bvkw.Right > neighbor.bvkw.X;
			bool overlapsY = label.bvkw.Y < neighbor.bvkw.Bottom && label.bvkw.Bottom > neighbor.bvkw.Y;
			// Overlap on either axis alone is enough to enter this block.
			if (overlapsX | overlapsY)
			{
				float labelCenterX = label.bvkw.X + label.bvkw.Width / 2f;
				if (label.bvkw.Y < pieBounds.Y)
				{
					// Above the pie and within 0.7 radius of the center horizontally, only
					// horizontal overlap is resolved. On the left half the neighbor moves to the
					// label's left; otherwise the label moves to the neighbor's right.
					if (Math.Abs(label.bvkw.X - centerX) < radius * 0.7f)
					{
						if (overlapsX)
						{
							if (labelCenterX < centerX)
								neighbor.bvkw.X = label.bvkw.X - neighbor.bvkw.Width - spacing;
							else
								label.bvkw.X = neighbor.bvkw.Right + spacing;
						}
					}
					else if (overlapsY)
					{
						// shift is how far the label must drop for its top to clear the neighbor's
						// bottom by spacing: bottom 50, spacing 2 and label top 45 give 7.
						// Right-half labels move down by it, left-half ones move up only when
						// below the plot top, and X moves outward by the same amount.
						float shift = neighbor.bvkw.Bottom + spacing - label.bvkw.Y;
						if (labelCenterX > centerX)
							label.bvkw.Y += shift;
						else if (label.bvkw.Y > plotArea.Y)
							label.bvkw.Y -= shift;
						label.bvkw.X += labelCenterX < centerX ? -shift : shift;
					}
					else if (position == 0)
					{
						float shift = neighbor.bvkw.Bottom + spacing - label.bvkw.Y;
						label.bvkw.Y += labelCenterX < centerX ? -shift : shift;
						label.bvkw.X = neighbor.bvkw.X + (labelCenterX < centerX ? -shift : shift);
					}
				}
				else if (overlapsY)
				{
					float shift = neighbor.bvkw.Bottom + spacing - label.bvkw.Y;
					label.bvkw.Y += labelCenterX < centerX ? -shift : shift;
					label.bvkw.X += labelCenterX < centerX ? -shift : shift;
				}
				// Whatever branch ran, the label is kept between zero and the right edge of the
				// host's GetBounds2() horizontally, and not above the plot top.
				if (label.bvkw.X < 0f)
					label.bvkw.X = 0f;
				else if (label.bvkw.Right > series.GetHost().GetBounds2().Right)
					label.bvkw.X = series.GetHost().GetBounds2().Right - label.bvkw.Width;
				if (label.bvkw.Y < plotArea.Y)
					label.bvkw.Y = (float)plotArea.Y;
			}
		}
	}

	/// <summary>
	/// Only the top edge (side 2) is checked: in list order, each label must start no more than
	/// spacing plus 1 past the previous one's right edge. Side 0 gives false; any other edge gives
	/// true without checking.
	/// </summary>
	private static bool IsChainContiguous(ChartSeriesNode series, IndexList indices, int side, float spacing)
	{
		if (side == 0)
			return false;
		if (side == 2)
		{
			DataLabel3 label = series.GetSeriesCollection().opb(indices[0]).atmb();
			float previousRight = label.bvkw.Right;
			for (int k = 1; k < indices.lxt(); k++)
			{
				label = series.GetSeriesCollection().opb(indices[k]).atmb();
				if (label.bvkw.X - previousRight - spacing > 1f)
					return false;
				previousRight = label.bvkw.Right;
			}
		}
		return true;
	}

	/// <summary>
	/// Handles one bvmw() kind per call. The first index and every remaining index of the same kind
	/// are removed from indices into group, the group is stacked, and the call repeats on what
	/// remains. Each call removes at least one entry, so the recursion ends when indices is empty.
	/// </summary>
	private static void ArrangeChainRecursive(ChartSeriesNode series, IndexList indices, Rectangle plotArea, Rectangle pieBounds, IndexList overflow)
	{
		DataLabel3 current;
		DataLabel3 neighbor;
		ChartTitle host = series.GetHost();
		if (indices.lxt() < 1)
			return;
		float spacing = defaultSpacing;
		DataPointCollection points = series.GetSeriesCollection();
		int first = indices[0];
		DataLabel3 firstLabel = points.opb(first).atmb();
		// Removing the first entry before MoveSameKindItems keeps it from being added to group
		// twice.
		indices.lxv(0);
		IndexList group = new IndexList();
		group.lxu(first);
		MoveSameKindItems(series, group, indices, firstLabel);
		switch (firstLabel.bvmw())
		{
		case 1:
		{
			// Kinds 1 and 4 stack the group upward, and kinds 2 and 3 stack it downward. Kinds 1
			// and 3 compare the first label with the next point, and kinds 2 and 4 with the
			// previous point, wrapping around the collection.
			if (series.GetSeriesCollection().opb(group[0]).atmb().bvlh >= 0d)
				bdwp(series, group, 0, group.lxt() - 1, true);
			else
				bdwp(series, group, 0, group.lxt() - 1, true);
			current = series.GetSeriesCollection().opb(group[0]).atmb();
			if (group[0] == points.Count - 1)
				neighbor = points.opb(0).atmb();
			else
				neighbor = points.opb(group[0] + 1).atmb();
			// When bdwp returns true for the first label and its neighbor, the gap plus spacing is
			// closed. If neighbor.bvlj is set, each label moves half, so gap 6 and spacing 2 move
			// both by 4; otherwise only the first label moves the full 8.
			if (bdwp(current.bvkw, neighbor.bvkw, spacing))
			{
				float gap = Math.Abs(neighbor.bvkw.Y - current.bvkw.Bottom);
				float half = (gap + spacing) / 2f;
				if (neighbor.bvlj)
				{
					current.bvkw.Y -= half;
					neighbor.bvkw.Y += half;
				}
				else
					current.bvkw.Y -= gap + spacing;
			}
			// Each further group label is lifted above the previous one, spacing apart.
			for (int k = 1; k < group.lxt(); k++)
			{
				DataLabel3 label = series.GetSeriesCollection().opb(group[k]).atmb();
				float gap = Math.Abs(current.bvkw.Y - label.bvkw.Bottom);
				label.bvkw.Y -= gap + spacing;
				current = label;
			}
			// If the last stacked label ends with a negative Y, every index of the group is
			// appended to overflow.
			if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).atmb().bvkw.Y < 0f)
			{
				for (int k = 0; k < group.lxt(); k++)
				{
					overflow.lxu(group[k]);
				}
			}
			break;
		}
		case 2:
		{
			bdwp(series, group, 0, group.lxt() - 1, false);
			current = series.GetSeriesCollection().opb(group[0]).atmb();
			if (group[0] == 0)
				neighbor = points.opb(points.Count - 1).atmb();
			else
				neighbor = points.opb(group[0] - 1).atmb();
			if (bdwp(current.bvkw, neighbor.bvkw, spacing))
			{
				float gap = Math.Abs(neighbor.bvkw.Bottom - current.bvkw.Y);
				float half = (gap + spacing) / 2f;
				if (neighbor.bvlj)
				{
					current.bvkw.Y += half;
					neighbor.bvkw.Y -= half;
				}
				else
					current.bvkw.Y += gap + spacing;
			}
			for (int k = 1; k < group.lxt(); k++)
			{
				DataLabel3 label = series.GetSeriesCollection().opb(group[k]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - label.bvkw.Y);
				label.bvkw.Y += gap + spacing;
				current = label;
			}
			// The downward kinds add the group to overflow when the last label starts below the
			// host's Height.
			if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).atmb().bvkw.Y > ((ChartElement)host).Height)
			{
				for (int k = 0; k < group.lxt(); k++)
				{
					overflow.lxu(group[k]);
				}
			}
			break;
		}
		case 3:
		{
			bdwp(series, group, 0, group.lxt() - 1, true);
			current = series.GetSeriesCollection().opb(group[0]).atmb();
			if (group[0] == points.Count - 1)
				neighbor = points.opb(0).atmb();
			else
				neighbor = points.opb(group[0] + 1).atmb();
			if (bdwp(current.bvkw, neighbor.bvkw, spacing))
			{
				float gap = Math.Abs(neighbor.bvkw.Bottom - current.bvkw.Y);
				float half = (gap + spacing) / 2f;
				if (neighbor.bvlj)
				{
					current.bvkw.Y += half;
					neighbor.bvkw.Y -= half;
				}
				else
					current.bvkw.Y += gap + spacing;
			}
			for (int k = 1; k < group.lxt(); k++)
			{
				DataLabel3 label = series.GetSeriesCollection().opb(group[k]).atmb();
				float gap = Math.Abs(current.bvkw.Bottom - label.bvkw.Y);
				label.bvkw.Y += gap + spacing;
				current = label;
			}
			if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).atmb().bvkw.Y > ((ChartElement)host).Height)
			{
				for (int k = 0; k < group.lxt(); k++)
				{
					overflow.lxu(group[k]);
				}
			}
			break;
		}
		case 4:
		{
			bdwp(series, group, 0, group.lxt() - 1, false);
			current = series.GetSeriesCollection().opb(group[0]).atmb();
			if (group[0] == 0)
				neighbor = points.opb(points.Count - 1).atmb();
			else
				neighbor = points.opb(group[0] - 1).atmb();
			if (bdwp(current.bvkw, neighbor.bvkw, spacing))
			{
				float gap = Math.Abs(neighbor.bvkw.Y - current.bvkw.Bottom);
				float half = (gap + spacing) / 2f;
				if (neighbor.bvlj)
				{
					current.bvkw.Y -= half;
					neighbor.bvkw.Y += half;
				}
				else
					current.bvkw.Y -= gap + spacing;
			}
			for (int k = 1; k < group.lxt(); k++)
			{
				DataLabel3 label = series.GetSeriesCollection().opb(group[k]).atmb();
				float gap = Math.Abs(current.bvkw.Y - label.bvkw.Bottom);
				label.bvkw.Y -= gap + spacing;
				current = label;
			}
			if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).atmb().bvkw.Y < 0f)
			{
				for (int k = 0; k < group.lxt(); k++)
				{
					overflow.lxu(group[k]);
				}
			}
			break;
		}
		}
		// Recursion on the shrunken indices; an empty list returns at the top.
		ArrangeChainRecursive(series, indices, plotArea, pieBounds, overflow);
	}

	/// <summary>
	/// Moves every entry of source whose label has the same bvmw() kind as reference to the end of
	/// target, keeping their order, and returns target itself.
	/// </summary>
	private static IndexList MoveSameKindItems(ChartSeriesNode series, IndexList target, IndexList source, DataLabel3 reference)
	{
		for (int k = 0; k < source.lxt(); k++)
		{
			if (series.GetSeriesCollection().opb(source[k]).atmb().bvmw() == reference.bvmw())
			{
				target.lxu(source[k]);
				source.lxv(k);
				// Step back so the entry that the removal shifted into slot k is still examined.
				k--;
			}
		}
		return target;
	}

	/// <summary>
	/// Returns four ArrayLists holding the items whose labels have kinds 1, 2, 3 and 4, in input
	/// order. Items of any other kind are dropped, and each item must be a boxed int or the cast
	/// throws.
	/// </summary>
	private static object[] GroupItemsByKind(ChartSeriesNode series, ArrayList items)
	{
		object[] groups = new object[4];
		groups[0] = new ArrayList();
		groups[1] = new ArrayList();
		groups[2] = new ArrayList();
		groups[3] = new ArrayList();
		for (int i = 0; i < items.Count; i++)
		{
			switch (series.GetSeriesCollection().opb((int)items[i]).atmb().bvmw())
			{
			case 1:
				((ArrayList)groups[0]).Add(items[i]);
				break;
			case 2:
				((ArrayList)groups[1]).Add(items[i]);
				break;
			case 3:
				((ArrayList)groups[2]).Add(items[i]);
				break;
			case 4:
				((ArrayList)groups[3]).Add(items[i]);
				break;
			}
		}
		return groups;
	}
}
