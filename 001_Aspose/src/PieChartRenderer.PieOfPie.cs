/*
 * Draws a pie-of-pie series: a main pie on the left of the plot area and a smaller secondary pie
 * on its right, with optional series lines joining them. DrawPieSeries splits the data points
 * between the two pies using the series' split rule. It then puts an extra aggregate slice at the
 * front of the main list, whose value is the sum of the secondary points. Each pie is filled and
 * then outlined in separate passes, after which the connecting lines are drawn. Finally it works
 * out every label's position and appends label and leader-line records to the caller's lists.
 * FindSliceIndex and IsLabelVisible support the series-line and leader-line steps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal partial struct PieChartRenderer
{
	/// <summary>
	/// Two angle systems are in use: the drawing passes use GDI+ degrees measured clockwise from
	/// the positive x axis, while the label pass uses counterclockwise degrees and flips y when
	/// converting to screen coordinates. The caller's labelInfos and leaderInfos are only appended
	/// to.
	/// </summary>
	private static void DrawPieSeries(RenderContext context, ChartTitle chart, Rectangle plotArea, ChartSeriesNode series, ArrayList labelInfos, ArrayList leaderInfos)
	{
		// mainSize and secondSize act as the outer radii of the two pies before scaling, and
		// GetOrder supplies the horizontal gap between them.
		int mainSize = chart.GetLeft();
		int secondSize = chart.GetTop();
		GraphicsPath mainPath = new GraphicsPath();
		GraphicsPath secondPath = new GraphicsPath();
		ArrayList mainSlicePaths = new ArrayList();
		ArrayList secondSlicePaths = new ArrayList();
		ChartElement3 otherSlice = series.GetChart();
		// spare is the horizontal slack left after both diameters and the gap, split evenly on
		// each side so the pair is centered. Example: width 500, sizes 100 and 60, gap 40 gives
		// spare 140, main center at X+170 and second center at Right-130.
		int spare = plotArea.Width - (2 * mainSize + chart.GetOrder() + 2 * secondSize);
		int mainCenterX = plotArea.X + spare / 2 + mainSize;
		int mainCenterY = plotArea.Y + plotArea.Height / 2;
		int secondCenterX = plotArea.Right - spare / 2 - secondSize;
		int secondCenterY = mainCenterY;
		chart.GetCanvas();
		int seriesIndex = series.GetIndex();
		DataPointCollection points = series.GetSeriesCollection();
		int count = points.Count;
		ArrayList mainValues = new ArrayList();
		ArrayList secondValues = new ArrayList();
		ArrayList mainItems = new ArrayList();
		ArrayList secondItems = new ArrayList();
		double mainTotal = 0.0;
		double secondTotal = 0.0;
		double total = 0.0;
		// total sums the absolute values of every point and is the denominator for the percent
		// split and for label percentages.
		for (int j = 0; j < count; j++)
		{
			total += Math.Abs(points[j].GetMargin());
		}
		// Each branch sends every point to either the main lists or the secondary lists, keeping
		// the value lists parallel to the item lists. Secondary points also get AutoSize set.
		if (series.GetSplitType() == LabelMode.Custom)
		{
			for (int k = 0; k < count; k++)
			{
				// l ends equal to the index array length only when no custom index matched k,
				// because a match breaks out early; the check after the loop relies on this.
				int l = 0;
				for (; series.GetCustomIndices() != null && l < series.GetCustomIndices().Length; l++)
				{
					if (k == series.GetCustomIndices()[l])
					{
						points.GetPoint(k).AutoSize = true;
						secondItems.Add(points[k]);
						secondValues.Add(Math.Abs(points[k].GetMargin()));
						secondTotal += Math.Abs(points[k].GetMargin());
						break;
					}
				}
				// A null or empty index array keeps every point in the main pie.
				if (series.GetCustomIndices() == null || series.GetCustomIndices().Length == 0 || l == series.GetCustomIndices().Length)
				{
					mainItems.Add(points[k]);
					mainValues.Add(Math.Abs(points[k].GetMargin()));
					mainTotal += Math.Abs(points[k].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.LessThanPercentOfTotalValue)
		{
			for (int m = 0; m < count; m++)
			{
				// The comparison uses the signed value, so a negative point falls below any
				// non-negative threshold and goes to the secondary pie, while its absolute value
				// is what gets summed.
				if (points[m].GetMargin() / total * 100.0 >= (double)series.GetSplitValue())
				{
					mainItems.Add(points[m]);
					mainValues.Add(Math.Abs(points[m].GetMargin()));
					mainTotal += Math.Abs(points[m].GetMargin());
				}
				else
				{
					points.GetPoint(m).AutoSize = true;
					secondItems.Add(points[m]);
					secondValues.Add(Math.Abs(points[m].GetMargin()));
					secondTotal += Math.Abs(points[m].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.LessThanValue)
		{
			for (int n = 0; n < count; n++)
			{
				if (points[n].GetMargin() >= series.GetSplitValue())
				{
					mainItems.Add(points[n]);
					mainValues.Add(Math.Abs(points[n].GetMargin()));
					mainTotal += Math.Abs(points[n].GetMargin());
				}
				else
				{
					points.GetPoint(n).AutoSize = true;
					secondItems.Add(points[n]);
					secondValues.Add(Math.Abs(points[n].GetMargin()));
					secondTotal += Math.Abs(points[n].GetMargin());
				}
			}
		}
		else
		{
			int splitCount;
			// With LastData the split value is the number of trailing points to move, clamped to
			// count. Any other split type reaching here moves the last third, rounded up. Example:
			// 7 points gives ceil(2.333) = 3, so points 4 to 6 go to the secondary pie.
			if (series.GetSplitType() == LabelMode.LastData)
			{
				splitCount = (int)series.GetSplitValue();
				if (splitCount > count)
				{
					splitCount = count;
				}
			}
			else
			{
				splitCount = DrawingUtils.CeilingToInt((double)(count / 3f));
			}
			for (int p = 0; p < count; p++)
			{
				// Points before the last splitCount stay in the main pie in data order.
				if (p < count - splitCount)
				{
					mainItems.Add(points[p]);
					mainValues.Add(Math.Abs(points[p].GetMargin()));
					mainTotal += Math.Abs(points[p].GetMargin());
				}
				else
				{
					points.GetPoint(p).AutoSize = true;
					secondItems.Add(points[p]);
					secondValues.Add(Math.Abs(points[p].GetMargin()));
					secondTotal += Math.Abs(points[p].GetMargin());
				}
			}
		}
		// Index 0 of the main lists always holds the aggregate slice. With no secondary points it
		// still takes that slot with value 0, so both main drawing passes skip it.
		if (secondValues.Count == 0)
		{
			mainValues.Insert(0, 0.0);
			mainItems.Insert(0, otherSlice);
		}
		else
		{
			mainValues.Insert(0, secondTotal);
			// Every point lands in exactly one list, so mainTotal now equals total.
			mainTotal += secondTotal;
			mainItems.Insert(0, otherSlice);
		}
		// This state is restored only after the series lines, so antialiasing covers both pies and
		// the lines.
		GraphicsState state = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// Starts the aggregate slice at minus half its sweep, which centers it on 0 degrees,
		// facing the secondary pie. Example: aggregate 25 of mainTotal 100 sweeps 90 degrees,
		// starting at -45.
		double startAngle = (mainTotal == 0.0) ? 0.0 : ((0.0 - Math.Abs((double)mainValues[0])) / mainTotal * 360.0 / 2.0);
		// When the aggregate slice is the only main value, drawing starts at 0 instead.
		if (mainValues.Count == 1)
		{
			startAngle = 0.0;
		}
		double sweep = 0.0;
		// Shrinks the radius by the series' GetLineWidth percentage. Example: size 100 with 25
		// gives 100 / 1.25 = 80.
		double mainRadius = (double)mainSize / (double)(1f + series.GetLineWidth() / 100f);
		RectangleF mainBounds = new RectangleF((float)((double)mainCenterX - mainRadius), (float)((double)mainCenterY - mainRadius), (float)(2.0 * mainRadius), (float)(2.0 * mainRadius));
		// remaining starts at the negated start angle and drops by each sweep; it is passed to
		// AdjustLabelPosition for exploded slices.
		double remaining = 0.0 - startAngle;
		// The fill pass runs before the outline pass, so no later fill covers an earlier slice's
		// border.
		for (int s = 0; s < mainValues.Count; s++)
		{
			if ((double)mainValues[s] != 0.0)
			{
				// The aggregate slice takes the last of count + 1 palette colors.
				if (s == 0 && otherSlice != null)
				{
					Color color = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), count + 1)[count];
					otherSlice.GetLineFormat().SetForeColor(color);
					// When IsStackedFlag is set, the slice's style is reapplied (passing count
					// when it has a gradient or pattern). The format later used for its outline is
					// then set to type None with black color.
					if (chart.IsStackedFlag())
					{
						if (otherSlice.GetLineFormat().IsGradient() || otherSlice.GetLineFormat().IsPattern())
						{
							otherSlice.GetLineFormat().ApplyStyle(count);
							((LineStyle)otherSlice.GetFillFormat()).SetType(ChartLayoutOption.None);
							otherSlice.GetFillFormat().SetColor(Color.Black);
						}
						else
						{
							otherSlice.GetLineFormat().ApplyStyle();
							((LineStyle)otherSlice.GetFillFormat()).SetType(ChartLayoutOption.None);
							otherSlice.GetFillFormat().SetColor(Color.Black);
						}
					}
				}
				ChartElement3 slice = (ChartElement3)mainItems[s];
				// A zero sweep is raised to 0.001 degrees so AddPie still gets a nonzero angle.
				sweep = ToSweepAngle((double)mainValues[s], mainTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				PointF origin = new PointF(mainCenterX, mainCenterY);
				GraphicsState sliceState = null;
				// An exploded slice (positive GetCustomHeight) is drawn inside its own saved
				// state. AdjustLabelPosition returns the slice origin, and any change it makes to
				// the context is undone right after the fill.
				if (slice.GetCustomHeight() > 0f)
				{
					sliceState = context.Save();
					origin = AdjustLabelPosition(slice, mainBounds, startAngle, (sweep == 0.0) ? 0.01 : ((float)sweep), remaining);
				}
				GraphicsPath slicePath = new GraphicsPath();
				slicePath.AddPie(mainBounds.X, mainBounds.Y, mainBounds.Width, mainBounds.Height, (float)startAngle, (float)sweep);
				slice.GetLineFormat().FillPath(slicePath);
				if (slice.GetCustomHeight() > 0f)
				{
					context.RestoreState(sliceState);
				}
				// Records on the element its origin, half the pie bounds, and its start and end
				// angles in GDI+ degrees.
				slice.SetBounds(new RectangleF(origin.X, origin.Y, mainBounds.Width / 2f, mainBounds.Height / 2f));
				slice.SetOffsetX((float)startAngle);
				slice.SetOffsetY((float)(startAngle + sweep));
				startAngle += sweep;
				remaining -= sweep;
				// Both main passes add to mainPath and mainSlicePaths, so each slice appears there
				// twice, once as a fill path and once as an outline.
				mainPath.AddPath(slicePath, connect: false);
				mainSlicePaths.Add(slicePath);
			}
		}
		// The outline pass repeats the same angle walk so each outline lands exactly on its fill.
		startAngle = ((mainTotal == 0.0) ? 0.0 : ((0.0 - Math.Abs((double)mainValues[0])) / mainTotal * 360.0 / 2.0));
		if (mainValues.Count == 1)
		{
			startAngle = 0.0;
		}
		remaining = 0.0 - startAngle;
		for (int t = 0; t < mainValues.Count; t++)
		{
			if ((double)mainValues[t] != 0.0)
			{
				ChartElement3 slice = (ChartElement3)mainItems[t];
				sweep = ToSweepAngle((double)mainValues[t], mainTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				GraphicsState sliceState = null;
				if (slice.GetCustomHeight() > 0f)
				{
					sliceState = context.Save();
					AdjustLabelPosition(slice, mainBounds, startAngle, (sweep == 0.0) ? 0.01 : ((float)sweep), remaining);
				}
				GraphicsPath outline = new GraphicsPath();
				// A full circle uses AddArc so no radius line is drawn from the center.
				if (sweep == 360.0)
				{
					outline.AddArc(mainBounds, (float)startAngle, (float)sweep);
				}
				else
				{
					outline.AddPie(mainBounds.X, mainBounds.Y, mainBounds.Width, mainBounds.Height, (float)startAngle, (float)sweep);
				}
				// Outlines use the fill format's DrawPath, while fills above used the line
				// format's FillPath.
				slice.GetFillFormat().DrawPath(outline);
				if (slice.GetCustomHeight() > 0f)
				{
					context.RestoreState(sliceState);
				}
				startAngle += sweep;
				remaining -= sweep;
				mainPath.AddPath(outline, connect: false);
				mainSlicePaths.Add(outline);
			}
		}
		// The secondary pie starts at plus half the aggregate slice's sweep, computed from the
		// main totals. Example: a 90-degree aggregate slice starts the secondary slices at 45.
		startAngle = ((mainTotal == 0.0) ? 0.0 : (Math.Abs((double)mainValues[0]) / mainTotal * 360.0 / 2.0));
		if (mainValues.Count == 1)
		{
			startAngle = 0.0;
		}
		// Same scaling as mainRadius.
		double secondRadius = (double)secondSize / (double)(1f + series.GetLineWidth() / 100f);
		RectangleF secondBounds = new RectangleF((float)((double)secondCenterX - secondRadius), (float)((double)secondCenterY - secondRadius), (float)(2.0 * secondRadius), (float)(2.0 * secondRadius));
		remaining = 0.0 - startAngle;
		// The secondary fill pass mirrors the main one, with sweeps as shares of secondTotal.
		for (int u = 0; u < secondValues.Count; u++)
		{
			if ((double)secondValues[u] != 0.0)
			{
				ChartElement3 slice = (ChartElement3)secondItems[u];
				sweep = ToSweepAngle((double)secondValues[u], secondTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				PointF origin = new PointF(secondCenterX, secondCenterY);
				GraphicsState sliceState = null;
				if (slice.GetCustomHeight() > 0f)
				{
					sliceState = context.Save();
					origin = AdjustLabelPosition(slice, secondBounds, startAngle, (sweep == 0.0) ? 0.01 : ((float)sweep), remaining);
				}
				GraphicsPath slicePath = new GraphicsPath();
				slicePath.AddPie(secondBounds.X, secondBounds.Y, secondBounds.Width, secondBounds.Height, (float)startAngle, (float)sweep);
				slice.GetLineFormat().FillPath(slicePath);
				if (slice.GetCustomHeight() > 0f)
				{
					context.RestoreState(sliceState);
				}
				slice.SetBounds(new RectangleF(origin.X, origin.Y, secondBounds.Width / 2f, secondBounds.Height / 2f));
				slice.SetOffsetX((float)startAngle);
				slice.SetOffsetY((float)(startAngle + sweep));
				startAngle += sweep;
				remaining -= sweep;
				secondPath.AddPath(slicePath, connect: false);
				secondSlicePaths.Add(slicePath);
			}
		}
		// The secondary outline pass also records each drawn slice's start and sweep for
		// FindSliceIndex.
		startAngle = ((mainTotal == 0.0) ? 0.0 : (Math.Abs((double)mainValues[0]) / mainTotal * 360.0 / 2.0));
		if (mainValues.Count == 1)
		{
			startAngle = 0.0;
		}
		remaining = 0.0 - startAngle;
		// Entries for zero-valued slices stay at start 0 and sweep 0, which FindSliceIndex can
		// never match because it needs angle > 0 and angle <= 0 at once.
		double[] sliceStarts = new double[secondValues.Count];
		double[] sliceSweeps = new double[secondValues.Count];
		// zeroCount lets the series-line step skip drawing when every secondary value is zero.
		int zeroCount = 0;
		for (int w = 0; w < secondValues.Count; w++)
		{
			if ((double)secondValues[w] == 0.0)
			{
				zeroCount++;
				continue;
			}
			ChartElement3 slice = (ChartElement3)secondItems[w];
			sweep = ToSweepAngle((double)secondValues[w], secondTotal);
			if (sweep == 0.0)
			{
				sweep = 0.001;
			}
			GraphicsState sliceState = null;
			if (slice.GetCustomHeight() > 0f)
			{
				sliceState = context.Save();
				AdjustLabelPosition(slice, secondBounds, startAngle, (sweep == 0.0) ? 0.01 : ((float)sweep), remaining);
			}
			GraphicsPath outline = new GraphicsPath();
			if (sweep == 360.0)
			{
				outline.AddArc(secondBounds, (float)startAngle, (float)sweep);
			}
			else
			{
				outline.AddPie(secondBounds.X, secondBounds.Y, secondBounds.Width, secondBounds.Height, (float)startAngle, (float)sweep);
			}
			slice.GetFillFormat().DrawPath(outline);
			if (slice.GetCustomHeight() > 0f)
			{
				context.RestoreState(sliceState);
			}
			sliceStarts[w] = startAngle;
			sliceSweeps[w] = sweep;
			startAngle += sweep;
			remaining -= sweep;
			secondPath.AddPath(outline, connect: false);
			secondSlicePaths.Add(outline);
		}
		// With no secondary points, a placeholder disc stands in for the secondary pie. It is dark
		// gray when the aggregate slice's fill is solid, and uses that slice's own fill otherwise;
		// a 3-unit black border is then drawn around it.
		if (secondValues.Count == 0)
		{
			if (otherSlice.GetLineFormat().GetFillType() == ChartLayoutOption.Solid)
			{
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, 64, 64)))
				{
					context.FillEllipse(brush, secondBounds.X, secondBounds.Y, secondBounds.Width, secondBounds.Height);
				}
			}
			else
			{
				GraphicsPath fullPath = new GraphicsPath();
				fullPath.AddPie(secondBounds.X, secondBounds.Y, secondBounds.Width, secondBounds.Height, 0f, 360f);
				otherSlice.GetLineFormat().FillPath(fullPath);
			}
			LinePen pen = new LinePen(Color.FromArgb(0, 0, 0), 3f);
			context.DrawEllipse(pen, secondBounds.X, secondBounds.Y, secondBounds.Width, secondBounds.Height);
			pen.Dispose();
		}
		// Series lines need a nonzero main total and at least one secondary point. Which branch
		// runs depends on whether the aggregate slice spans more than 180 degrees.
		if (series.HasSeriesLines() && mainTotal != 0.0 && secondValues.Count > 0)
		{
			if (Math.Abs((double)mainValues[0]) / mainTotal * 360.0 > 180.0)
			{
				// Wide aggregate slice: the lines run along the outer common tangents of the two
				// circles, touching each circle at plus and minus this angle. Example: radii 80
				// and 48 with centers 200 apart give acos(32 / 200) ≈ 80.8 degrees.
				double angle = Math.Acos((mainRadius - secondRadius) / (double)(secondCenterX - mainCenterX));
				// Screen y grows downward, so subtracting the sine places the Top points above the
				// centers and the Bottom points below.
				PointF mainTop = new PointF((float)((double)mainCenterX + mainRadius * Math.Cos(angle)), (float)((double)mainCenterY - mainRadius * Math.Sin(angle)));
				PointF secondTop = new PointF((float)((double)secondCenterX + secondRadius * Math.Cos(angle)), (float)((double)secondCenterY - secondRadius * Math.Sin(angle)));
				PointF mainBottom = new PointF((float)((double)mainCenterX + mainRadius * Math.Cos(-angle)), (float)((double)mainCenterY - mainRadius * Math.Sin(-angle)));
				PointF secondBottom = new PointF((float)((double)secondCenterX + secondRadius * Math.Cos(-angle)), (float)((double)secondCenterY - secondRadius * Math.Sin(-angle)));
				// When the aggregate slice is exploded, both of its endpoints move right by the
				// explosion distance, a percentage of mainRadius.
				if (otherSlice.GetCustomHeight() > 0f)
				{
					float shift = (float)(mainRadius * (double)otherSlice.GetCustomHeight() / 100.0);
					mainTop.X += shift;
					mainBottom.X += shift;
				}
				// The secondary slice under the lower tangent point is found at the clockwise GDI+
				// angle. If that slice is exploded, secondBottom moves outward with it along its
				// mid-angle.
				int sliceIndex = FindSliceIndex(sliceStarts, sliceSweeps, angle * 180.0 / Math.PI);
				// Maps a secondary slice back to its data point through secondItems, which holds
				// the secondary points in slice order.
				ChartElement3 hitSlice = (ChartElement3)secondItems[sliceIndex];
				if (hitSlice.GetCustomHeight() > 0f)
				{
					float explode = (float)(secondRadius * (double)hitSlice.GetCustomHeight() / 100.0);
					// Converts the slice's clockwise GDI+ mid-angle into a counterclockwise radian
					// angle, matching the minus-sine y convention. Example: start 30, sweep 60
					// gives 360 - 30 - 30 = 300 degrees.
					double middle = (360.0 - sliceStarts[sliceIndex] - sliceSweeps[sliceIndex] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					secondBottom.X += (float)((double)explode * Math.Cos(middle));
					secondBottom.Y -= (float)((double)explode * Math.Sin(middle));
				}
				// 360 minus the angle picks the slice under the upper tangent point, which moves
				// secondTop.
				sliceIndex = FindSliceIndex(sliceStarts, sliceSweeps, 360.0 - angle * 180.0 / Math.PI);
				hitSlice = (ChartElement3)secondItems[sliceIndex];
				if (hitSlice.GetCustomHeight() > 0f)
				{
					float explode = (float)(secondRadius * (double)hitSlice.GetCustomHeight() / 100.0);
					double middle = (360.0 - sliceStarts[sliceIndex] - sliceSweeps[sliceIndex] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					secondTop.X += (float)((double)explode * Math.Cos(middle));
					secondTop.Y -= (float)((double)explode * Math.Sin(middle));
				}
				// Lines are drawn only if at least one secondary slice is nonzero.
				if (secondValues.Count != zeroCount)
				{
					series.GetSeriesLines().DrawLine(mainTop, secondTop);
					series.GetSeriesLines().DrawLine(mainBottom, secondBottom);
				}
			}
			else
			{
				// Narrow aggregate slice: its upper edge, at half its sweep in radians, is the
				// main-pie endpoint, and each line runs from there tangent to the secondary
				// circle.
				startAngle = ((mainTotal == 0.0) ? 0.0 : (Math.Abs((double)mainValues[0]) / mainTotal * Math.PI));
				if (mainValues.Count == 1)
				{
					startAngle = 0.0;
				}
				double edgeX = (double)mainCenterX + mainRadius * Math.Cos(startAngle);
				double edgeY = (double)mainCenterY - mainRadius * Math.Sin(startAngle);
				double distance = Math.Sqrt(Math.Pow(edgeY - (double)secondCenterY, 2.0) + Math.Pow(edgeX - (double)secondCenterX, 2.0));
				// Adds the segment's angle from the horizontal to the angle whose cosine is
				// secondRadius over distance. secondTop sits at π minus this angle and
				// secondBottom at π plus it, both around the second center.
				double angle = Math.Acos(((double)secondCenterX - edgeX) / distance) + Math.Acos(secondRadius / distance);
				PointF mainTop = new PointF((float)edgeX, (float)edgeY);
				PointF secondTop = new PointF((float)((double)secondCenterX + secondRadius * Math.Cos(Math.PI - angle)), (float)((double)secondCenterY - secondRadius * Math.Sin(Math.PI - angle)));
				// mainBottom mirrors mainTop below the horizontal axis.
				PointF mainBottom = new PointF((float)((double)mainCenterX + mainRadius * Math.Cos(0.0 - startAngle)), (float)((double)mainCenterY - mainRadius * Math.Sin(0.0 - startAngle)));
				PointF secondBottom = new PointF((float)((double)secondCenterX + secondRadius * Math.Cos(angle + Math.PI)), (float)((double)secondCenterY - secondRadius * Math.Sin(angle + Math.PI)));
				if (otherSlice.GetCustomHeight() > 0f)
				{
					float shift = (float)(mainRadius * (double)otherSlice.GetCustomHeight() / 100.0);
					mainTop.X += shift;
					mainBottom.X += shift;
				}
				// Exploded secondary slices shift the tangent points just as in the wide-slice
				// branch.
				int sliceIndex = FindSliceIndex(sliceStarts, sliceSweeps, angle * 180.0 / Math.PI);
				ChartElement3 hitSlice = (ChartElement3)secondItems[sliceIndex];
				if (hitSlice.GetCustomHeight() > 0f)
				{
					float explode = (float)(secondRadius * (double)hitSlice.GetCustomHeight() / 100.0);
					double middle = (360.0 - sliceStarts[sliceIndex] - sliceSweeps[sliceIndex] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					secondBottom.X += (float)((double)explode * Math.Cos(middle));
					secondBottom.Y -= (float)((double)explode * Math.Sin(middle));
				}
				sliceIndex = FindSliceIndex(sliceStarts, sliceSweeps, 360.0 - angle * 180.0 / Math.PI);
				hitSlice = (ChartElement3)secondItems[sliceIndex];
				if (hitSlice.GetCustomHeight() > 0f)
				{
					float explode = (float)(secondRadius * (double)hitSlice.GetCustomHeight() / 100.0);
					double middle = (360.0 - sliceStarts[sliceIndex] - sliceSweeps[sliceIndex] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					secondTop.X += (float)((double)explode * Math.Cos(middle));
					secondTop.Y -= (float)((double)explode * Math.Sin(middle));
				}
				if (secondValues.Count != zeroCount)
				{
					series.GetSeriesLines().DrawLine(mainTop, secondTop);
					series.GetSeriesLines().DrawLine(mainBottom, secondBottom);
				}
			}
		}
		// Restores the state saved before antialiasing; the label step below measures and records
		// positions.
		context.RestoreState(state);
		DataLabel3 label = series.GetDataLabels();
		// Bounds of each pie's combined paths are stored later with that pie's leader-line
		// records.
		RectangleF mainPathBounds = RectangleHelper.GetBounds(mainPath);
		RectangleF secondPathBounds = RectangleHelper.GetBounds(secondPath);
		// Label angles are counterclockwise degrees, so the main labels start at plus half the
		// aggregate sweep, which is the same edge as minus half in the drawing passes.
		// counterAngle moves in the opposite direction.
		startAngle = ((mainTotal == 0.0) ? 0.0 : (Math.Abs((double)mainValues[0]) / mainTotal * 180.0));
		double counterAngle = 0.0 - startAngle;
		if (mainValues.Count == 1)
		{
			startAngle = 0.0;
		}
		sweep = 0.0;
		// Walks the main items and then the secondary items over one index range; index 0 is the
		// aggregate slice.
		float chartHeight = ((ChartElement)chart).Height;
		for (int index = 0; index < mainValues.Count + secondValues.Count; index++)
		{
			ChartElement3 item = null;
			RectangleF pathBounds;
			ArrayList slicePaths;
			float padding;
			double radius;
			if (index < mainValues.Count)
			{
				item = (ChartElement3)mainItems[index];
				pathBounds = mainPathBounds;
				slicePaths = mainSlicePaths;
				padding = (float)(mainRadius * LabelPadding);
				radius = mainRadius;
			}
			else
			{
				item = (ChartElement3)secondItems[index - mainValues.Count];
				pathBounds = secondPathBounds;
				slicePaths = secondSlicePaths;
				padding = (float)(secondRadius * LabelPadding);
				radius = secondRadius;
			}
			// Skipped items neither record a label nor advance startAngle or counterAngle.
			if (ShouldSkipLabel(item))
			{
				continue;
			}
			int pointIndex = item.GetIndex();
			// The aggregate slice has no data point, so it is recorded with point index -1.
			if (index == 0)
			{
				pointIndex = -1;
			}
			double explosion = 0.0;
			// Each item's own label replaces the series label, and its explosion percentage
			// becomes a fraction of the radius.
			if (item != null)
			{
				label = item.GetLabel2();
				explosion = item.GetCustomHeight() / 100f;
			}
			// Labels wrap at 20 percent of the chart width, or 17.5 percent when the text is
			// rotated.
			float maxLabelWidth = ((!label.GetFrame().GetTextOptions().IsRotated()) ? (((ChartElement)chart).Width * 0.2f) : (((ChartElement)chart).Width * 0.175f));
			double labelX = 0.0;
			double labelY = 0.0;
			double offset = 0.0;
			double percent;
			double sliceRadius;
			if (index < mainValues.Count)
			{
				// percent is a share of the all-points total in both branches; for the aggregate
				// slice it equals the secondary pie's share.
				percent = ((total != 0.0) ? ((double)mainValues[index] / total) : 0.0);
				sweep = ((mainTotal != 0.0) ? ((double)mainValues[index] / mainTotal * 360.0) : 0.0);
				sliceRadius = mainRadius;
				offset = mainRadius * explosion;
			}
			else
			{
				percent = ((total != 0.0) ? ((double)secondValues[index - mainValues.Count] / total) : 0.0);
				// On the first secondary item the angle restarts at minus half the aggregate
				// sweep, which matches the secondary drawing's start of plus half in GDI+ degrees.
				if (index == mainValues.Count)
				{
					startAngle = ((mainTotal == 0.0) ? 0.0 : ((0.0 - Math.Abs((double)mainValues[0])) / mainTotal * 180.0));
					counterAngle = 0.0 - startAngle;
					if (mainValues.Count == 1)
					{
						startAngle = 0.0;
					}
				}
				sweep = ((secondTotal != 0.0) ? ((double)secondValues[index - mainValues.Count] / secondTotal * 360.0) : 0.0);
				sliceRadius = secondRadius;
				offset = secondRadius * explosion;
			}
			// The aggregate value is passed to the measurement and stored with every label record.
			SizeF size = MeasureLabelSize(context, chart.GetCanvas(), seriesIndex, pointIndex, percent, maxLabelWidth, chartHeight, (double)mainValues[0]);
			// Zero-sweep slices get no label, except the aggregate slice, which is labeled even
			// when there are no secondary points.
			if (sweep != 0.0 || index == 0)
			{
				// The walk runs clockwise, so the slice middle is startAngle minus half the sweep.
				// Example: startAngle 45 with sweep 90 gives 0, pointing right.
				double midAngle = (startAngle - sweep / 2.0) % 360.0;
				double radians = midAngle * Math.PI / 180.0;
				// The anchor sits just outside the slice edge, pushed out by the explosion offset,
				// and later becomes the leader line's start.
				double anchorX = (offset + sliceRadius * (double)(1f + LabelGapFactor)) * Math.Cos(radians);
				double anchorY = (offset + sliceRadius * (double)(1f + LabelGapFactor)) * Math.Sin(radians);
				if (index < mainValues.Count)
				{
					anchorX = (double)mainCenterX + anchorX;
					anchorY = (double)mainCenterY - anchorY;
				}
				else
				{
					anchorX = (double)secondCenterX + anchorX;
					anchorY = (double)secondCenterY - anchorY;
				}
				label.AnchorPoint = new PointF((float)anchorX, (float)anchorY);
				bool placed = false;
				LabelPosition2 position = label.GetPosition();
				// The loop repeats only when the free-position search finds nothing; it then
				// retries as OutsideEnd, which always places the label.
				while (!placed)
				{
					switch (position)
					{
					case LabelPosition2.Center:
					{
						// Offsets are center-relative with y up. Adding half the height makes
						// labelY the box's top edge after the flip below, which centers the box on
						// the point.
						double distance = offset + sliceRadius * 0.5;
						labelX = distance * Math.Cos(radians);
						labelY = distance * Math.Sin(radians);
						labelX -= size.Width / 2f;
						labelY += size.Height / 2f;
						placed = true;
						break;
					}
					case LabelPosition2.InsideEnd:
					{
						double distance = offset + sliceRadius * (double)(1f - LabelOffsetFactor);
						labelX = distance * Math.Cos(radians);
						labelY = distance * Math.Sin(radians);
						ShiftAnchorByOctant(ref labelX, ref labelY, midAngle, size);
						placed = true;
						break;
					}
					case LabelPosition2.OutsideEnd:
					case LabelPosition2.BestFit:
					{
						double distance = offset + sliceRadius * (double)(1f + LabelOffsetFactor);
						labelX = distance * Math.Cos(radians);
						labelY = distance * Math.Sin(radians);
						ShiftAnchorNearVertical(ref labelX, ref labelY, midAngle, size);
						placed = true;
						break;
					}
					default:
					{
						double distance = offset + sliceRadius * (double)(1f - LabelOffsetFactor);
						labelX = distance * Math.Cos(radians);
						labelY = distance * Math.Sin(radians);
						ShiftAnchorByOctant(ref labelX, ref labelY, midAngle, size);
						RectangleF candidate = new RectangleF((float)labelX, (float)labelY, size.Width, size.Height);
						// The inside-end position is kept when CollidesWithLabels returns true.
						// Otherwise FindFreeLabelPosition supplies one, and an empty result falls
						// back to OutsideEnd.
						if (CollidesWithLabels(context, (float)counterAngle, (float)startAngle, (float)sweep, (float)sliceRadius, (float)offset, candidate, label))
						{
							placed = true;
						}
						else
						{
							PointF freePosition = FindFreeLabelPosition(context, (float)counterAngle, (float)startAngle, (float)sweep, (float)sliceRadius, (float)offset, size, label);
							if (freePosition.IsEmpty)
							{
								placed = false;
								position = LabelPosition2.OutsideEnd;
							}
							else
							{
								labelX = freePosition.X;
								labelY = freePosition.Y;
								placed = true;
							}
						}
						break;
					}
					}
				}
				// Converts to screen coordinates around the owning pie's center, flipping y.
				if (index < mainValues.Count)
				{
					labelX = (double)mainCenterX + labelX;
					labelY = (double)mainCenterY - labelY;
				}
				else
				{
					labelX = (double)secondCenterX + labelX;
					labelY = (double)secondCenterY - labelY;
				}
				// For BestFit, the frame gets the rounded-up box and is arranged, and its arranged
				// location replaces the computed one.
				if (label.GetPosition() == LabelPosition2.BestFit)
				{
					label.GetFrame().Bounds = new Rectangle(DrawingUtils.CeilingToInt(labelX), DrawingUtils.CeilingToInt(labelY), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
					label.GetFrame().Arrange();
					labelX = label.GetFrame().Location.X;
					labelY = label.GetFrame().Location.Y;
				}
				RectangleF labelBounds = new RectangleF((float)labelX, (float)labelY, size.Width, size.Height);
				// Label record layout: series index, point index, percent, bounds, aggregate
				// value.
				labelInfos.Add(new object[5] { seriesIndex, pointIndex, percent, labelBounds, mainValues[0] });
				label.LeaderStart = new PointF(label.AnchorPoint.X, label.AnchorPoint.Y);
				// The horizontal and vertical distances from the anchor to the label's center
				// decide whether a leader line is recorded.
				float distanceX = Math.Abs(label.AnchorPoint.X - (labelBounds.X + labelBounds.Width / 2f));
				float distanceY = Math.Abs(label.AnchorPoint.Y - (labelBounds.Y + labelBounds.Height / 2f));
				if (series.HasLeaderLines() && IsLabelVisible(distanceX, distanceY, radius))
				{
					// Leader record layout: label, pie path bounds, slice path list, leader line
					// format, label bounds, leader start, and padding (a LabelPadding fraction of
					// the radius).
					leaderInfos.Add(new object[7]
					{
						label,
						pathBounds,
						slicePaths,
						series.GetLeaderLineFormat(),
						labelBounds,
						label.LeaderStart,
						padding
					});
				}
				// Advances clockwise to the next slice.
				startAngle -= sweep;
				counterAngle += sweep;
			}
		}
	}

	/// <summary>
	/// True only when the label's center is at least 70 units above or below its anchor.
	/// </summary>
	private static bool IsLabelVisible(float distanceX, float distanceY, double radius)
	{
		return distanceY >= 70f;
	}

	/// <summary>
	/// Returns the first slice whose range (start mod 360, start + (sweep mod 360)] holds the
	/// angle; the % applies to the sweep alone. A second pass adds 360 to the angle to catch ranges
	/// that run past 360, and 0 is returned when nothing matches. Example: starts 45 and 200 with
	/// sweeps 155 and 205: angle 30 fails, then 390 lies in (200, 405], giving 1.
	/// </summary>
	private static int FindSliceIndex(double[] starts, double[] sweeps, double angle)
	{
		for (int i = 0; i < starts.Length; i++)
		{
			if (angle > starts[i] % 360.0 && angle <= starts[i] + sweeps[i] % 360.0)
			{
				return i;
			}
		}
		angle += 360.0;
		for (int j = 0; j < starts.Length; j++)
		{
			if (angle > starts[j] % 360.0 && angle <= starts[j] + sweeps[j] % 360.0)
			{
				return j;
			}
		}
		return 0;
	}
}
