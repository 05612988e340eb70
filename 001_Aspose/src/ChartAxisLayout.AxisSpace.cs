/*
 * Lays out and styles chart axes before drawing. It assigns default palette colours and marker
 * shapes to each series and its points, sizes tick marks from each axis font, computes where a
 * crossing axis meets another axis, and reserves room in the plot rectangle for axis titles and
 * tick labels. The placement methods share one convention: an axis at the Left or Right position
 * inverts the incoming vertical flag, and each method applies that correction itself.
 * ResolveLabelPlacement writes an integer LabelPlacement code that the ReserveLabelSpace and
 * ReserveAxisSpace overloads read later, so it has to run before them: 0 hides labels, 1 takes the
 * bottom or left side, 2 the top or right side, and 3 places labels next to the crossing axis.
 * Reserving space shrinks the plot rectangle passed by reference when the plot area layout is
 * automatic; otherwise it grows the chart's RowIndex, RowSpan, ColumnIndex and ColumnSpan.
 */
using System.Drawing;

internal sealed partial class ChartAxisLayout
{
	/// <summary>
	/// Walks every series and then every point, writing fill, line and marker colours from the
	/// chart palette selected by UsesAlternatePalette. Fill uses the palette entry at the series
	/// index. The line colour uses the same index plus 8 on the normal palette, so series 2 gets
	/// fill entry 2 and line entry 10. Points normally copy the series colours, but use their own
	/// point index when the chart varies colours by point.
	/// </summary>
	internal static void ApplyDefaultColors(ChartContext2 chart)
{
	ChartBuilder point;
	ChartType2 chartType;
	ChartSeries series;
	int seriesIndex;
	Color markerColor;
	int pointIndex;
	bool hasMarkers;
	Color lineColor;
	int p;
	int s;
	SeriesCollection2 seriesList = chart.GetSeriesCollection();
	for (s = 0; s < seriesList.Count; s++)
	{
		series = seriesList.GetSeries(s);
		seriesIndex = series.GetIndex();
		chartType = series.GetChartType();
		hasMarkers = series.HasMarkers();
		int lineColorIndex;
		bool colorByPoint;
		int pointLineColorIndex;
		Color pointLineColor;
		Color pointMarkerColor;
		// fillColor, lineColor and markerColor are computed once per series and reused below for
		// every point that does not vary its colour.
		Color fillColor = chart.GetPalette(series.UsesAlternatePalette()).GetColor(seriesIndex);
		lineColorIndex = seriesIndex;
		if (!series.UsesAlternatePalette())
		{
			// On the normal palette, index 0 reads line entry 8 and index 3 reads entry 11. On the
			// alternate palette, fill and line read the same entry.
			lineColorIndex += 8;
		}
		lineColor = chart.GetPalette(series.UsesAlternatePalette()).GetColor(lineColorIndex);
		markerColor = lineColor;
		series.GetArea().SetForegroundColor(fillColor);
		if (series.UsesAlternatePalette())
		{
			// The border takes the line colour only when it is solid, or when it is automatic with
			// a fill type other than None. On the alternate palette, only the line, radar and
			// marker-less scatter types listed here qualify.
			if (series.GetBorder().GetFillType() == ChartLayoutOption.Solid || series.GetBorder().IsAutomatic() && series.GetBorder().GetFillType() != ChartLayoutOption.None)
			{
				if (chartType == ChartType2.Line || chartType == ChartType2.LineStacked || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar)
				{
					series.GetBorder().SetColor(lineColor);
				}
			}
			// On the alternate palette, a visible marker gets a black border and the line colour
			// as its fill. The shape is then set to Square whatever it was, even None.
			if (hasMarkers)
			{
				if (series.GetMarker().GetShape() != MarkerShape.None)
				{
					series.GetMarker().GetBorder().SetColor(Color.Black);
					series.GetMarker().GetArea().SetForegroundColor(markerColor);
				}
				series.GetMarker().SetShape(MarkerShape.Square);
			}
		}
		else
		{
			if (series.GetBorder().GetFillType() == ChartLayoutOption.Solid || series.GetBorder().IsAutomatic() && series.GetBorder().GetFillType() != ChartLayoutOption.None)
			{
				// The normal palette adds line and scatter types with markers, and filled radar,
				// to the types whose border takes the line colour.
				if (chartType == ChartType2.Line || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.Line100PercentStackedWithDataMarkers || chartType == ChartType2.LineStacked || chartType == ChartType2.LineStackedWithDataMarkers || chartType == ChartType2.LineWithDataMarkers || chartType == ChartType2.Scatter || chartType == ChartType2.ScatterConnectedByCurvesWithDataMarker || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar || chartType == ChartType2.RadarFilled || chartType == ChartType2.RadarWithDataMarkers)
				{
					series.GetBorder().SetColor(lineColor);
				}
			}
			if (hasMarkers)
			{
				// An automatic marker's border takes the line colour. Its fill is left empty when
				// the series index mod 9 is 3, 4, 6, 7 or 8. So series 12 (12 mod 9 = 3) gets a
				// hollow marker, while series 10 (remainder 1) is filled.
				if (series.GetMarker().GetShape() == MarkerShape.Automatic)
				{
					series.GetMarker().GetBorder().SetColor(markerColor);
					if (seriesIndex % 9 == 3 || seriesIndex % 9 == 4 || seriesIndex % 9 == 6 || seriesIndex % 9 == 7 || seriesIndex % 9 == 8)
					{
						series.GetMarker().GetArea().SetForegroundColor(Color.Empty);
					}
					else
					{
						series.GetMarker().GetArea().SetForegroundColor(markerColor);
					}
				}
				else if (series.GetMarker().GetShape() != MarkerShape.None)
				{
					series.GetMarker().GetBorder().SetColor(markerColor);
					// X, Star, Plus, Dot and Dash have their area fill cleared. Other explicit
					// shapes are filled with the marker colour.
					if (series.GetMarker().GetShape() == MarkerShape.X || series.GetMarker().GetShape() == MarkerShape.Star || series.GetMarker().GetShape() == MarkerShape.Plus || series.GetMarker().GetShape() == MarkerShape.Dot || series.GetMarker().GetShape() == MarkerShape.Dash)
					{
						series.GetMarker().GetArea().SetForegroundColor(Color.Empty);
					}
					else
					{
						series.GetMarker().GetArea().SetForegroundColor(markerColor);
					}
				}
				// The shape is resolved after the colours so that the hollow-fill test above still
				// sees Automatic. The concrete shape comes from SeriesPainter2, using the series
				// index.
				if (series.GetMarker().GetShape() == MarkerShape.Automatic)
				{
					series.GetMarker().SetShape(SeriesPainter2.GetMarkerShape(series, seriesIndex));
				}
			}
		}
		colorByPoint = false;
		// Pie and doughnut variants colour each slice separately. This flag decides below whether
		// points use their own palette index.
		if (series.GetChartType() == ChartType2.Pie || series.GetChartType() == ChartType2.Pie3D || series.GetChartType() == ChartType2.Pie3DExploded || series.GetChartType() == ChartType2.PieBar || series.GetChartType() == ChartType2.PieExploded || series.GetChartType() == ChartType2.PiePie || series.GetChartType() == ChartType2.Doughnut || series.GetChartType() == ChartType2.DoughnutExploded)
		{
			colorByPoint = true;
		}
		EntryCollection9 points = series.GetPoints();
		for (p = 0; p < points.Count; p++)
		{
			point = points.ItemAt(p);
			pointIndex = p;
			// Null entries in the point collection are skipped, but p still advances, so later
			// points keep their own index.
			if (point != null)
			{
				// Per-point colours apply when a pie-like series has IsVaryColors, or when any
				// other series has IsVaryColors and is the only series in the chart. For example,
				// a single series with varied colours gives point 4 fill entry 4 and line entry
				// 12.
				if (colorByPoint && series.IsVaryColors() || !colorByPoint && series.IsVaryColors() && seriesList.Count == 1)
				{
					Color pointFillColor = chart.GetPalette(series.UsesAlternatePalette()).GetColor(pointIndex);
					pointLineColorIndex = pointIndex;
					if (!series.UsesAlternatePalette())
					{
						pointLineColorIndex += 8;
					}
					pointLineColor = chart.GetPalette(series.UsesAlternatePalette()).GetColor(pointLineColorIndex);
					pointMarkerColor = pointLineColor;
					point.GetFormat().SetForegroundColor(pointFillColor);
					if (series.UsesAlternatePalette())
					{
						if (point.GetLayout().GetFillType() == ChartLayoutOption.Solid || point.GetLayout().IsAutomatic() && point.GetLayout().GetFillType() != ChartLayoutOption.None)
						{
							if (chartType == ChartType2.Line || chartType == ChartType2.LineStacked || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar)
							{
								point.GetLayout().SetColor(pointLineColor);
							}
						}
						if (hasMarkers)
						{
							// Alternate-palette point markers end up as Square, matching the
							// series rule.
							if (point.GetAxis().GetShape() != MarkerShape.None)
							{
								point.GetAxis().GetBorder().SetColor(pointMarkerColor);
								point.GetAxis().GetArea().SetForegroundColor(Color.Black);
							}
							point.GetAxis().SetShape(MarkerShape.Square);
						}
					}
					else
					{
						if (point.GetLayout().GetFillType() == ChartLayoutOption.Solid || point.GetLayout().IsAutomatic() && point.GetLayout().GetFillType() != ChartLayoutOption.None)
						{
							if (chartType == ChartType2.Line || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.Line100PercentStackedWithDataMarkers || chartType == ChartType2.LineStacked || chartType == ChartType2.LineStackedWithDataMarkers || chartType == ChartType2.LineWithDataMarkers || chartType == ChartType2.Scatter || chartType == ChartType2.ScatterConnectedByCurvesWithDataMarker || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar || chartType == ChartType2.RadarFilled || chartType == ChartType2.RadarWithDataMarkers)
							{
								point.GetLayout().SetColor(pointLineColor);
							}
						}
						if (hasMarkers)
						{
							if (point.GetAxis().GetShape() == MarkerShape.Automatic)
							{
								point.GetAxis().GetBorder().SetColor(pointMarkerColor);
								// For varying points, the hollow-marker test uses the point index
								// instead of the series index.
								if (pointIndex % 9 == 3 || pointIndex % 9 == 4 || pointIndex % 9 == 6 || pointIndex % 9 == 7 || pointIndex % 9 == 8)
								{
									point.GetAxis().GetArea().SetForegroundColor(Color.Empty);
								}
								else
								{
									point.GetAxis().GetArea().SetForegroundColor(pointMarkerColor);
								}
							}
							else if (point.GetAxis().GetShape() != MarkerShape.None)
							{
								// Non-automatic point markers use the per-point colour here.
								point.GetAxis().GetBorder().SetColor(pointMarkerColor);
								if (point.GetAxis().GetShape() == MarkerShape.X || point.GetAxis().GetShape() == MarkerShape.Star || point.GetAxis().GetShape() == MarkerShape.Plus || point.GetAxis().GetShape() == MarkerShape.Dot || point.GetAxis().GetShape() == MarkerShape.Dash)
								{
									point.GetAxis().GetArea().SetForegroundColor(Color.Empty);
								}
								else
								{
									point.GetAxis().GetArea().SetForegroundColor(pointMarkerColor);
								}
							}
							if (point.GetAxis().GetShape() == MarkerShape.Automatic)
							{
								// A varying point's automatic shape is resolved by passing the
								// point index to SeriesPainter2 instead of the series index.
								point.GetAxis().SetShape(SeriesPainter2.GetMarkerShape(series, pointIndex));
							}
						}
					}
				}
				else
				{
					// Non-varying points reuse the series fill and line colours computed above.
					// They repeat the series rules on the point's own format, layout and marker.
					point.GetFormat().SetForegroundColor(fillColor);
					if (series.UsesAlternatePalette())
					{
						if (point.GetLayout().GetFillType() == ChartLayoutOption.Solid || point.GetLayout().IsAutomatic() && point.GetLayout().GetFillType() != ChartLayoutOption.None)
						{
							if (chartType == ChartType2.Line || chartType == ChartType2.LineStacked || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar)
							{
								point.GetLayout().SetColor(lineColor);
							}
						}
						if (hasMarkers)
						{
							if (point.GetAxis().GetShape() != MarkerShape.None)
							{
								point.GetAxis().GetBorder().SetColor(Color.Black);
								point.GetAxis().GetArea().SetForegroundColor(markerColor);
							}
							point.GetAxis().SetShape(MarkerShape.Square);
						}
					}
					else
					{
						if (point.GetLayout().GetFillType() == ChartLayoutOption.Solid || point.GetLayout().IsAutomatic() && point.GetLayout().GetFillType() != ChartLayoutOption.None)
						{
							if (chartType == ChartType2.Line || chartType == ChartType2.Line100PercentStacked || chartType == ChartType2.Line100PercentStackedWithDataMarkers || chartType == ChartType2.LineStacked || chartType == ChartType2.LineStackedWithDataMarkers || chartType == ChartType2.LineWithDataMarkers || chartType == ChartType2.Scatter || chartType == ChartType2.ScatterConnectedByCurvesWithDataMarker || chartType == ChartType2.ScatterConnectedByCurvesWithoutDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker || chartType == ChartType2.Radar || chartType == ChartType2.RadarFilled || chartType == ChartType2.RadarWithDataMarkers)
							{
								point.GetLayout().SetColor(lineColor);
							}
						}
						if (hasMarkers)
						{
							if (point.GetAxis().GetShape() == MarkerShape.Automatic)
							{
								point.GetAxis().GetBorder().SetColor(markerColor);
								// The hollow test uses the series index here, so every point of
								// one series agrees with the series marker.
								if (seriesIndex % 9 == 3 || seriesIndex % 9 == 4 || seriesIndex % 9 == 6 || seriesIndex % 9 == 7 || seriesIndex % 9 == 8)
								{
									point.GetAxis().GetArea().SetForegroundColor(Color.Empty);
								}
								else
								{
									point.GetAxis().GetArea().SetForegroundColor(markerColor);
								}
							}
							else if (point.GetAxis().GetShape() != MarkerShape.None)
							{
								point.GetAxis().GetBorder().SetColor(markerColor);
								if (point.GetAxis().GetShape() == MarkerShape.X || point.GetAxis().GetShape() == MarkerShape.Star || point.GetAxis().GetShape() == MarkerShape.Plus || point.GetAxis().GetShape() == MarkerShape.Dot || point.GetAxis().GetShape() == MarkerShape.Dash)
								{
									point.GetAxis().GetArea().SetForegroundColor(Color.Empty);
								}
								else
								{
									point.GetAxis().GetArea().SetForegroundColor(markerColor);
								}
							}
							if (point.GetAxis().GetShape() == MarkerShape.Automatic)
							{
								point.GetAxis().SetShape(SeriesPainter2.GetMarkerShape(series, seriesIndex));
							}
						}
						// A point whose own fill has picture data, while its marker area has none,
						// gets a Picture marker that reuses the same image data. This check runs
						// only on the normal-palette, non-varying path.
						if (point.GetRenderer().GetFill().GetPictureFill().GetImageData() != null && point.GetAxis().GetFillArea().GetFill().GetPictureFill().GetImageData() == null)
						{
							point.GetAxis().SetShape(MarkerShape.Picture);
							point.GetAxis().GetArea().SetFillType(ChartLayoutOption.Picture);
							point.GetAxis().GetArea().GetOrCreateFill().GetOrCreatePictureFill().SetImageData(point.GetRenderer().GetFill().GetPictureFill().GetImageData());
						}
					}
				}
			}
		}
	}
}

	/// <summary>
	/// Sizes the major and minor tick marks on the primary and secondary category and value axes
	/// and on the series axis, each from its own font.
	/// </summary>
	internal static void ApplyTickLengths(ChartContext2 chart)
{
	ApplyTickLength(chart.GetCategoryAxis());
	ApplyTickLength(chart.GetSecondaryCategoryAxis());
	ApplyTickLength(chart.GetValueAxis());
	ApplyTickLength(chart.GetSecondaryValueAxis());
	ApplyTickLength(chart.GetSeriesAxis());
}

	/// <summary>
	/// Major length is (size - 1) / 3 + 1 in integer arithmetic, or size / 2 + 1 for fonts under 6.
	/// Minor is 70 percent of major, rounded, kept below major and at least 1. A 10-point font
	/// gives major 4 and minor (int)(2.8 + 0.5) = 3. A 4-point font gives major 3 and minor 2. A
	/// 1-point font gives major 1 and minor 1 after the clamps.
	/// </summary>
	private static void ApplyTickLength(SheetComponentSet axis)
{
	// The font comes from the object GetSortState returns. Its size is truncated to an int before
	// each calculation, so 10.5 behaves like 10.
	StyleFontColor font = axis.GetSortState();
	axis.SetMajorTickLength(((int)font.GetDrawingFont().Size - 1) / 3 + 1);
	if (font.GetDrawingFont().Size < 6f)
	{
		axis.SetMajorTickLength((int)font.GetDrawingFont().Size / 2 + 1);
	}
	axis.SetMinorTickLength((int)((float)axis.GetMajorTickLength() * 0.7f + 0.5f));
	// The order matters: lowering minor to major - 1 gives 0 when major is 1, and the next check
	// raises it back to 1.
	if (axis.GetMinorTickLength() == axis.GetMajorTickLength())
	{
		axis.SetMinorTickLength(axis.GetMajorTickLength() - 1);
	}
	if (axis.GetMinorTickLength() < 1)
	{
		axis.SetMinorTickLength(1);
	}
}

	/// <summary>
	/// Returns true for the fifteen bar-family types (plain, 3D, conical, cylindrical and pyramid
	/// bars, each in clustered, stacked and 100 percent forms) and false for every other type.
	/// </summary>
	internal static bool IsHorizontalBarType(ChartType2 chartType)
{
	switch (chartType)
	{
	case ChartType2.Bar:
	case ChartType2.BarStacked:
	case ChartType2.Bar100PercentStacked:
	case ChartType2.Bar3DClustered:
	case ChartType2.Bar3DStacked:
	case ChartType2.Bar3D100PercentStacked:
	case ChartType2.ConicalBar:
	case ChartType2.ConicalBarStacked:
	case ChartType2.ConicalBar100PercentStacked:
	case ChartType2.CylindricalBar:
	case ChartType2.CylindricalBarStacked:
	case ChartType2.CylindricalBar100PercentStacked:
	case ChartType2.PyramidBar:
	case ChartType2.PyramidBarStacked:
	case ChartType2.PyramidBar100PercentStacked:
		return true;
	default:
		return false;
	}
}

	/// <summary>
	/// Turns the axis title to 90 degrees when the corrected flag is vertical and the title's
	/// rotation is automatic. Because Left and Right axes invert the flag, a left axis passed false
	/// still gets a rotated title.
	/// </summary>
	private static void RotateTitle(SheetComponentSet axis, bool vertical)
{
	axis.GetContainer();
	if (axis.GetPosition() == AxisKind5.Left || axis.GetPosition() == AxisKind5.Right)
	{
		vertical = !vertical;
	}
	if (vertical && axis.GetCharts().IsAutoRotated)
	{
		axis.GetCharts().SetRotation(90);
	}
}

	/// <summary>
	/// Applies the same rule to the object from GetPivots: when its rotation is automatic, it turns
	/// to 90 degrees only if the corrected flag is vertical.
	/// </summary>
	private static void RotateLabels(SheetComponentSet axis, bool vertical)
{
	axis.GetContainer();
	if (axis.GetPosition() == AxisKind5.Left || axis.GetPosition() == AxisKind5.Right)
	{
		vertical = !vertical;
	}
	if (vertical && axis.GetPivots().IsAutoRotated())
	{
		axis.GetPivots().SetRotation(90);
	}
}

	/// <summary>
	/// Cuts the title's size off one edge of bounds, places the title frame in the freed strip, and
	/// then gives the frame that size. When the corrected flag is vertical, an axis at start takes
	/// the strip from the left and moves bounds right; otherwise it takes the strip from the right.
	/// When horizontal, an axis at start takes the bottom strip; otherwise it takes the top strip
	/// and moves bounds down. For example, a 20-wide title on bounds at X 0, width 300, at start
	/// leaves bounds at X 20, width 280, with the title at X 0.
	/// </summary>
	private static void ReserveTitleSpace(SheetComponentSet axis, ref Rectangle bounds, bool vertical, Size titleSize)
{
	Size size = new Size(titleSize.Width, titleSize.Height);
	axis.GetContainer();
	if (axis.GetPosition() == AxisKind5.Left || axis.GetPosition() == AxisKind5.Right)
	{
		vertical = !vertical;
	}
	if (vertical)
	{
		if (axis.IsAtStart)
		{
			axis.GetCharts().GetFrame().Bounds.X = bounds.X;
			bounds.X += size.Width;
			bounds.Width -= size.Width;
		}
		else
		{
			axis.GetCharts().GetFrame().Bounds.X = bounds.Right - size.Width;
			bounds.Width -= size.Width;
		}
	}
	else if (axis.IsAtStart)
	{
		axis.GetCharts().GetFrame().Bounds.Y = bounds.Bottom - size.Height;
		bounds.Height -= size.Height;
	}
	else
	{
		axis.GetCharts().GetFrame().Bounds.Y = bounds.Y;
		bounds.Y += size.Height;
		bounds.Height -= size.Height;
	}
	axis.GetCharts().GetFrame().Bounds.Size = size;
}

	/// <summary>
	/// Positions an already sized title frame 4 pixels outside the plot rectangle, on the side
	/// chosen by IsAtStart and the corrected orientation. If the gap is too small and that
	/// coordinate is automatic, it falls back to 8 pixels from the chart's left or top edge, or 4
	/// pixels in from its right or bottom edge. For a 30-wide start title, a plot at X 50 passes 50
	/// &gt;= 38, giving X = 50 - 30 - 4 = 16. A plot at X 20 fails the test, giving X = 8.
	/// </summary>
	private static void PlaceTitleOutside(SheetComponentSet axis, Rectangle plotBounds, bool vertical)
{
	Size size = new Size(axis.GetCharts().GetFrame().Bounds.Size.Width, axis.GetCharts().GetFrame().Bounds.Size.Height);
	ChartContext2 chart = axis.GetContainer();
	if (axis.GetPosition() == AxisKind5.Left || axis.GetPosition() == AxisKind5.Right)
	{
		vertical = !vertical;
	}
	if (vertical)
	{
		if (axis.IsAtStart)
		{
			// A manually positioned frame skips the room check and always sits 4 pixels off the
			// plot.
			if (plotBounds.X >= size.Width + 8 || !axis.GetCharts().GetFrame().IsXAutomatic())
			{
				axis.GetCharts().GetFrame().Bounds.X = plotBounds.X - size.Width - 4;
			}
			else
			{
				axis.GetCharts().GetFrame().Bounds.X = 8;
			}
		}
		else if (((ChartElement)chart).Width - plotBounds.Right >= size.Width + 4 || !axis.GetCharts().GetFrame().IsXAutomatic())
		{
			axis.GetCharts().GetFrame().Bounds.X = plotBounds.Right + 4;
		}
		else
		{
			axis.GetCharts().GetFrame().Bounds.X = ((ChartElement)chart).Width - size.Width - 4;
		}
	}
	else if (axis.IsAtStart)
	{
		if (((ChartElement)chart).Height - plotBounds.Bottom >= size.Height + 8 || !axis.GetCharts().GetFrame().IsYAutomatic())
		{
			axis.GetCharts().GetFrame().Bounds.Y = plotBounds.Bottom + 4;
		}
		else
		{
			axis.GetCharts().GetFrame().Bounds.Y = ((ChartElement)chart).Height - size.Height - 4;
		}
	}
	else if (plotBounds.Y >= size.Height + 8 || !axis.GetCharts().GetFrame().IsYAutomatic())
	{
		axis.GetCharts().GetFrame().Bounds.Y = plotBounds.Y - size.Height - 4;
	}
	else
	{
		axis.GetCharts().GetFrame().Bounds.Y = 8;
	}
}

	/// <summary>
	/// Centres the title frame along the plot area: on Y when the corrected flag is vertical, on X
	/// otherwise. A plot at Y 50 with height 300 and a 100-high title gives Y = 50 + (300 - 100) /
	/// 2 = 150. It reads the plot area bounds from the chart, so the plot area must already be laid
	/// out.
	/// </summary>
	private static void CenterTitle(SheetComponentSet axis, bool vertical)
{
	ChartContext2 chart = axis.GetContainer();
	if (axis.GetPosition() == AxisKind5.Left || axis.GetPosition() == AxisKind5.Right)
	{
		vertical = !vertical;
	}
	if (vertical)
	{
		axis.GetCharts().GetFrame().Bounds.Y = chart.GetPlotArea().Bounds.Y + (chart.GetPlotArea().Bounds.Height - axis.GetCharts().GetFrame().Bounds.Height) / 2;
	}
	else
	{
		axis.GetCharts().GetFrame().Bounds.X = chart.GetPlotArea().Bounds.X + (chart.GetPlotArea().Bounds.Width - axis.GetCharts().GetFrame().Bounds.Width) / 2;
	}
}

	/// <summary>
	/// Integer overload that converts start and length to float and delegates.
	/// </summary>
	internal static float GetCrossingOffset(SheetComponentSet axis, int start, int length, bool vertical)
{
	return GetCrossingOffset(axis, (float)start, (float)length, vertical);
}

	/// <summary>
	/// Maps a value axis's crossing point to a pixel position inside start to start + length.
	/// Logarithmic axes are compared in log10 space. The Maximum and Minimum cross types pin the
	/// crossing to that end of the range; any other crossing is clamped into range. A vertical,
	/// non-reversed axis measures from the minimum, a horizontal one from the maximum, and
	/// reversing the axis swaps both.
	/// </summary>
	internal static float GetCrossingOffset(SheetComponentSet axis, float start, float length, bool vertical)
{
	double crossesAt;
	double maximum;
	double minimum;
	float offset = 0f;
	bool fromMinimum;
	if (vertical)
	{
		if (axis.IsReversed())
		{
			fromMinimum = false;
		}
		else
		{
			fromMinimum = true;
		}
	}
	else if (axis.IsReversed())
	{
		fromMinimum = true;
	}
	else
	{
		fromMinimum = false;
	}
	crossesAt = ((!axis.IsLogarithmic()) ? axis.GetCrossesAt() : DrawingUtils.Log10Safe(axis.GetCrossesAt()));
	maximum = ((!axis.IsLogarithmic()) ? axis.GetMaximum() : DrawingUtils.Log10Safe(axis.GetMaximum()));
	minimum = ((!axis.IsLogarithmic()) ? axis.GetMinimum() : DrawingUtils.Log10Safe(axis.GetMinimum()));
	if (axis.GetCrossType() == AxisKind3.Maximum)
	{
		crossesAt = maximum;
	}
	else if (axis.GetCrossType() == AxisKind3.Minimum)
	{
		crossesAt = minimum;
	}
	else
	{
		if (crossesAt > maximum)
		{
			crossesAt = maximum;
		}
		if (crossesAt < minimum)
		{
			crossesAt = minimum;
		}
	}
	// Side effect: the clamped crossing is written back (through PowerOfTen on log axes), so a
	// crossing of 500 on a 0 to 100 axis becomes 100 for later readers.
	axis.SetCrossesAt((!axis.IsLogarithmic()) ? crossesAt : DrawingUtils.PowerOfTen(crossesAt));
	// Example: min 0, max 100, crossing 25, start 10 and length 200 give 10 + 0.25 * 200 = 60 when
	// measured from the minimum, and 10 + 0.75 * 200 = 160 from the maximum.
	if (!fromMinimum)
	{
		offset = (float)((double)start + (maximum - crossesAt) / (maximum - minimum) * (double)length);
	}
	else
	{
		offset = (float)((double)start + (crossesAt - minimum) / (maximum - minimum) * (double)length);
	}
	return offset;
}

	/// <summary>
	/// Integer overload that converts start and length to float and delegates.
	/// </summary>
	internal static float GetCategoryCrossingOffset(SheetComponentSet axis, int start, int length, bool vertical, SeriesCollection2 seriesList)
{
	return GetCategoryCrossingOffset(axis, (float)start, (float)length, vertical, seriesList);
}

	/// <summary>
	/// Returns the pixel position where the crossing axis meets a category axis, or 0 when there
	/// are no series. Orientation is the opposite of GetCrossingOffset: a vertical, non-reversed
	/// axis measures from the maximum, a horizontal one from the minimum, and reversing swaps both.
	/// </summary>
	internal static float GetCategoryCrossingOffset(SheetComponentSet axis, float start, float length, bool vertical, SeriesCollection2 seriesList)
{
	if (seriesList.Count == 0)
	{
		return 0f;
	}
	double crossesAt;
	int categoryCount;
	int crossDate;
	float offset = 0f;
	bool fromMaximum;
	if (vertical)
	{
		if (axis.IsReversed())
		{
			fromMaximum = false;
		}
		else
		{
			fromMaximum = true;
		}
	}
	else if (axis.IsReversed())
	{
		fromMaximum = true;
	}
	else
	{
		fromMaximum = false;
	}
	double maximum;
	double minimum;
	int unitCount;
	ChartContext2 chart = axis.GetContainer();
	if (axis.GetCategoryType() != AxisKind.Date)
	{
		// The category count starts from CountMaxPoints over the series items. It gains one slot
		// when values sit between categories or the legend is shown, and is never below 2.
		// Categories are numbered from 1, so five points with between-categories gives 6.
		categoryCount = CountMaxPoints(seriesList.GetItemList());
		if (axis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			categoryCount++;
		}
		int firstCategory = 1;
		if (categoryCount <= firstCategory)
		{
			categoryCount = 2;
		}
		crossesAt = axis.GetCrossesAt();
		if (axis.GetCrossType() == AxisKind3.Maximum)
		{
			crossesAt = categoryCount;
		}
		else if (axis.GetCrossType() == AxisKind3.Minimum)
		{
			crossesAt = firstCategory;
		}
		else if (crossesAt > (double)categoryCount)
		{
			crossesAt = categoryCount;
		}
		else if (crossesAt < (double)firstCategory)
		{
			crossesAt = firstCategory;
		}
		// When the first series has numeric categories, the axis is handled as a value scale. The
		// crossing is re-read from the axis, so the category clamp above is replaced. The same
		// clamp, log handling and write-back as in GetCrossingOffset then apply.
		if (seriesList.GetSeries(0).HasNumericCategories())
		{
			crossesAt = ((!axis.IsLogarithmic()) ? axis.GetCrossesAt() : DrawingUtils.Log10Safe(axis.GetCrossesAt()));
			maximum = ((!axis.IsLogarithmic()) ? axis.GetMaximum() : DrawingUtils.Log10Safe(axis.GetMaximum()));
			minimum = ((!axis.IsLogarithmic()) ? axis.GetMinimum() : DrawingUtils.Log10Safe(axis.GetMinimum()));
			if (axis.GetCrossType() == AxisKind3.Maximum)
			{
				crossesAt = maximum;
			}
			else if (axis.GetCrossType() == AxisKind3.Minimum)
			{
				crossesAt = minimum;
			}
			else
			{
				if (crossesAt > maximum)
				{
					crossesAt = maximum;
				}
				if (crossesAt < minimum)
				{
					crossesAt = minimum;
				}
			}
			axis.SetCrossesAt((!axis.IsLogarithmic()) ? crossesAt : DrawingUtils.PowerOfTen(crossesAt));
			if (fromMaximum)
			{
				offset = (float)((double)start + (maximum - crossesAt) / (maximum - minimum) * (double)length);
			}
			else
			{
				offset = (float)((double)start + (crossesAt - minimum) / (maximum - minimum) * (double)length);
			}
		}
		else
		{
			// Text categories example: with 6 categories, a crossing at 3, measuring from the
			// minimum, gives start + (3 - 1) / (6 - 1) * length, which is 40 percent of the way.
			axis.SetCrossesAt(crossesAt);
			if (fromMaximum)
			{
				offset = (float)((double)start + ((double)categoryCount - crossesAt) / (double)(categoryCount - firstCategory) * (double)length);
			}
			else
			{
				offset = (float)((double)start + (crossesAt - (double)firstCategory) / (double)(categoryCount - firstCategory) * (double)length);
			}
		}
	}
	else
	{
		// Date axes count whole base units between the integer minimum and maximum dates.
		// Between-categories or a visible legend extends the maximum by one unit. In the other
		// case a zero span is raised to 1 before it is used as a divisor.
		AxisScale baseUnit = axis.GetBaseUnit();
		int maxDate = (int)axis.GetMaximum();
		int minDate = (int)axis.GetMinimum();
		unitCount = 0;
		if (axis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			maxDate = AxisRenderer.AddDateUnits(baseUnit, baseUnit, 1, maxDate, chart.IsEnabledFlag());
			unitCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().IsEnabledFlag());
		}
		else
		{
			unitCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().IsEnabledFlag());
			if (unitCount == 0)
			{
				unitCount = 1;
			}
		}
		// The custom crossing date is snapped to the start of its base unit before clamping. The
		// result is written back to the axis.
		crossDate = AxisRenderer.StartOfDateUnit(baseUnit, (int)axis.GetCrossesAt(), chart.IsEnabledFlag());
		if (axis.GetCrossType() == AxisKind3.Maximum)
		{
			crossDate = maxDate;
		}
		else if (axis.GetCrossType() == AxisKind3.Minimum)
		{
			crossDate = minDate;
		}
		else if (crossDate > maxDate)
		{
			crossDate = maxDate;
		}
		else if (crossDate < minDate)
		{
			crossDate = minDate;
		}
		axis.SetCrossesAt((double)crossDate);
		// Measured from the maximum, the offset counts back from start + length. For example, a
		// crossing 3 units past the minimum in a 12-unit span with length 240 gives start + 240 -
		// 60.
		if (fromMaximum)
		{
			offset = start + length - (float)AxisRenderer.DateDifference(baseUnit, crossDate, minDate, axis.GetContainer().IsEnabledFlag()) / (float)unitCount * length;
		}
		else
		{
			offset = start + (float)AxisRenderer.DateDifference(baseUnit, crossDate, minDate, axis.GetContainer().IsEnabledFlag()) / (float)unitCount * length;
		}
	}
	return offset;
}

	/// <summary>
	/// Turns the axis's tick label position into LabelPlacement. None gives 0, Low gives 1 and High
	/// gives 2, with 1 and 2 swapped when the crossing axis is reversed. NextToAxis starts at 3 and
	/// may become 1 or 2. Positions not listed leave LabelPlacement unchanged. The method reads the
	/// first series' chart type, so seriesList must not be empty, and the NextToAxis branch can
	/// change the crossing axis's CrossesAt and cross type.
	/// </summary>
	private static void ResolveLabelPlacement(SheetComponentSet axis, SheetComponentSet crossAxis, SeriesCollection2 seriesList, ChartContext2 chart)
{
	int categoryCount;
	double crossesAt;
	int firstCategory;
	SheetComponentSet categoryAxis;
	ChartType2 chartType = seriesList.GetSeries(0).GetEffectiveChartType();
	switch (axis.GetTickLabelPosition())
	{
	default:
		return;
	case LabelPosition.None:
		axis.LabelPlacement = 0;
		return;
	case LabelPosition.Low:
		axis.LabelPlacement = 1;
		if (crossAxis.IsReversed())
		{
			axis.LabelPlacement = 2;
		}
		break;
	case LabelPosition.High:
		axis.LabelPlacement = 2;
		if (crossAxis.IsReversed())
		{
			axis.LabelPlacement = 1;
		}
		break;
	case LabelPosition.NextToAxis:
		axis.LabelPlacement = 3;
		// A crossing at the maximum puts labels on the high side, or on the low side when the
		// crossing axis is reversed.
		if (crossAxis.GetCrossType() == AxisKind3.Maximum)
		{
			if (!crossAxis.IsReversed())
			{
				axis.LabelPlacement = 2;
			}
			else
			{
				axis.LabelPlacement = 1;
			}
		}
		else if (crossAxis.GetCrossType() == AxisKind3.Automatic)
		{
			if (crossAxis.GetPosition() == AxisKind5.Left || crossAxis.GetPosition() == AxisKind5.Right)
			{
				crossAxis.SetCrossesAt(0.0);
			}
			else if (crossAxis.GetPosition() == AxisKind5.Bottom || crossAxis.GetPosition() == AxisKind5.Top)
			{
				if (IsRadialChartType(chartType))
				{
					crossAxis.SetCrossesAt(0.0);
				}
				else if (crossAxis.GetPosition() == AxisKind5.Top)
				{
					categoryAxis = crossAxis.GetContainer().GetCategoryAxis();
					if (categoryAxis.IsCrossesAuto() && categoryAxis.GetCrossesAt() == categoryAxis.GetMinimum())
					{
						crossAxis.SetCrossType(AxisKind3.Maximum);
						if (!crossAxis.IsReversed())
						{
							axis.LabelPlacement = 2;
						}
						else
						{
							axis.LabelPlacement = 1;
						}
					}
					else
					{
						crossAxis.SetCrossesAt(crossAxis.GetMinimum());
					}
				}
				else
				{
					crossAxis.SetCrossesAt(crossAxis.GetMinimum());
				}
			}
		}
		// A custom crossing on a date axis, on an axis not at the bottom or top, or in a bubble or
		// scatter chart moves labels to the low side only when the crossing is at or below the
		// minimum; reversed axes use the high side instead. A non-reversed match returns at once.
		if (crossAxis.GetCrossType() == AxisKind3.Custom)
		{
			if (crossAxis.GetCategoryType() == AxisKind.Date || crossAxis.GetPosition() != AxisKind5.Bottom && crossAxis.GetPosition() != AxisKind5.Top || seriesList.GetSeries(0).GetEffectiveChartType() == ChartType2.Bubble || seriesList.GetSeries(0).GetEffectiveChartType() == ChartType2.Scatter)
			{
				double minimum = crossAxis.GetMinimum();
				if (crossAxis.GetCrossesAt() <= minimum)
				{
					if (!crossAxis.IsReversed())
					{
						axis.LabelPlacement = 1;
						return;
					}
					axis.LabelPlacement = 2;
				}
			}
			else
			{
				// Other category axes repeat the category count rule from
				// GetCategoryCrossingOffset. Labels leave the axis only when the clamped crossing
				// equals the first category; for example, a crossing of 0 clamps to 1 and moves
				// labels to the low side. Any other crossing keeps placement 3.
				categoryCount = CountMaxPoints(seriesList.GetItemList());
				if (crossAxis.IsBetweenCategories() || chart.IsLegendVisible())
				{
					categoryCount++;
				}
				firstCategory = 1;
				if (categoryCount <= firstCategory)
				{
					categoryCount = 2;
				}
				crossesAt = crossAxis.GetCrossesAt();
				if (crossAxis.GetCrossType() == AxisKind3.Maximum)
				{
					crossesAt = categoryCount;
				}
				if (crossesAt > (double)categoryCount)
				{
					crossesAt = categoryCount;
				}
				else if (crossesAt < (double)firstCategory)
				{
					crossesAt = firstCategory;
				}
				if (!crossAxis.IsReversed())
				{
					if (crossesAt != (double)firstCategory)
					{
						break;
					}
					axis.LabelPlacement = 1;
				}
				else
				{
					if (crossesAt != (double)firstCategory)
					{
						break;
					}
					axis.LabelPlacement = 2;
				}
			}
		}
		break;
	}
}

	/// <summary>
	/// Reserves room for tick labels plus the axis title, according to LabelPlacement. When the
	/// plot area layout is automatic, or the default text format is manual and the chart is not
	/// auto-sized, the space is taken from plotBounds. Otherwise it is added to the chart's
	/// ColumnIndex and ColumnSpan for horizontal axes, or RowIndex and RowSpan for vertical ones.
	/// In that second mode, the title's share is added only when the label manual layout has a zero
	/// width or height.
	/// </summary>
	private static void ReserveLabelSpace(ChartContext2 chart, RenderContext context, SheetComponentSet axis, Size labelSize, Size titleSize, ref Rectangle plotBounds, bool horizontal)
{
	if (horizontal)
	{
		switch (axis.LabelPlacement)
		{
		case 1:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				plotBounds.Height -= labelSize.Height;
				plotBounds.Height -= titleSize.Height;
			}
			else
			{
				// Space taken below the plot also pushes the legend down by the same amount.
				chart.GetLegend().Offset.Y += labelSize.Height + titleSize.Height;
				chart.ColumnSpan += labelSize.Height;
				if (axis.GetPivots().GetManualLayout().GetWidth() == 0.0 || axis.GetPivots().GetManualLayout().GetHeight() == 0.0)
				{
					chart.ColumnSpan += titleSize.Height;
				}
			}
			break;
		case 2:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				plotBounds.Y += labelSize.Height;
				plotBounds.Height -= labelSize.Height;
				plotBounds.Y += titleSize.Height;
				plotBounds.Height -= titleSize.Height;
			}
			else
			{
				chart.ColumnIndex -= labelSize.Height;
				chart.ColumnSpan += labelSize.Height;
				if (axis.GetPivots().GetManualLayout().GetWidth() == 0.0 || axis.GetPivots().GetManualLayout().GetHeight() == 0.0)
				{
					chart.ColumnIndex -= titleSize.Height;
					chart.ColumnSpan += titleSize.Height;
				}
			}
			break;
		case 3:
			if ((chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag())) && chart.IsLegendVisible())
			{
				// Placement 3 on a horizontal axis trims only 5 pixels, and only when the legend
				// is visible.
				plotBounds.Height -= 5;
			}
			break;
		}
	}
	else
	{
		switch (axis.LabelPlacement)
		{
		case 1:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				// With a visible legend, only the part of label plus title that is wider than the
				// legend is reserved. Labels 40 wide plus a 15-wide title against a 30-wide legend
				// move the plot right by 25. Nothing is taken if the legend is wider.
				if (chart.IsLegendVisible())
				{
					Size legendSize = chart.GetLegend().GetSize();
					if (labelSize.Width + titleSize.Width > legendSize.Width)
					{
						plotBounds.X += labelSize.Width + titleSize.Width - legendSize.Width;
						plotBounds.Width -= labelSize.Width + titleSize.Width - legendSize.Width;
					}
				}
				else
				{
					plotBounds.X += labelSize.Width;
					plotBounds.Width -= labelSize.Width;
					plotBounds.X += titleSize.Width;
					plotBounds.Width -= titleSize.Width;
				}
			}
			else if (chart.IsLegendVisible())
			{
				Size legendSize = chart.GetLegend().GetSize();
				if (axis.GetPivots().GetManualLayout().GetWidth() != 0.0 && axis.GetPivots().GetManualLayout().GetHeight() != 0.0)
				{
					if (labelSize.Width > legendSize.Width)
					{
						chart.RowIndex -= labelSize.Width - legendSize.Width;
						chart.RowSpan += labelSize.Width - legendSize.Width;
					}
				}
				else if (labelSize.Width + titleSize.Width > legendSize.Width)
				{
					chart.RowIndex -= labelSize.Width + titleSize.Width - legendSize.Width;
					chart.RowSpan += labelSize.Width + titleSize.Width - legendSize.Width;
				}
			}
			else
			{
				chart.RowIndex -= labelSize.Width;
				chart.RowSpan += labelSize.Width;
				if (axis.GetPivots().GetManualLayout().GetWidth() == 0.0 || axis.GetPivots().GetManualLayout().GetHeight() == 0.0)
				{
					chart.RowIndex -= titleSize.Width;
					chart.RowSpan += titleSize.Width;
				}
			}
			break;
		case 2:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				plotBounds.Width -= labelSize.Width;
				plotBounds.Width -= titleSize.Width;
			}
			else
			{
				chart.RowSpan += labelSize.Width;
				if (axis.GetPivots().GetManualLayout().GetWidth() == 0.0 || axis.GetPivots().GetManualLayout().GetHeight() == 0.0)
				{
					chart.RowSpan += titleSize.Width;
				}
			}
			break;
		}
	}
	DrawingUtils.ClampRectangleSize(ref plotBounds);
}

	/// <summary>
	/// Label-only form of the method above. It uses the same placement rules without a title size,
	/// except that a vertical axis always shrinks plotBounds directly, whatever the layout mode.
	/// </summary>
	private static void ReserveLabelSpace(ChartContext2 chart, RenderContext context, SheetComponentSet axis, Size labelSize, ref Rectangle plotBounds, bool horizontal)
{
	if (horizontal)
		{
			switch (axis.LabelPlacement)
			{
			case 1:
				if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
				{
					plotBounds.Height -= labelSize.Height;
				}
				else
				{
					chart.ColumnSpan += labelSize.Height;
				}
				break;
			case 2:
				if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
				{
					plotBounds.Y += labelSize.Height;
					plotBounds.Height -= labelSize.Height;
				}
				else
				{
					chart.ColumnIndex -= labelSize.Height;
					chart.ColumnSpan += labelSize.Height;
				}
				break;
			case 3:
				if ((chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag())) && chart.IsLegendVisible())
				{
					plotBounds.Height -= 5;
				}
				break;
			}
		}
		else
		{
			switch (axis.LabelPlacement)
			{
			case 1:
				if (chart.IsLegendVisible())
				{
					Size legendSize = chart.GetLegend().GetSize();
					if (labelSize.Width > legendSize.Width)
					{
						plotBounds.X += labelSize.Width - legendSize.Width;
						plotBounds.Width -= labelSize.Width - legendSize.Width;
					}
				}
				else
				{
					plotBounds.X += labelSize.Width;
					plotBounds.Width -= labelSize.Width;
				}
				break;
			case 2:
				plotBounds.Width -= labelSize.Width;
				break;
			}
		}
	DrawingUtils.ClampRectangleSize(ref plotBounds);
}

	/// <summary>
	/// Reserves room for labels plus tick marks on one axis, using the same layout-mode split as
	/// ReserveLabelSpace. Vertical axes add tickLength to the label width. Horizontal axes add it
	/// to the label height. The plot never ends up narrower or shorter than 25 percent of its
	/// incoming size, so a 400-wide plot keeps at least 100.
	/// </summary>
	private static void ReserveAxisSpace(ChartContext2 chart, RenderContext context, SheetComponentSet axis, Size labelSize, int tickLength, ref Rectangle plotBounds, bool vertical)
{
	float minimumRatio = 0.25f;
	Rectangle originalBounds = new Rectangle(plotBounds.X, plotBounds.Y, plotBounds.Width, plotBounds.Height);
	if (vertical)
	{
		switch (axis.LabelPlacement)
		{
		case 1:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				if (chart.IsLegendVisible())
				{
					Size legendSize = chart.GetLegend().GetSize();
					if (labelSize.Width + tickLength > legendSize.Width)
					{
						plotBounds.X += labelSize.Width + tickLength - legendSize.Width;
						plotBounds.Width -= labelSize.Width + tickLength - legendSize.Width;
					}
				}
				else
				{
					plotBounds.X += labelSize.Width + tickLength;
					plotBounds.Width -= labelSize.Width + tickLength;
				}
			}
			else if (chart.IsLegendVisible())
			{
				Size legendSize = chart.GetLegend().GetSize();
				if (labelSize.Width + tickLength > legendSize.Width)
				{
					chart.RowIndex -= labelSize.Width + tickLength - legendSize.Width;
					chart.RowSpan += labelSize.Width + tickLength - legendSize.Width;
				}
			}
			else
			{
				chart.RowIndex -= labelSize.Width + tickLength;
				chart.RowSpan += labelSize.Width + tickLength;
			}
			break;
		case 2:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				plotBounds.Width -= labelSize.Width + tickLength;
			}
			else
			{
				chart.RowSpan += labelSize.Width + tickLength;
			}
			break;
		case 3:
			// Placement 3 passes the axis chosen by AxisRenderer.SelectAxis to
			// ShiftForCrossingLabels. That method trims the plot only as far as the labels would
			// overlap its edge.
			ShiftForCrossingLabels(AxisRenderer.SelectAxis(axis), ref plotBounds, vertical, labelSize, tickLength);
			break;
		}
		if (plotBounds.Width < (int)((float)originalBounds.Width * minimumRatio))
		{
			plotBounds.Width = (int)((float)originalBounds.Width * minimumRatio);
		}
	}
	else
	{
		// A horizontal non-date axis with a visible legend has its label placement and both tick
		// marks switched off on the axis itself. Nothing is reserved for it, and the change stays
		// on the axis after this call.
		if (chart.IsLegendVisible() && axis.GetCategoryType() != AxisKind.Date)
		{
			axis.LabelPlacement = 0;
			axis.SetMajorTickMark(TickMarkType2.None);
			axis.SetMinorTickMark(TickMarkType2.None);
			tickLength = 0;
		}
		switch (axis.LabelPlacement)
		{
		case 1:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				plotBounds.Height -= labelSize.Height + tickLength;
			}
			else
			{
				chart.ColumnSpan += labelSize.Height + tickLength;
				chart.GetLegend().Offset.Y += labelSize.Height + tickLength;
			}
			break;
		case 2:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				// Date axes with a visible legend lose an extra 8 pixels of height beyond the
				// labels and ticks.
				if (chart.IsLegendVisible() && axis.GetCategoryType() == AxisKind.Date)
				{
					plotBounds.Y += labelSize.Height + tickLength;
					plotBounds.Height -= labelSize.Height + tickLength + 8;
				}
				else
				{
					plotBounds.Y += labelSize.Height + tickLength;
					plotBounds.Height -= labelSize.Height + tickLength;
				}
			}
			else if (chart.IsLegendVisible() && axis.GetCategoryType() == AxisKind.Date)
			{
				chart.ColumnIndex -= labelSize.Height + tickLength;
				chart.ColumnSpan += labelSize.Height + tickLength + 8;
			}
			else
			{
				chart.ColumnIndex -= labelSize.Height + tickLength;
				chart.ColumnSpan += labelSize.Height + tickLength;
			}
			break;
		case 3:
			if (chart.GetPlotArea().IsLayoutAutomatic() || (!chart.GetDefaultTextFormat().IsLayoutAutomatic() && !chart.IsAutoSizedFlag()))
			{
				if (chart.IsLegendVisible() && axis.GetCategoryType() == AxisKind.Date)
				{
					plotBounds.Height -= 8;
				}
				else
				{
					ShiftForCrossingLabels(AxisRenderer.SelectAxis(axis), ref plotBounds, vertical, labelSize, tickLength);
				}
			}
			else if (chart.IsLegendVisible() && axis.GetCategoryType() == AxisKind.Date)
			{
				chart.ColumnSpan += 8;
			}
			else
			{
				ShiftForCrossingLabels(AxisRenderer.SelectAxis(axis), ref plotBounds, vertical, labelSize, tickLength);
			}
			break;
		}
		if (plotBounds.Height < (int)((float)originalBounds.Height * minimumRatio))
		{
			plotBounds.Height = (int)((float)originalBounds.Height * minimumRatio);
		}
	}
	DrawingUtils.ClampRectangleSize(ref plotBounds);
}

	/// <summary>
	/// Shrinks bounds only by how far labels and ticks beside a crossing axis would stick out past
	/// the plot edge. Shrinking the plot moves the crossing point, so the overlap is computed in
	/// two passes. Each pass restarts from the original rectangle, using the crossing offset
	/// rescaled to the size produced by the previous pass.
	/// </summary>
	internal static void ShiftForCrossingLabels(SheetComponentSet axis, ref Rectangle bounds, bool vertical, Size labelSize, int tickLength)
{
	double crossesAt;
	float crossOffset;
	double maximum;
	double minimum;
	int overlapX;
	int overlapY;
	int passX;
	int passY;
	float extent;
	Size requiredSize = new Size(labelSize.Width, labelSize.Height);
	requiredSize.Width += tickLength;
	requiredSize.Height += tickLength;
	extent = bounds.Height;
	if (vertical)
	{
		extent = bounds.Width;
	}
	// The crossing is found as in GetCrossingOffset, in log10 space for log axes and clamped to
	// the range. It is always measured from the minimum and is not written back to the axis.
	crossesAt = ((!axis.IsLogarithmic()) ? axis.GetCrossesAt() : DrawingUtils.Log10Safe(axis.GetCrossesAt()));
	maximum = ((!axis.IsLogarithmic()) ? axis.GetMaximum() : DrawingUtils.Log10Safe(axis.GetMaximum()));
	minimum = ((!axis.IsLogarithmic()) ? axis.GetMinimum() : DrawingUtils.Log10Safe(axis.GetMinimum()));
	if (axis.GetCrossType() == AxisKind3.Maximum)
	{
		crossesAt = maximum;
	}
	if (crossesAt > maximum)
	{
		crossesAt = maximum;
	}
	if (crossesAt < minimum)
	{
		crossesAt = minimum;
	}
	// Example: width 200, range 0 to 100 and a crossing at 10 give an offset of 20. Labels 30 wide
	// plus a 5-pixel tick need 35, so pass one trims 15 and rescales the offset to 185 * 20 / 200
	// = 18.5. Pass two trims (int)16.5 = 16, leaving width 184.
	crossOffset = (float)((crossesAt - minimum) / (maximum - minimum) * (double)extent);
	Rectangle original;
	if (vertical)
	{
		passX = 2;
		original = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		for (; passX > 0; passX--)
		{
			bounds = new Rectangle(original.X, original.Y, original.Width, original.Height);
			overlapX = (int)((float)requiredSize.Width - crossOffset);
			if (overlapX > 0)
			{
				// On a reversed vertical axis the overlap comes off the right side. Otherwise the
				// plot's left edge moves right.
				if (axis.IsReversed())
				{
					bounds.Width -= overlapX;
				}
				else
				{
					bounds.X += overlapX;
					bounds.Width -= overlapX;
				}
			}
			crossOffset = (float)bounds.Width * crossOffset / (float)original.Width;
		}
		return;
	}
	passY = 2;
	Rectangle originalVertical = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
	for (; passY > 0; passY--)
	{
		bounds = new Rectangle(originalVertical.X, originalVertical.Y, originalVertical.Width, originalVertical.Height);
		overlapY = (int)((float)requiredSize.Height - crossOffset);
		if (overlapY > 0)
		{
			// Horizontal mirror of the case above: reversed axes trim from the top by moving Y
			// down, and other axes trim the bottom.
			if (axis.IsReversed())
			{
				bounds.Y += overlapY;
				bounds.Height -= overlapY;
			}
			else
			{
				bounds.Height -= overlapY;
			}
		}
		crossOffset = (float)bounds.Height * crossOffset / (float)originalVertical.Height;
	}
}
}
