/*
 * Rearranges pie-chart data labels by shifting each label's TempRect in place. AdjustOneList takes
 * one group of point indices whose labels are laid out together. It reorders the group so a run
 * that wraps past the last point stays in sequence, anchors on the middle label, and fans the
 * others out in a pattern chosen by that label's MoveType. It then clamps every label into the
 * chart's PieBlankRect. When all clamping hit the top edge and ListSameIsMarshalling confirms the
 * row is packed, it re-seats the labels along a circle around the plot centre, capping offsets
 * with LimitCValue. AjustForNeverOverlap is a separate step that nudges one label away from the
 * label of the point before it.
 */
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal partial struct PieHelperChart2007
	{

        /// <summary>
        /// Spreads out the labels of the points listed in list. Every move starts from the labels'
        /// current TempRect, so each label must already have a position. The run detection below
        /// expects the indices in increasing order. The final clamping must come before
        /// ListSameIsMarshalling, because that check reads the clamped positions.
        /// </summary>
        private static void AdjustOneList(SeriesRender2007 aSeries, IntArrayList list, Rectangle maxRect, Rectangle plotRect, IntArrayList listCancel)
        {
            ChartRender2007 chart = aSeries.Chart;
            Rectangle rect = chart.PieBlankRect;
            // With zero or one index there is no neighbour to separate from, so nothing moves.
            if (list.Count <= 1)
            {
                return;
            }
            // num2 is the gap left between neighbouring labels in every stacking step below; the
            // assignment that follows sets it to 2 whatever leaderLineLabelSpan holds.
            float num2 = leaderLineLabelSpan;
            num2 = 2;//空心饼图的标签和引导线距离小一些
            // list2 collects the leading run of list: indices that follow one another, where a
            // jump still counts as continuous if every point skipped over has a label rectangle
            // with zero width or height.
            IntArrayList list2 = new IntArrayList();
            list2.Add(list[0]);
            int index = 1;
            int num3;
            for (index = 1; index < list.Count; index++)
            {
                num3 = list2[list2.Count - 1];
                int num4 = list[index];
                // A directly adjacent index simply extends the run.
                if ((num4 == num3 + 1))
                {
                    list2.Add(list[index]);
                    continue;
                }
                else
                {
                    // Scans the points strictly between the run's last index and num4, stopping at
                    // the first one whose label rectangle has both width and height.
                    int i = num3 + 1;
                    for (; i < num4; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint(i).DataLabelsInternal;
                        if ((labels.TempRect.Width == 0 || labels.TempRect.Height == 0))
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // i reaching num4 means every skipped point had an empty label rectangle, so
                    // num4 joins the run; otherwise the outer loop ends with index at the first
                    // entry that breaks the run.
                    if (i == num4)
                    {
                        list2.Add(list[index]);
                        continue;
                    }

                    //指示原先的labels序列可能被打断，搜索后面的labels，以重新整列
                    break;

                }
            }
            // list3 is the working order. If the run covers all of list, list3 is filled from
            // list; otherwise the entries from the break onward come first and the leading run is
            // appended. Example: list {0,1,2,7,8} with sized labels at points 3 to 6 gives list2
            // {0,1,2}, index 3 and list3 {7,8,0,1,2}, so a group wrapping from the series' last
            // points back to point 0 is handled as one sequence.
            IntArrayList list3 = new IntArrayList();
            if (index == list.Count)
            {
                list3.Add(list);
            }
            else
            {
                for (int i = index; i < list.Count; i++)
                {
                    list3.Add(list[i]);
                }
                list3.Add(list2);
            }

            // num10 is the anchor position, the middle of list3: 5 entries give 2, 4 entries give
            // 2, 3 give 1, but 2 entries give 0 rather than 1, so the first label anchors and the
            // second is placed relative to it.
            int num10 = list3.Count / 2;
            if (list3.Count == 2)
            {
                num10 = 0;
            }
            DataLabelsRender2007 renderdLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
            // num5 is the pie radius without explosion: half the plot width divided by 1 plus
            // Explosion percent. A plot 400 wide with Explosion 25 gives 200 / 1.25 = 160. It is
            // used only in the top-edge re-seating at the end.
            double num5 = (((double)plotRect.Width) / 2.0) / (1f + (aSeries.Explosion / 100f));
            DataLabelsRender2007 internalDataLabel;
            // The anchor's MoveType selects one of eight placement patterns; for any other value
            // nothing moves here and only the clamping below applies.
            switch (renderdLabel.MoveType)
            {
                // Case 1 raises the anchor by half its height and moves it right by half its
                // width, then pushes earlier entries leftward while raising each, and stacks later
                // entries downward while moving each right.
                case 1:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // Vertical nudge with clamp: applied only while the label is below rect's top,
                    // and if half a height would cross the top the label is set flush with rect.Y.
                    // The same nudge-or-clamp pattern recurs for each side throughout the switch.
                    if ((internalDataLabel.TempRect.Y > rect.Y))
                    {
                        if ((internalDataLabel.TempRect.Y - (internalDataLabel.TempRect.Height / 2f) > rect.Y))
                        {
                            internalDataLabel.TempRect.Y -= (internalDataLabel.TempRect.Height / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Y;
                        }
                    }
                    if ((internalDataLabel.TempRect.Right < rect.Right))
                    {
                        if (internalDataLabel.TempRect.Right + (internalDataLabel.TempRect.Width / 2f) < rect.Right)
                        {
                            internalDataLabel.TempRect.X += (internalDataLabel.TempRect.Width / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                        }
                    }
                    // Walks from the anchor toward list3[0]. dist is the absolute distance between
                    // the reference's left edge and this label's right edge. Example: reference X
                    // 300, label X 250 and width 80 (right 330) give dist 30, new X 218 and right
                    // edge 298, num2 left of the reference. A label that did not overlap moves by
                    // the gap again plus num2.
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float dist = Math.Abs(internalDataLabel.TempRect.X - labels.TempRect.Right);
                        labels.TempRect.X -= (dist + num2);
                        // The moved label becomes the reference for the next, so shifts accumulate
                        // along the chain; every stacking loop below works this way.
                        internalDataLabel = labels;
                        // Each left-pushed label is also raised by a full height, clamped to
                        // rect.Y.
                        if (internalDataLabel.TempRect.Y > rect.Y)
                        {
                            if (internalDataLabel.TempRect.Y - internalDataLabel.TempRect.Height > rect.Y)
                            {
                                internalDataLabel.TempRect.Y -= internalDataLabel.TempRect.Height;
                            }
                            else
                            {
                                internalDataLabel.TempRect.Y = rect.Y;
                            }
                        }
                    }


                    // The reference is reset to the anchor, since the previous loop left it on
                    // list3[0].
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // Stacks later entries downward: num9 is the distance between the reference's
                    // bottom and this label's top, so adding num9 + num2 puts an overlapping label
                    // num2 below the reference. Each is then moved right by half its width,
                    // clamped to rect.Right.
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                        labels.TempRect.Y += (num9 + num2);
                        internalDataLabel = labels;
                        if (internalDataLabel.TempRect.Right < rect.Right)
                        {
                            if (internalDataLabel.TempRect.Right + (internalDataLabel.TempRect.Width / 2f) < rect.Right)
                            {
                                internalDataLabel.TempRect.X += (internalDataLabel.TempRect.Width / 2f);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                            }
                        }

                    }


                    break;
                // Case 2 moves every label right by half its width (clamped), then stacks entries
                // before the anchor upward and entries after it downward, num2 apart, leaving the
                // anchor's vertical position unchanged.
                case 2:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;

                    for (int i = 0; i < list3.Count; i++)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        if ((internalDataLabel.TempRect.Right < rect.Right))
                        {
                            if (internalDataLabel.TempRect.Right + (internalDataLabel.TempRect.Width / 2f) < rect.Right)
                            {
                                internalDataLabel.TempRect.X += (internalDataLabel.TempRect.Width / 2f);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                            }
                        }

                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // Upward stack: num9 is the distance from this label's bottom to the
                    // reference's top, and subtracting num9 + num2 puts an overlapping label's
                    // bottom num2 above the reference.
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                        labels.TempRect.Y -= (num9 + num2);
                        internalDataLabel = labels;
                    }
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                        labels.TempRect.Y += (num9 + num2);
                        internalDataLabel = labels;
                    }
                    break;
                // Case 3 lowers the anchor by half its height toward rect.Bottom and moves it
                // right by half its width. It stacks earlier entries upward, nudging each right,
                // and stacks later entries downward with no horizontal change.
                case 3:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    if ((internalDataLabel.TempRect.Bottom < rect.Bottom))
                    {
                        if ((internalDataLabel.TempRect.Bottom + (internalDataLabel.TempRect.Height / 2f)) < rect.Bottom)
                        {
                            internalDataLabel.TempRect.Y += (internalDataLabel.TempRect.Height / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Bottom - internalDataLabel.TempRect.Height;
                        }
                    }
                    if ((internalDataLabel.TempRect.Right < rect.Right))
                    {
                        if (internalDataLabel.TempRect.Right + (internalDataLabel.TempRect.Width / 2f) < rect.Right)
                        {
                            internalDataLabel.TempRect.X += (internalDataLabel.TempRect.Width / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                        labels.TempRect.Y -= (num9 + num2);
                        internalDataLabel = labels;
                        if ((internalDataLabel.TempRect.Right < rect.Right))
                        {
                            if (internalDataLabel.TempRect.Right + (internalDataLabel.TempRect.Width / 2f) < rect.Right)
                            {
                                internalDataLabel.TempRect.X += (internalDataLabel.TempRect.Width / 2f);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                            }
                        }
                    }
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                        labels.TempRect.Y += (num9 + num2);
                        internalDataLabel = labels;
                    }
                    break;
                // Case 4 lowers the anchor and lays earlier entries out to its right and later
                // entries to its left. It then evens out the vertical spacing of both sides
                // against rect.Bottom.
                case 4:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // For groups of more than two, an anchor whose Radian is above -π/2 first
                    // shifts left by half its width.
                    if ((internalDataLabel.Radian > -Math.PI / 2 && list3.Count > 2))
                    {
                        internalDataLabel.TempRect.X -= internalDataLabel.TempRect.Width / 2f;
                    }
                    // Lowers the anchor by a full height, or sets its bottom on rect.Bottom if
                    // that would overshoot.
                    if ((internalDataLabel.TempRect.Bottom < rect.Bottom))
                    {
                        if (internalDataLabel.TempRect.Bottom + internalDataLabel.TempRect.Height < rect.Bottom)
                        {
                            internalDataLabel.TempRect.Y += internalDataLabel.TempRect.Height;
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Bottom - internalDataLabel.TempRect.Height;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // Earlier entries move right: num9 is the distance between the reference's
                    // right edge and this label's left edge, so adding num9 + num2 puts an
                    // overlapping label num2 to the right of the reference.
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Right - labels.TempRect.X);
                        labels.TempRect.X += num9 + num2;
                        internalDataLabel = labels;
                    }
                    // With at least two entries before the anchor, spreads list3[1] to list3[num10
                    // - 1] downward from list3[0]. average is the room below list3[num10 - 1]
                    // divided by num10 - 1; rect.Bottom 500, that bottom 380 and num10 3 give 60.
                    // Each label moves down by its gap to the previous bottom plus num2 when the
                    // gap is below average, otherwise by average if average is positive.
                    if (num10 >= 2)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[list3.Count - 1]).DataLabelsInternal;
                        float average = 0;
                        DataLabelsRender2007 dr = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10 - 1]).DataLabelsInternal;
                        average = rect.Bottom - dr.TempRect.Bottom;
                        average /= (num10 - 1);
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[0]).DataLabelsInternal;
                        for (int i = 1; i < num10; i++)
                        {
                            DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                            if (num9 < average)
                            {
                                labels.TempRect.Y += num9 + num2;
                            }
                            else if (average > 0)
                            {
                                labels.TempRect.Y += average;
                            }
                            internalDataLabel = labels;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // Later entries move left, using the mirrored edge-distance rule: an
                    // overlapping label ends with its right edge num2 left of the reference.
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.X - labels.TempRect.Right);
                        labels.TempRect.X -= (num9 + num2);
                        internalDataLabel = labels;
                    }
                    // With at least two entries after the anchor, walks back from list3[Count - 2]
                    // to list3[num10 + 1], with list3[Count - 1] as the starting reference. It
                    // applies the same gap-or-average downward step, where average is the room
                    // below list3[num10 + 1] divided by num10 - 1.
                    if ((list3.Count - (num10 + 1) >= 2))
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[list3.Count - 1]).DataLabelsInternal;
                        float average = 0;
                        DataLabelsRender2007 dr = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10 + 1]).DataLabelsInternal;
                        average = rect.Bottom - dr.TempRect.Bottom;
                        average /= (num10 - 1);
                        for (int i = list3.Count - 2; i > num10; i--)
                        {
                            DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                            if (num9 < average)
                            {
                                labels.TempRect.Y += num9 + num2;
                            }
                            else if (average > 0)
                            {
                                labels.TempRect.Y += average;
                            }
                            internalDataLabel = labels;
                        }
                    }
                    break;
                // Case 5 lowers the anchor by half its height and shifts it left by half its
                // width. It pushes earlier entries right while lowering each by a full height
                // clamped to rect.Bottom, and stacks later entries upward while shifting each left
                // by a full width.
                case 5:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    if ((internalDataLabel.TempRect.Bottom < rect.Bottom))
                    {
                        if (internalDataLabel.TempRect.Bottom + (internalDataLabel.TempRect.Height / 2f) < rect.Bottom)
                        {
                            internalDataLabel.TempRect.Y += (internalDataLabel.TempRect.Height / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Bottom - internalDataLabel.TempRect.Height;
                        }
                    }
                    if ((internalDataLabel.TempRect.X > rect.X))
                    {
                        if (internalDataLabel.TempRect.X + (internalDataLabel.TempRect.Width / 2f) > rect.X)
                        {
                            internalDataLabel.TempRect.X -= (internalDataLabel.TempRect.Width / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.X = rect.X + internalDataLabel.TempRect.Width;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Right - labels.TempRect.X);
                        labels.TempRect.X += num9 + num2;
                        internalDataLabel = labels;
                        if ((internalDataLabel.TempRect.Bottom < rect.Bottom))
                        {
                            if (internalDataLabel.TempRect.Bottom + (internalDataLabel.TempRect.Height) < rect.Bottom)
                            {
                                internalDataLabel.TempRect.Y += (internalDataLabel.TempRect.Height);
                            }
                            else
                            {
                                internalDataLabel.TempRect.Y = rect.Bottom - internalDataLabel.TempRect.Height;
                            }
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                        labels.TempRect.Y -= (num9 + num2);
                        internalDataLabel = labels;
                        if ((internalDataLabel.TempRect.X > rect.X))
                        {
                            if (internalDataLabel.TempRect.X + (internalDataLabel.TempRect.Width) > rect.X)
                            {
                                internalDataLabel.TempRect.X -= (internalDataLabel.TempRect.Width);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.X + internalDataLabel.TempRect.Width;
                            }
                        }

                    }

                    break;
                // Case 6 shifts every label lying right of rect.X left by half its width, then
                // stacks later entries upward and earlier entries downward around the anchor, num2
                // apart.
                case 6:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = 0; i < list3.Count; i++)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        if ((internalDataLabel.TempRect.X > rect.X))
                        {
                            if (internalDataLabel.TempRect.X + (internalDataLabel.TempRect.Width / 2f) > rect.X)
                            {
                                internalDataLabel.TempRect.X -= (internalDataLabel.TempRect.Width / 2f);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.X + internalDataLabel.TempRect.Width;
                            }
                        }

                    }
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                        labels.TempRect.Y -= (num9 + num2);
                        internalDataLabel = labels;
                    }
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                        labels.TempRect.Y += (num9 + num2);
                        internalDataLabel = labels;
                    }
                    break;
                // Case 7 raises the anchor by half its height and shifts it left by half its
                // width. It stacks earlier entries downward, shifting each left by a full width,
                // and pushes later entries right, raising each by a full height clamped to rect.Y.
                case 7:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    if ((internalDataLabel.TempRect.Y > rect.Y))
                    {
                        if (internalDataLabel.TempRect.Y - (internalDataLabel.TempRect.Height / 2f) > rect.Y)
                        {
                            internalDataLabel.TempRect.Y -= (internalDataLabel.TempRect.Height / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Y;
                        }
                    }
                    if ((internalDataLabel.TempRect.X > rect.X))
                    {
                        if (internalDataLabel.TempRect.X + (internalDataLabel.TempRect.Width / 2f) > rect.X)
                        {
                            internalDataLabel.TempRect.X -= (internalDataLabel.TempRect.Width / 2f);
                        }
                        else
                        {
                            internalDataLabel.TempRect.X = rect.X + internalDataLabel.TempRect.Width;
                        }
                    }
                    // The reference for this loop is still the anchor fetched at the top of this
                    // case.
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Bottom - labels.TempRect.Y);
                        labels.TempRect.Y += (num9 + num2);
                        internalDataLabel = labels;
                        if ((internalDataLabel.TempRect.X > rect.X))
                        {
                            if (internalDataLabel.TempRect.X + (internalDataLabel.TempRect.Width) > rect.X)
                            {
                                internalDataLabel.TempRect.X -= (internalDataLabel.TempRect.Width);
                            }
                            else
                            {
                                internalDataLabel.TempRect.X = rect.X + internalDataLabel.TempRect.Width;
                            }
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Right - labels.TempRect.X);
                        labels.TempRect.X += (num9 + num2);
                        internalDataLabel = labels;
                        if ((internalDataLabel.TempRect.Y > rect.Y))
                        {
                            if (internalDataLabel.TempRect.Y - (internalDataLabel.TempRect.Height) > rect.Y)
                            {
                                internalDataLabel.TempRect.Y -= (internalDataLabel.TempRect.Height);
                            }
                            else
                            {
                                internalDataLabel.TempRect.Y = rect.Y;
                            }
                        }
                    }
                    break;

                // Case 8 is the upward counterpart of case 4: the anchor moves up, earlier entries
                // go left, later entries go right, and both sides are then spread upward against
                // rect.Y.
                case 8:
                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    // radian holds the anchor's Radian converted to degrees. isPointon180 is true
                    // only for angles strictly between 168 and 173; for such an anchor the upward
                    // move and the push of later entries are both skipped.
                    double radian = internalDataLabel.Radian * 180 / Math.PI;
                    bool isPointon180 = radian > 168 && radian < 173;
                    // For groups of more than two, an anchor whose Radian lies strictly between
                    // -1.5π and 0 first shifts right by half its width.
                    if (internalDataLabel.Radian < 0 && internalDataLabel.Radian > -Math.PI * 1.5 && list3.Count > 2)
                    {
                        internalDataLabel.TempRect.X += internalDataLabel.TempRect.Width / 2f;
                    }
                    if (internalDataLabel.TempRect.Y > rect.Y)
                    {
                        if (internalDataLabel.TempRect.Y - internalDataLabel.TempRect.Height > rect.Y)
                        {
                            if (!isPointon180)
                            {
                                internalDataLabel.TempRect.Y -= internalDataLabel.TempRect.Height;
                            }
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y = rect.Y;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 - 1; i >= 0; i--)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.X - labels.TempRect.Right);
                        labels.TempRect.X -= (num9 + num2);
                        internalDataLabel = labels;
                    }
                    // Upward spread of the earlier entries. average is the room between rect.Y and
                    // the top of list3[num10 - 1], divided by num10 - 1. Each label from list3[1]
                    // on moves up by its gap to the previous label's top plus num2, or by average
                    // when the gap is at least average and average is positive.
                    if (num10 >= 2)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[list3.Count - 1]).DataLabelsInternal;
                        float average = 0;
                        DataLabelsRender2007 dr = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10 - 1]).DataLabelsInternal;
                        average = dr.TempRect.Y - rect.Y;
                        average /= (num10 - 1);
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[0]).DataLabelsInternal;
                        for (int i = 1; i < num10; i++)
                        {
                            DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                            if (num9 < average)
                            {
                                labels.TempRect.Y -= num9 + num2;
                            }
                            else if (average > 0)
                            {
                                labels.TempRect.Y -= average;
                            }
                            internalDataLabel = labels;
                        }
                    }

                    internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10]).DataLabelsInternal;
                    for (int i = num10 + 1; i < list3.Count; i++)
                    {
                        DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                        float num9 = Math.Abs(internalDataLabel.TempRect.Right - labels.TempRect.X);
                        // When radian compares equal to -270 by CalcMath.IsEqual and the gap
                        // exceeds 10, this label moves left by three times the gap and the
                        // reference by twice it; a gap of 12 gives 36 and 24. Otherwise the label
                        // is pushed num2 right of the reference, as in the other rightward loops.
                        if (!isPointon180)
                        {
                            if (CalcMath.IsEqual(radian, -270) && num9 > 10)
                            {
                                labels.TempRect.X -= num9 * 3;
                                internalDataLabel.TempRect.X -= num9 * 2;
                            }
                            else
                            {
                                labels.TempRect.X += (num9 + num2);
                            }
                        }
                        internalDataLabel = labels;
                    }
                    // Same upward spread for the entries after the anchor, walking back from
                    // list3[Count - 2], with list3[Count - 1] as the starting reference.
                    if ((list3.Count - (num10 + 1) >= 2))
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[list3.Count - 1]).DataLabelsInternal;
                        float average = 0;
                        DataLabelsRender2007 dr = aSeries.PointsInternal.getInternalChartPoint((int)list3[num10 + 1]).DataLabelsInternal;
                        average = dr.TempRect.Y - rect.Y;
                        average /= (num10 - 1);
                        for (int i = list3.Count - 2; i > num10; i--)
                        {
                            DataLabelsRender2007 labels = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            float num9 = Math.Abs(internalDataLabel.TempRect.Y - labels.TempRect.Bottom);
                            if (num9 < average)
                            {
                                labels.TempRect.Y -= num9 + num2;
                            }
                            else if (average > 0)
                            {
                                labels.TempRect.Y -= average;
                            }
                            internalDataLabel = labels;
                        }
                    }

                    break;
            }

            // Clamps each label fully inside rect. marshallingOut records the last side a label
            // was pulled in from: 1 left, 2 top, 3 right, 4 bottom, 0 if none. marsh stays true
            // only while every clamp in the group is on one side; a clamp on a second side, even
            // for the same label, clears it.
            int marshallingOut = 0;
            bool marsh = true;
            // The checks run left, top, right, bottom in that order, so a label wider than rect
            // ends with its right edge on rect.Right and a label taller than rect ends with its
            // bottom on rect.Bottom.
            for (int i = 0; i < list3.Count; i++)
            {
                internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                if (internalDataLabel.TempRect.X < rect.X)
                {
                    internalDataLabel.TempRect.X = rect.X;
                    if (marshallingOut != 1 && marshallingOut != 0)
                        marsh = false;
                    marshallingOut = 1;
                }
                if (internalDataLabel.TempRect.Y < rect.Y)
                {
                    internalDataLabel.TempRect.Y = rect.Y;
                    if (marshallingOut != 2 && marshallingOut != 0)
                        marsh = false;
                    marshallingOut = 2;
                }
                if (internalDataLabel.TempRect.Right > rect.Right)
                {
                    internalDataLabel.TempRect.X = rect.Right - internalDataLabel.TempRect.Width;
                    if (marshallingOut != 3 && marshallingOut != 0)
                        marsh = false;
                    marshallingOut = 3;
                }
                if (internalDataLabel.TempRect.Bottom > rect.Bottom)
                {
                    internalDataLabel.TempRect.Y = rect.Bottom - internalDataLabel.TempRect.Height;
                    if (marshallingOut != 4 && marshallingOut != 0)
                        marsh = false;
                    marshallingOut = 4;
                }
            }
            // Only a top-side clamp (2) is actually tested for a packed row; 0 yields false and
            // the other sides yield true.
            bool listSameIsMarshalling = ListSameIsMarshalling(aSeries, list3, marshallingOut, num2);
            // center is the middle of plotRect in integer coordinates, used as the circle centre
            // for the re-seating below.
            Point center = new Point(plotRect.X + plotRect.Width / 2, plotRect.Y + plotRect.Height / 2);

            // Re-seating needs some clamp to have happened, all clamps on one side, and the row
            // check to have passed.
            if (listSameIsMarshalling && marshallingOut != 0 && marsh)
            {
                // Of the four sides only the top is re-seated; groups clamped on any other side
                // keep their clamped positions.
                if (marshallingOut == 2)
                {
                    //修补label出界的同时，不能影响前面的已正确排列的labels
                    int ptIndex = 0;
                    //寻找分割处
                    for (ptIndex = 0; ptIndex < list3.Count; ptIndex++)
                    {
                        // ptIndex ends at the first label whose left edge is right of center.X, or
                        // at Count when there is none.
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[ptIndex]).DataLabelsInternal;
                        if (internalDataLabel.TempRect.X > center.X)
                        {
                            break;
                        }
                    }
                    // If the very first label is already right of centre, the split is forced to
                    // the middle of the list so both halves get re-seated; Count 5 gives 2.
                    if (ptIndex == 0 && list3.Count > 1)
                    {
                        ptIndex = list3.Count / 2;
                    }
                    // Left half: the last label before the split is placed on the circle, and the
                    // labels before it are chained leftward from it.
                    if (ptIndex > 0)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[ptIndex - 1]).DataLabelsInternal;
                        // y is center.Y minus the label's bottom, positive when the bottom is
                        // above centre. xv is the half-width of the circle of radius num5 at that
                        // height, truncated to an integer and 0 when y exceeds the radius. With
                        // num5 160 and y 96, xv = sqrt(25600 - 9216) = 128.
                        double y = center.Y - (internalDataLabel.TempRect.Y) - internalDataLabel.TempRect.Height;
                        double xv = (int)Math.Sqrt(Math.Max(0, num5 * num5 - y * y));
                        // LimitCValue caps xv at three label widths. Uncapped, the label's right
                        // edge is set at center.X - xv; width 50 and xv 128 give X = center.X -
                        // 178.
                        bool xvlimit = LimitCValue(internalDataLabel.TempRect.Width, ref xv);
                        if (!xvlimit)
                        {
                            internalDataLabel.TempRect.X = center.X - (float)xv - internalDataLabel.TempRect.Width;
                        }
                        else
                        {
                            // When xv was capped, the label is instead moved up and left, each by
                            // twice its width.
                            internalDataLabel.TempRect.Y -= internalDataLabel.TempRect.Width * 2;
                            internalDataLabel.TempRect.X -= internalDataLabel.TempRect.Width * 2;
                        }
                        // dis is the right-edge target for the next label to the left: each is
                        // placed with its right edge num2 left of the label placed before it, down
                        // to list3[0].
                        float dis = internalDataLabel.TempRect.X - num2;
                        for (int i = ptIndex - 2; i >= 0; i--)
                        {

                            internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            internalDataLabel.TempRect.X = dis - internalDataLabel.TempRect.Width;
                            dis = internalDataLabel.TempRect.X - num2;
                        }

                    }

                    // Right half, mirrored: skipped when no label lies right of centre.
                    // list3[ptIndex] gets its left edge at center.X + xv, or when capped is raised
                    // by twice its width and moved right by one width.
                    if (ptIndex < list3.Count)
                    {
                        internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[ptIndex]).DataLabelsInternal;
                        double y = center.Y - (internalDataLabel.TempRect.Y) - internalDataLabel.TempRect.Height;
                        double xv = (int)Math.Sqrt(Math.Max(0, num5 * num5 - y * y));
                        bool xvlimit = LimitCValue(internalDataLabel.TempRect.Width, ref xv);
                        if (!xvlimit)
                        {
                            internalDataLabel.TempRect.X = center.X + (float)xv;
                        }
                        else
                        {
                            internalDataLabel.TempRect.Y -= internalDataLabel.TempRect.Width * 2;
                            internalDataLabel.TempRect.X += internalDataLabel.TempRect.Width;
                        }
                        // dis is the left-edge target for the next label, so later labels follow
                        // to the right with num2 between them.
                        float dis = internalDataLabel.TempRect.X + internalDataLabel.TempRect.Width + num2;
                        for (int i = ptIndex + 1; i < list3.Count; i++)
                        {

                            internalDataLabel = aSeries.PointsInternal.getInternalChartPoint((int)list3[i]).DataLabelsInternal;
                            internalDataLabel.TempRect.X = dis;
                            dis = internalDataLabel.TempRect.X + internalDataLabel.TempRect.Width + num2;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Clamps c into the range -3 * limit to 3 * limit and reports whether it had to. With
        /// limit 40 the bound is 120: c 130 becomes 120 and returns true, c -130 becomes -120 and
        /// returns true, c 90 or 0 stays as is and returns false.
        /// </summary>
        private static bool LimitCValue(float limit, ref double c)
        {
            double testlimit = limit * 3;
            if (c > 0)
            {
                if (c > testlimit)
                {
                    c = testlimit;
                    return true;
                }
            }
            else if (c < 0)
            {
                if (c < -testlimit)
                {
                    c = -testlimit;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 处理可能出现的重叠，调整位置
        /// </summary>
        private static void AjustForNeverOverlap(DataLabelsRender2007 dataLabel, SeriesRender2007 aSeries,
            IntArrayList listSame, int centerIndex, Rectangle plotRect, Rectangle rectLabelBound, float span)
        {
            // Acts only on labels flagged IsNeverOverlap. It compares dataLabel with the label of
            // the preceding point and, if their horizontal or vertical extents meet, moves one of
            // them apart by span. It then bounds dataLabel by x 0, the chart's right edge and
            // rectLabelBound's top.
            if (dataLabel.IsNeverOverlap)
            {
                // rd is the pie radius computed as num5 is in AdjustOneList; dx is the horizontal
                // centre of plotRect.
                double rd = (plotRect.Width/2d) / (1f + aSeries.Explosion / 100f);
                float dx = plotRect.X + plotRect.Width/2;
                float dy = plotRect.Y + plotRect.Height/2;

                // preIndex is the previous entry in listSame. For the first entry it is the point
                // index just before that entry, wrapping to the series' last point: listSame[0] =
                // 0 gives -1 and then Count - 1.
                int preIndex = centerIndex > 0 ? listSame[centerIndex - 1] : listSame[centerIndex] - 1;
                if (preIndex < 0)
                {
                    preIndex = aSeries.PointsInternal.Count - 1;
                }
                DataLabelsRender2007 preData = aSeries.PointsInternal.getInternalChartPoint(preIndex).DataLabelsInternal;
                // horizOverlap means the two X ranges intersect and verticOverlap that the Y
                // ranges intersect; either one alone is enough to continue.
                bool horizOverlap = dataLabel.TempRect.X < preData.TempRect.Right && dataLabel.TempRect.Right > preData.TempRect.X;
                bool verticOverlap = dataLabel.TempRect.Y < preData.TempRect.Bottom && dataLabel.TempRect.Bottom > preData.TempRect.Y;
                if (horizOverlap || verticOverlap)
                {
                    float xc = dataLabel.TempRect.X + dataLabel.TempRect.Width/2f;
                    if (dataLabel.TempRect.Y < plotRect.Y) //顶部
                    {
                        // Above the plot, a label whose left edge is within 0.7 * rd of the centre
                        // is separated sideways; one farther out is separated vertically.
                        if (Math.Abs(dataLabel.TempRect.X - dx) < rd*0.7f)
                        {

                            // Left of centre the previous label is moved to end span before
                            // dataLabel; right of centre dataLabel is moved to start span after
                            // the previous label.
                            if (horizOverlap)
                            {
                                if (xc < dx)
                                    preData.TempRect.X = dataLabel.TempRect.X - preData.TempRect.Width - span;
                                else
                                    dataLabel.TempRect.X = preData.TempRect.Right + span;
                            }
                        }
                        else //移动y
                        {
                            if (verticOverlap)
                            {
                                // needAdjust is how far dataLabel's top must drop to sit span
                                // below the previous label's bottom; previous bottom 120, span 2
                                // and top 110 give 12. Right of centre the label moves down by it;
                                // left of centre it moves up only while still below
                                // rectLabelBound.Y. X moves outward by the same amount.
                                float needAdjust = preData.TempRect.Bottom + span - dataLabel.TempRect.Y;
                                if (xc > dx)
                                    dataLabel.TempRect.Y += needAdjust;
                                else if (dataLabel.TempRect.Y > rectLabelBound.Y)
                                    dataLabel.TempRect.Y -= needAdjust;
                                dataLabel.TempRect.X += (xc < dx) ? -needAdjust : needAdjust;
                            }
                            else if (centerIndex == 0)
                            {
                                // For the first entry with only a horizontal clash, dataLabel
                                // moves vertically by needAdjust, up when left of centre, and its
                                // X is set to the previous label's X shifted outward by
                                // needAdjust.
                                float needAdjust = preData.TempRect.Bottom + span - dataLabel.TempRect.Y;
                                dataLabel.TempRect.Y += (xc < dx) ? -needAdjust : needAdjust;
                                dataLabel.TempRect.X = preData.TempRect.X + ((xc < dx) ? -needAdjust : needAdjust);
                            }
                        }
                    }
                    else if (verticOverlap)
                    {
                        // Inside the plot's top edge only a vertical clash is handled: Y and X
                        // both shift by needAdjust, toward smaller values when the label's centre
                        // is left of dx.
                        float needAdjust = preData.TempRect.Bottom + span - dataLabel.TempRect.Y;
                        dataLabel.TempRect.Y += (xc < dx) ? -needAdjust : needAdjust;
                        dataLabel.TempRect.X += (xc < dx) ? -needAdjust : needAdjust;
                    }

                    // X is kept at 0 or more and the right edge at or before the chart's
                    // Position.Right; Y is then kept no higher than rectLabelBound.Y.
                    if (dataLabel.TempRect.X < 0)
                        dataLabel.TempRect.X = 0;
                    else if (dataLabel.TempRect.Right > aSeries.Chart.Position.Right)
                        dataLabel.TempRect.X = aSeries.Chart.Position.Right - dataLabel.TempRect.Width;
                    if (dataLabel.TempRect.Y < rectLabelBound.Y)
                    {
                        dataLabel.TempRect.Y = rectLabelBound.Y;
                    }
                }
            }
        }
        /// <summary>
        /// Reports whether a clamped group counts as a packed row. postype 0 gives false. postype 2
        /// gives true only if every label starts at most span + 1 right of the previous label's
        /// right edge. Any other value gives true without checking.
        /// </summary>
        private static bool ListSameIsMarshalling(SeriesRender2007 aSeries, IntArrayList list, int postype, float span)
        {
            if (postype == 0)
            {
                return false;
            }
            else if (postype == 2)
            {
                DataLabelsRender2007 d1 = aSeries.PointsInternal.getInternalChartPoint((int)list[0]).DataLabelsInternal;
                float prexRight = d1.TempRect.Right;
                for (int i = 1; i < list.Count; i++)
                {
                    d1 = aSeries.PointsInternal.getInternalChartPoint((int)list[i]).DataLabelsInternal;
                    // With span 2 and a previous right edge of 100, X 103 gives 1 and passes while
                    // X 104 gives 2 and fails; overlapping labels give negative values and always
                    // pass.
                    if (d1.TempRect.X- prexRight - span > 1)
                    {
                        return false;
                    }
                    prexRight = d1.TempRect.Right;
                }
            }
            return true;
        }

    }
}
