/*
 * Lays out and then draws a 3D-style chart held in a ChartTitle. LayoutChart starts a working plot
 * rectangle from the chart bounds minus margins. It places the title, legend, axis titles and tick
 * labels in turn, shrinking the rectangle to make room, and hands each new rectangle to
 * ElementLayout.LayoutElement. When the plot area has a manual layout and the auto-sized flag is
 * set, the same checks grow the rectangle instead, and FitValueAxisLabels and
 * FitCategoryAxisLabels clamp it to the chart. DrawChart reads the bounds, offsets and frames that
 * LayoutChart stored, so it must run afterwards. Corner helpers choose points from
 * ErrorBarDrawer.BuildShapePoints according to the rotation.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal struct ChartLayoutEngine
{
	/// <summary>
	/// Pixel Y at which the main title frame is placed, measured from the chart top.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int TitleTop = 10;

	/// <summary>
	/// Gap left below the title before the plot starts; a title 20 px tall moves the plot top down
	/// by 28 px.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int TitleSpacing = 8;

	/// <summary>
	/// Inset used around the plot and between labels and edges; applied on both sides it removes 6
	/// px from the width and from the height.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int EdgePadding = 3;

	/// <summary>
	/// Mutates c in place: series groupings, axis labels and ranges, title, legend and axis-title
	/// frames, the secondary plot area bounds, and IsScaled. Throughout, the test "!IsAutoLayout()
	/// &amp;&amp; IsAutoSizedFlag()" marks manual growing mode, in which each fit check enlarges
	/// plotBound. Otherwise plotBound is shrunk and LayoutElement is re-run after each stage.
	/// </summary>
	internal static void LayoutChart(ChartTitle c)
	{
		RenderContext gr = c.Mode();
		// Nothing is laid out when there are no series or GetMaxPointCount reports zero points;
		// IsScaled then stays unset.
		if (c.GetCanvas().Count != 0 && AxisTickCalculator.GetMaxPointCount(c.GetCanvas().GetInnerList()) != 0)
		{
			FormatConditionList axis = c.GetCanvas();
			// These flags are only set here, never cleared, so a canvas reused without reset keeps
			// them.
			if (c.GetPoints().GetPrimaryItems().Count > 0)
			{
				c.GetCanvas().isDirty = true;
			}
			if (c.GetPoints().GetSecondaryItems().Count > 0)
			{
				c.GetCanvas().isLocked = true;
			}
			// Level lists and leaf lists are built for both primary and secondary items before
			// ValidateLayout runs, so the validation sees the grouped structure.
			c.GetCanvas().SetGroupedItems(AxisTickCalculator.BuildLevelLists(c.GetCanvas().GetPrimaryItems()));
			c.GetCanvas().SetGroupedCopy(AxisTickCalculator.BuildLevelLists(c.GetCanvas().GetSecondaryItems()));
			c.GetCanvas().SetOrderedItems(AxisTickCalculator.CollectLeafNodes(c.GetCanvas().GetPrimaryItems()));
			c.GetCanvas().SetReverseItems(AxisTickCalculator.CollectLeafNodes(c.GetCanvas().GetSecondaryItems()));
			// ValidateLayout returns an empty string when the layout is acceptable; any other text
			// becomes the message of a Chart-type CellsException and stops the layout.
			string text = AxisTickCalculator.ValidateLayout(c);
			if (text != string.Empty)
			{
				throw new CellsException(ExceptionType.Chart, text);
			}
			// Pie settings run before tick adjustment and log scaling, so the hidden axes and the
			// clamped gap are already in place when those steps read them.
			ApplyPieSettings(c);
			AxisTickCalculator.AdjustAxisTicks(c);
			ApplyAreaPadding(c);
			GeometryHelpers.ApplyLogScale(c.GetPrimaryAxis(), c.GetTitleAxis(), c.GetCanvas(), c.GetCanvas().GetConditionAt(0));
			bool isVertical = AxisTickCalculator.IsCollapsibleKind(c.GetChartKind());
			bool isSupport3D = ElementLayout.IsSpecialElement(c);
			// The first series of the sorted copy is taken once and reused later by ShrinkForFrame
			// and ApplyLabelOffsets.
			ChartSeriesNode firstSeries = (ChartSeriesNode)c.GetCanvas().GetSortedCopy()[0];
			// For collapsible kinds, gap and rotation are clamped to 0..44. A rotation of 60
			// becomes 44, so rotation / 45 is 0 for these kinds.
			if (isVertical)
			{
				if (c.GetGap() < 0)
				{
					c.SetGap(0);
				}
				if (c.GetGap() > 44)
				{
					c.SetGap(44);
				}
				if (c.GetRotation() < 0)
				{
					c.SetRotation(0);
				}
				if (c.GetRotation() > 44)
				{
					c.SetRotation(44);
				}
			}
			// Without depth-axis support, the depth axis title is emptied and the axis hidden, so
			// every later depth-axis step is skipped.
			if (!isSupport3D)
			{
				c.GetCategoryAxis().GetLabelFormat().SetText(string.Empty);
				c.GetCategoryAxis().SetVisible(false);
			}
			c.Workbook.Margins.Calculate(c.GetTitleAxis());
			// Example: bounds (0,0,400,300) with margins of 10 on every side give plotBound
			// (10,10,380,280).
			Rectangle plotBound = new Rectangle(c.Workbook.Margins.Left + c.GetBounds2().X, c.Workbook.Margins.Top + c.GetBounds2().Y, c.GetBounds2().Width - c.Workbook.Margins.Left - c.Workbook.Margins.Right, c.GetBounds2().Height - c.Workbook.Margins.Top - c.Workbook.Margins.Bottom);
			if (c.GetTitleElement().HasText())
			{
				// The title is measured against 80% of the plot and centred across the full chart
				// width. A 100 px title in a 400 px chart gets X = 150, and the plot loses the
				// title height plus TitleSpacing from its top.
				SizeF maxSize = new SizeF((float)plotBound.Width * 0.8f, (float)plotBound.Height * 0.8f);
				Size size = c.GetTitleElement().Measure(maxSize);
				c.GetTitleElement().GetFrame().Bounds.X = (c.GetBounds2().Width - size.Width) / 2;
				c.GetTitleElement().GetFrame().Bounds.Y = TitleTop;
				c.GetTitleElement().GetFrame().Bounds.Size = size;
				plotBound.Y += size.Height + TitleSpacing;
				plotBound.Height -= size.Height + TitleSpacing;
			}
			bool flag = LegendLayout.UsesSeriesLegend(c);
			// The series-legend decision is stored on the overlay so DrawChart later picks the
			// same legend drawing path.
			c.GetOverlay().IsSeriesLegend = flag;
			AxisTickCalculator.ApplyColorScheme(c);
			if (c.HasTitleFlag())
			{
				// Pie kinds and series legends lay out a per-series legend from the first sorted
				// series; other kinds use the general legend. Both take plotBound by ref.
				if (c.GetChartKind() == ChartType2.Pie3DExploded || c.GetChartKind() == ChartType2.Pie3D || flag)
				{
					ChartSeriesNode legendSeries = (ChartSeriesNode)c.GetCanvas().GetSortedCopy()[0];
					AxisTickCalculator.PrepareSeriesLegend(c, legendSeries);
					LegendLayout.LayoutLegend(gr, c.GetOverlay(), legendSeries, ref plotBound);
				}
				else
				{
					AxisTickCalculator.PrepareLegend(c, isVertical, false);
					LegendLayout.LayoutLegend(gr, c.GetOverlay(), ref plotBound);
				}
			}
			// Snapshot of the plot after the legend. It is the outer limit for the axis start and
			// end offset checks, and in manual layout it is replaced by the manual pixel
			// rectangle.
			Rectangle rectangle = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
			ElementLayout.LayoutElement(c, plotBound, isVertical);
			// Snapshot after the first element layout, used as the shadow bound while the axis
			// titles take their space.
			Rectangle rectangle2 = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
			if (c.GetPrimaryAxis().GetLabelFormat().HasText() && c.GetPrimaryAxis().IsVisible())
			{
				LayoutAxisTitle(gr, c.GetPrimaryAxis(), rectangle2, ref plotBound, isVertical);
			}
			if (c.GetTitleAxis().GetLabelFormat().HasText() && c.GetTitleAxis().IsVisible())
			{
				LayoutAxisTitle(gr, c.GetTitleAxis(), rectangle2, ref plotBound, isVertical);
			}
			// Plot after the axis titles but before the frame shrink; MeasureAxis measures
			// category labels against it.
			Rectangle rectangle3 = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
			ChartLayoutHelper.ShrinkForFrame(c, ref plotBound, firstSeries);
			// The bounds are stored before the manual-layout check, so an auto layout keeps the
			// computed rectangle.
			c.GetSecondaryPlotArea().Bounds = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
			// Manual layout uses fractional X, Y, Width and Height. When X + Width exceeds 1, X is
			// pulled back: X 0.7 with width 0.5 becomes X 0.5. The pixel rectangle is then clipped
			// to the chart Width and Height.
			if (!c.GetSecondaryPlotArea().IsAutoLayout())
			{
				double num = c.GetSecondaryPlotArea().GetX() + c.GetSecondaryPlotArea().GetWidth();
				double num2 = c.GetSecondaryPlotArea().GetY() + c.GetSecondaryPlotArea().GetHeight();
				if (num > 1.0)
				{
					c.GetSecondaryPlotArea().SetX(1.0 - c.GetSecondaryPlotArea().GetWidth());
				}
				if (num2 > 1.0)
				{
					c.GetSecondaryPlotArea().SetY(1.0 - c.GetSecondaryPlotArea().GetHeight());
				}
				plotBound.X = c.GetSecondaryPlotArea().GetPixelX();
				plotBound.Y = c.GetSecondaryPlotArea().GetPixelY();
				plotBound.Width = c.GetSecondaryPlotArea().GetPixelWidth();
				plotBound.Height = c.GetSecondaryPlotArea().GetPixelHeight();
				if (plotBound.Right > c.Width)
				{
					plotBound.Width = c.Width - plotBound.X;
				}
				if (plotBound.Bottom > c.Height)
				{
					plotBound.Height = c.Height - plotBound.Y;
				}
				rectangle = DrawingUtils.CloneRectangle(plotBound);
			}
			c.GetSecondaryPlotArea().Bounds = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
			// The data range and the four auto flags are captured here so that the relabel step
			// near the end can restore them and rebuild the value-axis labels from the same range.
			bool flag2 = AxisTickCalculator.ComputeAxisRange(axis.GetInnerList(), out double _maximum, out double _minimum, c.GetTitleAxis());
			bool flag3 = c.GetTitleAxis().IsAutoMinimum();
			bool flag4 = c.GetTitleAxis().IsAutoMaximum();
			bool flag5 = c.GetTitleAxis().IsAutoMajorUnit();
			bool flag9 = c.GetTitleAxis().IsAutoMinorUnit();
			AxisTickCalculator.ComputeAxisLayout(gr, c.GetTitleAxis(), _minimum, _maximum, flag2, c.GetTitleAxis().Labels, c.GetChartKind(), plotBound, isVertical, axis);
			AxisTickCalculator.BuildAxisLabels(gr, c.GetPrimaryAxis(), c.GetPrimaryAxis().Labels, plotBound, c.GetChartKind(), axis, isVertical);
			// Depth-axis labels come from series titles, and only charts that support the depth
			// axis get them.
			if (isSupport3D)
			{
				FillDepthAxisLabels(c);
			}
			// Example: the inset turns (10,40,380,240) into (13,43,374,234) before the plot is
			// laid out again.
			if (!DrawingUtils.IsEmptyRectangle(plotBound))
			{
				plotBound.X += EdgePadding;
				plotBound.Y += EdgePadding;
				plotBound.Width -= 2 * EdgePadding;
				plotBound.Height -= 2 * EdgePadding;
				ElementLayout.LayoutElement(c, plotBound, isVertical);
			}
			// The axis crossing is updated only after the plot has been laid out with padding, so
			// it uses the padded geometry.
			AxisPainter.UpdateAxisCrossing(c);
			if (isSupport3D && c.GetCategoryAxis().GetLabelFormat().HasText() && c.GetCategoryAxis().IsVisible())
			{
				LayoutDepthAxisTitle(gr, c.GetCategoryAxis(), ref plotBound);
			}
			// flag6 stays false, so the value-axis label checks below and in FitValueAxisLabels
			// subtract the value-axis title width from the available room.
			bool flag6 = false;
			// Octant of the rotation: 100 gives 2, and 360 gives 8, which is why case 8 is grouped
			// with 0 and 4 below.
			int num5 = c.GetRotation() / 45;
			// The legend strip is measured in two parts, header size and then body height within
			// the current plot width; their sum becomes its height.
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.IsLegendVisible())
			{
				AxisTickCalculator.UpdateLegendEntries(c);
				Size size2 = TitleMeasurer.Measure(gr, c.GetLabelCollection());
				c.GetLabelCollection().SetMeasured(size2);
				int legendHeight = TitleMeasurer.MeasureHeight(gr, c.GetLabelCollection(), plotBound);
				c.GetLabelCollection().SetMeasured(legendHeight);
				int num6 = size2.Height + legendHeight;
				c.GetLabelCollection().Bounds.Height = num6;
				GetRotatedCornersQuad(c);
				// With no positive gap, or for collapsible kinds, the legend sits under the plot,
				// shifted right by the header width. In normal mode the plot is shortened first so
				// the legend Y is the new bottom; in growing mode the legend takes the current
				// bottom and the plot grows past it.
				if (c.GetGap() <= 0 || isVertical)
				{
					if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						c.GetLabelCollection().Bounds.X = plotBound.X + size2.Width;
						c.GetLabelCollection().Bounds.Y = plotBound.Bottom;
						c.GetLabelCollection().Bounds.Width = plotBound.Width - size2.Width;
						plotBound.Height += num6;
					}
					else
					{
						plotBound.Height -= num6;
						c.GetLabelCollection().Bounds.X = plotBound.X + size2.Width;
						c.GetLabelCollection().Bounds.Y = plotBound.Bottom;
						c.GetLabelCollection().Bounds.Width = plotBound.Width - size2.Width;
					}
				}
				else
				{
					// Octants 0, 3, 4, 7 and 8 change only the plot rectangle here (height, and X
					// and width by the header width); the legend bounds for them are set at the
					// end of the method from the rotated corners.
					switch (num5)
					{
					case 0:
					case 3:
					case 4:
					case 7:
					case 8:
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							plotBound.Height += num6 + EdgePadding;
							plotBound.X -= size2.Width;
							plotBound.Width += size2.Width;
						}
						else
						{
							plotBound.Height -= num6 + EdgePadding;
							plotBound.X += size2.Width;
							plotBound.Width -= size2.Width;
						}
						break;
					case 1:
					case 2:
					case 5:
					case 6:
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							c.GetLabelCollection().Bounds.X = plotBound.X + size2.Width;
							c.GetLabelCollection().Bounds.Y = plotBound.Bottom;
							c.GetLabelCollection().Bounds.Width = plotBound.Width - size2.Width;
							plotBound.Height += num6;
						}
						else
						{
							plotBound.Height -= num6;
							c.GetLabelCollection().Bounds.X = plotBound.X + size2.Width;
							c.GetLabelCollection().Bounds.Y = plotBound.Bottom;
							c.GetLabelCollection().Bounds.Width = plotBound.Width - size2.Width;
						}
						break;
					}
				}
				// In growing mode the element layout is not redone at each stage; it only runs at
				// the overflow step when a fit reaches the chart edge.
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			int seriesCount = c.GetCanvas().GetMaxFormulaCount();
			Size size3 = AxisPainter.MeasureLabels(gr, c.GetCategoryAxis(), plotBound);
			// Integer arithmetic: a font height of 200 in a chart 300 px tall gives 200 * 300 /
			// 4000 = 15 px of extra spacing.
			int num7 = c.GetCategoryAxis().GetTextFormat().GetFontHeight() * c.GetBounds2().Height / 4000;
			// Room for depth-axis tick labels is checked only for non-collapsible kinds whose
			// depth axis is visible and shows labels.
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.GetCategoryAxis().GetTickLabelPosition() != LabelPosition.None && c.GetCategoryAxis().IsVisible() && !isVertical)
			{
				Size empty = Size.Empty;
				if (c.GetCategoryAxis().IsVisible())
				{
					empty = c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.Size;
				}
				if (!isVertical)
				{
					PointF[] array = GetEdgePoints(c);
					int num8 = 0;
					// num8 selects the edge end with the larger Y, which is the lower end on
					// screen.
					if (array[0].Y < array[1].Y)
					{
						num8 = 1;
					}
					// Vertical step per label along the edge: a Y span of 120 over 4 labels gives
					// 30.
					float num9 = (float)Math.Abs((array[1].Y - array[0].Y) / c.GetCategoryAxis().Labels.Count);
					int num10 = size3.Height + num7;
					if (c.GetGap() > 0)
					{
						// Horizontal edge: the room between the edge and the plot bottom, minus
						// the depth title height, must hold num10. With bottom 280, title 20 and
						// edge Y 250 the room is 10; a need of 25 changes the height by 15.
						if (array[0].Y == array[1].Y)
						{
							if (plotBound.Bottom - empty.Height - (int)array[0].Y < num10)
							{
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									plotBound.Height += num10 - (plotBound.Bottom - empty.Height - (int)array[0].Y);
								}
								else
								{
									plotBound.Height -= num10 - (plotBound.Bottom - empty.Height - (int)array[0].Y);
								}
							}
						}
						else
						{
							// Sloped edge: the label size plus spacing, turned by GetRotatedExtent
							// and widened by the title width, must fit on the side of the edge
							// midpoint that the octant selects.
							Size size4 = size3;
							if (c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None)
							{
								size4.Width += num7;
							}
							int num11 = empty.Width + GetRotatedExtent(c, size4);
							// Octants 0, 4 and 8 put the labels to the right of the edge midpoint,
							// so only the width changes; octants 3 and 7 put them to the left, so
							// X moves as well.
							switch (num5)
							{
							case 0:
							case 4:
							case 8:
								if (plotBound.Right - (int)Math.Abs(array[0].X + array[1].X) / 2 < num11)
								{
									int num12 = num11 - (plotBound.Right - (int)Math.Abs(array[0].X + array[1].X) / 2);
									if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
									{
										plotBound.Width += num12;
									}
									else
									{
										plotBound.Width -= num12;
									}
								}
								break;
							case 3:
							case 7:
								if ((int)Math.Abs(array[0].X + array[1].X) / 2 - plotBound.X < num11)
								{
									int num13 = num11 - ((int)Math.Abs(array[0].X + array[1].X) / 2 - plotBound.X);
									if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
									{
										plotBound.X -= num13;
										plotBound.Width += num13;
									}
									else
									{
										plotBound.X += num13;
										plotBound.Width -= num13;
									}
								}
								break;
							}
							// The lower end of the edge is pushed down by one label step times
							// sin(gap), and the remaining room below it must hold one label
							// height.
							float num14 = num9 * (float)Math.Sin(c.GetGap() * (Math.PI / 180.0));
							if ((int)(plotBound.Bottom - array[num8].Y + num14) < size3.Height)
							{
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									plotBound.Height += size3.Height - (int)(plotBound.Bottom - array[num8].Y + num14);
								}
								else
								{
									plotBound.Height -= size3.Height - (int)(plotBound.Bottom - array[num8].Y + num14);
								}
							}
						}
					}
				}
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, false);
				}
			}
			// Growing mode: the fit helpers enlarge plotBound from the snapshot val. A true result
			// means the rectangle reached a chart edge and was clamped, which marks the plot area
			// as overflowing and forces one element layout.
			if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
			{
				Rectangle val = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
				bool flag7 = false;
				flag7 = FitValueAxisLabels(c, ref plotBound, val, axis, isVertical, flag6, num5, flag7);
				if (!flag7)
				{
					Size size5 = AxisPainter.MeasureAxis(c.Mode(), c.GetPrimaryAxis(), plotBound, rectangle3, seriesCount, isVertical, axis.GetConditionAt(0));
					// Category label band: font size + spacing + tick length, rounded by adding
					// 0.5. For 10 + 2 + 5 this is 17. It is then multiplied by one plus the number
					// of grouped levels, so two levels give 51.
					int num15 = (int)(c.GetPrimaryAxis().GetTextFormat().GetFontSize() + c.GetPrimaryAxis().GetLabelSpacing() + c.GetPrimaryAxis().GetTickLength() + 0.5);
					if (c.GetCanvas().GetGroupedItems() != null)
					{
						num15 += num15 * c.GetCanvas().GetGroupedItems().Length;
					}
					flag7 = FitCategoryAxisLabels(c, ref plotBound, val, axis, isVertical, flag6, num5, seriesCount, flag7, size5, num15);
				}
				if (flag7)
				{
					c.GetSecondaryPlotArea().SetLayoutOverflow(true);
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			// Value-axis label size is measured once here and reused when the axis titles are
			// positioned at the end.
			Size size6 = AxisPainter.MeasureValueLabels(gr, c.GetTitleAxis(), axis.GetConditionAt(0), isVertical);
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.GetTitleAxis().GetTickLabelPosition() != LabelPosition.None && c.GetTitleAxis().IsVisible())
			{
				AxisTickCalculator.ResolveLabelFitMode(c.GetTitleAxis(), c.GetPrimaryAxis(), axis, c);
				if (!isVertical)
				{
					// For non-collapsible kinds the value labels hang off the target corner: left
					// of the plot centre they need room to its left, otherwise to its right.
					PointF pointF = GetTargetPoint(c);
					if (pointF.X < c.GetHeaderText().GetCenterX())
					{
						int num15 = (int)(pointF.X - plotBound.X);
						if (!flag6)
						{
							Size size8 = c.GetTitleAxis().GetLabelFormat().GetFrame().Bounds.Size;
							num15 -= size8.Width;
						}
						// When the legend is visible, its measured header width is subtracted,
						// because that column already offset the plot.
						int num17 = size6.Width;
						if (c.IsLegendVisible())
						{
							Size size8 = c.GetLabelCollection().GetMeasuredSize();
							num17 -= size8.Width;
						}
						if (num15 < num17)
						{
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.X -= num17;
								plotBound.Width += num17;
							}
							else
							{
								plotBound.X += num17;
								plotBound.Width -= num17;
							}
						}
					}
					else if ((int)(plotBound.Right - pointF.X) < size6.Width)
					{
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							plotBound.Width += size6.Width;
						}
						else
						{
							plotBound.Width -= size6.Width;
						}
					}
					// With gap >= 0 only octants 1, 2, 5 and 6 need half a label height below the
					// target. A negative gap needs half above the target (after the header height)
					// and always reserves half below.
					if (c.GetGap() >= 0)
					{
						if ((num5 == 1 || num5 == 2 || num5 == 5 || num5 == 6) && plotBound.Bottom - pointF.Y < size6.Height / 2)
						{
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.Height += size6.Height / 2;
							}
							else
							{
								plotBound.Height -= size6.Height / 2;
							}
						}
					}
					else
					{
						if (pointF.Y - c.GetHeaderText().GetHeight() - plotBound.Y < size6.Height / 2)
						{
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.Y -= size6.Height / 2;
							}
							else
							{
								plotBound.Y += size6.Height / 2;
							}
						}
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							plotBound.Height += size6.Height / 2;
						}
						else
						{
							plotBound.Height -= size6.Height / 2;
						}
					}
				}
				else
				{
					PointF[] array2 = GetRotatedCornersQuad(c);
					int num18 = size6.Height;
					// Collapsible kinds: Position 1 puts value labels below the first corner, and
					// Position 2 above the third corner lifted by the header height; other
					// positions reserve nothing.
					if (c.GetTitleAxis().Position == 1)
					{
						if (plotBound.Bottom - (int)array2[0].Y < num18)
						{
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.Height += num18 - (plotBound.Bottom - (int)array2[0].Y);
							}
							else
							{
								plotBound.Height -= num18 - (plotBound.Bottom - (int)array2[0].Y);
							}
						}
					}
					else if (c.GetTitleAxis().Position == 2)
					{
						float num19 = c.GetHeaderText().GetHeight();
						if ((int)(array2[2].Y - num19) - plotBound.Top < num18)
						{
							int num20 = num18 - ((int)(array2[2].Y - num19) - plotBound.Top);
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.Y -= num20;
								plotBound.Height += num20;
							}
							else
							{
								plotBound.Y += num20;
								plotBound.Height -= num20;
							}
						}
					}
				}
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			// The rotated quad taken here is reused for the category-axis checks; the measuring
			// rectangle's width is the horizontal distance between its first two corners.
			PointF[] array3 = GetRotatedCornersQuad(c);
			Rectangle rectangle4 = DrawingUtils.CloneRectangle(plotBound);
			rectangle4.Width = (int)Math.Abs(array3[0].X - array3[1].X);
			Size size7 = AxisPainter.MeasureAxis(gr, c.GetPrimaryAxis(), rectangle4, rectangle3, seriesCount, isVertical, axis.GetConditionAt(0));
			int height = (int)(c.GetPrimaryAxis().GetTextFormat().GetFontSize() + c.GetPrimaryAxis().GetLabelSpacing() + c.GetPrimaryAxis().GetTickLength() + 0.5);
			if (c.GetCanvas().GetGroupedItems() != null)
			{
				height += height * c.GetCanvas().GetGroupedItems().Length;
			}
			// Room for category-axis tick labels is reserved the same way in normal and growing
			// modes, with the element layout re-run only in normal mode.
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None && c.GetPrimaryAxis().IsVisible())
			{
				AxisTickCalculator.ResolveLabelFitMode(c.GetPrimaryAxis(), c.GetTitleAxis(), axis, c);
				Size empty2 = Size.Empty;
				if (c.GetPrimaryAxis().GetLabelFormat().HasText())
				{
					empty2 = c.GetPrimaryAxis().GetLabelFormat().GetFrame().Bounds.Size;
				}
				if (!isVertical)
				{
					PointF[] array4 = array3;
					int num21 = 0;
					if (array4[0].Y < array4[1].Y)
					{
						num21 = 1;
					}
					// Vertical step per series along the sloped edge, used with sin(gap) the same
					// way as the depth-axis step.
					float num22 = (float)Math.Abs((array4[1].Y - array4[0].Y) / seriesCount);
					int num23 = size7.Height + height;
					if (c.GetGap() >= 0)
					{
						if (array4[0].Y == array4[1].Y)
						{
							// Here the legend height is also taken from the room and EdgePadding
							// is added to the need before deciding whether to adjust.
							if (plotBound.Bottom - empty2.Height - (int)array4[0].Y - c.GetLabelCollection().Bounds.Height < num23 + EdgePadding)
							{
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									plotBound.Height += num23 - (plotBound.Bottom - empty2.Height - (int)array4[0].Y);
								}
								else
								{
									plotBound.Height -= num23 - (plotBound.Bottom - empty2.Height - (int)array4[0].Y);
								}
							}
						}
						else
						{
							Size size9 = size7;
							if (c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None)
							{
								size9.Width += height;
							}
							int num24 = empty2.Width + GetRotatedExtent(c, size9);
							// For the category axis, octants 2 and 6 extend to the right of the
							// edge midpoint and octants 1 and 5 to the left, the opposite grouping
							// from the depth axis.
							switch (num5)
							{
							case 2:
							case 6:
								if (plotBound.Right - (int)Math.Abs(array4[0].X + array4[1].X) / 2 < num24)
								{
									int num13 = num24 - (plotBound.Right - (int)Math.Abs(array4[0].X + array4[1].X) / 2);
									if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
									{
										plotBound.Width += num13;
									}
									else
									{
										plotBound.Width -= num13;
									}
								}
								break;
							case 1:
							case 5:
								if ((int)Math.Abs(array4[0].X + array4[1].X) / 2 - plotBound.X < num24)
								{
									int num12 = num24 - ((int)Math.Abs(array4[0].X + array4[1].X) / 2 - plotBound.X);
									if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
									{
										plotBound.X -= num12;
										plotBound.Width += num12;
									}
									else
									{
										plotBound.X += num12;
										plotBound.Width -= num12;
									}
								}
								break;
							}
							float num25 = num22 * (float)Math.Sin(c.GetGap() * (Math.PI / 180.0));
							if ((int)(plotBound.Bottom - array4[num21].Y + num25) < size7.Height)
							{
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									plotBound.Height += size7.Height - (int)(plotBound.Bottom - array4[num21].Y + num25);
								}
								else
								{
									plotBound.Height -= size7.Height - (int)(plotBound.Bottom - array4[num21].Y + num25);
								}
							}
						}
					}
				}
				else
				{
					// Collapsible kinds put category labels left of the anchor corner, which needs
					// label width plus the band height between the corner and the plot's left
					// edge.
					PointF pointF2 = GetAnchorPoint(c);
					int val2 = size7.Width + height;
					if ((int)(pointF2.X - plotBound.X) < val2)
					{
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							plotBound.X -= val2;
							plotBound.Width += val2;
							if (plotBound.X < 0 || plotBound.Right > c.Width)
							{
								plotBound.X += val2;
								plotBound.Width -= val2;
								c.GetSecondaryPlotArea().SetLayoutOverflow(true);
								plotBound.X += val2;
								plotBound.Width -= val2;
							}
						}
						else
						{
							plotBound.X += val2;
							plotBound.Width -= val2;
						}
					}
				}
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			// flag8 is true in normal mode: the axis start and end offsets then clip plotBound
			// against the earlier snapshot. In growing mode they widen RowIndex and RowSpan
			// instead.
			bool flag8 = false;
			if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
			{
				flag8 = true;
			}
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.GetTitleAxis().IsVisible() && c.GetTitleAxis().GetTickLabelPosition() != LabelPosition.None)
			{
				// ApplyLabelOffsets fills StartOffset and EndOffset; they are acted on below only
				// for collapsible kinds.
				AxisPainter.ApplyLabelOffsets(gr, c.GetTitleAxis(), firstSeries, isVertical);
				float startOffset = c.GetTitleAxis().StartOffset;
				float endOffset = c.GetTitleAxis().EndOffset;
				if (isVertical)
				{
					if (flag8)
					{
						// Example: plot X 50, snapshot X 40 and a start offset of 15 leave 10 px
						// of room, so the plot moves right by 5.
						if ((float)plotBound.X - rectangle.X < startOffset)
						{
							int num26 = (int)(startOffset - ((float)plotBound.X - rectangle.X));
							plotBound.X += num26;
							plotBound.Width -= num26;
						}
						if ((float)rectangle.Right - (float)plotBound.Right < endOffset)
						{
							int num11 = (int)(endOffset - ((float)rectangle.Right - (float)plotBound.Right));
							plotBound.Width -= num11;
						}
					}
					else
					{
						// In growing mode RowIndex and RowSpan are compared against the plot's X
						// and Right as a horizontal pixel span and enlarged to cover the offsets.
						if ((float)plotBound.X - (float)c.RowIndex < startOffset)
						{
							int num27 = (int)(startOffset - ((float)plotBound.X - (float)c.RowIndex));
							c.RowIndex -= num27;
							c.RowSpan += num27;
						}
						if (c.RowIndex + c.RowSpan - plotBound.Right < endOffset)
						{
							int num28 = (int)(endOffset - (float)(c.RowIndex + c.RowSpan - plotBound.Right));
							c.RowSpan += num28;
						}
					}
				}
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			// Category offsets matter only when at least one is positive, and they are applied
			// only for non-collapsible kinds.
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.GetPrimaryAxis().IsVisible() && c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None && (c.GetPrimaryAxis().StartOffset > 0f || c.GetPrimaryAxis().EndOffset > 0f))
			{
				float startOffset2 = c.GetPrimaryAxis().StartOffset;
				float endOffset2 = c.GetPrimaryAxis().EndOffset;
				if (!isVertical)
				{
					if (flag8)
					{
						if ((float)plotBound.X - rectangle.X < startOffset2)
						{
							int num29 = (int)(startOffset2 - ((float)plotBound.X - rectangle.X));
							plotBound.X += num29;
							plotBound.Width -= num29;
						}
						if ((float)rectangle.Right - (float)plotBound.Right < endOffset2)
						{
							int num13 = (int)(endOffset2 - ((float)rectangle.Right - (float)plotBound.Right));
							plotBound.Width -= num13;
						}
					}
					else
					{
						if ((float)plotBound.X - (float)c.RowIndex < startOffset2)
						{
							int num30 = (int)(startOffset2 - ((float)plotBound.X - (float)c.RowIndex));
							c.RowIndex -= num30;
							c.RowSpan += num30;
						}
						if (c.RowIndex + c.RowSpan - plotBound.Right < endOffset2)
						{
							int num31 = (int)(endOffset2 - (float)(c.RowIndex + c.RowSpan - plotBound.Right));
							c.RowSpan += num31;
						}
					}
				}
				if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
				{
					ElementLayout.LayoutElement(c, plotBound, isVertical);
				}
			}
			PointF[] array5 = GetEdgePoints(c);
			// With a horizontal edge, the depth-axis labels are measured again against the final
			// plot rectangle.
			if (array5[0].Y == array5[1].Y)
			{
				AxisPainter.MeasureLabels(gr, c.GetCategoryAxis(), plotBound);
			}
			if (!DrawingUtils.IsEmptyRectangle(plotBound) && c.IsLegendVisible())
			{
				// The legend body is measured again at the final plot width, and the layout
				// changes only if that height grew.
				int height2 = TitleMeasurer.MeasureHeight(gr, c.GetLabelCollection(), plotBound);
				if (height2 > c.GetLabelCollection().GetMeasuredHeight())
				{
					c.GetLabelCollection().SetMeasured(height2);
					int num32 = height2 - c.GetLabelCollection().GetMeasuredHeight();
					c.GetLabelCollection().Bounds.Height += num32;
					GetRotatedCornersQuad(c);
					if (c.GetGap() <= 0 || isVertical)
					{
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							c.GetLabelCollection().Bounds.Y += num32;
							plotBound.Height += num32;
						}
						else
						{
							plotBound.Height -= num32;
							c.GetLabelCollection().Bounds.Y -= num32;
						}
					}
					else
					{
						switch (num5)
						{
						case 0:
						case 3:
						case 4:
						case 7:
						case 8:
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								plotBound.Height += num32 + EdgePadding;
							}
							else
							{
								plotBound.Height -= num32 + EdgePadding;
							}
							// In these octants the extra legend height also hides the category
							// tick labels and both tick marks.
							c.GetPrimaryAxis().SetTickLabelPosition(LabelPosition.None);
							c.GetPrimaryAxis().SetMajorTickMark(TickMarkType2.None);
							c.GetPrimaryAxis().SetMinorTickMark(TickMarkType2.None);
							break;
						case 1:
						case 2:
						case 5:
						case 6:
							if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
							{
								c.GetLabelCollection().Bounds.Y += num32;
								plotBound.Height += num32;
							}
							else
							{
								plotBound.Height -= num32;
								c.GetLabelCollection().Bounds.Y -= num32;
							}
							break;
						}
					}
					if (c.GetSecondaryPlotArea().IsAutoLayout() || !c.IsAutoSizedFlag())
					{
						ElementLayout.LayoutElement(c, plotBound, isVertical);
					}
				}
			}
			if (c.GetTitleAxis().IsVisible())
			{
				// The value labels are regenerated when the axis minimum is automatic, there are
				// more than 3 labels, and their total length exceeds the plot extent (header width
				// for collapsible kinds, height otherwise). For example, 6 labels totalling 300 px
				// in a 250 px extent qualify.
				int num33 = AxisTickCalculator.MeasureAxisLabelLength(gr, c.GetTitleAxis(), isVertical, c.GetCanvas().GetConditionAt(0), plotBound);
				int num34 = 0;
				num34 = ((!isVertical) ? DrawingUtils.CeilingToInt((double)c.GetHeaderText().GetHeight()) : DrawingUtils.CeilingToInt((double)c.GetHeaderText().GetWidth()));
				if (flag3 && c.GetTitleAxis().Labels.Count > 3 && num33 > num34 && num34 != 0)
				{
					c.GetTitleAxis().Labels.Clear();
					// The auto flags captured before the first axis layout are restored so that
					// DrawSeries recomputes the scale automatically.
					c.GetTitleAxis().SetAutoMinimum(flag3);
					c.GetTitleAxis().SetAutoMaximum(flag4);
					c.GetTitleAxis().SetAutoMajorUnit(flag5);
					c.GetTitleAxis().SetAutoMinorUnit(flag9);
					AxisTickCalculator.DrawSeries(gr, c.GetTitleAxis(), _minimum, _maximum, flag2, c.GetTitleAxis().Labels, c.GetCanvas(), plotBound, isVertical);
				}
			}
			// In growing mode, except for pie kinds, the grown rectangle becomes the stored plot
			// bounds, while plotBound takes the bounds stored earlier for title positioning.
			if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag() && c.GetChartKind() != ChartType2.Pie3D && c.GetChartKind() != ChartType2.Pie3DExploded)
			{
				Rectangle val3 = new Rectangle(plotBound.X, plotBound.Y, plotBound.Width, plotBound.Height);
				plotBound = new Rectangle(c.GetSecondaryPlotArea().Bounds.X, c.GetSecondaryPlotArea().Bounds.Y, c.GetSecondaryPlotArea().Bounds.Width, c.GetSecondaryPlotArea().Bounds.Height);
				c.GetSecondaryPlotArea().Bounds = new Rectangle(val3.X, val3.Y, val3.Width, val3.Height);
			}
			if (c.GetPrimaryAxis().GetLabelFormat().HasText() && c.GetPrimaryAxis().IsVisible())
			{
				// Axis titles are positioned only now, against the final rectangle and the label
				// sizes measured above.
				PositionAxisTitle(c.GetPrimaryAxis(), plotBound, isVertical, size6, size7, height);
			}
			if (c.GetTitleAxis().GetLabelFormat().HasText() && c.GetTitleAxis().IsVisible())
			{
				PositionAxisTitle(c.GetTitleAxis(), plotBound, isVertical, size6, size7, height);
			}
			// Depth-axis title: on a horizontal edge it is centred under the edge when gap >= 0.
			// On a sloped edge it sits beside the edge midpoint, right for octants 0, 4 and 8 and
			// left for 3 and 7, with Y at the midpoint.
			if (c.GetCategoryAxis().GetLabelFormat().HasText() && c.GetCategoryAxis().IsVisible())
			{
				Size size10 = size3;
				if (c.GetCategoryAxis().GetTickLabelPosition() != LabelPosition.None)
				{
					size10.Width += num7;
				}
				PointF[] array6 = GetEdgePoints(c);
				if (array6[0].Y == array6[1].Y)
				{
					if (c.GetGap() >= 0)
					{
						c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.X = (int)((array6[0].X + array6[1].X) / 2f - c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.Width / 2);
					}
				}
				else
				{
					switch (num5)
					{
					case 0:
					case 4:
					case 8:
						c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.X = (int)(Math.Abs(array6[0].X + array6[1].X) / 2f + GetRotatedExtent(c, size10));
						break;
					case 3:
					case 7:
						c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.X = (int)(Math.Abs(array6[0].X + array6[1].X) / 2f - c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.Width - GetRotatedExtent(c, size10));
						break;
					}
					c.GetCategoryAxis().GetLabelFormat().GetFrame().Bounds.Y = (int)(Math.Abs(array6[0].Y + array6[1].Y) / 2f);
				}
			}
			// For non-collapsible kinds with a positive gap in octants 0, 3, 4, 7 and 8, the
			// legend starts at the left one of the first two corners. It is pushed down by the
			// category label height and bottom margin (plus half a label height when grouped
			// levels exist) and spans the corners' horizontal distance.
			if (c.IsLegendVisible() && !isVertical)
			{
				PointF[] array7 = GetRotatedCornersQuad(c);
				if (c.GetGap() > 0)
				{
					switch (num5)
					{
					case 0:
					case 3:
					case 4:
					case 7:
					case 8:
					{
						int num38 = ((!(array7[0].X < array7[1].X)) ? 1 : 0);
						c.GetLabelCollection().Bounds.X = (int)array7[num38].X;
						c.GetLabelCollection().Bounds.Y = (int)array7[num38].Y;
						c.GetLabelCollection().Bounds.Y += (int)c.GetPrimaryAxis().LabelHeight + c.Workbook.Margins.Bottom;
						if (c.GetCanvas().GetGroupedItems() != null && c.GetCanvas().GetGroupedItems().Length != 0)
						{
							c.GetLabelCollection().Bounds.Y += (int)c.GetPrimaryAxis().LabelHeight / 2;
						}
						c.GetLabelCollection().Bounds.Width = (int)Math.Abs(array7[1].X - array7[0].X);
						break;
					}
					}
				}
			}
			// Set only after a complete pass; the early guard leaves it untouched.
			c.IsScaled = true;
		}
	}

	/// <summary>
	/// Relies on LayoutChart having run: it reads the plot inner bounds, axis labels, offsets and
	/// title and legend frames stored on c. Shapes are built per chart kind, data labels placed,
	/// then axis labels, titles, the main title and legends are drawn in that order.
	/// </summary>
	internal static void DrawChart(ChartTitle c)
	{
		RenderContext gr = c.Mode();
		if (c.GetCanvas().Count != 0 && AxisTickCalculator.GetMaxPointCount(c.GetCanvas().GetInnerList()) != 0)
		{
			bool isVertical = AxisTickCalculator.IsCollapsibleKind(c.GetChartKind());
			bool flag = c.GetSecondaryPlotArea().IsDrawingSuppressed();
			int seriesCount = c.GetCanvas().GetMaxFormulaCount();
			// Value-axis positions along the header's horizontal and vertical extents; num feeds
			// horizontal bar kinds and num2 the column, line and area kinds.
			float num = AxisTickCalculator.ComputeAxisPosition(c.GetTitleAxis(), c.GetHeaderText().GetLeft(), c.GetHeaderText().GetWidth(), isVertical, c.GetCanvas());
			double baseValue = c.GetTitleAxis().GetCrossValue();
			float num2 = AxisTickCalculator.ComputeAxisPosition(c.GetTitleAxis(), (float)c.GetHeaderText().GetBottom() - c.GetHeaderText().GetHeight(), c.GetHeaderText().GetHeight(), isVertical, c.GetCanvas());
			AxisTickCalculator.ComputeBarPosition(c.GetPrimaryAxis(), (float)c.GetHeaderText().GetBottom() - c.GetHeaderText().GetHeight(), c.GetHeaderText().GetHeight(), isVertical, c.GetCanvas());
			AxisTickCalculator.ComputeBarPosition(c.GetPrimaryAxis(), c.GetHeaderText().GetLeft(), c.GetHeaderText().GetWidth(), isVertical, c.GetCanvas());
			c.GetSecondaryPlotArea().UpdateInnerBounds();
			Rectangle innerBounds = c.GetSecondaryPlotArea().InnerBounds;
			ElementLayout.DrawFaces(gr, c, isVertical);
			// One list per family of kinds: columns, stacked columns, bars, stacked bars, lines
			// and areas. Each is passed to its own label placer after the switch, so every shape
			// exists before any label is placed.
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			ArrayList arrayList3 = new ArrayList();
			ArrayList arrayList4 = new ArrayList();
			ArrayList arrayList5 = new ArrayList();
			ArrayList arrayList6 = new ArrayList();
			ChartSeriesNode firstSeries = (ChartSeriesNode)c.GetCanvas().GetSortedCopy()[0];
			// When drawing is suppressed no shapes are built, and the label placers below receive
			// empty lists.
			if (!flag)
			{
				switch (c.GetChartKind())
				{
				case ChartType2.Column3D:
				case ChartType2.ConicalColumn3D:
				case ChartType2.CylindricalColumn3D:
				case ChartType2.PyramidColumn3D:
				{
					ArrayList collection10 = ChartGeometry.ComputeClusteredBars(gr, c, num2, baseValue, seriesCount);
					arrayList.AddRange(collection10);
					break;
				}
				case ChartType2.Column3DClustered:
				case ChartType2.Cone:
				case ChartType2.Cylinder:
				case ChartType2.Pyramid:
				{
					ArrayList collection9 = ChartGeometry.CreateBarPositions(gr, c, num2, baseValue, seriesCount);
					arrayList.AddRange(collection9);
					break;
				}
				case ChartType2.Column3DStacked:
				case ChartType2.ConeStacked:
				case ChartType2.CylinderStacked:
				case ChartType2.PyramidStacked:
				{
					ArrayList collection8 = ChartGeometry.CreateBarSegments(gr, c, baseValue, seriesCount);
					arrayList2.AddRange(collection8);
					break;
				}
				case ChartType2.Column3D100PercentStacked:
				case ChartType2.Cone100PercentStacked:
				case ChartType2.Cylinder100PercentStacked:
				case ChartType2.Pyramid100PercentStacked:
				{
					ArrayList collection7 = ChartGeometry.ComputeStackedBars(gr, c, baseValue, seriesCount);
					arrayList2.AddRange(collection7);
					break;
				}
				case ChartType2.Bar3DClustered:
				case ChartType2.ConicalBar:
				case ChartType2.CylindricalBar:
				case ChartType2.PyramidBar:
				{
					ArrayList collection6 = SeriesRenderer.CollectLinePoints(gr, c, num, baseValue, seriesCount);
					arrayList3.AddRange(collection6);
					break;
				}
				case ChartType2.Bar3DStacked:
				case ChartType2.ConicalBarStacked:
				case ChartType2.CylindricalBarStacked:
				case ChartType2.PyramidBarStacked:
				{
					ArrayList collection5 = SeriesRenderer.CollectBandSegments(gr, c, baseValue, seriesCount);
					arrayList4.AddRange(collection5);
					break;
				}
				case ChartType2.Bar3D100PercentStacked:
				case ChartType2.ConicalBar100PercentStacked:
				case ChartType2.CylindricalBar100PercentStacked:
				case ChartType2.PyramidBar100PercentStacked:
				{
					ArrayList collection4 = SeriesRenderer.CollectSplinePoints(gr, c, baseValue, seriesCount);
					arrayList4.AddRange(collection4);
					break;
				}
				case ChartType2.Line3D:
				{
					ArrayList collection3 = ChartGeometry.ComputeClusteredLabels(gr, c, num2, baseValue, seriesCount);
					arrayList5.AddRange(collection3);
					break;
				}
				// Pie kinds draw directly through the helper and add nothing to any label list.
				case ChartType2.Pie3D:
				case ChartType2.Pie3DExploded:
				{
					ChartLayoutHelper.DrawSeries(gr, c);
					break;
				}
				case ChartType2.Area3D:
				{
					ArrayList collection11 = SeriesPainter.BuildTrendLines(gr, c, num2, baseValue, seriesCount);
					arrayList6.AddRange(collection11);
					break;
				}
				case ChartType2.Area3DStacked:
				{
					ArrayList collection2 = SeriesPainter.BuildColumnSegments(gr, c, num2, baseValue, seriesCount, false);
					arrayList6.AddRange(collection2);
					break;
				}
				case ChartType2.Area3D100PercentStacked:
				{
					ArrayList collection = SeriesPainter.BuildColumnSegments(gr, c, num2, baseValue, seriesCount, true);
					arrayList6.AddRange(collection);
					break;
				}
				}
			}
			ChartGeometry.PlaceLabelsVertically(gr, c, arrayList);
			ChartGeometry.PlaceLabelsCentered(gr, c, arrayList2);
			SeriesRenderer.PlaceLabelsFromList(gr, c, arrayList3);
			SeriesRenderer.PlaceLeaderLabels(gr, c, arrayList4);
			ChartGeometry.PlaceLabelsRight(gr, c, arrayList5);
			ChartGeometry.PlaceLabelsLeft(gr, c, arrayList6);
			GraphicsState gs = null;
			bool flag2 = false;
			// Text is switched to antialiasing only when both plot fills are transparent and the
			// current hint differs. The state is saved first and restored further down only if it
			// was saved.
			if (c.GetPlotArea().GetFill().IsTransparent() && c.GetSecondaryPlotArea().GetFill().IsTransparent() && c.Mode().TextHint() != TextRenderingHint.AntiAlias)
			{
				gs = c.Mode().Save();
				flag2 = true;
				c.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			if (c.GetTitleAxis().IsVisible())
			{
				// Collapsible kinds draw the value axis as axis labels and category labels with
				// the inner bounds; other kinds use the data-label and category-axis-label
				// painters.
				if (isVertical)
				{
					AxisPainter.DrawAxisLabels(gr, c.GetTitleAxis());
				}
				else
				{
					AxisPainter.DrawDataLabels(gr, c.GetTitleAxis());
				}
			}
			if (c.GetPrimaryAxis().IsVisible())
			{
				if (isVertical)
				{
					AxisPainter.DrawCategoryLabels(gr, c.GetPrimaryAxis(), seriesCount, innerBounds);
				}
				else
				{
					AxisPainter.DrawCategoryAxisLabels(gr, c.GetPrimaryAxis(), seriesCount, innerBounds, isVertical);
				}
			}
			if (c.GetCategoryAxis().IsVisible())
			{
				AxisPainter.DrawDepthAxis(gr, c.GetCategoryAxis());
			}
			if (c.GetPlotArea().GetFill().IsTransparent() && c.GetSecondaryPlotArea().GetFill().IsTransparent() && flag2)
			{
				c.Mode().RestoreState(gs);
			}
			// Each axis title draws only if it has text and its axis is visible; DrawAxisTitle
			// also returns early when drawing is suppressed.
			if (c.GetTitleAxis().GetLabelFormat().HasText() && c.GetTitleAxis().IsVisible())
			{
				DrawAxisTitle(c, gr, c.GetTitleAxis());
			}
			if (c.GetPrimaryAxis().GetLabelFormat().HasText() && c.GetPrimaryAxis().IsVisible())
			{
				DrawAxisTitle(c, gr, c.GetPrimaryAxis());
			}
			if (c.GetCategoryAxis().GetLabelFormat().HasText() && c.GetCategoryAxis().IsVisible())
			{
				DrawAxisTitle(c, gr, c.GetCategoryAxis());
			}
			if (c.GetTitleElement().HasText())
			{
				c.GetTitleElement().Draw();
			}
			if (c.IsLegendVisible())
			{
				// The label collection is drawn at the bounds set during layout, with the width
				// the legend stage computed.
				TitleMeasurer.Draw(gr, c.GetLabelCollection(), c.GetLabelCollection().Bounds.X, c.GetLabelCollection().Bounds.Y, c.GetLabelCollection().Bounds.Width, isVertical, false);
			}
			if (c.HasTitleFlag())
			{
				gs = null;
				flag2 = false;
				// The legend has its own antialias decision, based on the overlay area fill
				// instead of the secondary plot fill.
				if (c.GetPlotArea().GetFill().IsTransparent() && c.GetOverlay().GetArea().GetFill().IsTransparent() && c.Mode().TextHint() != TextRenderingHint.AntiAlias)
				{
					gs = c.Mode().Save();
					flag2 = true;
					c.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
				}
				// This uses the same choice as in layout: pie kinds and series legends draw from
				// the first sorted series.
				if (c.GetChartKind() == ChartType2.Pie3DExploded || c.GetChartKind() == ChartType2.Pie3D || c.GetOverlay().IsSeriesLegend)
				{
					LegendLayout.DrawLegend(gr, c.GetOverlay(), firstSeries);
				}
				else
				{
					LegendLayout.DrawLegend(gr, c.GetOverlay(), isVertical, firstSeries, false);
				}
				if (c.GetPlotArea().GetFill().IsTransparent() && c.GetOverlay().GetArea().GetFill().IsTransparent() && flag2)
				{
					c.Mode().RestoreState(gs);
				}
			}
		}
	}

	/// <summary>
	/// Pie kinds only: for each series, axes and legend are hidden, axis titles emptied and axis
	/// line layout options cleared. The gap is then clamped to 1..90 (0 becomes 1, 120 becomes 90),
	/// so pie layouts always take the positive-gap branches.
	/// </summary>
	private static void ApplyPieSettings(ChartTitle c)
	{
		ChartType2 kind = c.GetChartKind();
		if (kind == ChartType2.Pie3D || kind == ChartType2.Pie3DExploded)
		{
			foreach (ChartSeriesNode current in c.GetCanvas())
			{
				if (current.HasVariedColors())
				{
					current.SetVariedColors(true);
				}
				c.SetLegendVisible(false);
				c.GetPrimaryAxis().SetVisible(false);
				c.GetPrimaryAxis().GetLabelFormat().SetText(string.Empty);
				c.GetTitleAxis().SetVisible(false);
				c.GetTitleAxis().GetLabelFormat().SetText(string.Empty);
				((LineStyle)c.GetPrimaryAxis().GetFormatThree()).SetLayoutOption(ChartLayoutOption.None);
				((LineStyle)c.GetPrimaryAxis().GetFormatFour()).SetLayoutOption(ChartLayoutOption.None);
				((LineStyle)c.GetTitleAxis().GetFormatThree()).SetLayoutOption(ChartLayoutOption.None);
				((LineStyle)c.GetTitleAxis().GetFormatFour()).SetLayoutOption(ChartLayoutOption.None);
			}
			if (c.GetGap() < 1)
			{
				c.SetGap(1);
			}
			if (c.GetGap() > 90)
			{
				c.SetGap(90);
			}
		}
	}

	/// <summary>
	/// Returns the shape points in the order 0, 1, 3, 2 so that consecutive entries walk around the
	/// quad. BuildShapePoints must supply at least four points.
	/// </summary>
	internal static PointF[] GetRotatedCornersQuad(ChartTitle c)
	{
		PointF[] points = ErrorBarDrawer.BuildShapePoints(c);
		PointF[] array = new PointF[4];
		DrawingUtils.ProcessPoints(array);
		array[0] = points[0];
		array[1] = points[1];
		array[2] = points[3];
		array[3] = points[2];
		return array;
	}

	/// <summary>
	/// Picks one edge of the shape: points 1 and 2 below rotation 180, otherwise points 0 and 3.
	/// </summary>
	internal static PointF[] GetEdgePoints(ChartTitle c)
	{
		PointF[] points = ErrorBarDrawer.BuildShapePoints(c);
		PointF[] array = new PointF[2];
		DrawingUtils.ProcessPoints(array);
		if (c.GetRotation() < 180)
		{
			array[0] = points[1];
			array[1] = points[2];
		}
		else
		{
			array[0] = points[0];
			array[1] = points[3];
		}
		return array;
	}

	/// <summary>
	/// The corner axes hang from: point 0 below rotation 180, point 3 otherwise.
	/// </summary>
	internal static PointF GetAnchorPoint(ChartTitle c)
	{
		PointF[] points = ErrorBarDrawer.BuildShapePoints(c);
		if (c.GetRotation() < 180)
		{
			return points[0];
		}
		return points[3];
	}

	/// <summary>
	/// Chooses a corner by rotation, cross type and reversal; any cross type other than Maximum,
	/// including Custom, takes the default branch. Example: rotation 30 with an automatic,
	/// unreversed crossing gives point 0. Its X is then mapped through the primary axis bar
	/// position.
	/// </summary>
	internal static PointF GetAxisOrigin(ChartAxisScale c, bool axisOnYAxis)
	{
		ChartTitle chart = c.GetBaseObject();
		FormatConditionList axis = chart.GetCanvas();
		PointF[] points = ErrorBarDrawer.BuildShapePoints(chart);
		PointF result = new PointF(0f, 0f);
		if (chart.GetRotation() < 180)
		{
			switch (c.GetCrossType())
			{
			default:
				if (!c.IsReversed())
				{
					result = points[0];
					break;
				}
				result = points[3];
				// A custom crossing that is not on the Y axis returns the opposite corner at once,
				// skipping the X mapping at the end.
				if (!axisOnYAxis && c.GetCrossType() == AxisKind3.Custom)
				{
					return points[2];
				}
				break;
			case AxisKind3.Maximum:
				if (!c.IsReversed())
				{
					result = points[3];
					break;
				}
				result = points[0];
				if (!axisOnYAxis && c.GetCrossType() == AxisKind3.Custom)
				{
					return points[2];
				}
				break;
			}
		}
		else
		{
			switch (c.GetCrossType())
			{
			default:
				if (!c.IsReversed())
				{
					result = points[3];
					break;
				}
				result = points[0];
				if (c.GetCrossType() == AxisKind3.Custom)
				{
					result = points[0];
				}
				if (!axisOnYAxis && c.GetCrossType() == AxisKind3.Custom)
				{
					return points[1];
				}
				break;
			case AxisKind3.Maximum:
				if (!c.IsReversed())
				{
					result = points[0];
					break;
				}
				result = points[3];
				if (c.GetCrossType() == AxisKind3.Custom)
				{
					result = points[0];
				}
				if (!axisOnYAxis && c.GetCrossType() == AxisKind3.Custom)
				{
					return points[1];
				}
				break;
			}
		}
		result.X = AxisTickCalculator.ComputeBarPosition(chart.GetPrimaryAxis(), result.X, chart.GetHeaderText().GetWidth(), false, axis);
		return result;
	}

	/// <summary>
	/// A Low tick-label position defers to the primary axis origin. Otherwise Position 1 picks
	/// point 0 below rotation 180, Position 2 picks point 1 at 180 or more, and the remaining cases
	/// pick points 2 or 3.
	/// </summary>
	internal static PointF GetTargetPoint(ChartTitle c)
	{
		ChartAxisScale primaryAxis = c.GetPrimaryAxis();
		ChartAxisScale valueAxis = c.GetTitleAxis();
		if (valueAxis.GetTickLabelPosition() == LabelPosition.Low)
		{
			return GetAxisOrigin(primaryAxis, axisOnYAxis: true);
		}
		PointF[] points = ErrorBarDrawer.BuildShapePoints(c);
		PointF result = new PointF(0f, 0f);
		if (c.GetRotation() < 180)
		{
			if (valueAxis.Position == 1)
			{
				result = points[0];
			}
			else
			{
				result = points[2];
			}
		}
		else if (valueAxis.Position == 2)
		{
			result = points[1];
		}
		else
		{
			result = points[3];
		}
		return result;
	}

	private static void DrawAxisTitle(ChartTitle c, RenderContext gr, ChartAxisScale axis)
	{
		if (c.GetSecondaryPlotArea().IsDrawingSuppressed())
		{
			return;
		}
		axis.GetLabelFormat().Draw();
	}

	/// <summary>
	/// Reserves room for one axis title and may shrink rect; the category axis swaps orientation
	/// because its labels run across the value direction. The measured size is stored on the title
	/// frame for PositionAxisTitle to reuse.
	/// </summary>
	private static void LayoutAxisTitle(RenderContext gr, ChartAxisScale axis, Rectangle shadowBound, ref Rectangle rect, bool isVertical)
	{
		bool flag = isVertical;
		Size size = Size.Empty;
		ChartTitle ownerChart = axis.GetBaseObject();
		if (axis.GetAxisKind() == AxisKind5.Category)
		{
			isVertical = !isVertical;
		}
		if (isVertical)
		{
			SizeF size2 = new SizeF((float)rect.Width * 0.8f, (float)rect.Height * 0.8f);
			size = axis.GetLabelFormat().Measure(size2);
			axis.GetLabelFormat().GetFrame().Bounds.Size = size;
			PointF pointF = GetAnchorPoint(ownerChart);
			// A title on the left needs room between the anchor and the shadow bound, so the plot
			// moves right. On the right side the title is placed at once at the plot's right edge,
			// vertically centred, and the plot narrows.
			if (pointF.X < ownerChart.GetHeaderText().GetCenterX())
			{
				if ((int)(pointF.X - shadowBound.X) < size.Width)
				{
					rect.X += size.Width;
					rect.Width -= size.Width;
				}
			}
			else if ((int)(rect.Right - pointF.X) < size.Width)
			{
				axis.GetLabelFormat().GetFrame().Bounds.X = rect.Right - size.Width;
				axis.GetLabelFormat().GetFrame().Bounds.Y = rect.Y + (rect.Height - size.Height) / 2;
				rect.Width -= size.Width;
			}
			ElementLayout.LayoutElement(ownerChart, rect, isVertical);
		}
		else
		{
			PointF[] pts = GetRotatedCornersQuad(ownerChart);
			// Gap 0: the title sits just above the plot bottom. Example: bottom 280 and corner Y
			// 270 leave 10 px, and a 20 px title plus 3 padding shortens the plot by 13.
			if (ownerChart.GetGap() == 0)
			{
				SizeF size3 = new SizeF((float)rect.Width * 0.8f, (float)rect.Height * 0.7f);
				size = axis.GetLabelFormat().Measure(size3);
				axis.GetLabelFormat().GetFrame().Bounds.Size = size;
				axis.GetLabelFormat().GetFrame().Bounds.Y = rect.Bottom - size.Height - EdgePadding;
				int num = rect.Bottom - (int)pts[0].Y;
				if (num < size.Height + EdgePadding)
				{
					rect.Height -= size.Height + EdgePadding - num;
				}
			}
			else if (ownerChart.GetGap() > 0)
			{
				if (pts[0].Y == pts[1].Y)
				{
					SizeF size4 = new SizeF((float)rect.Width * 0.8f, (float)rect.Height * 0.7f);
					size = axis.GetLabelFormat().Measure(size4);
					axis.GetLabelFormat().GetFrame().Bounds.Size = size;
					if (flag)
					{
						axis.GetLabelFormat().GetFrame().Bounds.Y = rect.Bottom - size.Height - EdgePadding;
					}
					else
					{
						// When the caller's orientation was not vertical, the title is placed from
						// the shadow bound's bottom with four times the padding, 12 px.
						axis.GetLabelFormat().GetFrame().Bounds.Y = shadowBound.Bottom - size.Height - EdgePadding * 4;
					}
					int num2 = rect.Bottom - (int)pts[0].Y;
					if (num2 < size.Height + EdgePadding)
					{
						rect.Height -= size.Height + EdgePadding - num2;
					}
				}
				else
				{
					// Sloped edge: the title is measured against 30% of the plot, and the octant
					// chooses whether the right side (2, 6) or the left side (1, 5) gives up
					// width.
					SizeF size5 = new SizeF((float)rect.Width * 0.3f, (float)rect.Height * 0.3f);
					size = axis.GetLabelFormat().Measure(size5);
					axis.GetLabelFormat().GetFrame().Bounds.Size = size;
					int num3 = ownerChart.GetRotation() / 45;
					switch (num3)
					{
					case 2:
					case 6:
						if (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2 < size.Width)
						{
							int num5 = size.Width - (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2);
							rect.Width -= num5;
						}
						break;
					case 1:
					case 5:
					{
						if ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X < size.Width)
						{
							int num4 = size.Width - ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X);
							rect.X += num4;
							rect.Width -= num4;
						}
						break;
					}
					}
					if (rect.Bottom - (int)Math.Abs(pts[0].Y + pts[1].Y) / 2 < size.Height)
					{
						rect.Height -= size.Height + EdgePadding - (rect.Bottom - (int)Math.Abs(pts[0].Y + pts[1].Y) / 2);
					}
				}
			}
			ElementLayout.LayoutElement(ownerChart, rect, isVertical);
		}
	}

	/// <summary>
	/// Same placement as the flat and sloped cases of LayoutAxisTitle but for the depth axis,
	/// growing rect in growing mode. Any gap that is not positive ends in the final else branch
	/// with the title text cleared.
	/// </summary>
	private static void LayoutDepthAxisTitle(RenderContext gr, ChartAxisScale axis, ref Rectangle rect)
	{
		if (DrawingUtils.IsEmptyRectangle(rect))
		{
			return;
		}
		ChartTitle ownerChart = axis.GetBaseObject();
		Size size = Size.Empty;
		PointF[] pts = GetEdgePoints(ownerChart);
		if (ownerChart.GetGap() == 0)
		{
			SizeF size2 = new SizeF((float)rect.Width * 0.8f, (float)rect.Height * 0.7f);
			size = axis.GetLabelFormat().Measure(size2);
			axis.GetLabelFormat().GetFrame().Bounds.Size = size;
			axis.GetLabelFormat().GetFrame().Bounds.Y = rect.Bottom - size.Height - EdgePadding;
			if (!ownerChart.GetSecondaryPlotArea().IsAutoLayout() && ownerChart.IsAutoSizedFlag())
			{
				int num2 = rect.Bottom - (int)pts[0].Y;
				if (num2 < size.Height + EdgePadding)
				{
					rect.Height += size.Height + EdgePadding - num2;
				}
			}
			else
			{
				int num = rect.Bottom - (int)pts[0].Y;
				if (num < size.Height + EdgePadding)
				{
					rect.Height -= size.Height + EdgePadding - num;
				}
			}
		}
		if (ownerChart.GetGap() > 0)
		{
			if (pts[0].Y == pts[1].Y)
			{
				SizeF size3 = new SizeF((float)rect.Width * 0.8f, (float)rect.Height * 0.7f);
				size = axis.GetLabelFormat().Measure(size3);
				axis.GetLabelFormat().GetFrame().Bounds.Size = size;
				axis.GetLabelFormat().GetFrame().Bounds.Y = rect.Bottom - size.Height - EdgePadding;
				if (!ownerChart.GetSecondaryPlotArea().IsAutoLayout() && ownerChart.IsAutoSizedFlag())
				{
					int num3 = rect.Bottom - (int)pts[0].Y;
					if (num3 < size.Height + EdgePadding)
					{
						rect.Height += size.Height + EdgePadding - num3;
					}
				}
				else
				{
					int num = rect.Bottom - (int)pts[0].Y;
					if (num < size.Height + EdgePadding)
					{
						rect.Height -= size.Height + EdgePadding - num;
					}
				}
			}
			else
			{
				SizeF size4 = new SizeF((float)rect.Width * 0.3f, (float)rect.Height * 0.3f);
				size = axis.GetLabelFormat().Measure(size4);
				axis.GetLabelFormat().GetFrame().Bounds.Size = size;
				int num4 = ownerChart.GetRotation() / 45;
				switch (num4)
				{
				case 0:
				case 4:
				case 8:
					if (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2 < size.Width)
					{
						int num6 = size.Width - (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2);
						if (!ownerChart.GetSecondaryPlotArea().IsAutoLayout() && ownerChart.IsAutoSizedFlag())
						{
							rect.Width += num6;
						}
						else
						{
							rect.Width -= num6;
						}
					}
					break;
				case 3:
				case 7:
				{
					if ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X < size.Width)
					{
						int num5 = size.Width - ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X);
						if (!ownerChart.GetSecondaryPlotArea().IsAutoLayout() && ownerChart.IsAutoSizedFlag())
						{
							rect.X -= num5;
							rect.Width += num5;
						}
						else
						{
							rect.X += num5;
							rect.Width -= num5;
						}
					}
					break;
				}
				}
				if (rect.Bottom - (int)Math.Abs(pts[0].Y + pts[1].Y) / 2 < size.Height)
				{
					if (!ownerChart.GetSecondaryPlotArea().IsAutoLayout() && ownerChart.IsAutoSizedFlag())
					{
						rect.Height += size.Height + EdgePadding - (rect.Bottom - (int)Math.Abs(pts[0].Y + pts[1].Y) / 2);
					}
					else
					{
						rect.Height -= size.Height + EdgePadding - (rect.Bottom - (int)Math.Abs(pts[0].Y + pts[1].Y) / 2);
					}
				}
			}
			if (ownerChart.GetSecondaryPlotArea().IsAutoLayout() || !ownerChart.IsAutoSizedFlag())
			{
				ElementLayout.LayoutElement(ownerChart, rect, false);
			}
		}
		else
		{
			axis.GetLabelFormat().SetText(string.Empty);
		}
	}

	/// <summary>
	/// Sets the title frame's final X and Y using the frame size stored during layout. The category
	/// axis uses CategoryTitleSize and the swapped orientation; a value axis uses ValueTitleSize,
	/// widened by valueTitleOffset when its tick labels are shown.
	/// </summary>
	private static void PositionAxisTitle(ChartAxisScale axis, Rectangle shadowBound, bool isVertical, Size CategoryTitleSize, Size ValueTitleSize, int valueTitleOffset)
	{
		bool flag = isVertical;
		Size size = Size.Empty;
		ChartTitle ownerChart = axis.GetBaseObject();
		if (axis.GetAxisKind() == AxisKind5.Category)
		{
			size = CategoryTitleSize;
			flag = !isVertical;
		}
		else
		{
			size = ValueTitleSize;
			if (axis.GetTickLabelPosition() != LabelPosition.None)
			{
				size.Width += valueTitleOffset;
			}
		}
		if (flag)
		{
			Size size2 = axis.GetLabelFormat().GetFrame().Bounds.Size;
			PointF val = GetAnchorPoint(ownerChart);
			if (val.X < ownerChart.GetHeaderText().GetCenterX())
			{
				// Left of centre, X = anchor X minus the label width and the title width; without
				// tick labels only the title width is taken. Y centres the title on half the
				// header height.
				axis.GetLabelFormat().GetFrame().Bounds.X = ((axis.GetTickLabelPosition() != LabelPosition.None) ? ((int)(val.X - (float)size.Width - (float)size2.Width)) : ((int)(val.X - (float)size2.Width)));
				axis.GetLabelFormat().GetFrame().Bounds.Y = (int)(val.Y - ownerChart.GetHeaderText().GetHeight() / 2f - size2.Height / 2);
			}
			else if ((int)((float)shadowBound.Right - val.X) >= size2.Width)
			{
				axis.GetLabelFormat().GetFrame().Bounds.X = ((axis.GetTickLabelPosition() == LabelPosition.None) ? ((int)val.X) : ((int)(val.X + (float)size.Width)));
				axis.GetLabelFormat().GetFrame().Bounds.Y = (int)(val.Y - ownerChart.GetHeaderText().GetHeight() / 2f - size2.Height / 2);
			}
		}
		else
		{
			PointF[] val2 = GetRotatedCornersQuad(ownerChart);
			if (val2[0].Y == val2[1].Y)
			{
				if (ownerChart.GetGap() >= 0)
				{
					axis.GetLabelFormat().GetFrame().Bounds.X = (int)((val2[0].X + val2[1].X) / 2f - axis.GetLabelFormat().GetFrame().Bounds.Width / 2);
				}
			}
			else
			{
				// Rotations 45..89 and 225..269 put the title left of the edge midpoint, every
				// other rotation to the right.
				if ((ownerChart.GetRotation() >= 45 && ownerChart.GetRotation() < 90) || (ownerChart.GetRotation() >= 225 && ownerChart.GetRotation() < 270))
				{
					axis.GetLabelFormat().GetFrame().Bounds.X = (int)(Math.Abs(val2[0].X + val2[1].X) / 2f - axis.GetLabelFormat().GetFrame().Bounds.Width - GetRotatedExtent(ownerChart, size));
				}
				else
				{
					axis.GetLabelFormat().GetFrame().Bounds.X = (int)(Math.Abs(val2[0].X + val2[1].X) / 2f + GetRotatedExtent(ownerChart, size));
				}
				axis.GetLabelFormat().GetFrame().Bounds.Y = (int)(Math.Abs(val2[0].Y + val2[1].Y) / 2f);
			}
		}
	}

	/// <summary>
	/// Horizontal extent of a label block on the rotated chart. The rotation modulo 90 is folded
	/// into 0..45; octants 0, 3, 4, 7 and 8 take the width plus height * sin(angle), the rest
	/// height plus width * sin(angle). Size (80,20) at rotation 30 gives 80 + 10 = 90; at 60 it
	/// gives 20 + 40 = 60.
	/// </summary>
	private static int GetRotatedExtent(ChartTitle c, Size axisSize)
	{
		int val = c.GetRotation() % 90;
		if (val >= 45)
		{
			val = 90 - val;
		}
		int num = c.GetRotation() / 45;
		int other;
		switch (num)
		{
		case 0:
		case 3:
		case 4:
		case 7:
		case 8:
			num = axisSize.Width;
			other = axisSize.Height;
			break;
		default:
			num = axisSize.Height;
			other = axisSize.Width;
			break;
		}
		int num2 = (int)((double)other * Math.Sin((double)val * (Math.PI / 180.0)));
		return num + num2;
	}

	/// <summary>
	/// One depth label per series title in sorted order, with the scale 0..series count and the
	/// crossing at the middle; four series cross at 2.
	/// </summary>
	private static void FillDepthAxisLabels(ChartTitle c)
	{
		ChartAxisScale depthAxis = c.GetCategoryAxis();
		ArrayList labels = c.GetCategoryAxis().Labels;
		IList series = c.GetCanvas().GetSortedCopy();
		for (int i = 0; i < series.Count; i++)
		{
			ChartSeriesNode current = (ChartSeriesNode)series[i];
			labels.Add(current.GetTitleText());
		}
		depthAxis.SetMinimum(0.0);
		depthAxis.SetMaximum((double)series.Count);
		depthAxis.SetMajorUnit((double)depthAxis.GetDefaultMajorUnit());
		depthAxis.SetCrossesAt(depthAxis.GetMaximum() / 2.0);
	}

	/// <summary>
	/// Stacked and 100% stacked area kinds get a top padding of 20; other kinds keep theirs.
	/// </summary>
	private static void ApplyAreaPadding(ChartTitle c)
	{
		if (c.GetChartKind() == ChartType2.Area3DStacked || c.GetChartKind() == ChartType2.Area3D100PercentStacked)
		{
			c.SetPaddingTop(20);
		}
	}

	/// <summary>
	/// Growing-mode counterpart of the value-axis check: every enlargement requires manual layout
	/// with the auto-sized flag. It returns true when the rectangle had to be clamped at the chart
	/// edge. Otherwise, unless valueAxisRegenaratedd is set, rect returns to shadowBound, undoing
	/// the trial growth.
	/// </summary>
	private static bool FitValueAxisLabels(ChartTitle c, ref Rectangle rect, Rectangle shadowBound, FormatConditionList series, bool isVertical, bool flag, int quadrant, bool valueAxisRegenaratedd)
	{
		Size size = AxisPainter.MeasureValueLabels(c.Mode(), c.GetTitleAxis(), series.GetConditionAt(0), isVertical);
		if (!DrawingUtils.IsEmptyRectangle(rect) && c.GetTitleAxis().GetTickLabelPosition() != LabelPosition.None && c.GetTitleAxis().IsVisible())
		{
			AxisTickCalculator.ResolveLabelFitMode(c.GetTitleAxis(), c.GetPrimaryAxis(), series, c);
			if (!isVertical)
			{
				PointF pointF = GetAnchorPoint(c);
				if (pointF.X < c.GetHeaderText().GetCenterX())
				{
					int num = (int)(pointF.X - rect.X);
					if (!flag)
					{
						Size size2 = c.GetTitleAxis().GetLabelFormat().GetFrame().Bounds.Size;
						num -= size2.Width;
					}
					int num3 = size.Width;
					if (c.IsLegendVisible())
					{
						Size size2 = c.GetLabelCollection().GetMeasuredSize();
						num3 -= size2.Width;
					}
					if (num < num3 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						rect.X -= num3;
						rect.Width += num3;
						// Example: rect X 20 grown by 50 gives -30, so X becomes 0 and the width
						// spans from 0 to the shadow bound's right edge.
						if (rect.X < 0)
						{
							rect.X = 0;
							rect.Width = shadowBound.Width + shadowBound.X;
							return true;
						}
						if (!valueAxisRegenaratedd)
						{
							rect = shadowBound;
						}
					}
				}
				else if ((int)(rect.Right - pointF.X) < size.Width && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
				{
					rect.Width += size.Width;
					if (rect.Right > c.Width)
					{
						rect.Width = c.Width - rect.X;
						return true;
					}
					if (!valueAxisRegenaratedd)
					{
						rect = shadowBound;
					}
				}
				// These vertical checks mirror the value-axis stage of LayoutChart, but grow the
				// rectangle and clamp it to the chart height.
				if (c.GetGap() >= 0)
				{
					if ((quadrant == 1 || quadrant == 2 || quadrant == 5 || quadrant == 6) && rect.Bottom - pointF.Y < size.Height / 2 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						rect.Height += size.Height / 2;
						if (rect.Bottom > c.Height)
						{
							rect.Height = c.Height - rect.Y;
							return true;
						}
						if (!valueAxisRegenaratedd)
						{
							rect = shadowBound;
						}
					}
				}
				else
				{
					if (pointF.Y - c.GetHeaderText().GetHeight() - rect.Y < size.Height / 2 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						rect.Y -= size.Height / 2;
						if (rect.Y < 0)
						{
							rect.Y = 0;
							rect.Height = shadowBound.Height + shadowBound.Y;
							return true;
						}
						if (!valueAxisRegenaratedd)
						{
							rect = shadowBound;
						}
					}
					if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						rect.Height += size.Height / 2;
						if (rect.Bottom > c.Height)
						{
							rect.Height = c.Height - rect.Y;
							return true;
						}
						if (!valueAxisRegenaratedd)
						{
							rect = shadowBound;
						}
					}
				}
			}
			else
			{
				PointF[] points = GetRotatedCornersQuad(c);
				int num4 = size.Height;
				if (c.GetTitleAxis().Position == 1)
				{
					if (rect.Bottom - (int)points[0].Y < num4 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
					{
						rect.Height += num4 - (rect.Bottom - (int)points[0].Y);
						if (rect.Bottom > c.Height)
						{
							rect.Height = c.Height - rect.Y;
							return true;
						}
						if (!valueAxisRegenaratedd)
						{
							rect = shadowBound;
						}
					}
				}
				else if (c.GetTitleAxis().Position == 2)
				{
					float num5 = c.GetHeaderText().GetHeight();
					if ((int)(points[2].Y - num5) - rect.Top < num4)
					{
						int num6 = num4 - ((int)(points[2].Y - num5) - rect.Top);
						if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							rect.Y -= num6;
							rect.Height += num6;
							if (rect.Y < 0)
							{
								rect.Y = 0;
								rect.Height = shadowBound.Height + shadowBound.Y;
								return true;
							}
							if (!valueAxisRegenaratedd)
							{
								rect = shadowBound;
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Growing-mode counterpart of the category-axis check, with the same return rule as
	/// FitValueAxisLabels. NoncategoryAxisMaxValOrNoGrid divides the edge's Y span into a
	/// per-series step.
	/// </summary>
	private static bool FitCategoryAxisLabels(ChartTitle c, ref Rectangle rect, Rectangle shadowBound, FormatConditionList series, bool isVertical, bool flag, int quadrant, int NoncategoryAxisMaxValOrNoGrid, bool valueAxisRegenerated, Size catAxisTitleSize, int catAxisOffset)
	{
		if (c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None && c.GetPrimaryAxis().IsVisible())
		{
			Size empty = Size.Empty;
			if (c.GetPrimaryAxis().GetLabelFormat().HasText())
			{
				empty = c.GetPrimaryAxis().GetLabelFormat().GetFrame().Bounds.Size;
			}
			if (!isVertical)
			{
				PointF[] pts = GetRotatedCornersQuad(c);
				int num = 0;
				if (pts[0].Y < pts[1].Y)
				{
					num = 1;
				}
				float scrollValue = (float)Math.Abs((pts[1].Y - pts[0].Y) / NoncategoryAxisMaxValOrNoGrid);
				int num2 = catAxisTitleSize.Height + catAxisOffset;
				if (c.GetGap() >= 0)
				{
					if (pts[0].Y == pts[1].Y)
					{
						if (rect.Bottom - empty.Height - (int)pts[0].Y < num2 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							rect.Height += num2 - (rect.Bottom - empty.Height - (int)pts[0].Y);
							if (rect.Bottom > c.Height)
							{
								rect.Height = c.Height - rect.Y;
								return true;
							}
							if (!valueAxisRegenerated)
							{
								rect = shadowBound;
							}
						}
					}
					else
					{
						Size size4 = catAxisTitleSize;
						if (c.GetPrimaryAxis().GetTickLabelPosition() != LabelPosition.None)
						{
							size4.Width += catAxisOffset;
						}
						int num3 = empty.Width + GetRotatedExtent(c, size4);
						switch (quadrant)
						{
						case 2:
						case 6:
							if (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2 < num3)
							{
								int num4 = num3 - (rect.Right - (int)Math.Abs(pts[0].X + pts[1].X) / 2);
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									rect.Width += num4;
									if (rect.Right > c.Width)
									{
										rect.Width = c.Width - rect.X;
										return true;
									}
									if (!valueAxisRegenerated)
									{
										rect = shadowBound;
									}
								}
							}
							break;
						case 1:
						case 5:
							if ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X < num3)
							{
								int num5 = num3 - ((int)Math.Abs(pts[0].X + pts[1].X) / 2 - rect.X);
								if (!c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
								{
									rect.X -= num5;
									rect.Width += num5;
									if (rect.X < 0)
									{
										rect.X = 0;
										rect.Width = shadowBound.Width + shadowBound.X;
										return true;
									}
									if (!valueAxisRegenerated)
									{
										rect = shadowBound;
									}
								}
							}
							break;
						}
						float num6 = scrollValue * (float)Math.Sin(c.GetGap() * (Math.PI / 180.0));
						if ((int)(rect.Bottom - pts[num].Y + num6) < catAxisTitleSize.Height && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
						{
							rect.Height += catAxisTitleSize.Height - (int)(rect.Bottom - pts[num].Y + num6);
							if (rect.Bottom > c.Height)
							{
								rect.Height = c.Height - rect.Y;
								return true;
							}
							if (!valueAxisRegenerated)
							{
								rect = shadowBound;
							}
						}
					}
				}
			}
			else
			{
				PointF val = GetAnchorPoint(c);
				int num2 = catAxisTitleSize.Width + catAxisOffset;
				if ((int)(val.X - rect.X) < num2 && !c.GetSecondaryPlotArea().IsAutoLayout() && c.IsAutoSizedFlag())
				{
					rect.X -= num2;
					rect.Width += num2;
					if (rect.X < 0)
					{
						rect.X = 0;
						rect.Width = shadowBound.Width + shadowBound.X;
						// After clamping at the left edge, the value-axis fit is re-run with
						// regeneration set so that its growth is kept; its own result is not used
						// because true is returned either way.
						FitValueAxisLabels(c, ref rect, shadowBound, series, isVertical, flag, quadrant, valueAxisRegenaratedd: true);
						return true;
					}
					if (!valueAxisRegenerated)
					{
						rect = shadowBound;
					}
				}
			}
		}
		return false;
	}
}
