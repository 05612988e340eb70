/*
 * Detects and resolves overlaps between pie-chart data labels by moving each label's TempRect
 * vertically. GetCrossCollections walks every pair of eligible labels, uses IsRectangleCross to
 * find the ones that collide, and returns groups of overlapping point indices. The AdjustOneList
 * methods take such an index list and split it into runs that share a MoveType. Each run is
 * ordered by Radian through SortList and stacked away from its ring neighbour. Runs pushed past
 * the chart's top or bottom edge are added to a cancel list. Label rectangles are changed in
 * place, and the index list passed in is emptied by the time an AdjustOneList call returns; the
 * remaining helpers compute pie sweep angles, wedge bounds, plot-area overshoot and N/A points.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using MSChart = Aspose.Cells.Rendering.ChartUtil2007;
using Aspose.Cells.Collections;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using System.Linq;

namespace Aspose.Cells.Rendering
{
	internal partial struct PieHelperChart2007
	{
		/// <summary>
		/// Takes the first remaining index and pulls out every later index with the same MoveType,
		/// then positions that run and recurses on what is left. A MoveType outside 1–4 matches no
		/// case, so its run is dropped without moving anything.
		/// </summary>
		private static void AdjustOneListOld(SeriesRender2007 aSeries
			, IntArrayList list
			, Rectangle maxRect
			, Rectangle plotRect
			, IntArrayList listCancel)
		{
			ChartRender2007 chart = aSeries.Chart;
			if (list.Count < 1)
				return;
			float labelSpan = leaderLineLabelSpan;
			ChartPointCollectionRender2007 pts = aSeries.PointsInternal;

			// The first index left in the list sets the MoveType that this pass handles.
			int index = list[0];
			DataLabelsRender2007 dataLabel = pts.getInternalChartPoint(index).DataLabelsInternal;
			list.RemoveAt(0);
			IntArrayList listSame = new IntArrayList();
			listSame.Add(index);
			GetSameAsFirst(aSeries, listSame, list, dataLabel);
			// MoveType 1 sorts ascending by Radian, compares with neighbour index+1 and moves
			// labels up. Type 2 sorts descending, uses index-1 and moves down. Type 3 is ascending
			// with index+1 and moves down. Type 4 is descending with index-1 and moves up.
			switch (dataLabel.MoveType)
			{
				case 1:
					if (aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal.Radian >= 0)
					{
						SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					}
					else
					{
						SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					}

					DataLabelsRender2007 theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					DataLabelsRender2007 preLabel;
					// Point indices form a ring, so the neighbour after the last point is point 0.
					if (listSame[0] == pts.Count - 1)
					{
						preLabel = pts.getInternalChartPoint(0).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] + 1).DataLabelsInternal;
					}
					// Example with labelSpan 4, preLabel.Y = 50 and theLabel.Bottom = 56: span is
					// 6 and moveSpan is 5. With a default leader line both labels move 5, leaving
					// a gap of 4. Otherwise theLabel alone moves up 10.
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						float span = Math.Abs(preLabel.TempRect.Y - theLabel.TempRect.Bottom);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y -= moveSpan;
							preLabel.TempRect.Y += moveSpan;
						}
						else
						{
							theLabel.TempRect.Y -= (span + labelSpan);
						}
					}
					// Each label is stacked above the one placed before it. Example with labelSpan
					// 4: theLabel.Y = 40 and current.Bottom = 45 give span 5, so current moves up
					// 9 and its bottom lands at 36. Because of Math.Abs the label moves up even
					// when it was already clear.
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Y - currentLabel.TempRect.Bottom);
						currentLabel.TempRect.Y -= (span + labelSpan);
						theLabel = currentLabel;
					}
					DataLabelsRender2007 lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					// Every label in the chain ends above the one before it, so the last label has
					// the smallest Y. A negative Y there means the run has left the top of the
					// chart, and the whole run is cancelled.
					if (lastLabel.TempRect.Y < 0)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 2:
					SortList(aSeries, listSame, 0, listSame.Count - 1, false);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					// Ring wrap in the other direction: the neighbour before point 0 is the last
					// point.
					if (listSame[0] == 0)
					{
						preLabel = pts.getInternalChartPoint(pts.Count - 1).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] - 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						// Mirror of case 1. The gap is measured from the neighbour's bottom to
						// this label's top, and the labels move downward.
						float span = Math.Abs(preLabel.TempRect.Bottom - theLabel.TempRect.Y);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y += moveSpan;
							preLabel.TempRect.Y -= moveSpan;
						}
						else
						{
							theLabel.TempRect.Y += (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Bottom - currentLabel.TempRect.Y);
						currentLabel.TempRect.Y += (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					// Moving downward makes the last label the lowest one, so the test is against
					// the chart's height instead of 0.
					if (lastLabel.TempRect.Y > chart.Height)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 3:
					SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					if (listSame[0] == pts.Count - 1)
					{
						preLabel = pts.getInternalChartPoint(0).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] + 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						// Same downward stacking as case 2, but the run is ordered ascending and
						// compared with the following point.
						float span = Math.Abs(preLabel.TempRect.Bottom - theLabel.TempRect.Y);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y += moveSpan;
							preLabel.TempRect.Y -= moveSpan;
						}
						else
						{
							theLabel.TempRect.Y += (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Bottom - currentLabel.TempRect.Y);
						currentLabel.TempRect.Y += (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y > chart.Height)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 4:
					SortList(aSeries, listSame, 0, listSame.Count - 1, false);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					if (listSame[0] == 0)
					{
						preLabel = pts.getInternalChartPoint(pts.Count - 1).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] - 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						// Same upward stacking as case 1, but the run is ordered descending and
						// compared with the preceding point, with the same top-edge cancel test.
						float span = Math.Abs(preLabel.TempRect.Y - theLabel.TempRect.Bottom);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y -= moveSpan;
							preLabel.TempRect.Y += moveSpan;
						}
						else
						{
							theLabel.TempRect.Y -= (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Y - currentLabel.TempRect.Bottom);
						currentLabel.TempRect.Y -= (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y < 0)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
			}
			// Each pass removes at least the first index, so the recursion ends once the list is
			// empty.
			AdjustOneListOld(aSeries, list, maxRect, plotRect, listCancel);
		}

		/// <summary>
		/// Moves every entry of list whose MoveType equals firstLabel's into listSame, keeping
		/// their order, and returns the same listSame instance.
		/// </summary>
		private static IntArrayList GetSameAsFirst(SeriesRender2007 aSeries
			, IntArrayList listSame
			, IntArrayList list
			, DataLabelsRender2007 firstLabel)
		{
			for (int i = 0; i < list.Count; i++)
			{
				DataLabelsRender2007 nextLabel = aSeries.PointsInternal.getInternalChartPoint(list[i]).DataLabelsInternal;
				if (nextLabel.MoveType == firstLabel.MoveType)
				{
					listSame.Add(list[i]);
					list.RemoveAt(i);
					// Steps back one position so the entry that shifted into slot i after the
					// removal is still checked.
					i--;
				}
			}
			return listSame;
		}

		/// <summary>
		/// Sorts the boxed point indices in list into four new ArrayLists by MoveType 1–4. Indices
		/// with any other MoveType appear in none of them.
		/// </summary>
		private static object[] GroupDataLabel(SeriesRender2007 aSeries
			, ArrayList list)
		{
			object[] result = new object[4];
			result[0] = new ArrayList();
			result[1] = new ArrayList();
			result[2] = new ArrayList();
			result[3] = new ArrayList();

			for (int i = 0; i < list.Count; i++)
			{
				DataLabelsRender2007 firstLabel = aSeries.PointsInternal.getInternalChartPoint((int)list[i]).DataLabelsInternal;
				switch (firstLabel.MoveType)
				{
					case 1:
						((ArrayList)result[0]).Add(list[i]);
						break;
					case 2:
						((ArrayList)result[1]).Add(list[i]);
						break;
					case 3:
						((ArrayList)result[2]).Add(list[i]);
						break;
					case 4:
						((ArrayList)result[3]).Add(list[i]);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the same run-by-run stacking as AdjustOneListOld; the only difference is that
		/// cancelled indices go into an ArrayList as boxed ints.
		/// </summary>
		private static void AdjustOneList2(SeriesRender2007 aSeries
			, IntArrayList list
			, Rectangle maxRect
			, Rectangle plotRect
			, ArrayList listCancel)
		{
			ChartRender2007 chart = aSeries.Chart;
			if (list.Count < 1)
				return;
			float labelSpan = leaderLineLabelSpan;
			ChartPointCollectionRender2007 pts = aSeries.PointsInternal;

			int index = list[0];
			DataLabelsRender2007 dataLabel = pts.getInternalChartPoint(index).DataLabelsInternal;
			list.RemoveAt(0);
			IntArrayList listSame = new IntArrayList();
			listSame.Add(index);

			GetSameAsFirst(aSeries, listSame, list, dataLabel);
			// The same MoveType table applies: types 1 and 4 stack upward and are cancelled at Y <
			// 0, types 2 and 3 stack downward and are cancelled past chart.Height.
			switch (dataLabel.MoveType)
			{
				case 1:
					if (aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal.Radian >= 0)
					{
						SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					}
					else
					{
						SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					}

					DataLabelsRender2007 theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					DataLabelsRender2007 preLabel;
					if (listSame[0] == pts.Count - 1)
					{
						preLabel = pts.getInternalChartPoint(0).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] + 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						float span = Math.Abs(preLabel.TempRect.Y - theLabel.TempRect.Bottom);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y -= moveSpan;
							preLabel.TempRect.Y += moveSpan;
						}
						else
						{
							theLabel.TempRect.Y -= (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Y - currentLabel.TempRect.Bottom);
						currentLabel.TempRect.Y -= (span + labelSpan);
						theLabel = currentLabel;
					}
					DataLabelsRender2007 lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y < 0)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 2:
					SortList(aSeries, listSame, 0, listSame.Count - 1, false);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					if (listSame[0] == 0)
					{
						preLabel = pts.getInternalChartPoint(pts.Count - 1).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] - 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						float span = Math.Abs(preLabel.TempRect.Bottom - theLabel.TempRect.Y);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y += moveSpan;
							preLabel.TempRect.Y -= moveSpan;
						}
						else
						{
							theLabel.TempRect.Y += (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Bottom - currentLabel.TempRect.Y);
						currentLabel.TempRect.Y += (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y > chart.Height)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 3:
					SortList(aSeries, listSame, 0, listSame.Count - 1, true);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					if (listSame[0] == pts.Count - 1)
					{
						preLabel = pts.getInternalChartPoint(0).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] + 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						float span = Math.Abs(preLabel.TempRect.Bottom - theLabel.TempRect.Y);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y += moveSpan;
							preLabel.TempRect.Y -= moveSpan;
						}
						else
						{
							theLabel.TempRect.Y += (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Bottom - currentLabel.TempRect.Y);
						currentLabel.TempRect.Y += (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y > chart.Height)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
				case 4:
					SortList(aSeries, listSame, 0, listSame.Count - 1, false);
					theLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[0]).DataLabelsInternal;
					if (listSame[0] == 0)
					{
						preLabel = pts.getInternalChartPoint(pts.Count - 1).DataLabelsInternal;
					}
					else
					{
						preLabel = pts.getInternalChartPoint(listSame[0] - 1).DataLabelsInternal;
					}
					if (IsRectangleCross(theLabel.TempRect, preLabel.TempRect, labelSpan))
					{
						float span = Math.Abs(preLabel.TempRect.Y - theLabel.TempRect.Bottom);
						float moveSpan = (span + labelSpan) / 2f;
						if (preLabel.HasDefaultLeaderline)
						{
							theLabel.TempRect.Y -= moveSpan;
							preLabel.TempRect.Y += moveSpan;
						}
						else
						{
							theLabel.TempRect.Y -= (span + labelSpan);
						}
					}
					for (int i = 1; i < listSame.Count; i++)
					{
						DataLabelsRender2007 currentLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[i]).DataLabelsInternal;
						float span = Math.Abs(theLabel.TempRect.Y - currentLabel.TempRect.Bottom);
						currentLabel.TempRect.Y -= (span + labelSpan);
						theLabel = currentLabel;
					}
					lastLabel = aSeries.PointsInternal.getInternalChartPoint(listSame[listSame.Count - 1]).DataLabelsInternal;
					if (lastLabel.TempRect.Y < 0)
					{
						for (int i = 0; i < listSame.Count; i++)
						{
							listCancel.Add(listSame[i]);
						}
					}
					break;
			}
			// Recurses on the indices that did not share this pass's MoveType until none remain.
			AdjustOneList2(aSeries, list, maxRect, plotRect, listCancel);
		}

		/// <summary>
		/// Sorts list[startIndex..endIndex] in place by each label's Radian, using a quicksort that
		/// takes the first element as pivot. Equal radians stay on the pivot's right, and the order
		/// among equal values is not preserved.
		/// </summary>
		private static void SortList(SeriesRender2007 aSeries
			, IntArrayList list
			, int startIndex
			, int endIndex
			, bool isAscend)
		{
			// Ranges with fewer than two elements, or bounds past the end of the list, are already
			// sorted.
			if (endIndex >= list.Count || startIndex >= list.Count || endIndex <= startIndex)
				return;
			DataLabelsRender2007 firstLabel = aSeries.PointsInternal.getInternalChartPoint(list[startIndex]).DataLabelsInternal;
			int move = 0;
			for (int i = startIndex + 1; i <= endIndex; i++)
			{
				DataLabelsRender2007 nextLabel = aSeries.PointsInternal.getInternalChartPoint(list[i]).DataLabelsInternal;
				if (isAscend)
				{
					if (nextLabel.Radian < firstLabel.Radian)
					{
						// Inserting at startIndex shifts element i to i+1, so removing i+1 deletes
						// the original. Later elements keep their positions, so the loop continues
						// correctly. Example with radians [3,1,2]: the pivot 3 ends at index 2
						// with move = 2.
						list.Insert(startIndex, list[i]);
						list.RemoveAt(i + 1);
						move++;
					}
				}
				else
				{
					if (nextLabel.Radian > firstLabel.Radian)
					{
						list.Insert(startIndex, list[i]);
						list.RemoveAt(i + 1);
						move++;
					}
				}
			}
			// After the loop the pivot sits at startIndex+move. The smaller (or larger, when
			// descending) elements are in front of it and are sorted recursively, as is the tail
			// after it.
			SortList(aSeries, list, startIndex, startIndex + move - 1, isAscend);
			SortList(aSeries, list, startIndex + move + 1, endIndex, isAscend);
		}

		/// <summary>
		/// Treats two rectangles as crossing when, after each is grown by span/2 on every side, an
		/// edge of one falls within the other's extent on both axes; touching edges count. Example
		/// with span 4: a horizontal gap of 3 becomes an overlap of 1.
		/// </summary>
		private static bool IsRectangleCross(RectangleF a, RectangleF b, float span)
		{
			a = new RectangleF(a.X, a.Y, a.Width, a.Height);
			b = new RectangleF(b.X, b.Y, b.Width, b.Height);
			// A rectangle with zero width or height is never reported as crossing.
			if (a.Width == 0 || a.Height == 0 || b.Width == 0 || b.Height == 0)
			{
				return false;
			}
			// A negative span shrinks both rectangles, so they must overlap by more than |span|
			// before they count as crossing.
			a.Inflate(span / 2f, span / 2f);
			b.Inflate(span / 2f, span / 2f);

			if (b.Left >= a.Left && b.Left <= a.Right
				|| (b.Right >= a.Left && b.Right <= a.Right))
			{
				if (b.Bottom >= a.Top && b.Bottom <= a.Bottom
					|| (b.Top >= a.Top && b.Top <= a.Bottom))
				{
					return true;
				}
			}
			// The test is repeated with the roles swapped, which catches the case where b's edges
			// lie outside a because b encloses a on an axis.
			RectangleF temp = a;
			a = b;
			b = temp;
			if (b.Left >= a.Left && b.Left <= a.Right
				|| (b.Right >= a.Left && b.Right <= a.Right))
			{
				if (b.Bottom >= a.Top && b.Bottom <= a.Bottom
					|| (b.Top >= a.Top && b.Top <= a.Bottom))
				{
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Converts plotRect to a RectangleF and forwards to the main overload.
		/// </summary>
		internal static ArrayList GetCrossCollections(SeriesRender2007 aSeries
			, Rectangle plotRect
			, LabelPositionTypeChart postion)
		{
			return GetCrossCollections(aSeries, UtilDrawing.ToRectangleF(plotRect), postion);
		}

		/// <summary>
		/// Uses LabelPositionTypeChart.Auto as the label position.
		/// </summary>
		internal static ArrayList GetCrossCollections(SeriesRender2007 aSeries
			, Rectangle plotRect)
		{
			return GetCrossCollections(aSeries, UtilDrawing.ToRectangleF(plotRect), LabelPositionTypeChart.Auto);
		}

		/// <summary>
		/// Returns an ArrayList of IntArrayList groups. Each group holds a label's index together
		/// with every other eligible label it crosses, sorted ascending. Overlapping groups are
		/// then reduced so that a larger group replaces a smaller one.
		/// </summary>
		internal static ArrayList GetCrossCollections(SeriesRender2007 aSeries
			, RectangleF plotRect
			, LabelPositionTypeChart postion)
		{
			float labelSpan = leaderLineLabelSpan;
			ChartPointCollectionRender2007 pts = aSeries.PointsInternal;
			ArrayList groups = new ArrayList();
			for (int n1 = 0; n1 < pts.Count; n1++)
			{
				var lblRender1 = pts.getInternalChartPoint(n1).DataLabelsInternal;
				// Only labels at the requested position, or flagged IsNeverOverlap, take part, and
				// only if their TempRect has a size.
				if (lblRender1.LabelPosition != postion && !lblRender1.IsNeverOverlap)
				{
					continue;
				}
				if (lblRender1.TempRect.Width == 0 || lblRender1.TempRect.Height == 0)
					continue;
				IntArrayList list = new IntArrayList();
				bool doAdd = false;
				for (int n2 = 0; n2 < pts.Count; n2++)
				{
					var lblRender2 = pts.getInternalChartPoint(n2).DataLabelsInternal;
					if (lblRender2.LabelPosition != postion && !lblRender2.IsNeverOverlap)
					{
						continue;
					}
					if (lblRender2.TempRect.Width == 0 || lblRender2.TempRect.Height == 0)
						continue;
					if (n1 != n2)
					{
						// The spacing comes from the outer label's border. A visible border uses
						// leaderLineLabelSpan; otherwise -4 is used, which requires at least 4
						// units of real overlap.
						if (lblRender1.ChartFrameInternal.BorderInternal.IsVisible)
						{
							labelSpan = leaderLineLabelSpan;
						}
						else
						{
							labelSpan = -4f;
						}
						if (IsRectangleCross(lblRender1.TempRect, lblRender2.TempRect, labelSpan))
						{
							doAdd = true;
							list.Add(n2);
						}
					}
				}
				// A label that crosses no other label forms no group.
				if (doAdd)
				{
					list.Add(n1);
					list.Sort();
					groups.Add(list);
				}
			}
			// For each pair of groups where ContainsAny reports a match, the larger group is kept
			// and the other is removed. When the sizes are equal, the earlier group is removed.
			for (int i = 0; i < groups.Count; i++)
			{
				IntArrayList list1 = (IntArrayList)groups[i];
				for (int j = i + 1; j < groups.Count; j++)
				{
					IntArrayList list2 = (IntArrayList)groups[j];
					if (list1.Count > list2.Count)
					{
						if (list1.ContainsAny(list2))
						{
							groups.RemoveAt(j);
							j--;

						}
					}
					else
					{
						// After group i is removed, i-- and break make the outer loop visit the
						// group that shifted into slot i.
						if (list2.ContainsAny(list1))
						{
							groups.RemoveAt(i);
							i--;
							break;
						}
					}
				}
			}
			return groups;
		}

		/// <summary>
		/// Converts rectPlot to a RectangleF and forwards to the float overload.
		/// </summary>
		private static void GetOverstep(Rectangle rectPlot
			, RectangleF rectLabel
			, ref float offset)
		{
			GetOverstep(UtilDrawing.ToRectangleF(rectPlot), rectLabel, ref offset);
		}

		/// <summary>
		/// Raises offset to the largest distance by which rectLabel sticks out past any side of
		/// rectPlot; offset never decreases. Example: a label 6 units past the left edge and 3 past
		/// the right, with offset 0, gives 6.
		/// </summary>
		private static void GetOverstep(RectangleF rectPlot
			, RectangleF rectLabel
			, ref float offset)
		{
			if (rectLabel.Left < rectPlot.Left)
			{
				float temp = rectPlot.Left - rectLabel.Left;
				if (temp > offset)
				{
					offset = temp;
				}
			}
			if (rectLabel.Top < rectPlot.Top)
			{
				float temp = rectPlot.Top - rectLabel.Top;
				if (temp > offset)
				{
					offset = temp;
				}
			}
			if (rectLabel.Right > rectPlot.Right)
			{
				float temp = rectLabel.Right - rectPlot.Right;
				if (temp > offset)
				{
					offset = temp;
				}
			}
			if (rectLabel.Bottom > rectPlot.Bottom)
			{
				float temp = rectLabel.Bottom - rectPlot.Bottom;
				if (temp > offset)
				{
					offset = temp;
				}
			}
		}

		/// <summary>
		/// Converts a value's share of sum into degrees, using the absolute value of yValue.
		/// Example: yValue 25 and sum 100 give 90. A zero sum gives 0 and avoids dividing by zero.
		/// </summary>
		private static double GetSweepAngle(double yValue, double sum)
		{
			if (sum == 0)
			{
				return 0;
			}
			return (Math.Abs(yValue)
				/ sum) * 360;
		}

		/// <summary>
		/// Copies the integer rectangle into a RectangleF and forwards to the float overload.
		/// </summary>
		internal static RectangleF GetRectangle(Rectangle pieRect,
													   double startAngle,
													   double sweepAngle)
		{
			RectangleF pie = new RectangleF
				(pieRect.X,
				 pieRect.Y,
				 pieRect.Width,
				 pieRect.Height);
			return GetRectangle(pie, startAngle, sweepAngle);
		}

		/// <summary>
		/// Builds a GDI+ pie wedge, with angles in degrees measured clockwise from the positive x
		/// axis, and returns its bounding box. The using block disposes the path after the bounds
		/// are read.
		/// </summary>
		internal static RectangleF GetRectangle(RectangleF pieRect,
													   double startAngle,
													   double sweepAngle)
		{
			using (GraphicsPath pie = new GraphicsPath())
			{
				pie.AddPie(pieRect.X,
					 pieRect.Y,
					  pieRect.Width,
					  pieRect.Height,
					  (float)startAngle,
					  (float)sweepAngle);
				return PalDrawingUtil.GetGraphicsPathBounds(pie);
			}
		}

		/// <summary>
		/// Determine whether a pie's chart point  is not ploted.
		/// </summary>
		/// <param name="chartPoint">A pie's chart point.</param>
		/// <returns>If not ploted,returns true.</returns>
		internal static Boolean IsNAOrNotPlottedChartPoint(ChartPointRender2007 chartPoint)
		{
			if (chartPoint == null)
			{
				return true;
			}
			if (chartPoint.YValueIsErrorNA)
			{
				return true;
			}
			// A null Y value by itself does not count; the point must also be marked NotPlotted.
			if (chartPoint.YValueType == Aspose.Cells.Charts.CellValueTypeChart.IsNull && chartPoint.NotPlotted)
			{
				return true;
			}
			return false;
		}
	}
}
