/*
 * Sizes, places and paints chart legend boxes and the small key swatches inside them. The
 * measuring methods (MeasureItems, MeasureItemsGrid, the per-point label measurers and
 * GetTextSize) report text and key extents. ComputeLegendSize and ComputeLayoutSize turn those
 * extents into a box size. PositionLegend and PositionTitle then place the box on the chart, store
 * it in layout.GetSeries().Position, and carve the same space out of the plot rectangle and the
 * chart's ClipBounds. The Draw methods call Refresh, choose either one row or a wrapped grid of
 * columns inside layout.GetSeries().Area, clip to that area, and paint each entry's key (through
 * DrawLabelAt, DrawLegendItem, DrawPoint or DrawMarker) before its text. Several routines write
 * back into the model: marker sizes, the layout's enabled and vertical flags, relative legend
 * coordinates and the bounds of area and line formats.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Declares no instance fields, and every member is static, so the struct acts only as a container
/// for these routines; the static fields are writable and shared by every call that reads them.
/// </summary>
internal struct SeriesPainter2
{
	/// <summary>
	/// Horizontal inset in pixels used by DrawDataLabels. It is subtracted from the area width
	/// before columns are counted, and it is added to the starting x and to the text inset inside
	/// each cell.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static int Padding = 4;

	/// <summary>
	/// Ratio applied to a text or key height. GetItemSize and MeasureSeriesName use it for the key
	/// width, and the marker code uses it for the default marker size, so a 20 pixel high key gets
	/// an 8 pixel marker.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static float HeightRatio = 0.4f;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static float Spacing = 5f;

	/// <summary>
	/// Takes the largest width and the largest height independently over every series name in the
	/// chart, measured in the legend font. The result can therefore pair one name's width with
	/// another name's height; with no series it stays (0, 0).
	/// </summary>
	private static SizeF MeasureLongestName(RenderContext context, MarkerLayout layout)
	{
		SeriesCollection2 seriesList = layout.GetSeries().GetChart().GetSeriesCollection();
		SizeF result = new SizeF(0f, 0f);
		for (int i = 0; i < seriesList.Count; i++)
		{
			ChartSeries series = seriesList.GetAt(i);
			SizeF size = context.MeasureString8(series.GetName(), layout.GetSeries().GetFont());
			if (result.Width < size.Width)
			{
				result.Width = size.Width;
			}
			if (result.Height < size.Height)
			{
				result.Height = size.Height;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true for an empty collection. Otherwise it returns true as soon as one series has a
	/// visible line and uses neither an area key nor a box key. GetItemSize uses the answer to
	/// widen keys so that a line segment fits.
	/// </summary>
	private static bool HasPlainLineSeries(SeriesCollection2 seriesList)
	{
		if (seriesList.IsEmpty())
		{
			return true;
		}
		bool result = false;
		for (int i = 0; i < seriesList.Count; i++)
		{
			ChartSeries series = seriesList.GetAt(i);
			if (series.GetLine().IsVisible() && !UsesAreaKey(series.GetChartType()) && !series.UsesBoxKey())
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Key swatch size for DrawDataLabels, derived from the tallest series name. When that
	/// measurement has zero width (no series, or only empty names) it falls back to layout sizes,
	/// using a fixed width of 28 when line keys are needed. Otherwise a 16 pixel name height gives
	/// a 6.4 by 16 key, or 24 by 16 when any plain line series exists, since 3 × 16 / 2 = 24.
	/// </summary>
	internal static SizeF GetItemSize(RenderContext context, MarkerLayout layout)
	{
		SizeF nameSize = MeasureLongestName(context, layout);
		bool hasLines = HasPlainLineSeries(layout.GetSeries().GetChart().GetSeriesCollection());
		if (nameSize.Width == 0f)
		{
			if (hasLines)
			{
				return new SizeF(28f, (float)layout.ComputeBaseSize());
			}
			return new SizeF((float)layout.CalculateSizeLevel(), (float)layout.ComputeBaseSize());
		}
		float width = nameSize.Height * HeightRatio;
		float height = nameSize.Height;
		if (hasLines)
		{
			width = 3f * height / 2f;
		}
		return new SizeF(width, height);
	}

	/// <summary>
	/// Centers the legend box along the edge it sits on. Left and Right are centered vertically
	/// within the plot height, and Top and Bottom horizontally within the plot width, but only when
	/// the plot extent is the larger; other positions leave Position unchanged. With plot Y 50,
	/// height 300 and a 100 pixel legend, Y becomes 50 + 200 / 2 = 150.
	/// </summary>
	internal static void AlignToPlot(MarkerLayout layout, Rectangle plotArea)
	{
		Size size = layout.GetSeries().Position.Size;
		int height = plotArea.Height;
		int width = plotArea.Width;
		switch (layout.GetPosition())
		{
		case LegendPosition.Left:
		case LegendPosition.Right:
			if (height > size.Height)
			{
				layout.GetSeries().Position.Y = plotArea.Y + (height - size.Height) / 2;
			}
			break;
		case LegendPosition.Bottom:
		case LegendPosition.Top:
			if (width > size.Width)
			{
				layout.GetSeries().Position.X = plotArea.X + (width - size.Width) / 2;
			}
			break;
		}
	}

	/// <summary>
	/// Returns false for the listed plain line, scatter, unfilled radar and 2-D bubble types, and
	/// true for every other type, including Line3D, RadarFilled and Bubble3D. A true result makes
	/// the key a square whose bounds are handed to the area and line formats, and no midline is
	/// drawn for it.
	/// </summary>
	private static bool UsesAreaKey(ChartType2 chartType)
	{
		switch (chartType)
		{
		case ChartType2.Line:
		case ChartType2.LineWithDataMarkers:
		case ChartType2.LineStackedWithDataMarkers:
		case ChartType2.Line100PercentStackedWithDataMarkers:
		case ChartType2.LineStacked:
		case ChartType2.Line100PercentStacked:
		case ChartType2.Scatter:
		case ChartType2.ScatterConnectedByLinesWithDataMarker:
		case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
		case ChartType2.ScatterConnectedByCurvesWithDataMarker:
		case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
		case ChartType2.Radar:
		case ChartType2.RadarWithDataMarkers:
		case ChartType2.Bubble:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Picks out the non-area types whose key carries a marker: the with-marker line, scatter and
	/// radar variants, plus plain Scatter and Bubble.
	/// </summary>
	internal static bool IsLineMarkerKind(ChartType2 chartType)
	{
		switch (chartType)
		{
		case ChartType2.LineWithDataMarkers:
		case ChartType2.LineStackedWithDataMarkers:
		case ChartType2.Line100PercentStackedWithDataMarkers:
		case ChartType2.Scatter:
		case ChartType2.ScatterConnectedByLinesWithDataMarker:
		case ChartType2.ScatterConnectedByCurvesWithDataMarker:
		case ChartType2.RadarWithDataMarkers:
		case ChartType2.Bubble:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Paints one series key inside rect. Area-key types get no drawing here; only the bounds of
	/// their area and line formats are set. Other types get a horizontal line through the middle
	/// when the series line is visible, then a centered marker for marker kinds; the marker's
	/// computed size is written back into the series marker.
	/// </summary>
	internal static void DrawPoint(RenderContext context, RectangleF rect, ChartSeries series)
	{
		ChartType2 chartType = series.GetChartType();
		if (UsesAreaKey(chartType))
		{
			float width = rect.Width;
			// Builds a square of side rect.Width centered on the row's midline. For rect (10, 20,
			// 12, 30) it starts at y = 20 + 15 − 6 = 29 and is 12 by 12, then passes through
			// DrawingUtils.RoundRectangleF.
			RectangleF keyRect = new RectangleF(rect.X, rect.Y + rect.Height / 2f - width / 2f, width, width);
			keyRect = DrawingUtils.RoundRectangleF(keyRect);
			series.GetArea().SetBounds(keyRect);
			series.GetLine().SetBounds(keyRect);
			return;
		}
		if (series.GetLine().IsVisible())
		{
			LineDrawer.DrawLine(context, rect.X, rect.Y + rect.Height / 2f, rect.X + rect.Width, rect.Y + rect.Height / 2f, series.GetLine());
		}
		if (IsLineMarkerKind(chartType))
		{
			float centerX = rect.X + rect.Width / 2f;
			float centerY = rect.Y + rect.Height / 2f;
			float markerSize;
			// A zero marker size means the default, HeightRatio of the key height. Otherwise the
			// default marker size is scaled by 72 / context.OffsetX() and truncated. If that fits
			// within the default, the marker's own size is used; for example, default 10 with
			// OffsetX 96 gives 7, which fits the 8 pixel default of a 20 pixel key.
			if (series.GetMarker().GetSize() == 0)
			{
				markerSize = rect.Height * HeightRatio;
			}
			else
			{
				int markerPixels = (int)(series.GetDefaultMarker().GetSize() * 72 / context.OffsetX());
				if (markerPixels <= rect.Height * HeightRatio)
				{
					markerSize = series.GetMarker().GetSize();
				}
				else
				{
					// An oversized marker grows the default by a ratio capped at 1, so the key
					// marker reaches at most twice HeightRatio of the key height. The result is
					// then scaled by OffsetX / 72 and rounded to the nearest whole number by
					// adding 0.5 and truncating.
					float ratio = markerPixels / series.GetChart().GetChartArea().GetHeight();
					if (ratio > 1f)
					{
						ratio = 1f;
					}
					markerSize = rect.Height * HeightRatio * (1f + ratio);
					markerSize = (int)(markerSize * context.OffsetX() / 72f + 0.5);
				}
			}
			// Stores the truncated size in the series marker, which changes the model; DrawMarker
			// then reads the size back from the marker instead of using markerSize directly.
			series.GetMarker().SetSize((int)markerSize);
			DrawMarker(context, centerX, centerY, series.GetMarker(), (float)series.GetMarker().GetSize(), true);
		}
	}

	/// <summary>
	/// Chooses a marker shape from a series index. An index of -1 gives Square, and any other index
	/// on a Bubble series gives Circle. Otherwise the index cycles through nine shapes by
	/// remainder: 0 gives Diamond, 8 gives Dash, and 9 starts again at Diamond. Because C# keeps
	/// the sign of the remainder, an index such as −5 maps to −3 and falls through to None.
	/// </summary>
	internal static MarkerShape GetMarkerShape(ChartSeries series, int index)
	{
		if (index == -1)
		{
			return MarkerShape.Square;
		}
		if (series.GetChartType() == ChartType2.Bubble)
		{
			return MarkerShape.Circle;
		}
		index %= 9;
		index += 2;
		switch (index)
		{
		case 2:
			return MarkerShape.Diamond;
		case 3:
			return MarkerShape.Square;
		case 4:
			return MarkerShape.Triangle;
		case 5:
			return MarkerShape.X;
		case 6:
			return MarkerShape.Star;
		case 7:
			return MarkerShape.Circle;
		case 8:
			return MarkerShape.Plus;
		case 9:
			return MarkerShape.Dot;
		case 10:
			return MarkerShape.Dash;
		default:
			return MarkerShape.None;
		}
	}

	/// <summary>
	/// Draws one marker centered on (x, y), with size as its nominal extent. It fills with the
	/// layout color and outlines with the style cache color, and all three drawing objects are
	/// disposed by the using blocks. A None shape returns before any brush is created, and the
	/// compact flag affects only circles.
	/// </summary>
	internal static void DrawMarker(RenderContext context, float x, float y, RenderContext3 marker, float size, bool compact)
	{
		if (marker.GetShape() == MarkerShape.None)
		{
			return;
		}
		using (Brush fill = new SolidBrush(marker.GetLayout().GetColor()))
		{
			using (LinePen pen = new LinePen(marker.GetStyleCache().GetColor()))
			{
				using (Brush lineBrush = new SolidBrush(marker.GetStyleCache().GetColor()))
				{
					float width;
					float height;
					switch (marker.GetShape())
					{
					case MarkerShape.Circle:
						// Circles shrink before drawing. Compact markers lose 1 pixel at size 4 or
						// less and 2 pixels above that, while non-compact markers lose 1, so a
						// compact size 8 becomes a 6 pixel circle.
						if (compact)
						{
							if (size <= 4f)
							{
								size--;
							}
							else
							{
								size -= 2f;
							}
						}
						else
						{
							size--;
						}
						width = size;
						height = size;
						x -= width / 2f;
						y -= height / 2f;
						context.FillEllipse(fill, x, y, width, height);
						context.DrawEllipse(pen, x, y, width, height);
						break;
					case MarkerShape.Dash:
						// Dash is a filled bar. Its width is ceil(size) / 2 + 1, truncated and
						// then doubled. Its height is size / 5, truncated, rounded down to an even
						// number, and floored at 2. For size 7 that is (3.5 + 1 → 4) × 2 = 8 wide
						// and 2 high.
						width = (int)(Math.Ceiling((double)size) / 2d + 1d);
						width *= 2f;
						height = (int)(size / 5f) / 2 * 2;
						height = height < 2f ? 2f : height;
						x -= width / 2f;
						y -= height / 2f;
						context.FillRectangle(lineBrush, x, y, width, height);
						break;
					case MarkerShape.Diamond:
					{
						size--;
						PointF[] points = new PointF[4];
						DrawingUtils.ProcessPoints(points);
						// The corners are left, top, right and bottom, each half the shrunk size
						// from the center, so size 9 gives a diamond 8 pixels across.
						points[0].X = x - size / 2f;
						points[0].Y = y;
						points[1].X = x;
						points[1].Y = y - size / 2f;
						points[2].X = x + size / 2f;
						points[2].Y = y;
						points[3].X = x;
						points[3].Y = y + size / 2f;
						context.FillPolygon(fill, points);
						context.DrawPolygon(pen, points);
						break;
					}
					case MarkerShape.Dot:
						// Dot uses the Dash width formula without doubling and the same height
						// rule, so size 7 gives a 4 by 2 bar.
						width = (int)(Math.Ceiling((double)size) / 2d + 1d);
						height = (int)(size / 5f) / 2 * 2;
						height = height < 2f ? 2f : height;
						y -= height / 2f;
						context.FillRectangle(lineBrush, x, y, width, height);
						break;
					case MarkerShape.Square:
						// Square, Plus and Star shrink by 2 and fill a square before drawing their
						// lines. Plus adds the two center lines; Star adds both diagonals and the
						// vertical center line.
						size -= 2f;
						width = size;
						height = size;
						x -= width / 2f;
						y -= height / 2f;
						context.FillRectangle(fill, x, y, width, height);
						context.DrawRectangle(pen, x, y, width, height);
						break;
					case MarkerShape.Plus:
						size -= 2f;
						width = size;
						height = size;
						x -= width / 2f;
						y -= height / 2f;
						context.FillRectangle(fill, x, y, width, height);
						context.DrawLine(pen, x, y + height / 2f, x + width, y + height / 2f);
						context.DrawLine(pen, x + width / 2f, y, x + width / 2f, y + height);
						break;
					case MarkerShape.Star:
						size -= 2f;
						width = size;
						height = size;
						x -= width / 2f;
						y -= height / 2f;
						context.FillRectangle(fill, x, y, width, height);
						context.DrawLine(pen, x, y, x + width, y + height);
						context.DrawLine(pen, x, y + height, x + width, y);
						context.DrawLine(pen, x + width / 2f, y, x + width / 2f, y + height);
						break;
					case MarkerShape.X:
						// X keeps the full size and draws its two diagonals inset 2 pixels from
						// each corner.
						width = size;
						height = size;
						x -= width / 2f;
						y -= height / 2f;
						context.FillRectangle(fill, x, y, width, height);
						context.DrawLine(pen, x + 2f, y + 2f, x + size - 2f, y + size - 2f);
						context.DrawLine(pen, x + 2f, y + size - 2f, x + size - 2f, y + 2f);
						break;
					case MarkerShape.Triangle:
					{
						// Triangle shrinks by 1 and points up, with its apex at top center and its
						// base along the bottom edge.
						size--;
						PointF[] points = new PointF[3];
						DrawingUtils.ProcessPoints(points);
						points[0].X = x - size / 2f;
						points[0].Y = y + size / 2f;
						points[1].X = x;
						points[1].Y = y - size / 2f;
						points[2].X = x + size / 2f;
						points[2].Y = y + size / 2f;
						context.FillPolygon(fill, points);
						context.DrawPolygon(pen, points);
						break;
					}
					case MarkerShape.Picture:
						// Picture markers draw nothing here. When the layout has a picture with
						// image data, a rectangle of the picture's own size centered on (x, y) is
						// stored as the bounds of both the layout and the style cache.
						if (marker.GetLayout().HasPicture() && marker.GetLayout().GetPictureFill().GetImage() != null && marker.GetLayout().GetPictureFill().GetImage().GetData() != null)
						{
							Size pictureSize = marker.GetLayout().GetPictureFill().GetPicture().GetSize();
							x -= pictureSize.Width / 2f;
							y -= pictureSize.Height / 2f;
							RectangleF pictureRect = new RectangleF(x, y, (float)pictureSize.Width, (float)pictureSize.Height);
							marker.GetLayout().SetBounds(pictureRect);
							marker.GetStyleCache().SetBounds(pictureRect);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when the chart holds exactly one series, its type appears in
	/// supportedTypes, and it either varies colors by point or has points whose formatting differs.
	/// A qualifying series with no points and no color variation returns false.
	/// </summary>
	internal static bool IsSingleLabelledSeries(ChartContext2 chart)
	{
		if (chart.GetSeriesCollection().Count != 1)
		{
			return false;
		}
		ChartSeries series = chart.GetSeriesCollection().GetAt(0);
		ChartType2[] supportedTypes = new ChartType2[]
		{
			ChartType2.Column,
			ChartType2.Column100PercentStacked,
			ChartType2.Column3DClustered,
			ChartType2.Column3D,
			ChartType2.Column3DStacked,
			ChartType2.Column3D100PercentStacked,
			ChartType2.ColumnStacked,
			ChartType2.Bar,
			ChartType2.Bar100PercentStacked,
			ChartType2.Bar3D100PercentStacked,
			ChartType2.Bar3DClustered,
			ChartType2.BarStacked,
			ChartType2.Line,
			ChartType2.Line100PercentStacked,
			ChartType2.Line100PercentStackedWithDataMarkers,
			ChartType2.Line3D,
			ChartType2.LineStacked,
			ChartType2.LineStackedWithDataMarkers,
			ChartType2.LineWithDataMarkers,
			ChartType2.Scatter,
			ChartType2.ScatterConnectedByCurvesWithDataMarker,
			ChartType2.ScatterConnectedByCurvesWithoutDataMarker,
			ChartType2.ScatterConnectedByLinesWithDataMarker,
			ChartType2.ScatterConnectedByLinesWithoutDataMarker,
			ChartType2.Radar,
			ChartType2.RadarFilled,
			ChartType2.RadarWithDataMarkers,
			ChartType2.Bubble,
			ChartType2.Bubble3D,
			ChartType2.Cylinder,
			ChartType2.Cylinder100PercentStacked,
			ChartType2.CylindricalBar,
			ChartType2.CylindricalBar100PercentStacked,
			ChartType2.CylindricalBarStacked,
			ChartType2.CylindricalColumn3D,
			ChartType2.CylinderStacked,
			ChartType2.Cone,
			ChartType2.Cone100PercentStacked,
			ChartType2.ConeStacked,
			ChartType2.ConicalBar,
			ChartType2.ConicalBar100PercentStacked,
			ChartType2.ConicalBarStacked,
			ChartType2.ConicalColumn3D,
			ChartType2.Pyramid,
			ChartType2.Pyramid100PercentStacked,
			ChartType2.PyramidBar,
			ChartType2.PyramidBar100PercentStacked,
			ChartType2.PyramidBarStacked,
			ChartType2.PyramidColumn3D,
			ChartType2.PyramidStacked
		};
		int index = 0;
		// Linear search; reaching the end of the array means the type is not listed.
		while (index < supportedTypes.Length && series.GetChartType() != supportedTypes[index])
		{
			index++;
		}
		if (index == supportedTypes.Length)
		{
			return false;
		}
		EntryCollection9 points = series.GetPoints();
		series.GetChartType();
		if (series.IsVaryColors())
		{
			return true;
		}
		if (points.Count > 0 && !AllPointsAlike(points))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares each point with the first on its three format objects via IsSameAs; zero or one
	/// point counts as alike.
	/// </summary>
	private static bool AllPointsAlike(EntryCollection9 points)
	{
		for (int i = 1; i < points.Count; i++)
		{
			if (!points.ItemAt(0).GetFormat().IsSameAs((LineFormatBase)points.ItemAt(i).GetFormat())
				|| !points.ItemAt(0).GetLayout().IsSameAs((LineStyle)points.ItemAt(i).GetLayout())
				|| !points.ItemAt(0).GetAxis().IsSameAs((EffectStyle)points.ItemAt(i).GetAxis()))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Per-point legend for one series. Fixed-size legends are handed to DrawLegendRows. Auto-sized
	/// legends measure the key and the label block, fit as many equal cells as the width allows,
	/// and switch to one packed row when all keys plus label widths fit. Drawing is clipped to the
	/// legend area, and the graphics state is restored at the end.
	/// </summary>
	internal static void DrawDataLabels(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		if (!layout.GetSeries().IsAutoSize())
		{
			DrawLegendRows(context, layout, series);
			return;
		}
		layout.GetSeries().Refresh();
		int pointCount = layout.CountVisiblePoints(series);
		ChartContext2 chart = layout.GetSeries().GetChart();
		chart.GetChartKind();
		EntryCollection9 points = series.GetPoints();
		ChartDrawing.Prepare(context, layout.GetSeries());
		// Text may take at most a third of the chart height; the text width is what remains of the
		// area after Padding and one key width.
		float maxTextHeight = ((ChartElement)chart).Height / 3f;
		SizeF keySize = GetItemSize(context, layout);
		int textWidth = layout.GetSeries().Area.Width - Padding - (int)keySize.Width;
		SizeF textArea = new SizeF((float)textWidth, maxTextHeight);
		SizeF labelSize = MeasureLabelBlock(context, layout, series, textArea);
		int cellWidth = (int)(keySize.Width + labelSize.Width);
		int areaWidth = layout.GetSeries().Area.Width;
		int areaHeight = layout.GetSeries().Area.Height;
		// The column count is the number of whole cells in the padded width, at least 1, and the
		// rows follow from the visible point count. With width 364, Padding 4 and 60 pixel cells
		// there are 6 columns, so 12 points need 2 rows.
		int columns = DrawingUtils.FloorToInt((double)((float)(areaWidth - Padding) / (float)cellWidth));
		if (columns < 1)
		{
			columns = 1;
		}
		int rows = DrawingUtils.CeilingToInt((double)((float)pointCount / (float)columns));
		// The horizontal gap uses integer division, so remainders are dropped; the 364 pixel
		// example leaves (360 − 360) / 6 = 0. The vertical gap is truncated to whole pixels, and
		// both gaps are clamped at 0.
		float gapX = (areaWidth - Padding - cellWidth * columns) / columns;
		if (gapX < 0f)
		{
			gapX = 0f;
		}
		float gapY = (int)((areaHeight - 2 * Padding - labelSize.Height * rows) / rows);
		if (gapY < 0f)
		{
			gapY = 0f;
		}
		// Single-row test: one key per visible point plus the summed label widths. When that fits,
		// one row is used and the spare width is shared per point; for example, width 404, Padding
		// 4, a 300 pixel row and 5 points give a gap of 20.
		SizeF entriesSize = MeasureLegendEntries(context, layout, series);
		int singleRowWidth = (int)(keySize.Width * pointCount + entriesSize.Width);
		if (pointCount > 0 && singleRowWidth <= areaWidth - Padding)
		{
			columns = 1;
			rows = 1;
			gapX = (areaWidth - Padding - singleRowWidth) / pointCount;
			gapY = (int)((areaHeight - labelSize.Height * rows) / rows);
		}
		float x = layout.GetSeries().Area.X + Padding;
		float y = layout.GetSeries().Area.Y;
		x += gapX / 2f;
		y += gapY / 2f;
		// The clip set on the next lines is undone by RestoreState at the end of the method.
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(layout.GetSeries().Area);
		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		float textInset = Padding;
		// Height of one line in the legend font, used to center text on the key's midline; the
		// measured string comes from StringTable.
		float lineHeight = context.MeasureString3(StringTable.GetString(-300963907), layout.GetSeries().GetFont(), int.MaxValue, format).Height;
		// Points on the secondary axis group take their labels from the secondary category list.
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		// The index is 1-based so that it doubles as the fallback label number; point lookups use
		// index − 1.
		for (int index = 1; index <= points.Count; index++)
		{
			if (layout.IsPointVisible(index - 1))
			{
				continue;
			}
			// Stops once the key's top plus (1 − HeightRatio) of its height, 60 percent with the
			// default ratio, would pass the bottom of the area.
			if (y + keySize.Height * (1f - HeightRatio) > layout.GetSeries().Area.Y + layout.GetSeries().Area.Height)
			{
				break;
			}
			RectangleF keyRect = new RectangleF(x, y, keySize.Width, keySize.Height);
			DrawLabelAt(context, keyRect, series, index - 1);
			// Chooses the label: the formatted category when one exists for this point, a fixed
			// StringTable text when categories exist but run out, and the point number when there
			// are no categories.
			string text = NumberFormatter.Format(index);
			if (index - 1 < categories.Count)
			{
				text = FormatCellText(chart, (CategoryItem)categories[index - 1], chart.IsEnabledFlag());
			}
			else if (categories.Count != 0)
			{
				text = StringTable.GetString(-301352415);
			}
			float columnWidth = (float)(areaWidth - Padding) / (float)columns;
			float textHeight = labelSize.Height;
			// When the key overruns the area bottom, the text height is reduced by the amount of
			// the overrun.
			if (y + keySize.Height > layout.GetSeries().Area.Y + layout.GetSeries().Area.Height)
			{
				textHeight -= y + keySize.Height - (layout.GetSeries().Area.Y + layout.GetSeries().Area.Height);
			}
			RectangleF cell = new RectangleF(x + keySize.Width, y, columnWidth, textHeight);
			// fullSize, measured against the full text width, drives the x advance in single-row
			// mode; fittedSize, measured within the column less both insets, sizes the drawn
			// rectangle.
			SizeF fullSize = context.MeasureString7(text, layout.GetSeries().GetFont(), new SizeF((float)textWidth, maxTextHeight));
			SizeF fittedSize = context.MeasureString4(text, layout.GetSeries().GetFont(), new SizeF(columnWidth - textInset * 2f, maxTextHeight), format);
			float centerY = cell.Y + keySize.Height / 2f;
			// Centers the text on the key midline using one line height, raises it half a pixel,
			// and makes the rectangle one pixel taller than measured.
			RectangleF textRect = new RectangleF(cell.X + textInset, centerY - lineHeight / 2f - 0.5f, fittedSize.Width, fittedSize.Height);
			textRect.Height += 1f;
			using (SolidBrush textBrush = new SolidBrush(layout.GetSeries().GetFontColor()))
			{
				context.DrawString(text, layout.GetSeries().GetFont(), textBrush, textRect, format);
			}
			// Single-row mode advances by the key plus the actual text width plus the gap. Grid
			// mode advances by one cell plus the gap, and after each multiple of columns it
			// returns to the left edge, one label height plus gapY lower.
			if (singleRowWidth <= areaWidth - Padding)
			{
				x += keySize.Width + fullSize.Width;
				x += gapX;
			}
			else
			{
				x += cellWidth;
				x += gapX;
				if (index % columns == 0)
				{
					x = layout.GetSeries().Area.X + Padding + gapX / 2f;
					y += labelSize.Height;
					y += gapY;
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Per-point legend for a series whose legend box has a fixed size, with keys sized by
	/// GetPlotSize. If all keys and padded labels fit in one row, each entry is placed right after
	/// the previous text. Otherwise labels wrap inside a text box and entries fill a grid of equal
	/// cells.
	/// </summary>
	internal static void DrawLegendRows(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		layout.GetSeries().Refresh();
		int pointCount = layout.CountVisiblePoints(series);
		ChartContext2 chart = layout.GetSeries().GetChart();
		chart.GetChartKind();
		EntryCollection9 points = series.GetPoints();
		ChartDrawing.Prepare(context, layout.GetSeries());
		float maxTextHeight = ((ChartElement)chart).Height / 3f;
		SizeF keySize = GetPlotSize(layout);
		int padding = layout.ComputeQuarterSize();
		int spacing = layout.ComputeFifthSize();
		float minGap = layout.GetOffsetX();
		float minWrappedGap = layout.GetOffsetY();
		int linesPerEntry = 1;
		int areaWidth = layout.GetSeries().Area.Width;
		int areaHeight = layout.GetSeries().Area.Height;
		float gapX = 0f;
		float gapY = 0f;
		SizeF labelSize = SizeF.Empty;
		int cellWidth = 0;
		SizeF textArea = SizeF.Empty;
		// The single-row width is one key per visible point plus the summed label widths, which
		// MeasureHorizontalEntries already pads by two spacings each.
		SizeF rowSize = MeasureHorizontalEntries(context, layout, series);
		int rowWidth = (int)(keySize.Width * pointCount + rowSize.Width);
		bool singleRow = false;
		int columns;
		int rows;
		if (rowWidth <= areaWidth - padding)
		{
			columns = pointCount;
			rows = 1;
			gapX = (float)(areaWidth - padding - rowWidth) / (float)columns;
			gapY = (float)(areaHeight - layout.ComputeBaseSize() * rows) / (float)rows;
			singleRow = true;
		}
		else
		{
			// Grid mode reserves padding and one spacing, wraps labels within the remaining text
			// width, and makes each cell key + widest label + 2 spacings wide.
			int available = layout.GetSeries().Area.Width - padding - spacing;
			int textWidth = available - (int)keySize.Width;
			textArea = new SizeF((float)textWidth, maxTextHeight);
			labelSize = MeasureWrappedLabels(context, layout, series, textArea);
			cellWidth = (int)(keySize.Width + labelSize.Width + 2 * spacing);
			columns = DrawingUtils.FloorToInt((double)((float)available / (float)cellWidth));
			if (columns < 1)
			{
				columns = 1;
			}
			rows = DrawingUtils.CeilingToInt((double)((float)pointCount / (float)columns));
			gapX = (float)(available - cellWidth * columns) / (float)columns;
			gapY = (float)(areaHeight - labelSize.Height * rows) / rows;
			// Counts the text lines in the tallest label. More than one line switches the minimum
			// vertical gap from layout.GetOffsetX() to layout.GetOffsetY().
			linesPerEntry = DrawingUtils.CeilingToInt((double)(labelSize.Height / layout.GetSeries().GetLineHeight()));
		}
		// Floors the gaps: the horizontal gap at 0 and the vertical gap at the minimum chosen just
		// below.
		if (gapX < 0f)
		{
			gapX = 0f;
		}
		if (linesPerEntry > 1)
		{
			if (gapY < minWrappedGap)
			{
				gapY = minWrappedGap;
			}
		}
		else if (gapY < minGap)
		{
			gapY = minGap;
		}
		float x = layout.GetSeries().Area.X;
		float y = layout.GetSeries().Area.Y;
		x += padding;
		x += gapX / 2f;
		// Pushes the first row down by half the vertical gap only when that gap is positive.
		if (gapY > 0f)
		{
			y += gapY / 2f;
		}
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(layout.GetSeries().Area);
		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		for (int index = 1; index <= points.Count; index++)
		{
			if (layout.IsPointVisible(index - 1))
			{
				continue;
			}
			if (y > layout.GetSeries().Area.Bottom)
			{
				break;
			}
			RectangleF keyRect = new RectangleF(x, y, keySize.Width, keySize.Height);
			DrawLabelAt(context, keyRect, series, index - 1);
			string text = NumberFormatter.Format(index);
			if (index - 1 < categories.Count)
			{
				text = FormatCellText(chart, (CategoryItem)categories[index - 1], chart.IsEnabledFlag());
			}
			else if (categories.Count != 0)
			{
				text = StringTable.GetString(-301352415);
			}
			// The text starts one spacing to the right of the key.
			PointF origin = new PointF(x + keySize.Width + spacing, y);
			if (singleRow)
			{
				using (SolidBrush textBrush = new SolidBrush(layout.GetSeries().GetFontColor()))
				{
					context.DrawString(text, layout.GetSeries().GetFont(), textBrush, origin.X, origin.Y, format);
				}
				// The advance uses anti-aliased text bounds measured inside the legend area, plus
				// two spacings and the gap, matching the padding added in
				// MeasureHorizontalEntries.
				SizeF textSize = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), RectangleHelper.ToFloat(layout.GetSeries().Area.Size));
				x += keySize.Width + textSize.Width + 2 * spacing;
				x += gapX;
			}
			else
			{
				// Wrapped text is drawn into a box the size of the whole text area rounded up, so
				// it is laid out against the text width rather than the cell width.
				float boxWidth = DrawingUtils.CeilingToInt((double)textArea.Width);
				float boxHeight = DrawingUtils.CeilingToInt((double)textArea.Height);
				RectangleF textRect = new RectangleF(origin.X, origin.Y, boxWidth, boxHeight);
				using (SolidBrush textBrush = new SolidBrush(layout.GetSeries().GetFontColor()))
				{
					context.DrawString(text, layout.GetSeries().GetFont(), textBrush, textRect, format);
				}
				x += cellWidth;
				x += gapX;
				if (index % columns == 0)
				{
					x = layout.GetSeries().Area.X + padding + gapX / 2f;
					y += labelSize.Height;
					y += gapY;
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Legend over the layout's item collection rather than one series' points. Each item supplies
	/// its own label, font and color, and its key is drawn by DrawLabelAt using the item's position
	/// as the point index. The layout follows DrawLegendRows, except that the key size comes from
	/// GetTextSize and the grid is rebalanced.
	/// </summary>
	internal static void DrawSeriesLegend(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		layout.GetSeries().Refresh();
		ItemCollection3 items = layout.GetPoints();
		int itemCount = layout.GetPoints().GetVisibleCount();
		ChartContext2 chart = layout.GetSource();
		ChartDrawing.Prepare(context, layout.GetSeries());
		float maxTextHeight = ((ChartElement)chart).Height / 3f;
		SizeF keySize = GetTextSize(context, layout);
		int padding = layout.ComputeQuarterSize();
		int spacing = layout.ComputeFifthSize();
		float minGap = layout.GetOffsetX();
		float minWrappedGap = layout.GetOffsetY();
		int linesPerEntry = 1;
		int areaWidth = layout.GetSeries().Area.Width;
		int areaHeight = layout.GetSeries().Area.Height;
		float gapX = 0f;
		float gapY = 0f;
		SizeF labelSize = SizeF.Empty;
		int cellWidth = 0;
		SizeF textArea = SizeF.Empty;
		// Measures the row width with the whole chart as the text limit.
		SizeF rowSize = MeasureItems(context, layout, new SizeF((float)((ChartElement)chart).Width, (float)((ChartElement)chart).Height));
		int rowWidth = (int)(keySize.Width * itemCount + rowSize.Width);
		bool singleRow = false;
		int columns;
		int rows;
		if (rowWidth <= areaWidth - padding)
		{
			columns = itemCount;
			rows = 1;
			gapX = (float)(areaWidth - padding - rowWidth) / (float)columns;
			gapY = (float)(areaHeight - layout.ComputeBaseSize() * rows) / (float)rows;
			singleRow = true;
		}
		else
		{
			int available = layout.GetSeries().Area.Width - padding;
			int textWidth = available - (int)keySize.Width;
			textArea = new SizeF((float)textWidth, maxTextHeight);
			labelSize = MeasureItemsGrid(context, layout, textArea);
			cellWidth = (int)(keySize.Width + labelSize.Width);
			// A zero cell width would divide by zero, so it yields a single column.
			columns = cellWidth == 0 ? 1 : DrawingUtils.FloorToInt((double)((float)available / (float)cellWidth));
			if (columns < 1)
			{
				columns = 1;
			}
			rows = DrawingUtils.CeilingToInt((double)((float)itemCount / (float)columns));
			// Rebalances a wide grid. When there are more columns than rows, the columns shrink to
			// the fewest that keep the same row count; 7 items in 6 columns need 2 rows, so 4
			// columns are used (4 + 3) instead of 6 + 1.
			if (rows > 1 && columns > rows)
			{
				int balancedColumns = (int)Math.Ceiling((double)((float)itemCount / (float)rows));
				if (balancedColumns < columns)
				{
					columns = balancedColumns;
				}
			}
			gapX = (float)(available - cellWidth * columns) / (float)columns;
			gapY = (float)(areaHeight - labelSize.Height * rows) / rows;
			linesPerEntry = DrawingUtils.CeilingToInt((double)(labelSize.Height / layout.GetSeries().GetLineHeight()));
		}
		if (gapX < 0f)
		{
			gapX = 0f;
		}
		if (linesPerEntry > 1)
		{
			if (gapY < minWrappedGap)
			{
				gapY = minWrappedGap;
			}
		}
		else if (gapY < minGap)
		{
			gapY = minGap;
		}
		float x = layout.GetSeries().Area.X;
		float y = layout.GetSeries().Area.Y;
		x += padding;
		x += gapX / 2f;
		// Places the first row half the vertical gap below the top.
		y += Math.Abs(gapY) / 2f;
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(layout.GetSeries().Area);
		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		for (int index = 0; index < items.Count; index++)
		{
			ChartItem item = (ChartItem)(object)items[index];
			if (y > layout.GetSeries().Area.Bottom)
			{
				break;
			}
			RectangleF keyRect = new RectangleF(x, y, keySize.Width, keySize.Height);
			DrawLabelAt(context, keyRect, series, index);
			string text = item.GetLabel();
			PointF origin = new PointF(x + keySize.Width + spacing, y);
			if (singleRow)
			{
				using (SolidBrush textBrush = new SolidBrush(item.GetColor()))
				{
					context.DrawString(text, item.GetFont(), textBrush, origin.X, origin.Y, format);
				}
				Size box = layout.GetSeries().Area.Size;
				// When the legend is shorter than one line, the measuring box is raised to one
				// line height plus 1 so the measurement has room for a full line.
				if (box.Height < layout.GetSeries().GetLineHeight())
				{
					box.Height = DrawingUtils.RoundToInt((double)(layout.GetSeries().GetLineHeight() + 1f));
				}
				SizeF textSize = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), RectangleHelper.ToFloat(box));
				x += keySize.Width + textSize.Width + 2 * spacing;
				x += gapX;
			}
			else
			{
				float boxWidth = DrawingUtils.CeilingToInt((double)textArea.Width);
				float boxHeight = DrawingUtils.CeilingToInt((double)textArea.Height);
				RectangleF textRect = new RectangleF(origin.X, origin.Y, boxWidth, boxHeight);
				using (SolidBrush textBrush = new SolidBrush(item.GetColor()))
				{
					context.DrawString(text, item.GetFont(), textBrush, textRect, format);
				}
				x += cellWidth;
				x += gapX;
				// The index is 0-based here, so the row wraps when index + 1 reaches a multiple of
				// columns.
				if ((index + 1) % columns == 0)
				{
					x = layout.GetSeries().Area.X + padding + gapX / 2f;
					y += labelSize.Height;
					y += gapY;
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws the key for one data point. The series style is first applied to its chart group, and
	/// a null point falls back to the series default point. Box-key series get an ellipse filled
	/// from the point's format, and area-key types only receive bounds. Others get a midline and,
	/// for marker kinds, a marker sized as in DrawPoint but taken from the point and not written
	/// back.
	/// </summary>
	internal static void DrawLabelAt(RenderContext context, RectangleF rect, ChartSeries series, int index)
	{
		ChartType2 chartType = series.GetChartType();
		series.GetChart().GetGroup(series.GetGroupIndex()).Apply(series.GetStyle());
		ChartBuilder point = series.GetPoints().ItemAt(index);
		if (point == null)
		{
			point = series.GetDefaultPoint();
		}
		if (series.UsesBoxKey())
		{
			// The ellipse diameter is the chart marker layout's CalculateSizeLevel; the ellipse is
			// left-aligned in rect and centered vertically.
			float side = series.GetChart().GetMarkerLayout().CalculateSizeLevel();
			RectangleF box = new RectangleF(rect.X, rect.Y + (rect.Height - side) / 2f, side, side);
			using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), box))
			{
				context.FillEllipse(brush, box);
			}
			using (LinePen pen = LineDrawer.CreatePen((LineStyle)point.GetLayout()))
			{
				context.DrawEllipse(pen, box);
			}
			return;
		}
		if (UsesAreaKey(chartType))
		{
			float width = rect.Width;
			RectangleF keyRect = new RectangleF(rect.X, rect.Y + rect.Height / 2f - width / 2f, width, width);
			keyRect = DrawingUtils.RoundRectangleF(keyRect);
			point.GetFormat().SetBounds(keyRect);
			point.GetLayout().SetBounds(keyRect);
			return;
		}
		// Bubble and Bubble3D series get no midline even when their line is visible; for other
		// series the line uses the point's layout as its style.
		if (series.GetLine().IsVisible() && series.GetChartType() != ChartType2.Bubble && series.GetChartType() != ChartType2.Bubble3D)
		{
			LineDrawer.DrawLine(context, rect.X, rect.Y + rect.Height / 2f, rect.X + rect.Width, rect.Y + rect.Height / 2f, (LineStyle)point.GetLayout());
		}
		if (IsLineMarkerKind(chartType))
		{
			float centerX = rect.X + rect.Width / 2f;
			float centerY = rect.Y + rect.Height / 2f;
			float markerSize;
			if (series.GetMarker().GetSize() == 0)
			{
				markerSize = rect.Height * HeightRatio;
			}
			else
			{
				int markerPixels = (int)(series.GetDefaultMarker().GetSize() * 72 / context.OffsetX());
				if (markerPixels <= rect.Height * HeightRatio)
				{
					markerSize = series.GetMarker().GetSize();
				}
				else
				{
					float ratio = markerPixels / series.GetChart().GetChartArea().GetHeight();
					if (ratio > 1f)
					{
						ratio = 1f;
					}
					markerSize = rect.Height * HeightRatio * (1f + ratio);
					markerSize = (int)(markerSize * context.OffsetX() / 72f + 0.5);
				}
			}
			// Passes the point's GetAxis() value as the marker and hands over markerSize directly
			// instead of storing it.
			DrawMarker(context, centerX, centerY, point.GetAxis(), markerSize, true);
		}
	}

	/// <summary>
	/// Size of the largest per-point label, with width and height maximized separately. With enough
	/// categories, each category is formatted and measured within area. With too few, each point
	/// measures the fixed StringTable text unconstrained. With none, the numbers 1 to n are
	/// measured. A zero width yields (0, ComputeBaseSize) as a row height.
	/// </summary>
	internal static SizeF MeasureLabelBlock(RenderContext context, MarkerLayout layout, ChartSeries series, SizeF area)
	{
		EntryCollection9 points = series.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		ChartContext2 chart = layout.GetSeries().GetChart();
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		if (categories.Count > 0)
		{
			for (int i = 0; i < points.Count; i++)
			{
				SizeF size;
				if (categories.Count >= points.Count)
				{
					CategoryItem category = (CategoryItem)categories[i];
					string text = FormatCellText(chart, category, chart.IsEnabledFlag());
					size = RectangleHelper.ToFloat(TextMeasurer2.MeasureText(context, text, 0, layout.GetSeries().GetFont(), area, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled()));
				}
				else
				{
					size = context.MeasureString8(StringTable.GetString(-301352415), layout.GetSeries().GetFont());
				}
				if (result.Width < size.Width)
				{
					result.Width = size.Width;
				}
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		else
		{
			for (int number = 1; number <= points.Count; number++)
			{
				SizeF size = RectangleHelper.ToFloat(TextMeasurer2.MeasureText(context, number.ToString(), 0, layout.GetSeries().GetFont(), area, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled()));
				if (result.Width < size.Width)
				{
					result.Width = size.Width;
				}
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		if (result.Width == 0f)
		{
			return new SizeF(0f, (float)layout.ComputeBaseSize());
		}
		return result;
	}

	/// <summary>
	/// Formats a category value with its own number format under the chart's print settings. Date
	/// categories are first converted from their numeric value to a DateTime by
	/// DrawingUtils.FromExcelDate, and use1904 is passed both there and to the formatter.
	/// </summary>
	internal static string FormatCellText(ChartContext2 chart, CategoryItem item, bool use1904)
	{
		string format = item.GetNumberFormat();
		if (item.IsDate())
		{
			DateTime date = DrawingUtils.FromExcelDate(Convert.ToDouble(item.GetValue()), use1904);
			return ValueFormatter.Format(chart.GetPrintSettings(), date, format, use1904);
		}
		return ValueFormatter.Format(chart.GetPrintSettings(), item.GetValue(), format);
	}

	/// <summary>
	/// Total width of all labels laid end to end, with the tallest height, measured in the
	/// unconstrained legend font; DrawDataLabels compares it with the area in its single-row test.
	/// The category branch runs once per category, so with fewer categories than points it adds the
	/// fixed text once for each category.
	/// </summary>
	internal static SizeF MeasureLegendEntries(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		ChartContext2 chart = layout.GetSeries().GetChart();
		EntryCollection9 points = series.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		if (categories.Count > 0)
		{
			for (int i = 0; i < categories.Count; i++)
			{
				SizeF size;
				if (categories.Count >= points.Count)
				{
					CategoryItem category = (CategoryItem)categories[i];
					string text = FormatCellText(chart, category, chart.IsEnabledFlag());
					size = context.MeasureString8(text, layout.GetSeries().GetFont());
				}
				else
				{
					size = context.MeasureString8(StringTable.GetString(-301352415), layout.GetSeries().GetFont());
				}
				result.Width += size.Width;
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		else
		{
			for (int number = 1; number <= points.Count; number++)
			{
				SizeF size = context.MeasureString8(number.ToString(), layout.GetSeries().GetFont());
				result.Width += size.Width;
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Key size derived from the label block: the width is HeightRatio of its height, so 20 high
	/// gives 8 wide. The text is limited to the chart width and a third of the chart height.
	/// </summary>
	internal static SizeF MeasureSeriesName(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		SizeF labelSize = MeasureLabelBlock(context, layout, series, new SizeF((float)((ChartElement)layout.GetSource()).Width, ((ChartElement)layout.GetSource()).Height / 3f));
		float width = labelSize.Height * HeightRatio;
		float height = labelSize.Height;
		return new SizeF(width, height);
	}

	/// <summary>
	/// Legend box size for the per-item legends; fixed-size legends return their stored size.
	/// Horizontal placements (Top, Bottom, or Custom without vertical layout) use one row when it
	/// fits, and otherwise a grid capped at about half the text-format height. Other placements
	/// stack one item per row within a third of the chart width.
	/// </summary>
	internal static Size ComputeLegendSize(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		if (!layout.GetSeries().IsAutoSize())
		{
			return layout.GetSeries().GetFixedSize();
		}
		int itemCount = layout.GetPoints().GetVisibleCount();
		int padding = layout.ComputeQuarterSize();
		int width;
		int height;
		if (layout.GetPosition() == LegendPosition.Top || layout.GetPosition() == LegendPosition.Bottom || layout.GetPosition() == LegendPosition.Custom && !layout.IsVerticalLayout())
		{
			// The label area is the chart width less 20 by half the text-format height less 10.
			SizeF area = new SizeF((float)(((ChartElement)layout.GetSource()).Width - 20), (float)(layout.GetSource().GetTextFormat().GetHeight() / 2 - 10));
			SizeF keySize = GetTextSize(context, layout);
			SizeF labelSize = MeasureItemsGrid(context, layout, area);
			// The cell and row widths gain one pixel after their float widths are truncated.
			int cellWidth = (int)(keySize.Width + labelSize.Width) + 1;
			int available = layout.GetSource().GetTextFormat().GetWidth() - 20 - padding;
			// Integer division; a cell wider than the available width still gets one column.
			int columns = available / cellWidth;
			if (columns == 0)
			{
				columns = 1;
			}
			SizeF rowSize = MeasureItems(context, layout, area);
			int rowWidth = (int)(keySize.Width * itemCount + rowSize.Width) + 1;
			if (rowWidth <= available)
			{
				width = padding + rowWidth;
				height = (int)rowSize.Height + 2 * padding;
			}
			else
			{
				width = padding + columns * cellWidth;
				height = DrawingUtils.CeilingToInt((double)((float)itemCount / (float)columns)) * (int)rowSize.Height + 2 * padding;
				int maxHeight = layout.GetSource().GetTextFormat().GetHeight() / 2 - 10;
				// The height cap search steps through whole rows until the candidate height passes
				// maxHeight, then keeps the last one that fit. With maxHeight 100, padding 5, 20
				// pixel rows, 3 columns and 20 items, the candidates run 10, 30, 50, 70, 90, 110.
				// The loop ends at 110 with 18 items counted, so the height becomes 110 − 20 = 90.
				if (height > maxHeight)
				{
					int candidate = 0;
					int shown = 0;
					while (candidate <= maxHeight && shown <= itemCount)
					{
						candidate = DrawingUtils.CeilingToInt((double)((float)shown / (float)columns)) * (int)rowSize.Height + 2 * padding;
						shown += columns;
					}
					// If every item fits, or the candidate lands exactly on the cap, the candidate
					// is kept as it is.
					if (shown >= itemCount || candidate == maxHeight)
					{
						height = candidate;
					}
					else if (candidate > maxHeight)
					{
						height = candidate - (int)rowSize.Height;
					}
				}
			}
			// Final cap at the text-format height less 20.
			if (height > layout.GetSource().GetTextFormat().GetHeight() - 20)
			{
				height = layout.GetSource().GetTextFormat().GetHeight() - 20;
			}
		}
		else
		{
			int maxHeight = layout.GetSource().GetTextFormat().GetHeight() - 20;
			int maxWidth = ((ChartElement)layout.GetSource()).Width / 3;
			SizeF area = new SizeF((float)maxWidth, (float)maxHeight);
			SizeF keySize = GetTextSize(context, layout);
			SizeF labelSize = MeasureItemsGrid(context, layout, area);
			width = (int)(padding + keySize.Width + labelSize.Width) + 1;
			// Equals itemCount label heights plus padding at the top and bottom; both dimensions
			// are then capped.
			height = (int)(labelSize.Height + 2 * padding + (itemCount - 1) * labelSize.Height);
			if (width > maxWidth)
			{
				width = maxWidth;
			}
			if (height > maxHeight)
			{
				height = maxHeight;
			}
		}
		return new Size(width, height);
	}

	/// <summary>
	/// Places the legend box for the per-item legends and reserves its space. The size is stored
	/// first. Each position then sets the top-left corner using a 10 pixel margin and an 8 pixel
	/// gap, shrinks plotArea by size plus gap on that side, and adjusts chart.ClipBounds to match.
	/// Custom placement converts relative coordinates to pixels and leaves plotArea alone.
	/// </summary>
	internal static Point PositionLegend(RenderContext context, MarkerLayout layout, ChartSeries series, ref Rectangle plotArea)
	{
		float left = 0f;
		float top = 0f;
		Size size = ComputeLegendSize(context, layout, series);
		int chartHeight = ((ChartElement)layout.GetSource()).Height;
		int chartWidth = ((ChartElement)layout.GetSource()).Width;
		int margin = 10;
		int gap = 8;
		ChartContext2 chart = layout.GetSource();
		layout.GetSeries().Position.Size = size;
		switch (layout.GetPosition())
		{
		// Bottom: centered horizontally, with the bottom edge one margin above the chart bottom. A
		// 200 by 40 legend on a 600 by 400 chart goes to (200, 350), and the plot loses 48 pixels
		// of height.
		case LegendPosition.Bottom:
			left = (chartWidth - size.Width) / 2f;
			top = chartHeight - margin - size.Height;
			plotArea.Height -= size.Height + gap;
			chart.ClipBounds.Height = plotArea.Bottom - chart.ClipBounds.Y;
			break;
		// Corner: top right, placed under the title when the title is visible. The plot loses
		// width, but it loses height only when twice the legend height is still less than the plot
		// height.
		case LegendPosition.Corner:
			left = chartWidth - margin - size.Width;
			if (layout.GetSource().GetTitle().IsVisible())
			{
				top = margin + layout.GetSource().GetTitle().GetFrame().Position.Height + gap;
			}
			else
			{
				top = margin;
			}
			plotArea.Width -= size.Width + gap;
			if (size.Height * 2 < plotArea.Height)
			{
				plotArea.Height -= size.Height + gap;
			}
			break;
		// Left: the plot moves right. When the new left edge minus the gap lies past the clip's
		// left edge, the clip is narrowed and moved to start there.
		case LegendPosition.Left:
			left = margin;
			top = (chartHeight - size.Height) / 2f;
			plotArea.X += size.Width + gap;
			plotArea.Width -= size.Width + gap;
			if (plotArea.X - gap - chart.ClipBounds.X > 0)
			{
				chart.ClipBounds.Width -= plotArea.X - gap - chart.ClipBounds.X;
				chart.ClipBounds.X = plotArea.X - gap;
			}
			break;
		// Right: only the plot width shrinks, and the clip width is cut so that the clip ends at
		// the new plot right edge.
		case LegendPosition.Right:
			left = chartWidth - margin - size.Width;
			top = (chartHeight - size.Height) / 2f;
			plotArea.Width -= size.Width + gap;
			chart.ClipBounds.Width = plotArea.Right - chart.ClipBounds.X;
			break;
		// Top: placed below the title frame height plus margin and gap; the plot and clip move
		// down in the same way as for Left.
		case LegendPosition.Top:
			left = (chartWidth - size.Width) / 2f;
			top = margin + layout.GetSource().GetTitle().GetFrame().Position.Height + gap;
			plotArea.Y += size.Height + gap;
			plotArea.Height -= size.Height + gap;
			if (plotArea.Y - gap - chart.ClipBounds.Y > 0)
			{
				chart.ClipBounds.Height -= plotArea.Y - gap - chart.ClipBounds.Y;
				chart.ClipBounds.Y = plotArea.Y - gap;
			}
			break;
		// Custom: the relative X and Y are fractions of the chart size, so 0.25 on an 800 pixel
		// wide chart gives x = 200.
		case LegendPosition.Custom:
			left = (float)(layout.GetSeries().GetRelativeX() * ((ChartElement)layout.GetSource()).Width);
			top = (float)(layout.GetSeries().GetRelativeY() * ((ChartElement)layout.GetSource()).Height);
			layout.GetSeries().Position.X = (int)left;
			layout.GetSeries().Position.Y = (int)top;
			layout.GetSeries().Position.Size = size;
			return new Point(layout.GetSeries().Position.X, layout.GetSeries().Position.Y);
		}
		layout.GetSeries().Position.X = (int)left;
		layout.GetSeries().Position.Y = (int)top;
		layout.GetSeries().Position.Size = size;
		return new Point(layout.GetSeries().Position.X, layout.GetSeries().Position.Y);
	}

	/// <summary>
	/// Works like MeasureLabelBlock but measures anti-aliased text bounds within area for every
	/// label, including the fixed text and the numbers, which go through NumberFormatter. A series
	/// with no points gives (0, 0).
	/// </summary>
	internal static SizeF MeasureWrappedLabels(RenderContext context, MarkerLayout layout, ChartSeries series, SizeF area)
	{
		EntryCollection9 points = series.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		ChartContext2 chart = layout.GetSeries().GetChart();
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		if (categories.Count > 0)
		{
			for (int i = 0; i < points.Count; i++)
			{
				string text = string.Empty;
				if (categories.Count >= points.Count)
				{
					CategoryItem category = (CategoryItem)categories[i];
					text = FormatCellText(chart, category, chart.IsEnabledFlag());
				}
				else
				{
					text = StringTable.GetString(-301352415);
				}
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), area);
				if (size.Width > result.Width)
				{
					result.Width = size.Width;
				}
				if (size.Height > result.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		else
		{
			for (int number = 1; number <= points.Count; number++)
			{
				string text = NumberFormatter.Format(number);
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), area);
				if (size.Width > result.Width)
				{
					result.Width = size.Width;
				}
				if (size.Height > result.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Width of all labels in one row, each padded by two spacings and measured within the legend
	/// area size, together with the tallest height; it matches the x advance in DrawLegendRows.
	/// </summary>
	internal static SizeF MeasureHorizontalEntries(RenderContext context, MarkerLayout layout, ChartSeries series)
	{
		int spacing = layout.ComputeFifthSize();
		ChartContext2 chart = layout.GetSeries().GetChart();
		EntryCollection9 points = series.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categories = chart.GetSeriesCollection().GetCategories();
		}
		if (categories.Count > 0)
		{
			for (int i = 0; i < categories.Count; i++)
			{
				string text = string.Empty;
				if (categories.Count >= points.Count)
				{
					CategoryItem category = (CategoryItem)categories[i];
					text = FormatCellText(chart, category, chart.IsEnabledFlag());
				}
				else
				{
					text = StringTable.GetString(-301352415);
				}
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), RectangleHelper.ToFloat(layout.GetSeries().Area.Size));
				size.Width += 2 * spacing;
				result.Width += size.Width;
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		else
		{
			for (int number = 1; number <= points.Count; number++)
			{
				string text = NumberFormatter.Format(number);
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), RectangleHelper.ToFloat(layout.GetSeries().Area.Size));
				size.Width += 2 * spacing;
				result.Width += size.Width;
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Key size one pixel narrower than the size level and one base size high.
	/// </summary>
	internal static SizeF GetPlotSize(MarkerLayout layout)
	{
		return new SizeF((float)(layout.CalculateSizeLevel() - 1), (float)layout.ComputeBaseSize());
	}

	/// <summary>
	/// Places the legend box sized by ComputeLayoutSize, following PositionLegend, except that
	/// Corner moves the plot down as well as narrowing it, and Custom pulls the box back inside the
	/// chart.
	/// </summary>
	internal static Point PositionTitle(RenderContext context, MarkerLayout layout, ref Rectangle plotArea)
	{
		float left = 0f;
		float top = 0f;
		Size size = ComputeLayoutSize(context, layout, false);
		int chartHeight = ((ChartElement)layout.GetSeries().GetChart()).Height;
		int chartWidth = ((ChartElement)layout.GetSeries().GetChart()).Width;
		int margin = 10;
		int gap = 8;
		ChartContext2 chart = layout.GetSource();
		switch (layout.GetPosition())
		{
		case LegendPosition.Bottom:
			left = (chartWidth - size.Width) / 2f;
			top = chartHeight - margin - size.Height;
			plotArea.Height -= size.Height + gap;
			chart.ClipBounds.Height = plotArea.Bottom - chart.ClipBounds.Y;
			break;
		case LegendPosition.Corner:
			left = chartWidth - margin - size.Width;
			if (layout.GetSeries().GetChart().GetTitle().IsVisible())
			{
				top = margin + layout.GetSeries().GetChart().GetTitle().GetFrame().Position.Height + gap;
			}
			else
			{
				top = margin;
			}
			plotArea.Width -= size.Width + gap;
			if (plotArea.Height > size.Height * 2)
			{
				plotArea.Y += size.Height + gap;
				plotArea.Height -= size.Height + gap;
			}
			break;
		case LegendPosition.Left:
			left = margin;
			top = (chartHeight - size.Height) / 2f;
			plotArea.X += size.Width + gap;
			plotArea.Width -= size.Width + gap;
			if (plotArea.X - gap - chart.ClipBounds.X > 0)
			{
				chart.ClipBounds.Width -= plotArea.X - gap - chart.ClipBounds.X;
				chart.ClipBounds.X = plotArea.X - gap;
			}
			break;
		case LegendPosition.Right:
			left = chartWidth - margin - size.Width;
			top = (chartHeight - size.Height) / 2f;
			plotArea.Width -= size.Width + gap;
			chart.ClipBounds.Width = plotArea.Right - chart.ClipBounds.X;
			break;
		case LegendPosition.Top:
			left = (chartWidth - size.Width) / 2f;
			top = margin + layout.GetSeries().GetChart().GetTitle().GetFrame().Position.Height + gap;
			plotArea.Y += size.Height + gap;
			plotArea.Height -= size.Height + gap;
			if (plotArea.Y - gap - chart.ClipBounds.Y > 0)
			{
				chart.ClipBounds.Height -= plotArea.Y - gap - chart.ClipBounds.Y;
				chart.ClipBounds.Y = plotArea.Y - gap;
			}
			break;
		// Custom: the width and height are taken as fractions of the chart size less 10. If the
		// box overruns the right edge, the size is recomputed with vertical layout allowed, and
		// the relative X and Y are pulled back into the range 0 to 1 − fraction; for example, X
		// 0.8 with a 0.3 width fraction becomes 0.7.
		case LegendPosition.Custom:
		{
			float widthRatio = (float)size.Width / (float)(((ChartElement)layout.GetSource()).Width - 10);
			float heightRatio = (float)size.Height / (float)(((ChartElement)layout.GetSource()).Height - 10);
			if (layout.GetSeries().GetRelativeX() + widthRatio > 1d)
			{
				size = ComputeLayoutSize(context, layout, true);
				widthRatio = (float)size.Width / (float)(((ChartElement)layout.GetSource()).Width - 10);
				heightRatio = (float)size.Height / (float)(((ChartElement)layout.GetSource()).Height - 10);
				if (layout.GetSeries().GetRelativeX() + widthRatio > 1d)
				{
					layout.GetSeries().SetRelativeX((double)(1f - widthRatio));
				}
				if (layout.GetSeries().GetRelativeX() < 0d)
				{
					layout.GetSeries().SetRelativeX(0d);
				}
				if (layout.GetSeries().GetRelativeY() + heightRatio > 1d)
				{
					layout.GetSeries().SetRelativeY((double)(1f - heightRatio));
				}
				if (layout.GetSeries().GetRelativeY() < 0d)
				{
					layout.GetSeries().SetRelativeY(0d);
				}
			}
			// The pixel coordinates come from the series, and the box is centered inside its pixel
			// width when that width is larger.
			left = layout.GetSeries().GetPixelX();
			top = layout.GetSeries().GetPixelY();
			int pixelWidth = layout.GetSeries().GetPixelWidth();
			if (pixelWidth > size.Width)
			{
				left += (pixelWidth - size.Width) / 2f;
			}
			layout.GetSeries().Position.X = (int)left;
			layout.GetSeries().Position.Y = (int)top;
			layout.GetSeries().Position.Size = size;
			return new Point(layout.GetSeries().Position.X, layout.GetSeries().Position.Y);
		}
		}
		layout.GetSeries().Position.X = (int)left;
		layout.GetSeries().Position.Y = (int)top;
		layout.GetSeries().Position.Size = size;
		return new Point(layout.GetSeries().Position.X, layout.GetSeries().Position.Y);
	}

	/// <summary>
	/// Computes the legend box size and sets the layout's enabled flag, and for Custom possibly its
	/// vertical flag; ComputeLegendSize and DrawLegend read these flags. Fixed sizes are returned
	/// unchanged. Horizontal placements use a single row when it fits, else a grid whose rows are
	/// one label plus one spacing high, capped near half the text-format height. Other placements
	/// stack items in a column at most a third of the chart wide.
	/// </summary>
	internal static Size ComputeLayoutSize(RenderContext context, MarkerLayout layout, bool allowVertical)
	{
		SizeF keySize = GetTextSize(context, layout);
		if (!layout.GetSeries().IsAutoSize())
		{
			Size fixedSize = layout.GetSeries().GetFixedSize();
			SizeF labelSize = MeasureItemsGrid(context, layout, new SizeF((float)((ChartElement)layout.GetSeries().GetChart()).Width, (float)((ChartElement)layout.GetSeries().GetChart()).Height));
			int entryWidth = DrawingUtils.CeilingToInt((double)(keySize.Width + labelSize.Width));
			// For fixed sizes, the flag is cleared when at least two entries fit side by side in
			// the fixed width, and set otherwise.
			if (DrawingUtils.FloorToInt((double)((float)fixedSize.Width / (float)entryWidth)) >= 2)
			{
				layout.SetEnabled(false);
			}
			else
			{
				layout.SetEnabled(true);
			}
			return fixedSize;
		}
		// Custom: switches to vertical layout when it is allowed, a single row is wider than the
		// pixel width, and the pixel width is under one and a half columns, as with a 100 pixel
		// column and 140 pixels available. Nothing here resets the flag to false.
		if (layout.GetPosition() == LegendPosition.Custom)
		{
			int maxHeight = layout.GetSeries().GetChart().GetTextFormat().GetHeight() - 20;
			int textWidth = DrawingUtils.FloorToInt((double)(((ChartElement)layout.GetSeries().GetChart()).Width / 3 - layout.ComputeQuarterSize() - keySize.Width));
			SizeF area = new SizeF((float)textWidth, (float)maxHeight);
			SizeF labelSize = MeasureItemsGrid(context, layout, area);
			int columnWidth = DrawingUtils.CeilingToInt((double)(layout.ComputeQuarterSize() + keySize.Width + labelSize.Width));
			int pixelWidth = layout.GetSeries().GetPixelWidth();
			SizeF rowSize = MeasureItems(context, layout, area);
			int rowWidth = DrawingUtils.CeilingToInt((double)(keySize.Width * layout.GetPoints().GetVisibleCount() + rowSize.Width));
			if (allowVertical && rowWidth > pixelWidth && pixelWidth < 3 * columnWidth / 2)
			{
				layout.SetVerticalLayout(true);
			}
		}
		int padding = layout.ComputeQuarterSize();
		int spacing = layout.ComputeFifthSize();
		layout.GetSeries().GetChart().GetSeriesCollection();
		int itemCount = layout.GetPoints().GetVisibleCount();
		int width;
		int height;
		if (layout.GetPosition() == LegendPosition.Top || layout.GetPosition() == LegendPosition.Bottom || layout.GetPosition() == LegendPosition.Custom && !layout.IsVerticalLayout())
		{
			SizeF area = new SizeF((float)(((ChartElement)layout.GetSeries().GetChart()).Width - 20), (float)(layout.GetSeries().GetChart().GetTextFormat().GetHeight() / 2 - 10));
			SizeF labelSize = MeasureItemsGrid(context, layout, area);
			int cellWidth = DrawingUtils.CeilingToInt((double)(keySize.Width + labelSize.Width));
			int available = DrawingUtils.RoundToInt((double)area.Width) - padding;
			// Integer division, with a floor of one column.
			int columns = available / cellWidth;
			if (columns == 0)
			{
				columns = 1;
			}
			SizeF rowSize = MeasureItems(context, layout, area);
			int rowWidth = DrawingUtils.CeilingToInt((double)(keySize.Width * itemCount + rowSize.Width));
			// A single row that fits clears the enabled flag. In grid mode the flag is cleared
			// only when there is more than one column, so a single-column grid keeps whatever
			// value was set before.
			if (rowWidth <= available)
			{
				layout.SetEnabled(false);
				width = padding + rowWidth + spacing;
				height = DrawingUtils.CeilingToInt((double)(rowSize.Height + 2 * padding));
			}
			else
			{
				if (columns > 1)
				{
					layout.SetEnabled(false);
				}
				width = padding + columns * cellWidth + spacing;
				// Grid rows are one rounded-up label height plus one spacing; the cap search below
				// works as in ComputeLegendSize with this row height.
				int rowHeight = DrawingUtils.CeilingToInt((double)labelSize.Height) + spacing;
				height = DrawingUtils.CeilingToInt((double)((float)itemCount / (float)columns)) * rowHeight + 2 * padding;
				int maxHeight = layout.GetSeries().GetChart().GetTextFormat().GetHeight() / 2 - 10;
				if (height > maxHeight)
				{
					int candidate = 0;
					int shown = 0;
					while (candidate <= maxHeight && shown <= itemCount)
					{
						candidate = DrawingUtils.CeilingToInt((double)((float)shown / (float)columns)) * rowHeight + 2 * padding;
						shown += columns;
					}
					if (shown >= itemCount || candidate == maxHeight)
					{
						height = candidate;
					}
					else if (candidate > maxHeight)
					{
						height = candidate - rowHeight;
					}
				}
			}
			if (height > layout.GetSeries().GetChart().GetTextFormat().GetHeight() - 20)
			{
				height = layout.GetSeries().GetChart().GetTextFormat().GetHeight() - 20;
			}
		}
		else
		{
			// Vertical placement sets the flag. The height is padding plus itemCount rows of label
			// height plus spacing, so 5 rows of 18 + 4 with padding 5 give 115.
			layout.SetEnabled(true);
			int maxHeight = layout.GetSeries().GetChart().GetTextFormat().GetHeight() - 20;
			int maxWidth = ((ChartElement)layout.GetSeries().GetChart()).Width / 3;
			int textWidth = DrawingUtils.FloorToInt((double)(maxWidth - padding - keySize.Width));
			SizeF area = new SizeF((float)textWidth, (float)maxHeight);
			SizeF labelSize = MeasureItemsGrid(context, layout, area);
			width = DrawingUtils.CeilingToInt((double)(padding + keySize.Width + labelSize.Width));
			height = DrawingUtils.CeilingToInt((double)(padding + itemCount * (labelSize.Height + spacing)));
			if (width > maxWidth)
			{
				width = maxWidth;
			}
			if (height > maxHeight)
			{
				height = maxHeight;
			}
		}
		return new Size(width, height);
	}

	/// <summary>
	/// Sums the label widths of the non-linked items, each padded by two spacings, and keeps the
	/// tallest height; linked items add nothing.
	/// </summary>
	internal static SizeF MeasureItems(RenderContext context, MarkerLayout layout, SizeF area)
	{
		ChartContext2 chart = layout.GetSeries().GetChart();
		ItemCollection3 items = layout.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		int spacing = layout.ComputeFifthSize();
		for (int i = 0; i < items.Count; i++)
		{
			string text = items[i].GetLabel();
			if (!items[i].IsLinked())
			{
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, items[i].GetFont(), area);
				size.Width += 2 * spacing;
				result.Width += size.Width;
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Key size: the layout's default when the item collection asks for it, otherwise the size
	/// level by one legend line height.
	/// </summary>
	internal static SizeF GetTextSize(RenderContext context, MarkerLayout layout)
	{
		if (layout.GetPoints().UsesDefaultSize())
		{
			return layout.GetDefaultSize();
		}
		return new SizeF((float)layout.CalculateSizeLevel(), layout.GetSeries().GetLineHeight());
	}

	/// <summary>
	/// Widest and tallest non-linked label, measured within area, with the width padded by two
	/// spacings; linked items are skipped.
	/// </summary>
	internal static SizeF MeasureItemsGrid(RenderContext context, MarkerLayout layout, SizeF area)
	{
		ChartContext2 chart = layout.GetSource();
		ItemCollection3 items = layout.GetPoints();
		SizeF result = new SizeF(0f, 0f);
		int spacing = layout.ComputeFifthSize();
		for (int i = 0; i < items.Count; i++)
		{
			TextStyleBase item = items[i];
			if (!item.IsLinked())
			{
				item.GetLabel();
				SizeF size = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), item.GetLabel(), items[i].GetFont(), area);
				size.Width += 2 * spacing;
				if (result.Width < size.Width)
				{
					result.Width = size.Width;
				}
				if (result.Height < size.Height)
				{
					result.Height = size.Height;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Main legend painter for the layout's entry list. It fills and borders the box, lays entries
	/// out like DrawSeriesLegend, draws each key through DrawLegendItem, and shifts superscript and
	/// subscript text.
	/// </summary>
	internal static void DrawLegend(RenderContext context, MarkerLayout layout, bool includeHidden, bool includeTrendlines, ChartSeries series)
	{
		layout.GetSeries().Refresh();
		Rectangle bounds = new Rectangle(layout.GetSeries().Area.X, layout.GetSeries().Area.Y, layout.GetSeries().Area.Width, layout.GetSeries().Area.Height);
		// Auto-sized legends with neither a fixed width nor a fixed height are centered in their
		// pixel size. The origin moves by half the surplus while the width and height stay those
		// of the area, so a pixel width of 300 with an area width of 200 shifts x by 50.
		if (!layout.GetSeries().IsWidthFixed() && !layout.GetSeries().IsHeightFixed() && layout.GetSeries().IsAutoSize())
		{
			int pixelWidth = layout.GetSeries().GetPixelWidth();
			if (pixelWidth > layout.GetSeries().Area.Width)
			{
				bounds.X += (pixelWidth - layout.GetSeries().Area.Width) / 2;
			}
			int pixelHeight = layout.GetSeries().GetPixelHeight();
			if (pixelHeight > layout.GetSeries().Area.Height)
			{
				bounds.Y += (pixelHeight - layout.GetSeries().Area.Height) / 2;
			}
		}
		// The entries are selected by the layout's enabled flag and the two include flags; their
		// count drives the single-row key width and the grid rows.
		ArrayList entries = layout.GetPoints().GetEntries(layout.IsEnabled(), includeHidden, includeTrendlines, (ChartGroupTarget)null);
		int entryCount = entries.Count;
		ChartContext2 chart = layout.GetSource();
		// The background and border are drawn only when the fill is not hidden; the border
		// visibility is checked inside that branch.
		if (!layout.GetSeries().IsFillHidden())
		{
			using (Brush background = BrushFactory.CreateBrush(layout.GetSeries().GetFill(), RectangleHelper.ToFloat(bounds)))
			{
				context.FillRectangle(background, bounds);
			}
			if (layout.GetSeries().GetBorder().IsVisible())
			{
				layout.GetSeries().GetBorder().Draw(context, bounds);
			}
		}
		float maxTextHeight = ((ChartElement)chart).Height / 3f;
		SizeF keySize = GetTextSize(context, layout);
		int padding = layout.ComputeQuarterSize();
		int spacing = layout.ComputeFifthSize();
		float minGap = layout.GetOffsetX();
		float minWrappedGap = layout.GetOffsetY();
		int linesPerEntry = 1;
		int areaWidth = bounds.Width;
		int areaHeight = bounds.Height;
		float gapX = 0f;
		float gapY = 0f;
		SizeF labelSize = SizeF.Empty;
		int cellWidth = 0;
		SizeF textArea = SizeF.Empty;
		SizeF rowSize = MeasureItems(context, layout, new SizeF((float)((ChartElement)chart).Width, (float)((ChartElement)chart).Height));
		// The row width is one key per entry plus the summed label widths measured against the
		// whole chart.
		int rowWidth = (int)(keySize.Width * entryCount + rowSize.Width);
		bool singleRow = false;
		int columns;
		int rows;
		if (rowWidth <= areaWidth - padding)
		{
			columns = entryCount;
			rows = 1;
			gapX = (float)(areaWidth - padding - rowWidth) / (float)columns;
			gapY = (float)(areaHeight - layout.ComputeBaseSize() * rows) / (float)rows;
			singleRow = true;
		}
		else
		{
			int available = bounds.Width - padding;
			int textWidth = available - (int)keySize.Width;
			textArea = new SizeF((float)textWidth, maxTextHeight);
			labelSize = MeasureItemsGrid(context, layout, textArea);
			cellWidth = (int)(keySize.Width + labelSize.Width);
			columns = cellWidth == 0 ? 1 : DrawingUtils.FloorToInt((double)((float)available / (float)cellWidth));
			if (columns < 1)
			{
				columns = 1;
			}
			rows = DrawingUtils.CeilingToInt((double)((float)entryCount / (float)columns));
			if (rows > 1 && columns > rows)
			{
				int balancedColumns = (int)Math.Ceiling((double)((float)entryCount / (float)rows));
				if (balancedColumns < columns)
				{
					columns = balancedColumns;
				}
			}
			gapX = (float)(available - cellWidth * columns) / (float)columns;
			gapY = (float)(areaHeight - labelSize.Height * rows) / rows;
			linesPerEntry = DrawingUtils.CeilingToInt((double)(labelSize.Height / layout.GetSeries().GetLineHeight()));
		}
		if (gapX < 0f)
		{
			gapX = 0f;
		}
		if (linesPerEntry > 1)
		{
			if (gapY < minWrappedGap)
			{
				gapY = minWrappedGap;
			}
		}
		else if (gapY < minGap)
		{
			gapY = minGap;
		}
		float x = bounds.X;
		float y = bounds.Y;
		x += padding;
		x += gapX / 2f;
		y += Math.Abs(gapY) / 2f;
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(bounds);
		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		for (int index = 0; index < entries.Count; index++)
		{
			ChartItem item = (ChartItem)entries[index];
			if (y > bounds.Bottom)
			{
				break;
			}
			RectangleF keyRect = new RectangleF(x, y, keySize.Width, keySize.Height);
			DrawLegendItem(context, layout, keyRect, item);
			string text = item.GetLabel();
			PointF origin = new PointF(x + keySize.Width + spacing, y);
			// Superscript and subscript text is aligned to the base font's baseline, then shifted
			// by a percentage of the base font height. The baseline comes from the base font's
			// ascent and half its extra line spacing, and the smaller font's top is baseline − its
			// ascent − 1. An offset of 30 with a 20 pixel base height moves the text up 6 pixels;
			// a negative offset moves it down.
			if (item.GetLayout().IsSuperscript() || item.GetLayout().IsSubscript())
			{
				Font baseFont = item.GetBaseFont();
				float baseSize = (float)Math.Ceiling((double)context.ActiveSettings().GetFontHeight(baseFont));
				// The font family metrics are in design units; dividing by the em height scales
				// them to the rounded font height.
				float baseAscent = baseSize * baseFont.FontFamily.GetCellAscent(baseFont.Style) / baseFont.FontFamily.GetEmHeight(baseFont.Style);
				float baseLineSpacing = baseSize * baseFont.FontFamily.GetLineSpacing(baseFont.Style) / baseFont.FontFamily.GetEmHeight(baseFont.Style);
				float baseline = origin.Y - (baseLineSpacing - baseSize) / 2f + baseAscent;
				Font font = item.GetFont();
				float fontSize = (float)Math.Ceiling((double)context.ActiveSettings().GetFontHeight(font));
				float ascent = fontSize * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
				float textTop = baseline - ascent - 1f;
				origin.Y = textTop - (float)(item.GetLayout().GetBaselineOffset() / 100d * baseSize);
			}
			if (singleRow)
			{
				using (SolidBrush textBrush = new SolidBrush(item.GetColor()))
				{
					context.DrawString(text, item.GetFont(), textBrush, origin.X, origin.Y, format);
				}
				Size box = bounds.Size;
				if (box.Height < layout.GetSeries().GetLineHeight())
				{
					box.Height = DrawingUtils.RoundToInt((double)(layout.GetSeries().GetLineHeight() + 1f));
				}
				SizeF textSize = DrawingUtils.MeasureTextAntiAliasBounds(context, chart.IsEnabled(), text, layout.GetSeries().GetFont(), RectangleHelper.ToFloat(box));
				x += keySize.Width + textSize.Width + 2 * spacing;
				x += gapX;
			}
			else
			{
				float boxWidth = DrawingUtils.CeilingToInt((double)textArea.Width);
				float boxHeight = textArea.Height;
				RectangleF textRect = new RectangleF(origin.X, origin.Y, boxWidth, boxHeight);
				using (SolidBrush textBrush = new SolidBrush(item.GetColor()))
				{
					context.DrawString(text, item.GetFont(), textBrush, textRect, format);
				}
				x += cellWidth;
				x += gapX;
				if ((index + 1) % columns == 0)
				{
					x = bounds.X + padding + gapX / 2f;
					y += labelSize.Height;
					y += gapY;
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws the key for one legend entry. Trendline entries get a horizontal line across the
	/// middle of rect in the trendline's style. Series entries get an ellipse for box keys, a line
	/// and marker for line keys, or otherwise only area and line bounds. Other roles draw nothing.
	/// </summary>
	internal static void DrawLegendItem(RenderContext context, MarkerLayout layout, RectangleF rect, ChartItem item)
	{
		if (item.GetMode() == ItemRole.Trendline)
		{
			PointF start = new PointF(rect.X, rect.Y + rect.Height / 2f);
			PointF end = new PointF(rect.Right, rect.Y + rect.Height / 2f);
			LineDrawer.DrawLine(context, start, end, (LineStyle)item.GetTrendline().GetLine());
			return;
		}
		if (item.GetMode() == ItemRole.Series)
		{
			ChartSeries series = item.GetSeries();
			if (series.UsesBoxKey())
			{
				float side = layout.CalculateSizeLevel();
				RectangleF box = new RectangleF(rect.X, rect.Y + (rect.Height - side) / 2f, side, side);
				using (Brush brush = BrushFactory.CreateBrush(series.GetArea(), box))
				{
					context.FillEllipse(brush, box);
				}
				using (LinePen pen = LineDrawer.CreatePen(series.GetLine()))
				{
					context.DrawEllipse(pen, box);
				}
			}
			else if (series.HasLineKey())
			{
				if (series.GetLine().IsVisible())
				{
					LineDrawer.DrawLine(context, rect.X, rect.Y + rect.Height / 2f, rect.X + rect.Width, rect.Y + rect.Height / 2f, series.GetLine());
				}
				// The marker is drawn only when its shape is not None; its size follows the same
				// rules as in DrawPoint but is not stored back.
				if (series.GetMarker().GetShape() != MarkerShape.None)
				{
					float centerX = rect.X + rect.Width / 2f;
					float centerY = rect.Y + rect.Height / 2f;
					float markerSize;
					if (series.GetMarker().GetSize() == 0)
					{
						markerSize = rect.Height * HeightRatio;
					}
					else
					{
						int markerPixels = (int)(series.GetDefaultMarker().GetSize() * 72 / context.OffsetX());
						if (markerPixels <= rect.Height * HeightRatio)
						{
							markerSize = series.GetMarker().GetSize();
						}
						else
						{
							float ratio = markerPixels / series.GetChart().GetChartArea().GetHeight();
							if (ratio > 1f)
							{
								ratio = 1f;
							}
							markerSize = rect.Height * HeightRatio * (1f + ratio);
							markerSize = (int)(markerSize * context.OffsetX() / 72f + 0.5);
						}
					}
					DrawMarker(context, centerX, centerY, series.GetMarker(), markerSize, true);
					return;
				}
			}
			else
			{
				// Area keys here span the full rect width and are CalculateSizeLevel high,
				// centered on the midline, rather than square as in DrawPoint.
				float width = rect.Width;
				float height = layout.CalculateSizeLevel();
				RectangleF keyRect = new RectangleF(rect.X, rect.Y + rect.Height / 2f - height / 2f, width, height);
				keyRect = DrawingUtils.RoundRectangleF(keyRect);
				series.GetArea().SetBounds(keyRect);
				series.GetLine().SetBounds(keyRect);
			}
		}
	}
}
