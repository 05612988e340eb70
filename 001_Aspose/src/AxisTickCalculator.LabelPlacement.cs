/*
 * Lays out chart axes: it places tick-label and title boxes, converts an axis crossing value into
 * a pixel position, picks a label placement code for each axis, and makes room for labels. Room
 * comes either from the plot rectangle passed by reference or from the chart's
 * RowIndex/RowSpan/ColumnIndex/ColumnSpan bounds. ResolveLabelFitMode writes the code 0–3 into
 * Axis.bshn, and ShiftPlotAreaForLabels and ApplyLabelOffsets branch on it, so that code must be
 * settled before they run. The label box is shared state reached through
 * GetLabelFormat().ajlp().aodv, and each sizing method records the band it used in Axis.bidl. A
 * separate helper reduces a color's channels relative to one another.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisTickCalculator
{
    /// <summary>
    /// Returns a color rebuilt from the three channels. Each channel is first made relative to the
    /// channel sorted first, and then some of the channels are reduced by part of a computed
    /// excess. If any channel starts at zero, the whole adjustment block is skipped and the
    /// channels are read back unadjusted.
    /// </summary>
    private static Color BalanceColorChannels(Color color)
    {
        // Amount to be taken off the channels. It is derived from the summed channel differences
        // and is spent step by step in the branches below.
        int excess = 0;
        ColorChannel first;
        ColorChannel second;
        ColorChannel third;

        // Each channel pairs a label from StringTable with one component of the input color, so
        // the channels can be sorted and adjusted as objects.
        ColorChannel red = new ColorChannel(StringTable.xjd(-301432573), color.R);
        ColorChannel green = new ColorChannel(StringTable.xjd(-301453139), color.G);
        ColorChannel blue = new ColorChannel(StringTable.xjd(-301371544), color.B);
        // The adjustment needs all three components to be non-zero. Pure red (255,0,0), for
        // example, fails this test and falls through to the rebuild at the end.
        if (red.btpm() != 0 && green.btpm() != 0 && blue.btpm() != 0)
        {
            ArrayList channels = new ArrayList
            {
                red,
                green,
                blue
            };
            // ArrayList.Sort uses ColorChannel's own comparison. The positions first, second and
            // third below follow that ordering, not red, green and blue.
            channels.Sort();
            first = (ColorChannel)channels[0];
            second = (ColorChannel)channels[1];
            third = (ColorChannel)channels[2];

            int secondShare = 0;
            int evenShare = 0;
            int total = 0;
            // The value read from the channel sorted first is captured before the loop, so every
            // channel subtracts the same base even after first's own value has changed.
            int baseValue = first.btpm();
            foreach (ColorChannel channel in channels)
            {
                // Every channel is replaced by its difference from the smallest channel, so after
                // this step first holds 0 and the others hold non-negative amounts. The sums below
                // are built from these differences.
                channel.btpm(channel.btpm() - baseValue);
            }

            // Sum of the differences. For differences 0, 20 and 40 the total is 60.
            total = first.btpm() + second.btpm() + third.btpm();
            // Sum of the btpn() values of the three channels. It is the denominator when second's
            // share of the excess is computed.
            int weightTotal = first.btpn() + second.btpn() + third.btpn();
            // Total 60 gives 60/42 ≈ 1.43, rounded to 1. Total 126 gives exactly 3.
            excess = DrawingUtils.RoundToInt(total / 42f);
            // A total of 30 or less leaves the differences as they are. A total of 31 to 63 gives
            // an excess of 1 or less, and larger totals give more.
            if (total > 30)
            {
                // When third's btpn() is zero, all three channels share the excess equally, each
                // share rounded up. An excess of 4 gives ceil(4/3) = 2 per channel. An excess of 1
                // still takes 1 from each.
                if (third.btpn() == 0)
                {
                    evenShare = DrawingUtils.CeilingToInt((float)excess / 3f);
                    first.btpl(first.btpm() - evenShare);
                    second.btpl(second.btpm() - evenShare);
                    third.btpl(third.btpm() - evenShare);
                }
                else
                {
                    // Otherwise first always gives up exactly one unit, and that unit counts
                    // against the excess.
                    first.btpl(first.btpm() - 1);
                    excess--;
                    if (second.btpn() == 0)
                    {
                        // When second's btpn() is zero, second also gives up one unit. Whatever
                        // excess is left goes to third.
                        second.btpl(second.btpm() - 1);
                        excess--;
                        // If the excess has already been used up or has gone below zero, third
                        // still loses one unit. Each channel is therefore reduced at least once in
                        // this branch.
                        if (excess > 0)
                        {
                            third.btpl(third.btpm() - excess);
                        }
                        else
                        {
                            third.btpl(third.btpm() - 1);
                        }
                    }
                    else
                    {
                        // Second's share is proportional to its weight, rounded up. With btpn() =
                        // 2, a weightTotal of 5 and an excess of 3, the share is ceil(1.2) = 2,
                        // which leaves 1 unit for third.
                        secondShare = DrawingUtils.CeilingToInt(second.btpn() / (float)weightTotal * excess);
                        second.btpl(second.btpm() - secondShare);
                        excess -= secondShare;
                        if (excess > 0)
                        {
                            third.btpl(third.btpm() - excess);
                        }
                        else
                        {
                            third.btpl(third.btpm() - 1);
                        }
                    }
                }
            }
        }

        // Color.FromArgb throws ArgumentException if any value read back lies outside 0–255.
        return Color.FromArgb(red.btpm(), green.btpm(), blue.btpm());
    }

    /// <summary>
    /// Applies the font-based tick count to the primary, title, secondary, value and category axes
    /// in turn. Each call only touches its own axis.
    /// </summary>
    internal static void AdjustAxisTicks(ChartTitle Chart)
    {
        AdjustTickCount(Chart.GetPrimaryAxis());
        AdjustTickCount(Chart.GetTitleAxis());
        AdjustTickCount(Chart.GetSecondaryAxis());
        AdjustTickCount(Chart.GetValueAxis());
        AdjustTickCount(Chart.GetCategoryAxis());
    }

    /// <summary>
    /// Derives a step from the axis font size and then a second value from bsll(). A 12 pt font
    /// gives (11)/3+1 = 4. Below 6 pt the step is recomputed from half the size, so a 4 pt font
    /// gives 3 instead of 2.
    /// </summary>
    private static void AdjustTickCount(ChartAxisScale Title)
    {
        ShapeTextFormat lorFont = Title.GetTextFormat();
        // The size is truncated to an integer before the arithmetic, so 12.9 pt gives the same
        // result as 12 pt.
        Title.bsjt(((int)lorFont.GetDrawingFont().Size - 1) / 3 + 1);
        if (lorFont.GetDrawingFont().Size < 6f)
        {
            Title.bsjt((int)(lorFont.GetDrawingFont().Size / 2f) + 1);
        }


        // 70% of bsll(), rounded half up by adding 0.5 and truncating. A bsll() of 10 gives 7, and
        // a bsll() of 4 gives 3.
        Title.bsjw((int)(Title.bsll() * 0.7f + 0.5f));

        // The two guards after this run in a fixed order. A bslm() equal to bsll() is lowered by
        // one first, then anything below 1 is raised to 1, so the final floor of 1 wins.
        if (Title.bslm() == Title.bsll())
        {
            Title.bsjw(Title.bsll() - 1);
        }

        if (Title.bslm() < 1)
        {
            Title.bsjw(1);
        }
    }

    /// <summary>
    /// True for the 16 bar, column, line, surface, contour, area, stock, cylinder, cone and
    /// StackedBarOfPie kinds listed below. Every other chart type gives false.
    /// </summary>
    internal static bool IsCollapsibleKind(ChartType2 chartType)
    {
        switch (chartType)
        {
            case ChartType2.Bar:
            case ChartType2.ThreeDBar:
            case ChartType2.Column:
            case ChartType2.ThreeDColumn:
            case ChartType2.Line:
            case ChartType2.ThreeDLine:
            case ChartType2.Surface:
            case ChartType2.ThreeDSurface:
            case ChartType2.Contour:
            case ChartType2.Area:
            case ChartType2.ThreeDArea:
            case ChartType2.Stock:
            case ChartType2.CylinderBar:
            case ChartType2.CylinderColumn:
            case ChartType2.Cone:
            case ChartType2.StackedBarOfPie:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the label format to 90 only when the effective orientation is rotated and the format's
    /// owe flag is set. Otherwise the label format is left as it was.
    /// </summary>
    private static void ApplyLabelRotation(ChartAxisScale Title, bool rotated)
    {
        ChartTitle lorChart = Title.GetBaseObject();
        // AutomaticByAngle and DownUp axes swap the meaning of the rotated flag. The same swap
        // appears in every placement method here, so callers pass the unswapped orientation.
        if(Title.bskj() == AxisKind5.AutomaticByAngle || Title.bskj() == AxisKind5.DownUp)
        {
            rotated = !rotated;
        }
        if (rotated && Title.GetLabelFormat().owe)
        {
            Title.GetLabelFormat().ows(90);
        }
    }

    /// <summary>
    /// Same flip rule as ApplyLabelRotation, applied to the grid format. The 90 is written only if
    /// bwjk() currently reports true.
    /// </summary>
    private static void ApplyTitleRotation(ChartAxisScale Title, bool rotated)
    {
        ChartTitle lorChart = Title.GetBaseObject();
        if (Title.bskj() == AxisKind5.AutomaticByAngle || Title.bskj() == AxisKind5.DownUp)
        {
            rotated = !rotated;
        }
        if (rotated && Title.GetGridFormat().bwjk())
        {
            Title.GetGridFormat().bwjk(90);
        }
    }

    /// <summary>
    /// Staggered labels do not shrink the plot rectangle in PlaceLabelAndShrinkArea.
    /// </summary>
    private static bool HasStaggeredLabels(ChartAxisScale Title)
    {
        if (Title.bsjz().oxd())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Puts the label box 4 px inside one edge of rect and, for unstaggered labels, cuts label size
    /// plus 8 (4 px of margin on each side) from rect. Rotated labels use the left or right edge,
    /// and unrotated labels use the bottom or top edge.
    /// </summary>
    private static void PlaceLabelAndShrinkArea(ChartAxisScale Title, ref Rectangle rect, bool rotated, Size size)
    {
        Size labelSize = new Size(size.Width, size.Height);
        bool staggered = HasStaggeredLabels(Title);
        ChartTitle chart = Title.GetBaseObject();
        if (Title.bskj() == AxisKind5.AutomaticByAngle || Title.bskj() == AxisKind5.DownUp)
        {
            rotated = !rotated;
        }
        if (rotated)
        {
            if (Title.bshm)
            {
                // Example: rect.X = 0, rect.Width = 400 and a label width of 50 give a label at X
                // = 4, with rect becoming X = 58 and Width = 342.
                Title.GetLabelFormat().ajlp().aodv.X = rect.X + 4;
                if (!staggered)
                {
                    rect.X += labelSize.Width + 8;
                    rect.Width -= labelSize.Width + 8;
                }
            }
            else
            {
                // On the right side only Width shrinks, because the label sits at the far edge and
                // rect's left edge stays where it is.
                Title.GetLabelFormat().ajlp().aodv.X = rect.Right - labelSize.Width - 4;
                if (!staggered)
                {
                    rect.Width -= labelSize.Width + 8;
                }
            }
        }
        else if (Title.bshm)
        {
            // On the bottom only Height shrinks. The top branch below also moves Y down past the
            // label.
            Title.GetLabelFormat().ajlp().aodv.Y = rect.Bottom - labelSize.Height - 4;
            if (!staggered)
            {
                rect.Height -= labelSize.Height + 8;
            }
        }
        else
        {
            Title.GetLabelFormat().ajlp().aodv.Y = rect.Y + 4;
            if (!staggered)
            {
                rect.Y += labelSize.Height + 8;
                rect.Height -= labelSize.Height + 8;
            }
        }
        // The size is written last, so the box always ends up exactly the size that was passed in,
        // whichever branch placed it.
        Title.GetLabelFormat().ajlp().aodv.Size = labelSize;
    }

    /// <summary>
    /// Moves the existing label box so it sits just outside rect on the side chosen by bshm and the
    /// effective orientation. It then clamps the box inside the chart's Width and Height.
    /// </summary>
    private static void PositionLabelInArea(ChartAxisScale Title, Rectangle rect, bool rotated)
    {
        Size labelSize = Title.GetLabelFormat().ajlp().aodv.Size;
        Size rectSize = new Size(labelSize.Width, labelSize.Height);
        ChartTitle chart = Title.GetBaseObject();
        if (Title.bskj() == AxisKind5.AutomaticByAngle || Title.bskj() == AxisKind5.DownUp)
        {
            rotated = !rotated;
        }

        if (rotated)
        {
            if (Title.bshm)
            {
                // Left of rect. With rect.X = 30 and a label width of 50 this gives -20, which is
                // clamped to 0.
                Title.GetLabelFormat().ajlp().aodv.X = rect.X - rectSize.Width;
                if (Title.GetLabelFormat().ajlp().aodv.X < 0)
                {
                    Title.GetLabelFormat().ajlp().aodv.X = 0;
                }
            }
            else
            {
                // Right of rect, pulled back so the box ends at the chart's right edge at the
                // latest.
                Title.GetLabelFormat().ajlp().aodv.X = rect.Right;
                if (Title.GetLabelFormat().ajlp().aodv.X > ((ChartElement)chart).Width - rectSize.Width)
                {
                    Title.GetLabelFormat().ajlp().aodv.X = ((ChartElement)chart).Width - rectSize.Width;
                }
            }
        }
        else if (Title.bshm)
        {
            // Directly under rect, lifted if the bottom would pass the chart height.
            Title.GetLabelFormat().ajlp().aodv.Y = rect.Bottom;
            if (Title.GetLabelFormat().ajlp().aodv.Y > ((ChartElement)chart).Height - rectSize.Height)
            {
                Title.GetLabelFormat().ajlp().aodv.Y = ((ChartElement)chart).Height - rectSize.Height;
            }

        }
        else
        {
            // Directly above rect, held at 0 if it would start above the chart.
            Title.GetLabelFormat().ajlp().aodv.Y = rect.Y - rectSize.Height;
            if (Title.GetLabelFormat().ajlp().aodv.Y < 0)
            {
                Title.GetLabelFormat().ajlp().aodv.Y = 0;
            }

        }

        // A final clamp on both axes, whichever branch ran. A box running past the right edge is
        // not moved directly. Instead aoem receives (chartWidth − boxWidth)/chartWidth, so a
        // 500-wide chart and a 100-wide box give 0.8.
        if (Title.GetLabelFormat().ajlp().aodv.X < 0)
        {
            Title.GetLabelFormat().ajlp().aodv.X = 0;
        }
        else if (Title.GetLabelFormat().ajlp().aodv.Right > ((ChartElement)chart).Width)
        {
            Title.GetLabelFormat().ajlp().aoem((double)(((ChartElement)chart).Width - Title.GetLabelFormat().ajlp().aodv.Width) / ((ChartElement)chart).Width);
        }

        if (Title.GetLabelFormat().ajlp().aodv.Y < 0)
        {
            Title.GetLabelFormat().ajlp().aodv.Y = 0;
        }
        else if (Title.GetLabelFormat().ajlp().aodv.Bottom > ((ChartElement)chart).Height)
        {
            // Pushes the box up so its bottom meets the chart's height.
            Title.GetLabelFormat().ajlp().aodv.Y = ((ChartElement)chart).Height - Title.GetLabelFormat().ajlp().aodv.Height;
        }

    }

    /// <summary>
    /// Centers the label box along the axis direction inside rect: vertically when the effective
    /// orientation is rotated, horizontally otherwise. The other coordinate is left as it was.
    /// </summary>
    private static void CenterLabelInRect(ChartAxisScale Title, bool rotated, Rectangle rect)
    {
        ChartTitle lorChart = Title.GetBaseObject();
        if (Title.bskj() == AxisKind5.AutomaticByAngle || Title.bskj() == AxisKind5.DownUp)
        {
            rotated = !rotated;
        }

        if (rotated)
        {
            // rect.Y = 100, Height = 200 and a label height of 50 give Y = 100 + 75 = 175. A label
            // taller than rect gives a negative offset, which the next check replaces with rect.Y.
            Title.GetLabelFormat().ajlp().aodv.Y = rect.Y + (rect.Height - Title.GetLabelFormat().ajlp().aodv.Height) / 2;
            if (Title.GetLabelFormat().ajlp().aodv.Y < rect.Y)
            {
                Title.GetLabelFormat().ajlp().aodv.Y = rect.Y;
                return;
            }
        }
        else
        {
            // Integer division drops half pixels, so an odd leftover width puts the box one pixel
            // nearer the left.
            Title.GetLabelFormat().ajlp().aodv.X = rect.X + (rect.Width - Title.GetLabelFormat().ajlp().aodv.Width) / 2;
            if (Title.GetLabelFormat().ajlp().aodv.X < rect.X)
            {
                Title.GetLabelFormat().ajlp().aodv.X = rect.X;
            }
        }
    }

    /// <summary>
    /// Sets the mark kind on the primary, secondary, title and value axes, in that order.
    /// </summary>
    private static void ApplyTextRotations(ChartTitle Chart)
    {
        ApplyLabelAlignment(Chart.GetPrimaryAxis());
        ApplyLabelAlignment(Chart.GetSecondaryAxis());
        ApplyLabelAlignment(Chart.GetTitleAxis());
        ApplyLabelAlignment(Chart.GetValueAxis());
    }

    /// <summary>
    /// Maps the axis reference from bskd() and the side flag bshm to a mark kind. Min and Max both
    /// give BottomOrLeft or TopOrRight, while Automatic and Custom give Left or Right. Any other
    /// reference value leaves the mark kind unchanged.
    /// </summary>
    private static void ApplyLabelAlignment(ChartAxisScale Title)
    {
        if (Title.bskd() == AxisRef.Min)
        {
            if (Title.bshm)
            {
                Title.bsjs(AxisMarkKind.BottomOrLeft);
            }
            else
            {
                Title.bsjs(AxisMarkKind.TopOrRight);
            }
        }

        if (Title.bskd() == AxisRef.Max)
        {
            if (Title.bshm)
            {
                Title.bsjs(AxisMarkKind.BottomOrLeft);
            }
            else
            {
                Title.bsjs(AxisMarkKind.TopOrRight);
            }
        }

        if (Title.bskd() == AxisRef.Automatic)
        {
            if (Title.bshm)
            {
                Title.bsjs(AxisMarkKind.Left);
            }
            else
            {
                Title.bsjs(AxisMarkKind.Right);
            }
        }

        if (Title.bskd() == AxisRef.Custom)
        {
            if (Title.bshm)
            {
                Title.bsjs(AxisMarkKind.Left);
            }
            else
            {
                Title.bsjs(AxisMarkKind.Right);
            }
        }
    }

    /// <summary>
    /// Converts the integer origin and length to float and defers to ComputeAxisPosition.
    /// </summary>
    internal static float ComputeAxisPositionFromInts(ChartAxisScale axis, int x, int width, bool hori, FormatConditionList Cs)
    {
        return ComputeAxisPosition(axis, (float)x, (float)width, hori, Cs);
    }

    /// <summary>
    /// Returns the pixel coordinate inside [x, x + width] where this axis is crossed. It also
    /// stores the clamped crossing value back on the axis. When bskp() is true, values go through
    /// bsjt before the arithmetic and the stored result goes back through bskc.
    /// </summary>
    internal static float ComputeAxisPosition(ChartAxisScale axis, float x, float width, bool hori, FormatConditionList Cs)
    {
        double crossValue;
        double maxValue;
        double minValue;
        bool fromMin;

        float position = 0f;
        if (hori)
        {
            // Horizontal and vertical axes read bskq() with opposite meanings: a horizontal axis
            // measures from the minimum when bskq() is false, and a vertical one when it is true.
            fromMin = !axis.bskq() ? true : false;
        }
        else
        {
            fromMin = axis.bskq() ? true : false;
        }
        crossValue = axis.bskp() ? axis.bsjt(axis.bskm()) : axis.bskm();
        maxValue = axis.bskp() ? axis.bsjt(axis.bskw()) : axis.bskw();
        minValue = axis.bskp() ? axis.bsjt(axis.bsla()) : axis.bsla();
        // An empty range returns 0 instead of dividing by zero below, and the crossing value is
        // not stored in that case.
        if (maxValue - minValue == 0)
        {
            return 0f;
        }
        // For a DownUp axis whose first series is a Bar and whose bskr() is false, the Max and Min
        // crossing choices trade ends. Cs may be null, which simply disables the swap.
        bool swapEnds = (Cs != null) && (Cs.GetConditionAt(0).aqfp() == ChartType2.Bar) && (axis.bskj() == AxisKind5.DownUp) && !axis.bskr();
        if (axis.bskn() == AxisKind3.Max)
        {
            crossValue = swapEnds ? minValue : maxValue;
        }
        else if (axis.bskn() == AxisKind3.Min)
        {
            crossValue = swapEnds ? maxValue : minValue;
        }
        else
        {
            // A custom crossing value is clamped to [minValue, maxValue] so the pixel result stays
            // within the span.
            if (crossValue > maxValue)
            {
                crossValue = maxValue;
            }
            if (crossValue < minValue)
            {
                crossValue = minValue;
            }
        }

        axis.bsjw(axis.bskp() ? axis.bskc(crossValue) : crossValue);
        if (!fromMin)
        {
            // Example: min 0, max 100, crossing 25, x = 10 and width 200 give 10 + 0.75·200 = 160
            // here. Measured from the minimum, the same values give 10 + 0.25·200 = 60.
            position = (float)(x + (maxValue - crossValue) / (maxValue - minValue) * width);
        }
        else
        {
            position = (float)(x + (crossValue - minValue) / (maxValue - minValue) * width);
        }
        return position;
    }

    /// <summary>
    /// Converts the integer start and length to float and defers to ComputeBarPosition.
    /// </summary>
    internal static float ComputeBarPositionFromInts(ChartAxisScale Axis, int start, int length, bool horAxis, FormatConditionList Cs)
    {
        return ComputeBarPosition(Axis, (float)start, (float)length, horAxis, Cs);
    }

    /// <summary>
    /// Returns the pixel position where the crossing axis meets this one over [start, start +
    /// length]. There are three paths: a category-count path, a value path when the first series'
    /// aqhk() is set, and a date path when bskl() is AxisKind.Percentage. An empty Cs returns 0.
    /// </summary>
    internal static float ComputeBarPosition(ChartAxisScale Axis, float start, float length, bool horAxis, FormatConditionList Cs)
    {
        double edge;
        if (Cs.Count != 0)
        {
            int minValue;
            int maxDate;
            int minDate;
            int crossDate;
            int dateSpan;
            bool fromMax;
            if (horAxis)
            {
                fromMax = !Axis.bskq() ? true : false;
            }
            else
            {
                fromMax = Axis.bskq() ? true : false;
            }
            float position = 0f;
            int maxCount;
            ChartTitle chart = Axis.GetBaseObject();
            if (Axis.bskl() != AxisKind.Percentage)
            {
                // The category span runs from 1 to the largest point count among the series, plus
                // one slot when bski() or the chart legend flag is set. The span is never less
                // than 2, so the range never collapses to zero.
                maxCount = GetMaxPointCount(Cs.GetInnerList());
                if (Axis.bski() || chart.IsLegendVisible())
                {
                    maxCount++;
                }
                minValue = 1;
                if (maxCount <= minValue)
                {
                    maxCount = 2;
                }
                // The crossing is taken from bskm(), or forced to an end by the Max and Min kinds,
                // otherwise clamped into [1, maxCount].
                edge = Axis.bskm();
                if (Axis.bskn() == AxisKind3.Max)
                {
                    edge = maxCount;
                }
                else if (Axis.bskn() == AxisKind3.Min)
                {
                    edge = minValue;
                }
                else if (edge > maxCount)
                {
                    edge = maxCount;
                }
                else if (edge < minValue)
                {
                    edge = minValue;
                }
                // This branch ignores the category edge computed above and works like
                // ComputeAxisPosition on the value range, but with no Bar/DownUp end swap.
                if (Cs.GetConditionAt(0).aqhk())
                {

                    edge = Axis.bskp() ? Axis.bsjt(Axis.bskm()) : Axis.bskm();
                    double maxEdge = Axis.bskp() ? Axis.bsjt(Axis.bskw()) : Axis.bskw();
                    double minEdge = Axis.bskp() ? Axis.bsjt(Axis.bsla()) : Axis.bsla();
                    if (maxEdge - minEdge == 0)
                    {
                        return 0f;
                    }
                    if (Axis.bskn() == AxisKind3.Max)
                    {
                        edge = maxEdge;
                    }
                    else if (Axis.bskn() == AxisKind3.Min)
                    {
                        edge = minEdge;
                    }
                    else
                    {
                        if (edge > maxEdge)
                        {
                            edge = maxEdge;
                        }
                        if (edge < minEdge)
                        {
                            edge = minEdge;
                        }
                    }

                    Axis.bsjw(Axis.bskp() ? Axis.bskc(edge) : edge);
                    if (fromMax)
                    {
                        position = (float)(start + (maxEdge - edge) / (maxEdge - minEdge) * length);
                    }
                    else
                    {
                        position = (float)(start + (edge - minEdge) / (maxEdge - minEdge) * length);
                    }
                    return position;
                }
                if (maxCount - minValue == 0)
                {
                    return 0f;
                }
                // The category edge is stored as it is, with no bskc conversion. Example: maxCount
                // 5, edge 2, start 0 and length 400 measured from the minimum give (2−1)/(5−1)·400
                // = 100.
                Axis.bsjw(edge);
                if (fromMax)
                {
                    position = (float)(start + (maxCount - edge) / (maxCount - minValue) * length);
                }
                else
                {
                    position = (float)(start + (edge - minValue) / (maxCount - minValue) * length);
                }
                return position;
            }
            // Date path: the axis bounds are read as integer dates in the units from bskk(), and
            // distances come from AxisPainter.DateDifference.
            AxisScale units = Axis.bskk();
            maxDate = (int)Axis.bskw();
            minDate = (int)Axis.bsla();
            dateSpan = 0;
            if (Axis.bski() || chart.IsLegendVisible())
            {
                // With bski() or the legend flag set, the maximum is pushed one unit later before
                // the span is measured. A zero span is then still possible and is caught just
                // below.
                maxDate = AxisPainter.AddDateInterval(units, units, 1, maxDate, chart.IsEnabledFlag());
                dateSpan = AxisPainter.DateDifference(units, maxDate, minDate, Axis.GetBaseObject().IsEnabledFlag());
            }
            else
            {
                dateSpan = AxisPainter.DateDifference(units, maxDate, minDate, Axis.GetBaseObject().IsEnabledFlag());
                // Without the extra unit, a zero span is bumped to 1, so equal bounds place the
                // crossing at the start rather than failing.
                if (dateSpan == 0)
                {
                    dateSpan = 1;
                }
            }
            if (dateSpan == 0)
            {
                return 0f;
            }
            // The crossing date is truncated to the start of its period before clamping. A Max
            // kind replaces it with maxDate.
            crossDate = AxisPainter.TruncateToPeriodStart(units, (int)Axis.bskm(), chart.IsEnabledFlag());
            if (Axis.bskn() == AxisKind3.Max)
            {
                crossDate = maxDate;
            }
            if (crossDate > maxDate)
            {
                crossDate = maxDate;
            }
            else if (crossDate < minDate)
            {
                crossDate = minDate;
            }
            Axis.bsjw((double)crossDate);
            if (fromMax)
            {
                // Example: dateSpan 30, a crossing 10 units after minDate, start 0 and length 300
                // give 200 when measured from the far end, or 100 otherwise.
                position = (start + length) - (((float)AxisPainter.DateDifference(units, crossDate, minDate, Axis.GetBaseObject().IsEnabledFlag())) / ((float)dateSpan) * length);
            }
            else
            {
                position = start + (((float)AxisPainter.DateDifference(units, crossDate, minDate, Axis.GetBaseObject().IsEnabledFlag())) / ((float)dateSpan) * length);
            }
            return position;
        }
        return 0f;
    }

    /// <summary>
    /// Chooses the label placement code in Axis.bshn: 0 for Max, 1 or 2 for one side or the other
    /// of the plot depending on crossAxis.bskq(), and 3 for a Custom position that stays custom.
    /// For an Automatic crossing kind it also resets crossAxis's stored crossing through bsjw.
    /// </summary>
    internal static void ResolveLabelFitMode(ChartAxisScale Axis, ChartAxisScale crossAxis, FormatConditionList Cs, ChartTitle lorChart)
    {
        int minCount;
        int pointCount;
        ChartType2 chartType = Cs.GetConditionAt(0).aqgw();
        switch (Axis.bslb())
        {
            case LabelPosition.Max:
                {
                    // Max is final: code 0 is set without consulting the crossing axis.
                    Axis.bshn = 0;
                    return;
                }
            case LabelPosition.Min:
                {
                    // Min and Auto produce opposite codes for the same crossAxis.bskq() value, so
                    // bskq() reverses the side in both.
                    Axis.bshn = 1;
                    if (crossAxis.bskq())
                    {
                        Axis.bshn = 2;
                    }

                    break;
                }
            case LabelPosition.Auto:
                {
                    Axis.bshn = 2;
                    if (crossAxis.bskq())
                    {
                        Axis.bshn = 1;
                        return;
                    }

                    break;
                }
            case LabelPosition.Custom:
                {
                    // Custom starts at 3 and is narrowed to 1 or 2 when the crossing axis sits at
                    // an end. A Max crossing always narrows it.
                    Axis.bshn = 3;
                    if (crossAxis.bskn() == AxisKind3.Max)
                    {
                        if (!crossAxis.bskq())
                        {
                            Axis.bshn = 2;
                        }
                        else
                        {
                            Axis.bshn = 1;
                        }
                    }
                    else if (crossAxis.bskn() == AxisKind3.Automatic)
                    {
                        // An Automatic crossing kind writes crossAxis's crossing value: 0 for
                        // AutomaticByAngle/DownUp axes and radar charts, otherwise bsla(). Other
                        // axis kinds write nothing.
                        if ((crossAxis.bskj() == AxisKind5.AutomaticByAngle) || (crossAxis.bskj() == AxisKind5.DownUp))
                        {
                            crossAxis.bsjw(0.0);
                        }
                        else if ((crossAxis.bskj() == AxisKind5.Horizontal) || (crossAxis.bskj() == AxisKind5.Rotated))
                        {
                            if ((chartType == ChartType2.Radar) || (chartType == ChartType2.RadarMarkers))
                            {
                                crossAxis.bsjw(0.0);
                            }
                            else
                            {
                                crossAxis.bsjw(crossAxis.bsla());
                            }
                        }
                    }

                    if ((crossAxis.bskn() == AxisKind3.Custom) || (crossAxis.bskn() == AxisKind3.Min))
                    {
                        if (crossAxis.bskl() != AxisKind.Percentage)
                        {
                            if ((crossAxis.bskj() == AxisKind5.Horizontal) || (crossAxis.bskj() == AxisKind5.Rotated))
                            {
                                if ((Cs.GetConditionAt(0).aqgw() != ChartType2.Radar) && (Cs.GetConditionAt(0).aqgw() != ChartType2.RadarMarkers))
                                {
                                    // Same category span rule as ComputeBarPosition, running from
                                    // 1 to the point count. Only a crossing at the first category
                                    // narrows the code to 1 or 2.
                                    pointCount = GetMaxPointCount(Cs.GetInnerList());
                                    if (crossAxis.bski() || lorChart.IsLegendVisible())
                                    {
                                        pointCount++;
                                    }
                                    minCount = 1;
                                    if (pointCount <= minCount)
                                    {
                                        pointCount = 2;
                                    }
                                    double crossValue = crossAxis.bskm();
                                    if (crossAxis.bskn() == AxisKind3.Max)
                                    {
                                        crossValue = pointCount;
                                    }
                                    else if (crossAxis.bskn() == AxisKind3.Min)
                                    {
                                        crossValue = minCount;
                                    }
                                    else if (crossValue > pointCount)
                                    {
                                        crossValue = pointCount;
                                    }
                                    else if (crossValue < minCount)
                                    {
                                        crossValue = minCount;
                                    }

                                    if (!crossAxis.bskq())
                                    {
                                        if (crossValue != minCount)
                                        {
                                            // A break here leaves the switch with code 3 and skips
                                            // the minimum test below as well, because it exits the
                                            // whole case.
                                            break;
                                        }
                                        Axis.bshn = 1;
                                        return;
                                    }
                                    if (crossValue != minCount)
                                    {
                                        break;
                                    }
                                    Axis.bshn = 2;
                                    return;
                                }
                            }
                        }

                        // For other axis kinds, value or date axes, and radar charts, the crossing
                        // counts as at the start when bskm() is at or below the minimum. For
                        // StackedBarOfPie a negative minimum is raised to 0, so bsla() = -10 and
                        // bskm() = -5 give -5 ≤ 0, which narrows the code.
                        double minimum = crossAxis.bsla();
                        if ((minimum < 0.0) && (chartType == ChartType2.StackedBarOfPie))
                        {
                            minimum = 0.0;
                        }

                        if (crossAxis.bskm() <= minimum)
                        {
                            if (!crossAxis.bskq())
                            {
                                Axis.bshn = 1;
                                return;
                            }
                            Axis.bshn = 2;
                            return;
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Makes room for tick labels and the axis title according to Axis.bshn. When the secondary
    /// plot area flag is set, or the default text format flag is clear and the chart is not
    /// auto-sized, space is taken out of rect. Otherwise the chart's own row or column bounds grow
    /// instead. The band used is recorded in Axis.bidl.
    /// </summary>
    private static void ShiftPlotAreaForLabels(ChartTitle Chart, RenderContext Ca, ChartAxisScale Axis, Size tickLabelsSize, Size titleSize, ref Rectangle rect, bool horAxis)
    {
        if (horAxis)
        {
            switch (Axis.bshn)
            {
                case 1:
                    // Code 1 on a horizontal axis takes the space from the bottom of rect. In the
                    // growth branch the labels collection moves down by the same amount.
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        rect.Height -= tickLabelsSize.Height;
                        rect.Height -= titleSize.Height;
                        // Only an exact 0 is bumped to 1. A height that went negative is left as
                        // it is.
                        if (rect.Height == 0)
                        {
                            rect.Height++;
                        }
                        break;
                    }
                    Chart.GetLabelCollection().ytg.Y += tickLabelsSize.Height + titleSize.Height;
                    Chart.ColumnSpan += tickLabelsSize.Height;
                    // In the growth branches the title size is added to the chart span only when
                    // one of the azyo() values is 0.
                    if ((Axis.GetGridFormat().azyo().aoes() == 0) || (Axis.GetGridFormat().azyo().aoet() == 0))
                    {
                        Chart.ColumnSpan += titleSize.Height;
                    }
                    break;

                case 2:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        rect.Y += tickLabelsSize.Height;
                        rect.Height -= tickLabelsSize.Height;
                        rect.Y += titleSize.Height;
                        rect.Height -= titleSize.Height;
                        break;
                    }
                    Chart.ColumnIndex -= tickLabelsSize.Height;
                    Chart.ColumnSpan += tickLabelsSize.Height;
                    Chart.ColumnIndex -= titleSize.Height;
                    if ((Axis.GetGridFormat().azyo().aoes() == 0) || (Axis.GetGridFormat().azyo().aoet() == 0))
                    {
                        Chart.ColumnSpan += titleSize.Height;
                    }
                    break;
                case 3:
                    // Code 3 takes a fixed 5 px only when both the secondary plot area flag and
                    // the legend flag are set.
                    if ((Chart.GetSecondaryPlotArea().aofb() && Chart.IsLegendVisible()))
                    {
                        rect.Height -= 5;
                    }
                    break;

            }
            Axis.bidl = new Size(rect.Width, tickLabelsSize.Height + titleSize.Height);
        }
        else
        {
            switch (Axis.bshn)
            {
                case 1:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        if (!Chart.IsLegendVisible())
                        {
                            rect.X += tickLabelsSize.Width;
                            rect.Width -= tickLabelsSize.Width;
                            rect.X += titleSize.Width;
                            rect.Width -= titleSize.Width;
                            break;
                        }
                        // With the legend flag set, only the part of labels plus title that is
                        // wider than yua() is taken. A 40 px label, a 20 px title and a yua()
                        // width of 50 shift rect by 10.
                        Size size = Chart.GetLabelCollection().yua();
                        if ((tickLabelsSize.Width + titleSize.Width) > size.Width)
                        {
                            rect.X += (tickLabelsSize.Width + titleSize.Width) - size.Width;
                            rect.Width -= (tickLabelsSize.Width + titleSize.Width) - size.Width;
                            break;
                        }
                        break;
                    }
                    if (!Chart.IsLegendVisible())
                    {
                        Chart.RowIndex -= tickLabelsSize.Width;
                        Chart.RowSpan += tickLabelsSize.Width;
                        if ((Axis.GetGridFormat().azyo().aoes() == 0) || (Axis.GetGridFormat().azyo().aoet() == 0))
                        {
                            Chart.RowIndex -= titleSize.Width;
                            Chart.RowSpan += titleSize.Width;
                        }
                        break;
                    }
                    Size legendSize = Chart.GetLabelCollection().yua();
                    if ((Axis.GetGridFormat().azyo().aoes() == 0) || (Axis.GetGridFormat().azyo().aoet() == 0))
                    {
                        if ((tickLabelsSize.Width + titleSize.Width) > legendSize.Width)
                        {
                            Chart.RowIndex -= (tickLabelsSize.Width + titleSize.Width) - legendSize.Width;
                            Chart.RowSpan += (tickLabelsSize.Width + titleSize.Width) - legendSize.Width;
                        }
                        break;
                    }
                    // When the title does not qualify, only the tick labels are compared with the
                    // yua() width.
                    if (tickLabelsSize.Width > legendSize.Width)
                    {
                        Chart.RowIndex -= tickLabelsSize.Width - legendSize.Width;
                        Chart.RowSpan += tickLabelsSize.Width - legendSize.Width;
                    }
                    break;
                case 2:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        rect.Width -= tickLabelsSize.Width;
                        rect.Width -= titleSize.Width;
                        break;
                    }
                    Chart.RowSpan += tickLabelsSize.Width;
                    if ((Axis.GetGridFormat().azyo().aoes() == 0) || (Axis.GetGridFormat().azyo().aoet() == 0))
                    {
                        Chart.RowSpan += titleSize.Width;
                    }
                    break;
                case 3:
                    break;

            }
            Axis.bidl = new Size(tickLabelsSize.Width + titleSize.Width, rect.Height);
        }
    }

    /// <summary>
    /// When the default text format flag is clear, pulls the chart's row and column bounds back
    /// inside its Width and Height. rect moves with them, so its position relative to the chart is
    /// kept.
    /// </summary>
    private static void ClampPlotAreaToChart(ChartTitle Chart, ref Rectangle rect)
    {
        if (!Chart.GetDefaultTextFormat().aofb())
        {
            int deviation;
            if (Chart.RowIndex < 0)
            {
                // A negative RowIndex is folded into rect. RowIndex -15 with rect.X 20 becomes
                // RowIndex 0 with rect.X 35.
                int shiftedX = rect.X - Chart.RowIndex;
                Chart.RowIndex = 0;
                rect.X = shiftedX;
            }

            if ((Chart.RowIndex + Chart.RowSpan) > ((ChartElement)Chart).Width)
            {
                deviation = (Chart.RowIndex + Chart.RowSpan) - ((ChartElement)Chart).Width;
                // Width 500, RowIndex 30 and RowSpan 490 overflow by 20, which is less than 30, so
                // both shift left by 20. A RowSpan of 560 overflows by 90, so RowIndex drops to 0
                // and the remaining 60 is cut from RowSpan and rect.Width.
                if (deviation < Chart.RowIndex)
                {
                    Chart.RowIndex -= deviation;
                    rect.X -= deviation;
                }
                else
                {
                    int resetX = rect.X - Chart.RowIndex;
                    Chart.RowIndex = 0;
                    rect.X = resetX;
                    deviation = (Chart.RowIndex + Chart.RowSpan) - ((ChartElement)Chart).Width;
                    Chart.RowSpan -= deviation;
                    rect.Width -= deviation;
                }
            }

            if (Chart.ColumnIndex < 0)
            {
                int shiftedY = rect.Y - Chart.ColumnIndex;
                Chart.ColumnIndex = 0;
                rect.Y = shiftedY;
            }

            // Overflow at the bottom is always removed from the span. Unlike the horizontal case,
            // nothing is shifted up.
            if ((Chart.ColumnIndex + Chart.ColumnSpan) > ((ChartElement)Chart).Height)
            {
                deviation = (Chart.ColumnIndex + Chart.ColumnSpan) - ((ChartElement)Chart).Height;
                Chart.ColumnSpan -= deviation;
                rect.Height -= deviation;
            }
        }
    }

    /// <summary>
    /// Reserves space for tick labels plus majorMargin according to the placement code. On
    /// horizontal axes this means label width along X, otherwise label height along Y. Space comes
    /// from rect or from the chart bounds under the same flag test as ShiftPlotAreaForLabels. The
    /// placement can never shrink rect below a quarter of its starting width or height.
    /// </summary>
    private static void ApplyLabelOffsets(ChartTitle Chart, RenderContext Ca, ChartAxisScale Axis, Size tickLabelsSize, int majorMargin, ref Rectangle rect, bool horAxis, bool vertical)
    {
        // Floor ratio for the shrunken rect. A 400 px width cut to 80 is raised back to 100.
        float minRatio = 0.25f;
        Rectangle rectangle = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
        if (horAxis)
        {
            switch (Axis.bshn)
            {
                case 1:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        if (!Chart.IsLegendVisible())
                        {
                            rect.X += tickLabelsSize.Width + majorMargin;
                            rect.Width -= tickLabelsSize.Width + majorMargin;
                        }
                        else
                        {
                            Size legendSize = Chart.GetLabelCollection().yua();
                            if ((tickLabelsSize.Width + majorMargin) > legendSize.Width)
                            {
                                rect.X += (tickLabelsSize.Width + majorMargin) - legendSize.Width;
                                rect.Width -= (tickLabelsSize.Width + majorMargin) - legendSize.Width;
                            }
                        }
                    }
                    else if (!Chart.IsLegendVisible())
                    {
                        Chart.RowIndex -= tickLabelsSize.Width + majorMargin;
                        Chart.RowSpan += tickLabelsSize.Width + majorMargin;
                    }
                    else
                    {
                        Size legendBounds = Chart.GetLabelCollection().yua();
                        if ((tickLabelsSize.Width + majorMargin) > legendBounds.Width)
                        {
                            Chart.RowIndex -= (tickLabelsSize.Width + majorMargin) - legendBounds.Width;
                            Chart.RowSpan += (tickLabelsSize.Width + majorMargin) - legendBounds.Width;
                        }
                    }
                    break;

                case 2:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        rect.Width -= tickLabelsSize.Width + majorMargin;
                    }
                    else
                    {
                        Chart.RowSpan += tickLabelsSize.Width + majorMargin;
                    }
                    break;

                case 3:
                    // Code 3 delegates to ScaleLabelBounds, which sizes the space from where the
                    // crossing falls rather than from the full label width.
                    ScaleLabelBounds(AxisPainter.SelectAxisForType(Axis), ref rect, horAxis, tickLabelsSize, majorMargin);
                    break;

            }
            Axis.bidl = new Size(tickLabelsSize.Width + majorMargin, rect.Height);
            if (rect.Width < ((int)(rectangle.Width * minRatio)))
            {
                rect.Width = (int)(rectangle.Width * minRatio);
            }
        }
        else
        {
            // With the legend flag set on a non-Percentage axis, the labels are dropped entirely:
            // code 0, no tick marks and no margin. No case below matches, so nothing is reserved.
            if (Chart.IsLegendVisible() && (Axis.bskl() != AxisKind.Percentage))
            {
                Axis.bshn = 0;
                Axis.bsjs(TickMarkType2.None);
                Axis.bskc(TickMarkType2.None);
                majorMargin = 0;
            }
            int placement = Axis.bshn;
            // OfPie charts with bske() set are treated as code 1 here without writing that code
            // back to bshn.
            if ((Chart.GetChartKind() == ChartType2.OfPie) && Axis.bske())
            {
                placement = 1;
            }
            switch (placement)
            {
                case 1:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()) || Chart.bugm)
                    {
                        rect.Height -= tickLabelsSize.Height + majorMargin;
                    }
                    else
                    {
                        Chart.ColumnSpan += tickLabelsSize.Height + majorMargin;
                        if (Chart.IsLegendVisible())
                        {
                            // Space left below the plot inside the chart height. If it is at least
                            // the needed amount, Math.Max gives 0 and the labels collection stays
                            // put. Needing 30 with 10 free moves it down by 20.
                            int freeSpace = (((ChartElement)Chart).Height - Chart.ColumnIndex) - Chart.ColumnSpan;
                            if (freeSpace >= (tickLabelsSize.Height + majorMargin))
                            {
                                Chart.GetLabelCollection().ytg.Y += Math.Max(0, (tickLabelsSize.Height + majorMargin) - freeSpace);
                            }
                            else
                            {
                                Chart.GetLabelCollection().ytg.Y += (tickLabelsSize.Height + majorMargin) - freeSpace;
                            }

                        }
                    }
                    break;

                case 2:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        if (Chart.IsLegendVisible() && (Axis.bskl() == AxisKind.Percentage))
                        {
                            rect.Y += tickLabelsSize.Height + majorMargin;
                            // The legend-plus-Percentage case takes an extra 8 px from the height.
                            rect.Height -= (tickLabelsSize.Height + majorMargin) + 8;
                        }
                        else
                        {
                            rect.Y += tickLabelsSize.Height + majorMargin;
                            rect.Height -= tickLabelsSize.Height + majorMargin;

                            if (Axis.bidm != null)
                            {
                                // When bidm is set, a further 10 px per unit of bsll() comes off
                                // the height.
                                rect.Height -= Axis.bsll() * 10;
                            }
                        }
                    }
                    else if (Chart.IsLegendVisible() && (Axis.bskl() == AxisKind.Percentage))
                    {
                        Chart.ColumnIndex -= tickLabelsSize.Height + majorMargin;
                        Chart.ColumnSpan += (tickLabelsSize.Height + majorMargin) + 8;
                    }
                    else
                    {
                        Chart.ColumnIndex -= tickLabelsSize.Height + majorMargin;
                        Chart.ColumnSpan += tickLabelsSize.Height + majorMargin;
                    }
                    break;

                case 3:
                    if (Chart.GetSecondaryPlotArea().aofb() || (!Chart.GetDefaultTextFormat().aofb() && !Chart.IsAutoSizedFlag()))
                    {
                        if (Chart.IsLegendVisible() && (Axis.bskl() == AxisKind.Percentage))
                        {
                            rect.Height -= 8;
                        }
                        else
                        {
                            ScaleLabelBounds(AxisPainter.SelectAxisForType(Axis), ref rect, horAxis, tickLabelsSize, majorMargin);
                        }
                    }
                    else if (Chart.IsLegendVisible() && (Axis.bskl() == AxisKind.Percentage))
                    {
                        Chart.ColumnSpan += 8;
                    }
                    else
                    {
                        ScaleLabelBounds(AxisPainter.SelectAxisForType(Axis), ref rect, horAxis, tickLabelsSize, majorMargin);
                    }
                    break;

            }
            Axis.bidl = new Size(rect.Width, tickLabelsSize.Height + majorMargin);
            if (rect.Height < ((int)(rectangle.Height * minRatio)))
            {
                rect.Height = (int)(rectangle.Height * minRatio);
            }
        }
    }

    /// <summary>
    /// Takes space for labels only where they overflow the gap between the crossing point and the
    /// start of the axis. Rotated axes use widths and RowIndex/RowSpan, others use heights and
    /// ColumnIndex/ColumnSpan. rect is trimmed when the secondary plot area flag is set, otherwise
    /// the chart bounds grow. bskq() decides which end the space is taken from.
    /// </summary>
    internal static void ScaleLabelBounds(ChartAxisScale Title, ref Rectangle rect, bool rotated, Size titleSize, int titleMargin)
    {
        ChartTitle chart = Title.GetBaseObject();

        // Label size plus margin on both dimensions gives the room the labels need.
        Size bufferSize = RectangleHelper.vca(titleSize);
        bufferSize.Width += titleMargin;
        bufferSize.Height += titleMargin;

        float capacity = rect.Height;
        if (rotated)
        {
            capacity = rect.Width;
        }
        double crossValue = Title.bskp() ? Title.bsjt(Title.bskm()) : Title.bskm();
        double maxValue = Title.bskp() ? Title.bsjt(Title.bskw()) : Title.bskw();
        double minValue = Title.bskp() ? Title.bsjt(Title.bsla()) : Title.bsla();
        if (Title.bskn() == AxisKind3.Max)
        {
            crossValue = maxValue;
        }
        else if (Title.bskn() == AxisKind3.Min)
        {
            crossValue = minValue;
        }
        else
        {
            if (crossValue > maxValue)
            {
                crossValue = maxValue;
            }
            if (crossValue < minValue)
            {
                crossValue = minValue;
            }
        }
        // Distance in pixels from the axis start to the crossing. A crossing at 10% of a 400 px
        // capacity gives 40.
        float offset = (float)(((crossValue - minValue) / (maxValue - minValue)) * capacity);

        if (rotated)
        {
            Rectangle original = RectangleHelper.vca(rect);
            // The loop runs exactly twice. Each pass starts again from the original rectangle and
            // uses an offset rescaled to the width the previous pass left, so the shortfall
            // reflects the shrunken area. The chart's row bounds are restored at the start of
            // each pass, so any growth applied to RowIndex or RowSpan counts only once.
            int originalRowIndex = chart.RowIndex;
            // With a 60 px buffer and an offset of 40, the first pass finds a shortfall of 20 and
            // cuts Width from 400 to 380. The offset then rescales to 40·380/400 = 38, so the
            // final pass applies a shortfall of 22.
            int originalRowSpan = chart.RowSpan;
            for (int i = 2; i > 0; i--)
            {
                rect = new Rectangle(original.X, original.Y, original.Width, original.Height);
                chart.RowIndex = originalRowIndex;
                chart.RowSpan = originalRowSpan;
                // The cast truncates, so fractional shortfalls below 1 take no space.
                int shortfall = (int)(bufferSize.Width - offset);
                if (shortfall > 0)
                {
                    if (chart.GetSecondaryPlotArea().aofb())
                    {
                        if (Title.bskq())
                        {
                            rect.Width -= shortfall;
                        }
                        else
                        {
                            rect.X += shortfall;
                            rect.Width -= shortfall;
                        }
                    }
                    else if (Title.bskq())
                    {
                        chart.RowSpan += shortfall;
                    }
                    else
                    {
                        chart.RowIndex -= shortfall;
                        chart.RowSpan += shortfall;
                    }
                }
                offset = rect.Width * offset / original.Width;
            }
        }
        else
        {
            // Same two-pass scheme on heights and the column bounds. Here bskq() chooses trimming
            // from the top (moving Y) versus from the bottom.
            Rectangle original = RectangleHelper.vca(rect);
            int originalColumnIndex = chart.ColumnIndex;
            int originalColumnSpan = chart.ColumnSpan;
            for (int i = 2; i > 0; i--)
            {
                rect = new Rectangle(original.X, original.Y, original.Width, original.Height);
                chart.ColumnIndex = originalColumnIndex;
                chart.ColumnSpan = originalColumnSpan;
                int shortfall = (int)(bufferSize.Height - offset);
                if (shortfall > 0)
                {
                    if (chart.GetSecondaryPlotArea().aofb())
                    {
                        if (Title.bskq())
                        {
                            rect.Y += shortfall;
                            rect.Height -= shortfall;
                        }
                        else
                        {
                            rect.Height -= shortfall;
                        }

                    }
                    else if (Title.bskq())
                    {
                        chart.ColumnIndex -= shortfall;
                        chart.ColumnSpan += shortfall;
                    }
                    else
                    {
                        chart.ColumnSpan += shortfall;
                    }
                }
                offset = rect.Height * offset / original.Height;
            }
        }
    }
}
