using Aspose.Cells.Rendering.Graphics;
using Aspose.Cells.Rendering.Graphics.Drawing2D;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Angle in degrees at or below which a sloped series axis counts as inclined, so its
        /// labels are centred under each category slot instead of being pushed sideways off the
        /// line.
        /// </summary>
        private static int CategoryLabelCriticalAngle = 34;
        private static double minErrorValue = 1E-10;
        private static float tickMarkParam = 0.01f;

        /// <summary>
        /// Draws the 3D series (depth) axis in three steps: the axis lines, one tick label per
        /// scale, then the tick marks. The label loop places each label relative to the two axis
        /// end points returned by Chart3DHelperChart2003, so the end points, the value-axis
        /// crossing and the chart elevation together decide every label rectangle.
        /// </summary>
        internal static void RenderSeriesAxis3D(AbstractGraphics g, AxisRender2003 axis)
        {
            // An empty plot area has nothing to draw, so no lines, labels or ticks are produced.
            if (axis.Chart.PlotAreaInternal.IsEmptySize())
                return;

            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;

            // points[0] and points[1] are the two ends of the series axis; every label position
            // below is interpolated between them.
            PointF[] points = Chart3DHelperChart2003.GetApexPointsOfSeriesAxis(chart);
            AxisRender2003 veAxis = chart.ValueAxisInternal;
            double logMax = veAxis.LogMaxValue;
            double logMin = veAxis.LogMinValue;
            double logCross = veAxis.LogCrossAt;
            bool isBaseCrossed = false;
            // Records whether the value axis crosses at its minimum; with negative elevation this
            // suppresses the labels entirely.
            if (veAxis.MinValue == veAxis.CrossAt)
            {
                isBaseCrossed = true;
            }
            // logCross becomes the distance from the visual bottom of the value range to the
            // crossing point; a reversed value axis has its maximum at the bottom, so the distance
            // is measured from logMax.
            if (veAxis.IsPlotOrderReversed)
            {
                logCross = logMax - logCross;
            }
            else
            {
                logCross = logCross - logMin;
            }
            // Converts that distance to pixels in proportion to the wall height; for example
            // logMin 0, logMax 100, crossing 25 and wall height 200 give 50 pixels.
            int baseTailHeight = (int)((logCross / (logMax - logMin)) * (chart.WallsInternal.Height));
            //Draw the backwall's base line
            if (baseTailHeight != 0)
            {
                // The base line is raised by baseTailHeight; when the crossing sits at the floor
                // it coincides with the floor edge and is not drawn twice.
                LineHelperChart2003.RenderLine(g, points[0].X, points[0].Y - baseTailHeight, points[1].X, points[1].Y - baseTailHeight, axis.AxisLineInternal);
            }

            //Draw the connecting line between the backwall and floor
            if (chart.Elevation >= 0)
            {
                // The floor edge is drawn only when the chart is viewed from above or level.
                LineHelperChart2003.RenderLine(g, points[0].X, points[0].Y, points[1].X, points[1].Y, axis.AxisLineInternal);
            }
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                // With labels next to the axis they follow the raised line; otherwise they stay at
                // the floor edge.
                points[0].Y -= baseTailHeight;
                points[1].Y -= baseTailHeight;
            }
            //Render the label of category axis  
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            ArrayList labels = chart.NSeriesInternal.CategoryLabelsInternal;
            float dislocationForLabel = axis.TickLabelsInternal.OffsetPixel;
            // Despite its name, tan holds the axis slope angle in radians, from 0 to π/2; a
            // vertical axis gets π/2 directly so the division is never by zero.
            double tan = points[1].X == points[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((float)(points[0].Y - points[1].Y) / (float)(points[1].X - points[0].X)));
            // For example, equal X and Y spans give 45 degrees, which is above the critical angle,
            // so the axis is not inclined.
            int angle = UtilDrawing.ToGeneralInt(180 * tan / Math.PI);
            bool isIncline = false;
            if (angle <= CategoryLabelCriticalAngle)
                isIncline = true;
            // dx and dy are the per-category step; label i is centred at i*dx + dx/2, so X from 0
            // to 300 with 3 scales gives centres at 50, 150 and 250.
            float dx = (float)(points[1].X - points[0].X) / axis.Scales.Count;
            float dy = (float)(points[1].Y - points[0].Y) / axis.Scales.Count;

            TextAlignmentTypeChart alignmentX = TextAlignmentTypeChart.Center;
            TextAlignmentTypeChart alignmentY = TextAlignmentTypeChart.Center;
            // AxisLabels must be sized before the loop writes each slot.
            axis.InitAxisLabels(axis.Scales.Count);
           
            for (int i = 0; i < axis.Scales.Count; i++)
            {
                int index = i;
                // When reversed, position i shows scale Count-1-i, so the first slot along the
                // line holds the last scale.
                if (axis.IsPlotOrderReversed)
                {
                    index = axis.Scales.Count - 1 - i;
                }
                string label = "";
                label = FormatScale(axis, axis.Scales[index]);
                // Every slot gets its text, including labels later skipped by spacing.
                axis.AxisLabels[i] = label;
                // Spacing is tested on the scale index, not on the position, so reversal keeps the
                // same scales visible.
                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None && index % axis.TickLabelSpacing == 0)
                {
                    //Rendering Labels
                    RectangleF rect = RectangleF.Empty;
                    // Alignments are reset each pass because each branch sets only one of them.
                    alignmentX = TextAlignmentTypeChart.Center;
                    alignmentY = TextAlignmentTypeChart.Center;
                    if (chart.Elevation >= 0)
                    {
                        // A horizontal axis line: labels sit below it, centred on their slot; when
                        // dx is 0 the ends coincide and the label goes to the right of that point.
                        if (points[0].Y == points[1].Y)
                        {
                            if (dx == 0)
                            {
                                rect.X = points[0].X + dislocationForLabel;
                                rect.Y = points[0].Y - axis.TickMarkLabelHeight / 2f;
                                alignmentY = TextAlignmentTypeChart.Top;
                            }
                            else
                            {
                                rect.X = points[0].X + i * dx + dx / 2 - axis.TickMarkLabelWidth / 2f;
                                rect.Y = points[0].Y + dislocationForLabel;
                                alignmentY = TextAlignmentTypeChart.Top;
                            }
                            rect.Width = axis.TickMarkLabelWidth;
                            rect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            if (isIncline)
                            {
                                rect.X = points[0].X + i * dx + dx / 2 - axis.TickMarkLabelWidth / 2f;
                                rect.Y = points[0].Y + i * dy + dy / 2;
                                rect.Y += dislocationForLabel;
                                alignmentY = TextAlignmentTypeChart.Top;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                // Horizontal shift that keeps the label off the sloped line: half
                                // the label height over tan(angle) plus the offset over
                                // sin(angle). At 45 degrees, height 20 and offset 5, this is 10 +
                                // 7.07 ≈ 17.07.
                                float deviation = (float)(axis.TickMarkLabelHeight / 2f / Math.Tan(tan) + dislocationForLabel / Math.Sin(tan));
                                // The signs of dx and dy pick the side of the line: either the
                                // label ends left of the slot and is right-aligned, or it starts
                                // right of it and is left-aligned.
                                if (dx > 0 && dy > 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 - deviation - axis.TickMarkLabelWidth;
                                    alignmentX = TextAlignmentTypeChart.Right;
                                }
                                else if (dx < 0 && dy > 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 + deviation;
                                    alignmentX = TextAlignmentTypeChart.Left;
                                }
                                else if (dx < 0 && dy < 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 - deviation - axis.TickMarkLabelWidth;
                                    alignmentX = TextAlignmentTypeChart.Right;
                                }
                                else
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 + deviation;
                                    alignmentX = TextAlignmentTypeChart.Left;
                                }
                                rect.Y = points[0].Y + i * dy + dy / 2 - axis.TickMarkLabelHeight / 2f;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                        }
                    }
                    else if (chart.Elevation < 0 && !isBaseCrossed && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
                    {
                        if (points[0].Y == points[1].Y)
                        {
                            rect.X = points[0].X + i * dx + dx / 2 - axis.TickMarkLabelWidth / 2f;
                            // Labels go above the line here, so both the label height and the
                            // offset are subtracted.
                            rect.Y = points[0].Y - axis.TickMarkLabelHeight - dislocationForLabel;
                            rect.Width = axis.TickMarkLabelWidth;
                            rect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            if (isIncline)
                            {
                                rect.X = points[0].X + i * dx + dx / 2 - axis.TickMarkLabelWidth / 2f;
                                rect.Y = points[0].Y + i * dy + dy / 2;
                                rect.Y -= dislocationForLabel;
                                rect.Y -= axis.TickMarkLabelHeight;
                                // Bottom alignment keeps the text close to the line below it.
                                alignmentY = TextAlignmentTypeChart.Bottom;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                float deviation = (float)(axis.TickMarkLabelHeight / 2f / Math.Tan(tan) + dislocationForLabel / Math.Sin(tan));
                                // The side choice mirrors the upper branch with the sign of dy
                                // flipped, because the labels now lie above the line.
                                if (dx > 0 && dy < 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 - deviation - axis.TickMarkLabelWidth;
                                    alignmentX = TextAlignmentTypeChart.Right;
                                }
                                else if (dx < 0 && dy < 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 + deviation;
                                    alignmentX = TextAlignmentTypeChart.Left;
                                }
                                else if (dx < 0 && dy > 0)
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 - axis.TickMarkLabelWidth - deviation;
                                    alignmentX = TextAlignmentTypeChart.Right;
                                }
                                else
                                {
                                    rect.X = points[0].X + i * dx + dx / 2 + deviation;
                                    alignmentX = TextAlignmentTypeChart.Left;
                                }
                                rect.Y = points[0].Y + i * dy + dy / 2 - axis.TickMarkLabelHeight / 2f;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                        }
                    }

                    // An empty or zero-sized rectangle means no branch placed this label, so
                    // nothing is drawn.
                    if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
                    {
                        RenderLabel(g, Rectangle.Round(rect), label, tickLabels.Rotation, tickLabels.Font, tickLabels.FontColor, alignmentX, alignmentY);
                    }
                }
            }
            // Ticks use the same baseTailHeight shift so they line up with the raised base line.
            Render3DCategoryAxisTicks(g, axis, baseTailHeight, axis.Scales.Count);
        }
    }
}
