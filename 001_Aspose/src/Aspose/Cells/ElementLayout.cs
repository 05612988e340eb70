/*
 * Sizes and places the plot box of a 3D chart, then paints its back walls, floor and wall
 * gridlines. LayoutElement turns the chart area, the gap and rotation angles and the per-cent
 * width, margin, padding and spacing settings into extents and an anchor point, stored through the
 * chart's header-text object. DrawFaces takes eight corner points from
 * ErrorBarDrawer.BuildShapePoints, fills and outlines the visible faces, and hands a six-point set
 * per axis to DrawWallGridLines. Both entry points do nothing for pie 3D charts. DrawFaces and
 * GetCrossingOffset read extents back from that same header-text object.
 */
namespace Aspose.Cells;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal struct ElementLayout
{
    /// <summary>
    /// Computes the plot box from the chart settings and returns nothing; every result goes to the
    /// header-text object through its alq* setters. isXAxis swaps the formulas, and the hidden-flag
    /// branch returns early with its own scaling rules.
    /// </summary>
    internal static void LayoutElement(ChartTitle chart, Rectangle chartArea, bool isXAxis)
    {
        if (IsPie3DChart(chart))
        {
            return;
        }

        // The settings are per cents, so a stored 150 becomes 1.5 and a stored 50 becomes 0.5.
        var num = (double)chart.GetMinWidth() / 100.0;
        var num2 = (double)chart.GetMargin() / 100.0;
        var num3 = (double)chart.GetPaddingTop() / 100.0;
        // num4 ends up as a slot count: either the canvas wdh() value or, for a time-scale axis, a
        // span from AxisPainter.DateDifference. It then scales the depth ratio num6.
        var num4 = 0;
        var actual = chart.GetCanvas().wdh();
        var num5 = chart.GetCanvas().Count;
        // For the stacked types listed in IsStackedType, the series count is forced to 1 whatever
        // the canvas holds.
        if (IsStackedType(chart.GetChartKind()))
        {
            num5 = 1;
        }
        if (chart.GetPrimaryAxis().bskl() == AxisKind.TimeScale)
        {
            if (IsArea3DType(chart.GetChartKind()))
            {
                if (chart.GetPrimaryAxis().bski() || chart.IsLegendVisible())
                {
                    num4 = AxisPainter.DateDifference(chart.GetPrimaryAxis().bskk(), (int)chart.GetPrimaryAxis().bskw(), (int)chart.GetPrimaryAxis().bsla(), chart.IsEnabledFlag()) + 1;
                    // Only this branch caps the date count at wdh(); for example, a span of 40
                    // with wdh() of 31 gives 31.
                    if (num4 > actual)
                    {
                        num4 = actual;
                    }
                }
                else
                {
                    num4 = AxisPainter.DateDifference(chart.GetPrimaryAxis().bskk(), (int)chart.GetPrimaryAxis().bskw(), (int)chart.GetPrimaryAxis().bsla(), chart.IsEnabledFlag());
                    if (num4 == 0)
                    {
                        num4 = 1;
                    }
                }
            }
            else
            {
                num4 = AxisPainter.DateDifference(chart.GetPrimaryAxis().bskk(), (int)chart.GetPrimaryAxis().bskw(), (int)chart.GetPrimaryAxis().bsla(), chart.IsEnabledFlag()) + 1;
            }
        }
        else if (IsArea3DType(chart.GetChartKind()))
        {
            if (chart.GetPrimaryAxis().bski() || chart.IsLegendVisible())
            {
                num4 = actual;
            }
            else
            {
                // These types use one slot fewer than wdh() here: a wdh() of 5 gives 4, and a
                // wdh() of 1 gives 0, which is raised to 1.
                num4 = actual - 1;
                if (num4 == 0)
                {
                    num4 = 1;
                }
            }
        }
        else
        {
            num4 = actual;
        }
        var num6 = 0.0;
        // num6 is the ratio every size formula below divides by. Non-special example: 4 slots, 2
        // series, padding 0.5, width 1.5 and margin 1.0 give 4 × 2.5 / (1.5 + 1.5) ≈ 3.33. For a
        // type listed in IsSpecialElement, the same inputs give 4 / (2 × 1.5) ≈ 1.33.
        num6 = !IsSpecialElement(chart) ? (double)num4 * ((double)num5 + num3) / (num + (num2 * num)) : (double)num4 / ((double)num5 * num);
        // num7 is |sin(gap)| with the gap in degrees, so 15 gives about 0.259. num9 below is
        // sin(rotation mod 180), so 200 gives sin 20° ≈ 0.342. For a non-negative rotation the
        // angle lies in 0..179, so num9 is never negative.
        var num7 = Math.Abs(Math.Sin((double)chart.GetGap() * Math.PI / 180.0));
        var num8 = chart.GetRotation() % 180;
        var num9 = Math.Sin((double)num8 * Math.PI / 180.0);
        // With the hidden flag set, num10 is 0.67 for a single-series column 3D type, 0.65 for
        // area 3D types without a legend, and 1 otherwise. After fitting, alqv is reset to alqx()
        // × num10.
        if (chart.IsHiddenFlag())
        {
            var num10 = 1f;
            if (chart.GetCanvas().Count == 1 && (chart.GetChartKind() == ChartType2.Column3D || chart.GetChartKind() == ChartType2.ConicalColumn3D || chart.GetChartKind() == ChartType2.CylindricalColumn3D || chart.GetChartKind() == ChartType2.PyramidColumn3D))
            {
                num10 = 0.67f;
            }
            else if (chart.GetChartKind() == ChartType2.Area3D || chart.GetChartKind() == ChartType2.Area3D100PercentStacked || chart.GetChartKind() == ChartType2.Area3DStacked)
            {
                if (!chart.IsLegendVisible())
                {
                    num10 = 0.65f;
                }
            }
            var num11 = 0.0;
            var num12 = 0.0;
            var num13 = 0.0;
            var num14 = 0.0;
            // Two candidates are built: num11 from the rotation term num9 and num13 from the gap
            // term num7. num12 and num14 scale each by Height/Width.
            if (!isXAxis)
            {
                num11 = (double)chartArea.Width / (1.0 + num9 / num6);
                num13 = (double)chartArea.Height * (double)chartArea.Width / ((double)chartArea.Width * num7 / num6 + (double)chartArea.Height);
            }
            else
            {
                num11 = (double)chartArea.Width * (double)chartArea.Width / ((double)chartArea.Height * num9 / num6 + (double)chartArea.Width);
                num13 = (double)chartArea.Width / (1.0 + num7 / num6);
            }
            num12 = num11 * (double)chartArea.Height / (double)chartArea.Width;
            num14 = num13 * (double)chartArea.Height / (double)chartArea.Width;
            // The pair with the smaller scaled value wins. Example, not X axis, 400×300 area, num6
            // 1, num9 0.5, num7 0.25: num11 = 400/1.5 ≈ 266.7 and num12 = 200; num13 =
            // 120000/(100+300) = 300 and num14 = 225. Since 200 < 225, the first pair is used.
            if (num12 < num14)
            {
                chart.GetHeaderText().alqt((float)num11);
                chart.GetHeaderText().alqv((float)num12);
            }
            else
            {
                chart.GetHeaderText().alqt((float)num13);
                chart.GetHeaderText().alqv((float)num14);
            }
            chart.GetHeaderText().alqv(chart.GetHeaderText().alqx() * num10);
            // alqu gets the extent read back, divided by num6: alqv() when isXAxis is false,
            // alqx() when true. For example, 200 / 3.33 ≈ 60.
            chart.GetHeaderText().alqu(!isXAxis ? (float)(chart.GetHeaderText().alqv() / num6) : (float)(chart.GetHeaderText().alqx() / num6));
            if (chart.IsLegendVisible())
            {
                chart.GetHeaderText().alqv(chart.GetHeaderText().alqx() - chart.GetLabelCollection().ytg.Height);
            }
            // The box is centred horizontally by alqv() and vertically by alqx(), and the Y anchor
            // is the lower edge of the centred box. Example: Y 0, height 300 and alqx() 200 give 0
            // + 300 − 50 = 250.
            chart.GetHeaderText().alqr((float)chartArea.X + (float)(chartArea.Width - chart.GetHeaderText().alqv()) / 2f);
            chart.GetHeaderText().alqs((float)chartArea.Y + (float)chartArea.Height - (float)(chartArea.Height - chart.GetHeaderText().alqx()) / 2f);
            return;
        }
        var num15 = (double)chart.GetSpacing() / 100.0;
        if (chart.GetCanvas().Count == 1 && (chart.GetChartKind() == ChartType2.Column3D || chart.GetChartKind() == ChartType2.ConicalColumn3D || chart.GetChartKind() == ChartType2.CylindricalColumn3D || chart.GetChartKind() == ChartType2.PyramidColumn3D))
        {
            num15 *= 0.67f;
        }
        else if (chart.GetChartKind() == ChartType2.Area3D || chart.GetChartKind() == ChartType2.Area3D100PercentStacked || chart.GetChartKind() == ChartType2.Area3DStacked)
        {
            num15 *= 0.65f;
        }
        else if (chart.GetChartKind() == ChartType2.Line3D)
        {
            num15 *= 0.65f;
        }
        var num16 = 0.0;
        var num17 = 0.0;
        var num18 = 0.0;
        var num19 = 0.0;
        // num16 and num18 are candidate extents. num17 and num19 come from them by multiplying by
        // num15 when isXAxis is false, or dividing when true. Example, not X axis, 400×300, num6
        // 1, num9 0.5, num7 0.25, num15 0.5: num16 ≈ 266.7 gives num17 ≈ 133.3, and num18 =
        // 300/0.75 = 400 gives num19 = 200. Since 133.3 < 200, num16 and num17 are used.
        if (!isXAxis)
        {
            num16 = (double)chartArea.Width / (1.0 + num9 / num6);
            num18 = (double)chartArea.Height / (num15 + num7 / num6);
        }
        else
        {
            num16 = (double)chartArea.Width / (1.0 + num9 / num6 / num15);
            num18 = (double)chartArea.Height * num15 / (1.0 + num7 / num6);
        }

        if (!isXAxis)
        {
            num17 = num16 * num15;
            num19 = num18 * num15;
        }
        else
        {
            num17 = num16 / num15;
            num19 = num18 / num15;
        }
        if (num17 < num19)
        {
            chart.GetHeaderText().alqt((float)num16);
            chart.GetHeaderText().alqv((float)num17);
        }
        else
        {
            chart.GetHeaderText().alqt((float)num18);
            chart.GetHeaderText().alqv((float)num19);
        }
        chart.GetHeaderText().alqu(!isXAxis ? (float)(chart.GetHeaderText().alqv() / num6) : (float)(chart.GetHeaderText().alqx() / num6));
        chart.GetHeaderText().alqr((float)chartArea.X + (float)(chartArea.Width - chart.GetHeaderText().alqv()) / 2f);
        // chartArea.Bottom equals Y + Height, so this anchor matches the hidden-flag branch.
        chart.GetHeaderText().alqs((float)chartArea.Bottom - (float)(chartArea.Height - chart.GetHeaderText().alqx()) / 2f);
    }

    /// <summary>
    /// Lists the stacked and 100-per-cent stacked 3D bar, column, cone, cylinder and pyramid types.
    /// Any other type, including the area 3D stacked types, returns false.
    /// </summary>
    private static bool IsStackedType(ChartType2 chartType)
    {
        switch (chartType)
        {
            default:
                return false;
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.Column3DStacked:
            case ChartType2.Column3D100PercentStacked:
            case ChartType2.ConeStacked:
            case ChartType2.Cone100PercentStacked:
            case ChartType2.ConicalBarStacked:
            case ChartType2.ConicalBar100PercentStacked:
            case ChartType2.CylinderStacked:
            case ChartType2.Cylinder100PercentStacked:
            case ChartType2.CylindricalBarStacked:
            case ChartType2.CylindricalBar100PercentStacked:
            case ChartType2.PyramidStacked:
            case ChartType2.Pyramid100PercentStacked:
            case ChartType2.PyramidBarStacked:
            case ChartType2.PyramidBar100PercentStacked:
                return true;
        }
    }

    /// <summary>
    /// Line3D is grouped with the area 3D types here, so it shares their slot-count rules in
    /// LayoutElement.
    /// </summary>
    private static bool IsArea3DType(ChartType2 charttype)
    {
        if (charttype == ChartType2.Area3D || charttype == ChartType2.Area3DStacked || charttype == ChartType2.Area3D100PercentStacked || charttype == ChartType2.Line3D)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Paints the walls, floor, gridlines and crossing line. It returns at once for pie 3D charts
    /// and when the secondary plot area's aofg() is true.
    /// </summary>
    internal static void DrawFaces(RenderContext point, ChartTitle chart, bool isXAxis)
    {
        if (IsPie3DChart(chart) || chart.GetSecondaryPlotArea().aofg())
        {
            return;
        }
        var array = ErrorBarDrawer.BuildShapePoints(chart);
        // All eight corners from BuildShapePoints are appended to the header-text alqp list, so
        // each call adds eight more.
        for (var i = 0; i <= 7; i++)
        {
            var value = new PointF(array[i].X, array[i].Y);
            chart.GetHeaderText().alqp.Add(value);
        }
        // array2 is refilled for each axis. Entries 0 and 1 give the direction and length of the
        // axis; entries 0, 2 and 4 are the bases from which each gridline is drawn as two joined
        // segments (see DrawWallGridLines).
        var array2 = new PointF[6];
        DrawingUtils.ProcessPoints(array2);
        // Two faces are filled with this 0.7 value passed to bxdv; the third, drawn through
        // GetNoteText, calls bxdv without it.
        var fillAlpha = 0.7f;
        if (isXAxis)
        {
            // In the X-axis layout, any gap of zero or more fills face 0-3-7-4 through the legend
            // element. The other branch fills its face only for a gap strictly above zero.
            if (chart.GetGap() >= 0)
            {
                var graphicsPath2 = new GraphicsPath();
                var points3 = new PointF[4] { array[0], array[3], array[7], array[4] };
                graphicsPath2.AddPolygon(points3);
                chart.GetLegendElement().cajz().bxdv(graphicsPath2, fillAlpha);
                graphicsPath2.Dispose();
            }
            var graphicsPath3 = new GraphicsPath();
            var points2 = new PointF[4] { array[0], array[1], array[2], array[3] };
            graphicsPath3.AddPolygon(points2);
            chart.GetFooterText().abmo().bxdv(graphicsPath3, fillAlpha);
            var graphicsPath4 = new GraphicsPath();
            var points5 = new PointF[4] { array[2], array[3], array[7], array[6] };
            graphicsPath4.AddPolygon(points5);
            chart.GetNoteText().abmo().bxdv(graphicsPath4);
            // When an axis's bskq() is true, the first two points of each pair are swapped, so
            // gridlines are measured from the opposite end of the wall.
            if (!chart.GetTitleAxis().bskq())
            {
                array2[0] = array[0];
                array2[1] = array[1];
                array2[2] = array[3];
                array2[3] = array[2];
                array2[4] = array[7];
                array2[5] = array[6];
            }
            else
            {
                array2[0] = array[1];
                array2[1] = array[0];
                array2[2] = array[2];
                array2[3] = array[3];
                array2[4] = array[6];
                array2[5] = array[7];
            }
            DrawWallGridLines(point, chart.GetTitleAxis(), array2);
            if (!chart.GetPrimaryAxis().bskq())
            {
                array2[0] = array[0];
                array2[1] = array[4];
                array2[2] = array[3];
                array2[3] = array[7];
                array2[4] = array[2];
                array2[5] = array[6];
            }
            else
            {
                array2[0] = array[4];
                array2[1] = array[0];
                array2[2] = array[7];
                array2[3] = array[3];
                array2[4] = array[6];
                array2[5] = array[2];
            }
            DrawWallGridLines(point, chart.GetPrimaryAxis(), array2);
            // The two wall paths are outlined after the gridlines and the floor outline, so those
            // outlines lie on top. The paths are disposed only after that.
            DrawFloorOutline(point, chart, array, isXAxis);
            chart.GetNoteText().abmn().aohy(graphicsPath4);
            chart.GetFooterText().abmn().aohy(graphicsPath3);
            graphicsPath4.Dispose();
            graphicsPath3.Dispose();
        }
        else
        {
            GraphicsPath graphicsPath5 = null;
            GraphicsPath graphicsPath6 = null;
            if (chart.GetGap() > 0)
            {
                var graphicsPath7 = new GraphicsPath();
                var points6 = new PointF[4] { array[0], array[1], array[2], array[3] };
                graphicsPath7.AddPolygon(points6);
                chart.GetLegendElement().cajz().bxdv(graphicsPath7, fillAlpha);
                graphicsPath7.Dispose();
            }
            // A rotation below 180 uses face 0-3-7-4 as the side wall. From 180 on, face 1-2-6-5
            // is used, and the title-axis point set shifts to match.
            if (chart.GetRotation() < 180)
            {
                graphicsPath6 = new GraphicsPath();
                var points7 = new PointF[4] { array[0], array[3], array[7], array[4] };
                graphicsPath6.AddPolygon(points7);
                chart.GetFooterText().abmo().bxdv(graphicsPath6, fillAlpha);
                graphicsPath5 = new GraphicsPath();
                var points8 = new PointF[4] { array[2], array[3], array[7], array[6] };
                graphicsPath5.AddPolygon(points8);
                chart.GetNoteText().abmo().bxdv(graphicsPath5);
                if (!chart.GetTitleAxis().bskq())
                {
                    array2[0] = array[0];
                    array2[1] = array[4];
                    array2[2] = array[3];
                    array2[3] = array[7];
                    array2[4] = array[2];
                    array2[5] = array[6];
                }
                else
                {
                    array2[0] = array[4];
                    array2[1] = array[0];
                    array2[2] = array[7];
                    array2[3] = array[3];
                    array2[4] = array[6];
                    array2[5] = array[2];
                }
                DrawWallGridLines(point, chart.GetTitleAxis(), array2);
                if (!chart.GetPrimaryAxis().bskq())
                {
                    array2[0] = array[0];
                    array2[1] = array[1];
                    array2[2] = array[3];
                    array2[3] = array[2];
                    array2[4] = array[7];
                    array2[5] = array[6];
                }
                else
                {
                    array2[0] = array[1];
                    array2[1] = array[0];
                    array2[2] = array[2];
                    array2[3] = array[3];
                    array2[4] = array[6];
                    array2[5] = array[7];
                }
                DrawWallGridLines(point, chart.GetPrimaryAxis(), array2);
                // Outside the X-axis layout the category axis also gets gridlines, giving three
                // sets instead of two.
                if (!chart.GetCategoryAxis().bskq())
                {
                    array2[0] = array[1];
                    array2[1] = array[2];
                    array2[2] = array[0];
                    array2[3] = array[3];
                    array2[4] = array[4];
                    array2[5] = array[7];
                }
                else
                {
                    array2[0] = array[2];
                    array2[1] = array[1];
                    array2[2] = array[3];
                    array2[3] = array[0];
                    array2[4] = array[7];
                    array2[5] = array[4];
                }
                DrawWallGridLines(point, chart.GetCategoryAxis(), array2);
                DrawFloorOutline(point, chart, array, isXAxis);
                chart.GetNoteText().abmn().aohy(graphicsPath5);
                chart.GetFooterText().abmn().aohy(graphicsPath6);
                graphicsPath5.Dispose();
                graphicsPath6.Dispose();
            }
            else
            {
                graphicsPath6 = new GraphicsPath();
                var points9 = new PointF[4] { array[1], array[2], array[6], array[5] };
                graphicsPath6.AddPolygon(points9);
                chart.GetFooterText().abmo().bxdv(graphicsPath6, fillAlpha);
                graphicsPath5 = new GraphicsPath();
                var points10 = new PointF[4] { array[2], array[3], array[7], array[6] };
                graphicsPath5.AddPolygon(points10);
                chart.GetNoteText().abmo().bxdv(graphicsPath5);
                if (!chart.GetTitleAxis().bskq())
                {
                    array2[0] = array[1];
                    array2[1] = array[5];
                    array2[2] = array[2];
                    array2[3] = array[6];
                    array2[4] = array[3];
                    array2[5] = array[7];
                }
                else
                {
                    array2[0] = array[5];
                    array2[1] = array[1];
                    array2[2] = array[6];
                    array2[3] = array[2];
                    array2[4] = array[7];
                    array2[5] = array[3];
                }
                DrawWallGridLines(point, chart.GetTitleAxis(), array2);
                if (!chart.GetPrimaryAxis().bskq())
                {
                    array2[0] = array[0];
                    array2[1] = array[1];
                    array2[2] = array[3];
                    array2[3] = array[2];
                    array2[4] = array[7];
                    array2[5] = array[6];
                }
                else
                {
                    array2[0] = array[1];
                    array2[1] = array[0];
                    array2[2] = array[2];
                    array2[3] = array[3];
                    array2[4] = array[6];
                    array2[5] = array[7];
                }
                DrawWallGridLines(point, chart.GetPrimaryAxis(), array2);
                if (!chart.GetCategoryAxis().bskq())
                {
                    array2[0] = array[1];
                    array2[1] = array[2];
                    array2[2] = array[0];
                    array2[3] = array[3];
                    array2[4] = array[4];
                    array2[5] = array[7];
                }
                else
                {
                    array2[0] = array[2];
                    array2[1] = array[1];
                    array2[2] = array[3];
                    array2[3] = array[0];
                    array2[4] = array[7];
                    array2[5] = array[4];
                }
                DrawWallGridLines(point, chart.GetCategoryAxis(), array2);
                DrawFloorOutline(point, chart, array, isXAxis);
                chart.GetNoteText().abmn().aohy(graphicsPath5);
                chart.GetFooterText().abmn().aohy(graphicsPath6);
                graphicsPath5.Dispose();
                graphicsPath6.Dispose();
            }
        }
        // A non-zero crossing offset draws one line with the primary axis format. In the X-axis
        // layout it runs vertically from corner 2 of the rotated quad; otherwise it runs from
        // corner 2 to corner 3, shifted up by the offset.
        var offset = GetCrossingOffset(chart.GetTitleAxis(), isXAxis);
        if (offset != 0)
        {
            var array3 = ChartLayoutEngine.GetRotatedCornersQuad(chart);
            if (isXAxis)
            {
                chart.GetPrimaryAxis().GetFormatOne().aohy(array3[2].X + offset, array3[2].Y, array3[2].X + offset, array3[2].Y - chart.GetHeaderText().alqx());
            }
            else
            {
                chart.GetPrimaryAxis().GetFormatOne().aohy(array3[2].X, array3[2].Y - offset, array3[3].X, array3[3].Y - offset);
            }
        }
    }

    /// <summary>
    /// Turns the axis's bskm() value into a pixel distance: its share of the bsla()..bskw() range
    /// times the extent alqx(), or alqv() for isXAxis. With bskp() true, each value goes through
    /// bsjt first; with bskq() true, the share is measured from bskw(). Example: range 0..100,
    /// bskm() 25 and extent 200 give 25/100 × 200 = 50. The int cast truncates toward zero.
    /// </summary>
    private static int GetCrossingOffset(ChartAxisScale axis, bool isXAxis)
    {
        var axisChart = axis.GetBaseObject();
        var num = axis.bskp() ? axis.bsjt(axis.bskm()) : axis.bskm();
        var num2 = axis.bskp() ? axis.bsjt(axis.bskw()) : axis.bskw();
        var num3 = axis.bskp() ? axis.bsjt(axis.bsla()) : axis.bsla();
        num = !axis.bskq() ? num - num3 : num2 - num;
        var actual = axisChart.GetHeaderText().alqx();
        if (isXAxis)
        {
            actual = axisChart.GetHeaderText().alqv();
        }
        return (int)(num / (num2 - num3) * (double)actual);
    }

    private static void DrawFloorOutline(RenderContext point, ChartTitle chart, PointF[] matrix, bool isXAxis)
    {
        // Nothing is outlined unless the gap is above zero. The face outlined is 0-3-7-4 in the
        // X-axis layout and 0-1-2-3 otherwise, the same faces DrawFaces fills.
        if (chart.GetGap() > 0)
        {
            var graphicsPath = new GraphicsPath();
            if (isXAxis)
            {
                graphicsPath.AddLine(matrix[0], matrix[3]);
                graphicsPath.AddLine(matrix[3], matrix[7]);
                graphicsPath.AddLine(matrix[7], matrix[4]);
                graphicsPath.AddLine(matrix[4], matrix[0]);
            }
            else
            {
                graphicsPath.AddLine(matrix[0], matrix[1]);
                graphicsPath.AddLine(matrix[1], matrix[2]);
                graphicsPath.AddLine(matrix[2], matrix[3]);
                graphicsPath.AddLine(matrix[3], matrix[0]);
            }
            chart.GetLegendElement().agip().aohy(graphicsPath);
            graphicsPath.Dispose();
        }
    }

    /// <summary>
    /// Draws minor and then major gridlines for one axis. A value v maps to (v − min) steps along
    /// matrix[0]→matrix[1], and each gridline runs from matrix[0] plus that offset to matrix[2]
    /// plus it to matrix[4] plus it.
    /// </summary>
    private static void DrawWallGridLines(RenderContext point, ChartAxisScale axis, PointF[] matrix)
    {
        var chart = axis.GetBaseObject();
        var scaleMax = axis.bskp() ? axis.bsjt(axis.bskw()) : axis.bskw();
        var scaleMin = axis.bskp() ? axis.bsjt(axis.bsla()) : axis.bsla();
        var scaleMinor = axis.bskp() ? axis.bsjt(axis.bsku()) : axis.bsku();
        var scaleMajor = axis.bskp() ? axis.bsjt(axis.bsky()) : axis.bsky();
        double num;

        // A time-scale axis with bskj() of 0 measures the span in date units, plus one; every
        // other axis uses max − min. A zero span returns before the division below.
        switch (axis.bskl())
        {
            case AxisKind.TimeScale when axis.bskj() == 0:
                num = AxisPainter.DateDifference(axis.bskk(), (int)scaleMax, (int)scaleMin, chart.IsEnabledFlag()) + 1;
                break;

            default:
                num = scaleMax - scaleMin;
                break;
        }
        if (num == 0.0)
        {
            return;
        }

        // These are pixels per unit. Example: matrix[0] at (0,100), matrix[1] at (200,100) and a
        // span of 10 give 20 px per unit, so a value 4 above min lies at x 80.
        var num2 = (matrix[1].X - matrix[0].X) / num;
        var num3 = (matrix[1].Y - matrix[0].Y) / num;
        // Minor lines need their format's bgxr() and a positive interval, and the positive
        // interval keeps the numeric loop advancing. Minor lines start at min itself, or one date
        // interval past it on a time scale.
        if (axis.GetFormatThree().bgxr() && scaleMinor > 0.0)
        {
            double num4;
            if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
            {
                num4 = AxisPainter.AddDateInterval(axis.bskk(), axis.bskv(), (int)scaleMinor, (int)scaleMin, chart.IsEnabledFlag());
            }
            else
            {
                num4 = scaleMin;
            }
            var minorStart = DrawingUtils.ClonePoint(matrix[0]);
            var minorMiddle = DrawingUtils.ClonePoint(matrix[2]);
            var minorEnd = DrawingUtils.ClonePoint(matrix[4]);
            while (num4 <= scaleMax || axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale && num4 <= scaleMax)
            {
                double num5;
                if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
                {
                    num5 = AxisPainter.DateDifference(axis.bskk(), (int)num4, (int)scaleMin, chart.IsEnabledFlag());
                }
                else
                {
                    num5 = num4 - scaleMin;
                }
                minorStart.X = matrix[0].X + (float)(num2 * num5);
                minorStart.Y = matrix[0].Y + (float)(num3 * num5);
                minorMiddle.X = matrix[2].X + (float)(num2 * num5);
                minorMiddle.Y = matrix[2].Y + (float)(num3 * num5);
                minorEnd.X = matrix[4].X + (float)(num2 * num5);
                minorEnd.Y = matrix[4].Y + (float)(num3 * num5);
                axis.GetFormatThree().aohy(minorStart, minorMiddle);
                axis.GetFormatThree().aohy(minorMiddle, minorEnd);
                if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
                {
                    num4 = AxisPainter.AddDateInterval(axis.bskk(), axis.bskv(), (int)scaleMinor, (int)num4, axis.GetBaseObject().IsEnabledFlag());
                }
                else
                {
                    num4 += scaleMinor;
                }
            }
        }
        // Major lines start one interval past min, so none falls on the wall edge at min. For
        // example, min 0, max 10 and major 2 give lines at 2, 4, 6, 8 and 10.
        if (!axis.GetFormatFour().bgxr() || !(scaleMajor > 0.0))
        {
            return;
        }
        if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
        {
            num = AxisPainter.AddDateInterval(axis.bskk(), axis.bskz(), (int)scaleMajor, (int)scaleMin, axis.GetBaseObject().IsEnabledFlag());
        }
        else
        {
            num = scaleMin + scaleMajor;
        }
        var majorStart = DrawingUtils.ClonePoint(matrix[0]);
        var majorMiddle = DrawingUtils.ClonePoint(matrix[2]);
        var majorEnd = DrawingUtils.ClonePoint(matrix[4]);
        while (num <= scaleMax || axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale && num <= scaleMax)
        {
            double num6;
            if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
            {
                num6 = AxisPainter.DateDifference(axis.bskk(), (int)num, (int)scaleMin, chart.IsEnabledFlag());
            }
            else
            {
                num6 = num - scaleMin;
            }
            majorStart.X = matrix[0].X + (float)(num2 * num6);
            majorStart.Y = matrix[0].Y + (float)(num3 * num6);
            majorMiddle.X = matrix[2].X + (float)(num2 * num6);
            majorMiddle.Y = matrix[2].Y + (float)(num3 * num6);
            majorEnd.X = matrix[4].X + (float)(num2 * num6);
            majorEnd.Y = matrix[4].Y + (float)(num3 * num6);
            axis.GetFormatFour().aohy(majorStart, majorMiddle);
            axis.GetFormatFour().aohy(majorMiddle, majorEnd);
            if (axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
            {
                num = AxisPainter.AddDateInterval(axis.bskk(), axis.bskz(), (int)scaleMajor, (int)num, axis.GetBaseObject().IsEnabledFlag());
            }
            else
            {
                num += scaleMajor;
            }
        }
    }

    private static bool IsPie3DChart(ChartTitle chart)
    {
        var chartType = chart.GetChartKind();
        if (chartType == ChartType2.Pie3D || chartType == ChartType2.Pie3DExploded)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// For the types listed here, LayoutElement computes the depth ratio num6 as slots / (series ×
    /// width).
    /// </summary>
    internal static bool IsSpecialElement(ChartTitle chart)
    {
        switch (chart.GetChartKind())
        {
            default:
                return false;
            case ChartType2.Column3D:
            case ChartType2.PyramidColumn3D:
            case ChartType2.CylindricalColumn3D:
            case ChartType2.ConicalColumn3D:
            case ChartType2.Line3D:
            case ChartType2.Area3D:
                return true;
        }
    }
}
