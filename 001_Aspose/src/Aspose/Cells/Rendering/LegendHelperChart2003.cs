/*
 * Sizes, places and draws a chart legend: it works out how big the legend box is, moves it and
 * shrinks the plot rectangle to make room, then draws each entry's key (swatch, line, marker or
 * bubble) followed by its text. Per-point routines (Render, RenderForCustomSize,
 * RenderEntiesOfSeries) label the points of one series by category text or by number; entry-based
 * routines (GetLegendSizeTrend, SetLegendPositionAndAdjustPlotTrend, RenderTrend) walk the
 * legend's display entries. The positioning methods store size and origin in the frame's
 * DefaultRect, and drawing later reads ActualRect after SetActualRect. Every member is static;
 * state lives on the legend, chart and series objects passed in.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ChartLegendHelper is for all legend's method.
    /// </summary>
    internal struct LegendHelperChart2003
    {
        #region const variable
		internal static int FRAME_BLANK=4;  //the blank between ActualRect border and entries
		/// <summary>
		/// RATE_OF_LEGENDMARK is the width factor of a plain key in GetLegendKeySize (width = 0.4 ×
		/// text height) and the default marker factor in the key renderers (marker = 0.4 × key
		/// height); Render also uses it to decide when too little of a key fits to start another
		/// row.
		/// </summary>
		internal static float RATE_OF_LEGENDMARK=0.4f;//both the width and height of legend key relative
		internal static float INTI_MARKER_SIZE=5;// the up value of the size for series which drawing marker
		#endregion

        #region private region
        /// <summary>
        /// Measures every series name in the legend font and keeps the largest width and the
        /// largest height separately, so the result can combine the width of one name with the
        /// height of another; with no series it stays (0,0), and GetLegendKeySize treats a zero
        /// width as the no-name case.
        /// </summary>
        private static SizeF GetMaxSizeOfSeriesName(AbstractGraphics g,LegendRender2003 legend)
		{
			SeriesRender2003 aSeries;
			SeriesCollectionRender2003 series=legend.ChartFrameInternal.Chart.NSeriesInternal;
			SizeF maxSize=new SizeF(0,0);
			SizeF stringSize;
			for(int i=0;i<series.Count;i++)
			{
				aSeries=series.GetInternalSeries(i);
				// Each name is measured with the frame's font, the same font the text is drawn
				// with, so the key height tracks the rendered text height.
				stringSize=g.MeasureString(aSeries.Name,legend.ChartFrameInternal.Font);
				if(maxSize.Width<stringSize.Width)
				{
					maxSize.Width=stringSize.Width;
				}
				if(maxSize.Height<stringSize.Height)
				{
					maxSize.Height=stringSize.Height;
				}
			}
			return maxSize;
		}

		/// <summary>
		/// A wide mark means at least one key must show a horizontal line sample: any trendline in
		/// the collection returns true at once, otherwise the first series with a visible line
		/// whose chart type is not drawn as a square swatch and which is not a bubble series makes
		/// it true.
		/// </summary>
		private static bool HasWideMark(SeriesCollectionRender2003 nSeries)
		{
			if(nSeries.HasTrendline) return true;
			bool hasWideMark=false;
			for(int i=0;i<nSeries.Count;i++)
			{
				SeriesRender2003 aSeries=nSeries.GetInternalSeries(i);
				// Series drawn as squares and bubble series are skipped because their keys are
				// swatches or circles and need no extra width for a line sample.
				if(aSeries.LineInternal.IsVisible && !IsDrawSquareMarker(aSeries.Type)&&!aSeries.IsBubbleSeries)
				{
					hasWideMark=true;
					break;
				}
			}
			return hasWideMark;
		}
        #endregion

        #region internal method
        /// <summary>
		/// Get the size of legend key 
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="legend">chart legend</param>
		/// <returns>size of legend key</returns>
		internal static SizeF GetLegendKeySize(AbstractGraphics g, LegendRender2003 legend)
		{
			// Key height follows the tallest series name; key width is either a narrow swatch or a
			// wider line sample depending on HasWideMark.
			SizeF maxSizeOfSeriesName=GetMaxSizeOfSeriesName(g,legend);
			bool hasWideMark=HasWideMark(legend.ChartFrameInternal.Chart.NSeriesInternal);
			// A zero width means no series name produced measurable text (including the case of no
			// series), so fixed sizes based on the legend's own metrics are used instead of text
			// metrics.
			if(maxSizeOfSeriesName.Width==0)
			{
                if (hasWideMark)
                {
                    // With a wide mark and no text to scale from, the key is a fixed 28 units wide
                    // so a line sample and a centred marker both fit.
                    return new SizeF(28f,legend.FontHeight);
                }
                else
                {
                    return new SizeF(legend.KeyHeight, legend.FontHeight);
                }
			}
			else
			{
				
				// Example: a name height of 14 gives a swatch width of 14 × 0.4 = 5.6; when a wide
				// mark is present the width becomes 3 × 14 / 2 = 21 instead.
				float w=maxSizeOfSeriesName.Height*RATE_OF_LEGENDMARK;
				float h=maxSizeOfSeriesName.Height;
				if(hasWideMark)
				{
					w=3*h/2.0f;
				}
                return new SizeF(w,h);
			}
		}


		/// <summary>
		/// read pos of legend from ExcelCol, adjust plot
		/// </summary>
		/// <param name="legend"></param>
		/// <param name="plotRect"></param>
		internal static void SetAdjustLegendPosition(LegendRender2003 legend, Rectangle plotRect)
		{		
			// Centres an already sized legend along the side of the plot it is docked to, writing
			// only one coordinate of DefaultRect; Corner and NotDocked keep their position.
			Size lSize=legend.ChartFrameInternal.DefaultRect.Size;
			int plotHeight=plotRect.Height;
			int plotWidth=plotRect.Width;
			switch(legend.LegendPosition)
			{
				case LegendPositionTypeChart.Corner:
					break;
				case LegendPositionTypeChart.Left:
				case LegendPositionTypeChart.Right:
					// Only when the plot is taller than the legend is the legend centred
					// vertically; example: plot Y 50 and height 300 with a legend 100 high gives Y
					// = 50 + (300 − 100) / 2 = 150. A legend taller than the plot keeps its Y.
					if(plotHeight>lSize.Height)
					{
						legend.ChartFrameInternal.DefaultRect.Y=plotRect.Y+(plotHeight-lSize.Height)/2;					
					}
					break;
				case LegendPositionTypeChart.Bottom:
				case LegendPositionTypeChart.Top:
					// Same rule horizontally for Top and Bottom; the division is integer, so an
					// odd leftover width drops half a unit.
					if(plotWidth>lSize.Width)
					{
						legend.ChartFrameInternal.DefaultRect.X=plotRect.X+( plotWidth - lSize.Width) / 2;
					}
					break;
				case LegendPositionTypeChart.NotDocked:
					break;
            }	
        }

        /// <summary>
        /// Returns false for the plain and stacked line types, every scatter variant, plain Radar
        /// and Bubble, whose keys are a line and/or marker; every other type, including
        /// RadarWithDataMarkers, RadarFilled and Bubble3D, gets a filled square swatch.
        /// </summary>
        private static bool IsDrawSquareMarker(ChartTypeChart chartType)
        {
            if (chartType == ChartTypeChart.Line || chartType == ChartTypeChart.LineWithDataMarkers ||
                chartType == ChartTypeChart.LineStackedWithDataMarkers || chartType == ChartTypeChart.Line100PercentStackedWithDataMarkers ||
                chartType == ChartTypeChart.LineStacked || chartType == ChartTypeChart.Line100PercentStacked ||
                chartType == ChartTypeChart.Scatter ||
                chartType == ChartTypeChart.ScatterConnectedByLinesWithDataMarker ||
                chartType == ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker ||
                chartType == ChartTypeChart.ScatterConnectedByCurvesWithDataMarker ||
                chartType == ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker ||
                chartType == ChartTypeChart.Radar || chartType == ChartTypeChart.Bubble)
                return false;
            return true;
        }

		/// <summary>
		/// True for the line, scatter and radar types that show data markers, plus Scatter and
		/// Bubble; the key renderers ask this only after IsDrawSquareMarker returned false, so
		/// RadarWithDataMarkers, which takes the square branch first, never reaches it there.
		/// </summary>
		internal static bool IsDrawMarker(ChartTypeChart chartType)
		{
            if (chartType == ChartTypeChart.LineWithDataMarkers || chartType == ChartTypeChart.LineStackedWithDataMarkers || chartType == ChartTypeChart.Line100PercentStackedWithDataMarkers ||
                chartType == ChartTypeChart.Scatter || chartType == ChartTypeChart.ScatterConnectedByLinesWithDataMarker ||
                chartType == ChartTypeChart.ScatterConnectedByCurvesWithDataMarker || chartType == ChartTypeChart.RadarWithDataMarkers || chartType == ChartTypeChart.Bubble)
                return true;
            return false;
        }
        #endregion
        
        /// <summary>
        /// render legend key
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rect">The rectangle of the entry which will draw the legend key in</param>
        /// <param name="aSeries"> from which SeriesRender2003</param>
        internal static void RenderLegendKey(AbstractGraphics g,RectangleF rect, SeriesRender2003 aSeries)
        {
            #region AbsRenderer
            // Two key styles: a square swatch painted with the series area and border, or a
            // horizontal line sample with an optional marker centred on it.
            ChartTypeChart chartType = aSeries.Type;
            if (IsDrawSquareMarker(chartType))
            {
                float width = rect.Width;
                // The swatch side equals the key width and is centred on the key's vertical
                // middle; example: key at Y 10, height 14, width 6 gives a square from Y 14 to Y
                // 20.
                RectangleF r = new RectangleF(rect.X, rect.Y + rect.Height / 2f - width / 2, width, width);
                // Rounding to whole units keeps the swatch edges on pixel boundaries before the
                // area and border paint into it.
                r = UtilDrawing.RoundRect(r);
                aSeries.AreaInternal.Paint(r);
                aSeries.LineInternal.Paint(r);
            }
            else
            {
                if (aSeries.LineInternal.IsVisible)
                {
                    // The line runs across the full key width at the vertical centre, using the
                    // series line format.
                    LineHelperChart2003.RenderLine(g, rect.X, rect.Y + rect.Height / 2, rect.X + rect.Width, rect.Y + rect.Height / 2, aSeries.LineInternal);
                }
                if (IsDrawMarker(chartType))
                {
                    float x = rect.X + rect.Width / 2f;
                    float y = rect.Y + rect.Height / 2f;
                    float markerSize;
                    // A marker size of 0 falls back to 40% of the key height.
                    if (aSeries.MarkerInternal.MarkerSize == 0)
                    {
                        markerSize = rect.Height * RATE_OF_LEGENDMARK;
                    }
                    else
                    {
                        // The stored marker size is scaled by 72 / DpiX and truncated; example:
                        // size 7 at 96 DPI gives 504 / 96 = 5.25, so temp is 5.
                        int temp = (int)((aSeries.Marker.MarkerSize * 72) / g.DpiX);
                        // If the scaled size fits within 40% of the key height the marker keeps
                        // its own size; example: key height 15 gives a limit of 6, so temp 5 keeps
                        // size 7.
                        if (temp <= rect.Height * RATE_OF_LEGENDMARK)
                        {
                            markerSize = aSeries.MarkerInternal.MarkerSize;
                        }
                        else
                        {
                            // A larger marker is shrunk toward the key: it grows from 40% of the
                            // key height by up to double, in proportion to temp relative to the
                            // chart area height, with the rate capped at 1.
                            float rate = temp / aSeries.Chart.ChartAreaInternal.Height;
                            if (rate > 1) rate = 1;
                            markerSize = rect.Height * RATE_OF_LEGENDMARK * (1 + rate);
                            // The result is scaled back by DpiX / 72 and rounded half up; example:
                            // key height 15 and rate 0 give 6, then 6 × 96 / 72 = 8, and 8 + 0.5
                            // truncates to 8.
                            markerSize =  (int)((markerSize * g.DpiX) / 72 + 0.5f);
                        }
                    }

                    // The computed size is written into the series marker before drawing, so
                    // anything reading MarkerSize afterward sees the legend size rather than the
                    // earlier value.
                    aSeries.MarkerInternal.MarkerSize = (int)markerSize;
                    RenderMarker(g, x, y, aSeries.MarkerInternal, aSeries.MarkerInternal.MarkerSize, true);
                }
            }
            #endregion
        }

        /// <summary>
        /// Picks a default marker shape from an index: -1 means Square, bubble series always use
        /// Circle, and any other index cycles through nine shapes.
        /// </summary>
        internal static ChartMarkerTypeChart GetMarkerTypeOfSepecifiedSeriecs(SeriesRender2003 aSeries,int index)
		{
            if (index == -1)
            {
                return ChartMarkerTypeChart.Square;
            }
			if(aSeries.Type==ChartTypeChart.Bubble) return ChartMarkerTypeChart.Circle;
					
			// The index is reduced modulo 9 and shifted to 2..10, so index 0 gives Diamond and
			// index 10 gives 10 % 9 + 2 = 3, Square. A negative index other than -1 keeps its sign
			// under C# %, e.g. -3 becomes -1, which no case matches, so None is returned.
			index %= 9;	
			index += 2;
			
			switch(index)
			{
				case 2:
					return ChartMarkerTypeChart.Diamond;
				case 3:
					return ChartMarkerTypeChart.Square;
				case 4:
					return ChartMarkerTypeChart.Triangle;
				case 5:
					return ChartMarkerTypeChart.SquareX;
				case 6:
					return ChartMarkerTypeChart.SquareStar;
				case 7:
					return ChartMarkerTypeChart.Circle;
				case 8:
					return ChartMarkerTypeChart.SquarePlus;
				case 9:
					return ChartMarkerTypeChart.Dot;
				case 10:
					return ChartMarkerTypeChart.Dash;
			}
			return ChartMarkerTypeChart.None;
		}


		/// <summary>
		/// Draws one marker centred on (x, y) in the marker's style; most shapes shrink the
		/// requested size by one or two units before drawing, and the isInLegend flag only changes
		/// the Circle shrink. A None style draws nothing.
		/// </summary>
		internal static void RenderMarker(AbstractGraphics g,float x,float y, MarkerRender2003 marker, float markerSize, bool isInLegend)
		{
			if(marker.MarkerStyle == ChartMarkerTypeChart.None) return ;
			// The fill brush uses the marker area's foreground colour, and both the pen and the
			// solid brush use the border colour; all three are disposed when the method leaves the
			// using blocks.
			using (Brush areaBrush=new SolidBrush(marker.AreaInternal.ForegroundColor))
			{
				using (Aspose.Cells.Internal.Rendering.GarmenixPen borderPen=new Aspose.Cells.Internal.Rendering.GarmenixPen(marker.BorderInternal.Color))
				{
					using (Brush borderBrush=new SolidBrush(marker.BorderInternal.Color))
					{
                        ChartMarkerTypeChart markStyle = marker.MarkerStyle;
                        switch (markStyle)
                        {
                            case ChartMarkerTypeChart.Circle:
                                {
                                    // In a legend, circles of size 4 or less lose one unit and
                                    // bigger ones lose two; elsewhere they always lose one.
                                    // Example: legend size 7 becomes a 5-unit circle.
                                    if (isInLegend)
                                    {
                                        if (markerSize <= 4)
                                        {
                                            markerSize--;
                                        }
                                        else
                                        {
                                            markerSize -= 2;
                                        }
                                    }
                                    else
                                    {
                                        markerSize--;
                                    }
                                    float width = markerSize;
                                    float height = markerSize;
                                    // The top-left corner is moved back by half the size so the
                                    // ellipse is centred on the given point.
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    g.FillEllipse(areaBrush, x, y, width, height);
                                    g.DrawEllipse(borderPen, x, y, width, height);
                                    break;
                                }
                            case ChartMarkerTypeChart.Dash:
                                {
                                    // The dash width is half the rounded-up size plus one,
                                    // truncated, then doubled so it stays even; example: size 7
                                    // gives (int)(3.5 + 1) = 4, doubled to 8.
                                    float width = (int)(Math.Ceiling(markerSize) / 2.0 + 1);
                                    width *= 2;
                                    // The dash height is size / 5, truncated and made even by
                                    // integer halving and doubling, with a minimum of 2; example:
                                    // size 7 gives 1, then 1 / 2 = 0, so the height is clamped to
                                    // 2, while size 20 gives 4.
                                    float height = (int)(markerSize / 5) / 2 * 2;
                                    height = height < 2 ? 2 : height;
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    // Dashes are filled in the border colour only, with no
                                    // outline.
                                    g.FillRectangle(borderBrush, x, y, width, height);
                                    break;
                                }
                            case ChartMarkerTypeChart.Diamond:
                                {
                                    // The diamond is traced through the four points left, top,
                                    // right and bottom of the centre at half the reduced size.
                                    markerSize--;
                                    PointF[] pts = new PointF[4];
                                    UtilDrawing.InitPointFArray(pts);

                                    pts[0].X = x - markerSize / 2;
                                    pts[0].Y = y;

                                    pts[1].X = x;
                                    pts[1].Y = y - markerSize / 2;

                                    pts[2].X = x + markerSize / 2;
                                    pts[2].Y = y;

                                    pts[3].X = x;
                                    pts[3].Y = y + markerSize / 2;

                                    g.FillPolygon(areaBrush, pts);
                                    g.DrawPolygon(borderPen, pts);
                                    break;
                                }
                            case ChartMarkerTypeChart.Dot:
                                {
                                    // The dot uses the same width and height rules as the dash
                                    // without doubling the width; only y is centred, so the bar
                                    // starts at the centre point and extends to the right.
                                    float width = (int)(Math.Ceiling(markerSize) / 2.0 + 1);
                                    float height = (int)(markerSize / 5) / 2 * 2;
                                    height = height < 2 ? 2 : height;
                                    y -= height / 2f;
                                    g.FillRectangle(borderBrush, x, y, width, height);
                                    break;
                                }
                            case ChartMarkerTypeChart.Square:
                                {
                                    // Plain squares are two units smaller than the requested size
                                    // and get both a fill and an outline.
                                    markerSize -= 2;
                                    float width = markerSize;
                                    float height = markerSize;
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    g.FillRectangle(areaBrush, x, y, width, height);
                                    g.DrawRectangle(borderPen, x, y, width, height);
                                    break;
                                }
                            case ChartMarkerTypeChart.SquarePlus:
                                {
                                    // The plus marker is a filled square without an outline,
                                    // crossed by one horizontal and one vertical border-coloured
                                    // line through its centre.
                                    markerSize -= 2;
                                    float width = markerSize;
                                    float height = markerSize;
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    g.FillRectangle(areaBrush, x, y, width, height);
                                    g.DrawLine(borderPen, x, y + height / 2.0f, x + width, y + height / 2.0f);
                                    g.DrawLine(borderPen, x + width / 2, y, x + width / 2, y + height);
                                    break;
                                }
                            case ChartMarkerTypeChart.SquareStar:
                                {
                                    // The star marker is a filled square crossed by both diagonals
                                    // and a vertical centre line, with no outline.
                                    markerSize -= 2;
                                    float width = markerSize;
                                    float height = markerSize;
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    g.FillRectangle(areaBrush, x, y, width, height);
                                    g.DrawLine(borderPen, x, y, x + width, y + height);
                                    g.DrawLine(borderPen, x, y + height, x + width, y);
                                    g.DrawLine(borderPen, x + width / 2, y, x + width / 2, y + height);
                                    break;
                                }
                            case ChartMarkerTypeChart.SquareX:
                                {
                                    // The X marker keeps the full requested size and draws its two
                                    // diagonals inset by 2 units from each corner, with no
                                    // outline.
                                    float width = markerSize;
                                    float height = markerSize;
                                    x -= width / 2f;
                                    y -= height / 2f;
                                    g.FillRectangle(areaBrush, x, y, width, height);
                                    g.DrawLine(borderPen, x + 2, y + 2, x + markerSize - 2, y + markerSize - 2);
                                    g.DrawLine(borderPen, x + 2, y + markerSize - 2, x + markerSize - 2, y + 2);
                                    break;
                                }
                            case ChartMarkerTypeChart.Triangle:
                                {
                                    // The triangle points up: the apex is half the reduced size
                                    // above the centre, and the base is half the size below it.
                                    markerSize--;
                                    PointF[] pts = new PointF[3];
                                    UtilDrawing.InitPointFArray(pts);

                                    pts[0].X = x - markerSize / 2;
                                    pts[0].Y = y + markerSize / 2;

                                    pts[1].X = x;
                                    pts[1].Y = y - markerSize / 2;

                                    pts[2].X = x + markerSize / 2;
                                    pts[2].Y = y + markerSize / 2;

                                    g.FillPolygon(areaBrush, pts);
                                    g.DrawPolygon(borderPen, pts);
                                    break;
                                }
                            case ChartMarkerTypeChart.Picture:
                                {
                                    // A picture marker is drawn only when the marker area has a
                                    // texture fill with image data; its size comes from the image
                                    // itself and ignores markerSize, centred on the given point.
                                    if (marker.AreaInternal.IsFillFormat && marker.AreaInternal.FillFormatInternal.TextureFill != null && marker.AreaInternal.FillFormatInternal.TextureFill.ImageData != null)
                                    {
                                        Size size = marker.AreaInternal.FillFormatInternal.TextureFillInernal.ImageSize;
                                        x -= size.Width / 2f;
                                        y -= size.Height / 2f;
                                        RectangleF rect = new RectangleF(x, y, size.Width, size.Height);
                                        marker.AreaInternal.Paint(rect);
                                        marker.BorderInternal.Paint(rect);
                                    }
                                    break;
                                }
                        }						
					}
				}
			}
		}
        
		/// <summary>
		/// Decides whether a legend should list the points of a single series instead of listing
		/// series. It needs exactly one series, a chart type found in the list below, and points
		/// that differ: either the series varies colours by point, or some point's area, border or
		/// marker differs from the first point.
		/// </summary>
		internal static bool IsRenderLengendByPoint(ChartRender2003 chart)
		{
			if(chart.NSeriesInternal.Count!=1) return false;
			SeriesRender2003 aSeries=chart.NSeriesInternal.GetInternalSeries(0);
            // Pie and doughnut types are absent from this list, so for them the method returns
            // false at the next check.
            ChartTypeChart[] antiChartType =
                {
                    ChartTypeChart.Column,
                    ChartTypeChart.Column100PercentStacked,
                    ChartTypeChart.Column3D,
                    ChartTypeChart.Column3D100PercentStacked,
                    ChartTypeChart.Column3DClustered,
                    ChartTypeChart.Column3DStacked,
                    ChartTypeChart.ColumnStacked,
                    ChartTypeChart.Bar,
                    ChartTypeChart.Bar100PercentStacked,
                    ChartTypeChart.Bar3D100PercentStacked,
                    ChartTypeChart.Bar3DClustered,
                    ChartTypeChart.BarStacked,
                    ChartTypeChart.Line,
                    ChartTypeChart.Line100PercentStacked,
                    ChartTypeChart.Line100PercentStackedWithDataMarkers,
                    ChartTypeChart.Line3D,
                    ChartTypeChart.LineStacked,
                    ChartTypeChart.LineStackedWithDataMarkers,
                    ChartTypeChart.LineWithDataMarkers,
                    ChartTypeChart.Scatter,
                    ChartTypeChart.ScatterConnectedByCurvesWithDataMarker,
                    ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker,
                    ChartTypeChart.ScatterConnectedByLinesWithDataMarker,
                    ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker,
                    ChartTypeChart.Radar,
                    ChartTypeChart.RadarFilled,
                    ChartTypeChart.RadarWithDataMarkers,
                    ChartTypeChart.Bubble,
                    ChartTypeChart.Bubble3D,
                    ChartTypeChart.Cylinder,
                    ChartTypeChart.Cylinder100PercentStacked,
                    ChartTypeChart.CylindricalBar,
                    ChartTypeChart.CylindricalBar100PercentStacked,
                    ChartTypeChart.CylindricalBarStacked,
                    ChartTypeChart.CylindricalColumn3D,
                    ChartTypeChart.CylinderStacked,
                    ChartTypeChart.Cone,
                    ChartTypeChart.Cone100PercentStacked,
                    ChartTypeChart.ConeStacked,
                    ChartTypeChart.ConicalBar,
                    ChartTypeChart.ConicalBar100PercentStacked,
                    ChartTypeChart.ConicalBarStacked,
                    ChartTypeChart.ConicalColumn3D,
                    ChartTypeChart.Pyramid,
                    ChartTypeChart.Pyramid100PercentStacked,
                    ChartTypeChart.PyramidBar,
                    ChartTypeChart.PyramidBar100PercentStacked,
                    ChartTypeChart.PyramidBarStacked,
                    ChartTypeChart.PyramidColumn3D,
                    ChartTypeChart.PyramidStacked
                };
			int i;
			// A linear scan; when the loop finishes without a match, i equals the array length and
			// the series type is not listed.
			for (i = 0; i < antiChartType.Length; i++)
			{
				if (aSeries.Type == antiChartType[i])
				{
					break;
				}
			}
			if (i == antiChartType.Length) return false;
			
			ChartPointCollectionRender2003 points=aSeries.PointsInternal;
			ChartTypeChart seriesType=aSeries.Type;

			if(aSeries.IsColorVaried)
			{
				return true;	
			}
			else
			{
				// With no points there is nothing to vary, so false is returned.
				if(points.Count>0)
				{
					if(!PointIsSame(points))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Compares every point with point 0 on area, border and marker; a collection of zero or
		/// one point counts as all the same.
		/// </summary>
		private static bool PointIsSame(ChartPointCollectionRender2003 points)
		{
			for(int i=1;i<points.Count;i++)
			{
				if(!points.getInternalChartPoint(0).AreaInternal.IsEquals(points.getInternalChartPoint(i).AreaInternal)||
					!points.getInternalChartPoint(0).BorderInternal.IsEquals(points.getInternalChartPoint(i).BorderInternal)
					||!points.getInternalChartPoint(0).MarkerInternal.IsEquals(points.getInternalChartPoint(i).MarkerInternal))
					return false;
			}
			return true;
		}


        /// <summary>
		/// Rend legend 
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="legend"> LegendRender2003</param>
		/// <param name="aSeries">SeriesRender2003 </param>
		internal static void Render(AbstractGraphics g,LegendRender2003 legend, SeriesRender2003 aSeries)
		{
			// A legend with a fixed size is laid out by RenderForCustomSize, which uses the
			// legend's own spacing values instead of FRAME_BLANK.
			if(!legend.ChartFrameInternal.IsSizeAuto)
			{
				RenderForCustomSize(g,legend,aSeries);
				return;
			}
			
			// ActualRect must be refreshed before any measurement, because the layout below reads
			// its width, height and origin.
			legend.ChartFrameInternal.SetActualRect();
			int entryCount=legend.GetDisplayEntriesCount(aSeries);
			ChartRender2003 chart= legend.ChartFrameInternal.Chart;
			ChartTypeChart chartType=chart.Type;
			ChartPointCollectionRender2003 points=aSeries.PointsInternal;
			
			// The frame background and border are drawn before the keys and text so they appear on
			// top of it.
			ChartFrameHelperChart2003.Render(g,legend.ChartFrameInternal);

            float layoutHeight = chart.Height / 3.0f;
			SizeF keySize=GetLegendKeySize(g,legend);
			
			// Text may use the frame width minus the frame blank and one key width; the height
			// available for wrapped text is a third of the chart height.
			int maxLayoutWidth=(legend.ChartFrameInternal.ActualRect.Width-FRAME_BLANK)-(int)keySize.Width;

			SizeF layout=new SizeF(maxLayoutWidth,layoutHeight);
			SizeF maxSizeOfLegendEntity=GetMaxSizeOfLegendEntity(g,legend,aSeries, layout);
			int EntitySpan=(int)((keySize.Width+maxSizeOfLegendEntity.Width));
			int totalWidth=(legend.ChartFrameInternal.ActualRect.Width);
			int totalHeight=(legend.ChartFrameInternal.ActualRect.Height);
			// Entries per row are the floor of the usable width over one entry's span, at least 1;
			// example: width 300 and span 70 give 296 / 70 = 4.2, so 4 per row, and 10 entries
			// need ceil(10 / 4) = 3 rows.
			int arrageInRow=UtilDrawing.ToFloorInt((float)(totalWidth-FRAME_BLANK) /(float)EntitySpan);
			if(arrageInRow <1) arrageInRow=1;
			int arrageInCol=UtilDrawing.ToCeilingInt((float)entryCount/(float)arrageInRow);
			// The spare width is shared equally between the entries of a row using integer
			// division; example: (296 − 4 × 70) / 4 = 4.
			float blankForSingleEntityW=(totalWidth -FRAME_BLANK- EntitySpan *arrageInRow)/arrageInRow;
			if(blankForSingleEntityW<0) blankForSingleEntityW=0;
			// The spare height is shared between rows and truncated to a whole number; a legend
			// too short for its rows gets no gap rather than a negative one.
			float blankForSingleEntityH=(int)((totalHeight-2*FRAME_BLANK  - maxSizeOfLegendEntity.Height*arrageInCol)/ arrageInCol);
			if(blankForSingleEntityH < 0) 
            {
                blankForSingleEntityH = 0;
            }

			#region no warp
			SizeF allSizeOfLegendEntity=GetAllSizeOfLegendEntity(g,legend,aSeries);
			// If every key plus every label fits on one line without wrapping, the grid values
			// above are replaced by a single row whose spare width is split by entry count; with
			// zero entries the gap is 0.
			int totalRequestWidth=(int) (keySize.Width*entryCount+allSizeOfLegendEntity.Width); //if no warp
			if(totalRequestWidth <= totalWidth-FRAME_BLANK)
			{
				arrageInRow=1;
				arrageInCol=1;
				blankForSingleEntityW=entryCount==0 ? 0 : (totalWidth-FRAME_BLANK-totalRequestWidth)/entryCount;
				blankForSingleEntityH=(int)((totalHeight-maxSizeOfLegendEntity.Height*arrageInCol)/ arrageInCol);
			}
			#endregion
			
			float currWidth=legend.ChartFrameInternal.ActualRect.X+FRAME_BLANK;	
			float currHeight=legend.ChartFrameInternal.ActualRect.Y;
			
			// Half a gap is placed before the first entry so gaps sit evenly around each entry.
			currWidth+= blankForSingleEntityW/2.0f;
			currHeight+=blankForSingleEntityH/2.0f;
		
			// Graphics state is saved so the clip to the legend's ActualRect can be undone by the
			// Restore at the end.
			GraphicsState oldState=g.Save();
			RectangleF oldClip=g.ClipBounds;
			g.SetClip(legend.ChartFrameInternal.ActualRect);
			
			float dif = 0;
			System.Drawing.StringFormat strFormattest = new StringFormat(StringFormat.GenericTypographic);
	        dif = g.MeasureString("AA BB", legend.ChartFrameInternal.Font).Width - g.MeasureString("AA BB", legend.ChartFrameInternal.Font,int.MaxValue,strFormattest).Width;
			dif /=2.0f;
			// The inset applied to the text on both sides of each entry is FRAME_BLANK.
			dif = FRAME_BLANK;
			// The height of a sample string measured with the typographic format is used to centre
			// each label vertically on its key.
			float testheight = g.MeasureString("AA BB", legend.ChartFrameInternal.Font,int.MaxValue,strFormattest).Height;


            ArrayList labs;
			// Labels come from the category list of the axis group the series is plotted on.
			if(aSeries.AxisGroup==AxisGroupTypeChart.PrimaryAxis)
			{
                labs=chart.NSeriesInternal.CategoryLabelsInternal;

			}
			else
			{
                labs = chart.NSeriesInternal.Category2LabelsInternal;

			}

            // Entries are numbered from 1 so the number can serve as the label when no category
            // text exists; index i - 1 addresses the point.
            for (int i = 1; i <= points.Count; i++)
            {
                if (legend.EntryIsNotShown(i-1)) continue;
                // Drawing stops once less than 60% of a key height would fit above the bottom of
                // the frame; example: bottom 100 and key height 15 stop at a row starting past 91.
                if (currHeight + keySize.Height * (1 - RATE_OF_LEGENDMARK) > (legend.ChartFrameInternal.ActualRect.Y + legend.ChartFrameInternal.ActualRect.Height)) break;

                RectangleF legendKeyRect = new RectangleF(currWidth, currHeight, keySize.Width, keySize.Height);
                RenderLegendKey(g, legendKeyRect, aSeries, i - 1);
                string s = PalFormatter.IntToStr(i);
                // A missing category label falls back to the entry number only when there are no
                // labels at all; if labels exist but run out, a single space is drawn instead.
                if (i - 1 < labs.Count) s = FormatLegendText(chart, (CategoryLabelRender2003)labs[i-1], chart.IsDate1904);
                else if (labs.Count != 0)
                {
                    s = " ";
                }
                // Each text cell gets an equal share of the width across one row.
                float width = (int)(totalWidth - FRAME_BLANK) / (float)arrageInRow;
                float height = maxSizeOfLegendEntity.Height;
                // A row that runs past the bottom of the frame has its text height cut by the
                // overflow so it stays inside the frame.
                if (currHeight + keySize.Height > (legend.ChartFrameInternal.ActualRect.Y + legend.ChartFrameInternal.ActualRect.Height))
                {
                    height -= (currHeight + keySize.Height - (legend.ChartFrameInternal.ActualRect.Y + legend.ChartFrameInternal.ActualRect.Height));
                }
                RectangleF entitytextrect = new RectangleF(currWidth + keySize.Width, currHeight, width, height);

                SizeF size = g.MeasureString(s, legend.ChartFrameInternal.Font, new SizeF(maxLayoutWidth, layoutHeight));

                SizeF spacSize = g.MeasureString(s, legend.ChartFrameInternal.Font, new SizeF(width - dif * 2, layoutHeight), strFormattest);


                float ycenter = entitytextrect.Y + keySize.Height / 2;


                // The label box starts one inset to the right of the key, is centred on the key's
                // vertical middle using the sample height, and is one unit taller than the
                // measured text.
                RectangleF r = new RectangleF(entitytextrect.X + dif, ycenter - testheight / 2 - 0.5f, spacSize.Width, spacSize.Height);
                r.Height += 1;
                using (Brush fontBrush = new SolidBrush(legend.ChartFrameInternal.FontColor))
                    g.DrawString(s, legend.ChartFrameInternal.Font, fontBrush, r, strFormattest);
                // Single-line layout advances by the real width of this label, so entries pack
                // tightly; the grid layout advances by a fixed span and wraps to a new row after
                // each arrageInRow entries.
                if (totalRequestWidth <= totalWidth - FRAME_BLANK)
                {
                    currWidth += keySize.Width + size.Width;
                    currWidth += blankForSingleEntityW;
                }
                else
                {
                    currWidth += EntitySpan;
                    currWidth += blankForSingleEntityW;
                    if (i % arrageInRow == 0)
                    {
                        // Wrapping resets x to the left edge plus frame blank and half a gap, then
                        // moves down by one entry height and one row gap.
                        currWidth = legend.ChartFrameInternal.ActualRect.X + FRAME_BLANK + blankForSingleEntityW / 2.0f;
                        currHeight += maxSizeOfLegendEntity.Height;
                        currHeight += blankForSingleEntityH;
                    }
                }

            }

			strFormattest.Dispose();
			g.Restore(oldState);
		
		}
	

		/// <summary>
		/// Lays out per-point entries for a legend with a fixed size, using the legend's
		/// FrameBlank, TextSpan and minimum row gaps instead of the fixed FRAME_BLANK, and the key
		/// size from GetLegendKeySize2.
		/// </summary>
		internal static void RenderForCustomSize(AbstractGraphics g,LegendRender2003 legend, SeriesRender2003 aSeries)
		{
			legend.ChartFrameInternal.SetActualRect();
			int entryCount=legend.GetDisplayEntriesCount(aSeries);
			ChartRender2003 chart= legend.ChartFrameInternal.Chart;
			ChartTypeChart chartType=chart.Type;
			ChartPointCollectionRender2003 points=aSeries.PointsInternal;
			
			ChartFrameHelperChart2003.Render(g,legend.ChartFrameInternal);

			float layoutHeight= chart.Height / 3.0f;
			SizeF keySize=GetLegendKeySize2(legend);
			int frameBlank=legend.FrameBlank;
            int textSpan = legend.TextSpan;
            float oneColumnTextSpan = legend.OneColumnSpan;
            float multiColumnTextSpan = legend.MultiColumnSpan;
            int rowNum = 1;
			int totalWidth=(legend.ChartFrameInternal.ActualRect.Width);
			int totalHeight=(legend.ChartFrameInternal.ActualRect.Height);

            int arrangeInRow = 0;
            int arrangeInCol = 0;
            float blankForSingleEntityW = 0;
            float blankForSingleEntityH = 0;
            SizeF maxSizeOfLegendEntity = SizeF.Empty;
            int entitySpan = 0;
            SizeF layout = SizeF.Empty;
            SizeF allSizeOfLegendEntity = GetAllSizeOfLegendEntity2(g, legend, aSeries);
            // Total single-line width counts every key plus every label, where each label already
            // includes TextSpan on both sides.
            int totalRequestWidth = (int) (keySize.Width*entryCount + allSizeOfLegendEntity.Width); //if no warp
			bool isNoWarp=false; 
			if(totalRequestWidth <= totalWidth-frameBlank)
			{
                // On one line every entry is in the single row, and the spare width and height are
                // split per entry and per row.
                arrangeInRow = entryCount;
                arrangeInCol = 1;
                blankForSingleEntityW = (float)(totalWidth - frameBlank - totalRequestWidth) / (float)arrangeInRow;
                blankForSingleEntityH = (float)(totalHeight - legend.FontHeight * arrangeInCol) / (float)arrangeInCol;
                isNoWarp = true;				
			}
			else
			{
				// Wrapped text width reserves the frame blank and one text span; each entry's span
				// adds the key and the widest label plus a text span on each side.
				int maxLayoutWidth=(legend.ChartFrameInternal.ActualRect.Width-frameBlank)-textSpan;
				int maxLayoutTextWidth=maxLayoutWidth-(int)keySize.Width;
				
				layout=new SizeF(maxLayoutTextWidth,layoutHeight);
				maxSizeOfLegendEntity=GetMaxSizeOfLegendEntity2(g,legend,aSeries, layout);
				entitySpan=(int)(keySize.Width+maxSizeOfLegendEntity.Width+2*textSpan);

                arrangeInRow = UtilDrawing.ToFloorInt((float)maxLayoutWidth / (float)entitySpan);
                if (arrangeInRow < 1) arrangeInRow = 1;

                arrangeInCol = UtilDrawing.ToCeilingInt((float)entryCount / (float)arrangeInRow);

                blankForSingleEntityW = (float)(maxLayoutWidth - entitySpan * arrangeInRow) / (float)arrangeInRow;
                blankForSingleEntityH = (totalHeight - maxSizeOfLegendEntity.Height * arrangeInCol) / arrangeInCol;

                // rowNum is how many font lines the tallest label needs; it selects which minimum
                // row gap applies below.
                rowNum = UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height / legend.ChartFrameInternal.FontHeight);
            }
			
			// Negative spare width becomes 0; the row gap is raised to the multi-line or
			// single-line minimum so rows never touch.
			if(blankForSingleEntityW<0) 
			{
				blankForSingleEntityW=0;
			}
            if (rowNum > 1)
            {
                if (blankForSingleEntityH < multiColumnTextSpan)
                {
                    blankForSingleEntityH = multiColumnTextSpan;
                }
            }
            else
            {
                if (blankForSingleEntityH < oneColumnTextSpan)
                {
                    blankForSingleEntityH = oneColumnTextSpan;
                }
            }
			
			float currWidth=legend.ChartFrameInternal.ActualRect.X;	
			float currHeight=legend.ChartFrameInternal.ActualRect.Y;
		
			currWidth+= frameBlank;
			currWidth+= blankForSingleEntityW/2;
			// Half a row gap goes above the first row only when the gap is positive.
			if(blankForSingleEntityH>0)
			{
				currHeight+=blankForSingleEntityH/2;
			}
		
			GraphicsState oldState=g.Save();
			RectangleF oldClip=g.ClipBounds;
			g.SetClip(legend.ChartFrameInternal.ActualRect);
			
			System.Drawing.StringFormat strFormattest = new StringFormat(StringFormat.GenericTypographic);
        
            ArrayList labs;
			if(aSeries.AxisGroup==AxisGroupTypeChart.PrimaryAxis)
			{
                labs=chart.NSeriesInternal.CategoryLabelsInternal;

			}
			else
			{
				labs=chart.NSeriesInternal.Category2LabelsInternal;

            }
            for (int i = 1; i <= points.Count; i++)
            {
                if (legend.EntryIsNotShown(i - 1)) continue;
                // Entries stop once the next row would start below the frame's bottom edge.
                if (currHeight > legend.ChartFrameInternal.ActualRect.Bottom) break;

                RectangleF legendKeyRect = new RectangleF(currWidth, currHeight, keySize.Width, keySize.Height);
                RenderLegendKey(g, legendKeyRect, aSeries, i - 1);
                string s = PalFormatter.IntToStr(i);
                if (i - 1 < labs.Count) s = FormatLegendText(chart, (CategoryLabelRender2003)labs[i - 1], chart.IsDate1904);
                else if (labs.Count != 0)
                {
                    s = " ";
                }

                PointF p = new PointF(currWidth + keySize.Width + textSpan, currHeight);
                // In the single-line layout the label is drawn at a point and the pen advances by
                // its measured width plus TextSpan on both sides; wrapped layout draws into a box
                // the size of the text layout and advances by the fixed entity span.
                if (isNoWarp)
                {
                    using (Brush fontBrush = new SolidBrush(legend.ChartFrameInternal.FontColor))
                        g.DrawString(s, legend.ChartFrameInternal.Font, fontBrush, p.X, p.Y, strFormattest);
                    SizeF size = UtilDrawing.MeasureString(g, chart.IsCallByPdf, s, legend.ChartFrameInternal.Font, PalDrawingUtil.ToSizeF(legend.ChartFrameInternal.ActualRect.Size));
                    currWidth += keySize.Width + size.Width + 2 * textSpan;
                    currWidth += blankForSingleEntityW;
                }
                else
                {
                    float width = UtilDrawing.ToCeilingInt(layout.Width);
                    float height = UtilDrawing.ToCeilingInt(layout.Height);
                    RectangleF r = new RectangleF(p.X, p.Y, width, height);
                    using (Brush fontBrush = new SolidBrush(legend.ChartFrameInternal.FontColor))
                        g.DrawString(s, legend.ChartFrameInternal.Font, fontBrush, r, strFormattest);
                    currWidth += entitySpan;
                    currWidth += blankForSingleEntityW;
                    if (i % arrangeInRow == 0)
                    {
                        currWidth = legend.ChartFrameInternal.ActualRect.X + frameBlank + blankForSingleEntityW / 2.0f;
                        currHeight += maxSizeOfLegendEntity.Height;
                        currHeight += blankForSingleEntityH;
                    }
                }
            }
			strFormattest.Dispose();
			g.Restore(oldState);

		}


        /// <summary>
        /// Draws the legend entries of one series, taking each name and font from the legend's
        /// display entries while drawing the key of the point with the same index.
        /// </summary>
        internal static void RenderEntiesOfSeries(AbstractGraphics g, LegendRender2003 legend, SeriesRender2003 aSeries)
        {
            legend.ChartFrameInternal.SetActualRect();
            LegendEntrieCollectionRender2003 aLegendEntries = legend.DisPlayLegendEntries;
            int entryCount = legend.DisPlayLegendEntries.DisplayEntryCount;
            
            ChartRender2003 chart = legend.Chart;
            
            ChartFrameHelperChart2003.Render(g, legend.ChartFrameInternal);

            // Key size comes from GetLegendKeySizeTrend, so a wide-key legend gets room for line
            // samples here as well.
            float layoutHeight = chart.Height / 3.0f;
            SizeF keySize = GetLegendKeySizeTrend(g,legend);

            int frameBlank = legend.FrameBlank;
            int textSpan = legend.TextSpan;
            float oneColumnTextSpan = legend.OneColumnSpan;
            float multiColumnTextSpan = legend.MultiColumnSpan;
            int rowNum = 1;
            int totalWidth = (legend.ChartFrameInternal.ActualRect.Width);
            int totalHeight = (legend.ChartFrameInternal.ActualRect.Height);

            int arrangeInRow = 0;
            int arrangeInCol = 0;
            float blankForSingleEntityW = 0;
            float blankForSingleEntityH = 0;
            SizeF maxSizeOfLegendEntity = SizeF.Empty;
            int entitySpan = 0;
            SizeF layout = SizeF.Empty;

            SizeF sztemp = new SizeF((float)chart.Width, (float)chart.Height);
            // Entry widths are measured against the whole chart size, so no label is wrapped in
            // the single-line test.
            SizeF allSizeOfLegendEntity = GetAllSizeOfEntries(g, legend, sztemp);
            
            int totalRequestWidth = (int)(keySize.Width * entryCount + allSizeOfLegendEntity.Width); //if no warp
            bool isNoWarp = false;
            if (totalRequestWidth <= totalWidth - frameBlank)
            {
                arrangeInRow = entryCount;
                arrangeInCol = 1;
                blankForSingleEntityW = (float)(totalWidth - frameBlank - totalRequestWidth) / (float)arrangeInRow;
                blankForSingleEntityH = (float)(totalHeight - legend.FontHeight * arrangeInCol) / (float)arrangeInCol;
                isNoWarp = true;
            }
            else
            {
                int maxLayoutWidth = legend.ChartFrameInternal.ActualRect.Width - frameBlank;
                int maxLayoutTextWidth = maxLayoutWidth - (int)keySize.Width;

                layout = new SizeF(maxLayoutTextWidth, layoutHeight);

                maxSizeOfLegendEntity = GetMaxSizeOfEntry(g, legend, layout);

                entitySpan = (int)(keySize.Width + maxSizeOfLegendEntity.Width);
                // A zero span would divide by zero, so it is treated as one entry per row.
                arrangeInRow = entitySpan == 0 ? 1 : UtilDrawing.ToFloorInt((float)maxLayoutWidth / (float)entitySpan);
                if (arrangeInRow < 1) arrangeInRow = 1;

                arrangeInCol = UtilDrawing.ToCeilingInt((float)entryCount / (float)arrangeInRow);
                // When there are more entries per row than rows, the row length is reduced to
                // balance the grid; example: 7 entries at 5 per row need 2 rows, and ceil(7 / 2) =
                // 4 per row gives rows of 4 and 3 instead of 5 and 2.
                if (arrangeInCol > 1 && arrangeInRow > arrangeInCol)
                {
                    int newRow = (int)Math.Ceiling((float)entryCount / (float)arrangeInCol);
                    if (newRow < arrangeInRow) arrangeInRow = newRow;
                }
                blankForSingleEntityW = (float)(maxLayoutWidth - entitySpan * arrangeInRow) / (float)arrangeInRow;

                blankForSingleEntityH = (totalHeight - maxSizeOfLegendEntity.Height * arrangeInCol) / arrangeInCol;

                rowNum = UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height / legend.ChartFrameInternal.FontHeight);
            }

            if (blankForSingleEntityW < 0)
            {
                blankForSingleEntityW = 0;
            }
            if (rowNum > 1)
            {
                if (blankForSingleEntityH < multiColumnTextSpan)
                {
                    blankForSingleEntityH = multiColumnTextSpan;
                }
            }
            else
            {
                if (blankForSingleEntityH < oneColumnTextSpan)
                {
                    blankForSingleEntityH = oneColumnTextSpan;
                }
            }

            float currWidth = legend.ChartFrameInternal.ActualRect.X;
            float currHeight = legend.ChartFrameInternal.ActualRect.Y;

            currWidth += frameBlank;
            currWidth += blankForSingleEntityW / 2;
            // The absolute value keeps the first row's offset downward even if the row gap came
            // out negative.
            currHeight += Math.Abs(blankForSingleEntityH ) / 2;

            GraphicsState oldState = g.Save();
            RectangleF oldClip = g.ClipBounds;
            g.SetClip(legend.ChartFrameInternal.ActualRect);

            System.Drawing.StringFormat strFormattest = new StringFormat(StringFormat.GenericTypographic);

            // shownCount counts only the entries that are drawn, so deleted entries do not affect
            // where rows wrap.
            int shownCount = 0;
            for (int i = 0; i < aLegendEntries.Count; i++)
            {
                LegendEntryRender2003 theEntry = (LegendEntryRender2003)aLegendEntries[i];
                // Deleted entries are skipped before any drawing, but i still follows the entry
                // list, so the key drawn uses the point at the same position.
                if (aLegendEntries[i].IsDeleted) continue;
                if (currHeight > legend.ChartFrameInternal.ActualRect.Bottom) break;

                RectangleF legendKeyRect = new RectangleF(currWidth, currHeight, keySize.Width, keySize.Height);
                RenderLegendKey(g, legendKeyRect, aSeries, i);
                string s = theEntry.Name;
                PointF p = new PointF(currWidth + keySize.Width + textSpan, currHeight);

                if (isNoWarp)
                {
                    using (Brush fontBrush = new SolidBrush(theEntry.FontColor))
                        g.DrawString(s, theEntry.Font, fontBrush, p.X, p.Y, strFormattest);
                    Size tActualSize = legend.ChartFrameInternal.ActualRect.Size;
                    // A frame shorter than one line of text would measure the label as empty, so
                    // the measuring box is at least one font height plus 1 tall.
                    if (tActualSize.Height < legend.ChartFrameInternal.FontHeight)
                        tActualSize.Height = UtilDrawing.ToGeneralInt(legend.ChartFrameInternal.FontHeight + 1);
                    SizeF size = UtilDrawing.MeasureString(g, chart.IsCallByPdf, s, legend.ChartFrameInternal.Font, tActualSize);
                    currWidth += keySize.Width + size.Width + 2 * textSpan;
                    currWidth += blankForSingleEntityW;
                }
                else
                {
                    float width = UtilDrawing.ToCeilingInt(layout.Width);
                    float height = UtilDrawing.ToCeilingInt(layout.Height);
                    RectangleF r = new RectangleF(p.X, p.Y, width, height);
                    using (Brush fontBrush = new SolidBrush(theEntry.FontColor))
                        g.DrawString(s, theEntry.Font, fontBrush, r, strFormattest);
                    currWidth += entitySpan;
                    currWidth += blankForSingleEntityW;
                    if (++shownCount % arrangeInRow == 0)
                    {
                        currWidth = legend.ChartFrameInternal.ActualRect.X + frameBlank + blankForSingleEntityW / 2.0f;
                        currHeight += maxSizeOfLegendEntity.Height;
                        currHeight += blankForSingleEntityH;
                    }
                }
            }
            strFormattest.Dispose();
            g.Restore(oldState);
        }

        /// <summary>
        /// Draws the key for one point of a series, using the point's formats; an absent point
        /// falls back to the series' virtual point so a key still appears.
        /// </summary>
        internal static void RenderLegendKey(AbstractGraphics g,RectangleF rect, SeriesRender2003 aSeries, int pointIndex)
        {
            #region AbsRenderer
            ChartTypeChart chartType = aSeries.Type;

            Color color = aSeries.Chart.Palette(aSeries.UseExcel4Palette).GetColor(aSeries.Index);
            ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);            
            if (point == null)
            {
                point = aSeries.VirtualPointInternal;
            }

            // Bubble series get a circle with a diameter of the legend's KeyHeight, centred
            // vertically in the key, filled with a brush for the point's area and outlined with
            // its border pen.
            if (aSeries.IsBubbleSeries)
            {
                float width = aSeries.Chart.LegendInternal.KeyHeight;
                RectangleF r = new RectangleF(rect.X, rect.Y + (rect.Height - width) / 2f, width, width);
                using (Brush areaBrush = AreaHelperChart2003.GetAreaBrush(point.AreaInternal, r))
                {
                    g.FillEllipse(areaBrush, r);
                }
                using (Aspose.Cells.Internal.Rendering.GarmenixPen borderPen = LineHelperChart2003.GetLinePen(point.BorderInternal))
                {
                    g.DrawEllipse(borderPen, r);
                }
            }
            else if (IsDrawSquareMarker(chartType))
            {
                // Types drawn as squares get a swatch as wide as the key, centred vertically and
                // rounded to whole units, painted with the point's area and border.
                float width = rect.Width;
                RectangleF r = new RectangleF(rect.X, rect.Y + rect.Height / 2f - width / 2, width, width);
                r = UtilDrawing.RoundRect(r);
                point.AreaInternal.Paint(r);
                point.BorderInternal.Paint(r);
            }
            else
            {
                // The line sample uses the point's border format and is skipped for both bubble
                // types even if the series line is visible.
                if (aSeries.LineInternal.IsVisible && aSeries.Type != ChartTypeChart.Bubble && aSeries.Type != ChartTypeChart.Bubble3D)
                {
                    LineHelperChart2003.RenderLine(g, rect.X, rect.Y + rect.Height / 2, rect.X + rect.Width, rect.Y + rect.Height / 2, point.BorderInternal);
                }
                if (IsDrawMarker(chartType))
                {
                    float x = rect.X + rect.Width/2f;
                    float y = rect.Y + rect.Height/2f;
					float markerSize;
					// Marker size follows the same rules as the series key: 40% of the key height
					// by default, the series size if small enough, or a capped scale-up otherwise.
					// Unlike the series key, this size is not stored back on the marker.
					if(aSeries.MarkerInternal.MarkerSize==0)
					{
						markerSize = rect.Height*RATE_OF_LEGENDMARK;
					}
					else
					{
						int temp=(int)((aSeries.Marker.MarkerSize*72)/g.DpiX);
						if(temp <=rect.Height*RATE_OF_LEGENDMARK)
						{
							markerSize=aSeries.MarkerInternal.MarkerSize;
						}
						else
						{
							float rate=temp/aSeries.Chart.ChartAreaInternal.Height;
							if(rate > 1) rate=1;
							markerSize= rect.Height*RATE_OF_LEGENDMARK*(1+rate);							
							markerSize= (int)((markerSize*g.DpiX)/72 + 0.5f);
						}
						
						
					}
                    
                    RenderMarker(g, x, y, point.MarkerInternal, markerSize,true);
                }
            }
            #endregion
        }


        /// <summary>
        /// Returns the widest and tallest label among the points, measured as text borders within
        /// the given layout box. Category text is used only when there are at least as many labels
        /// as points; otherwise each point measures as a single space, and with no labels the
        /// labels are the numbers 1 to N.
        /// </summary>
        internal static SizeF GetMaxSizeOfLegendEntity(AbstractGraphics g,LegendRender2003 legend,SeriesRender2003 aSeries, SizeF layout)
		{
			ChartPointCollectionRender2003 points=aSeries.PointsInternal;
			SizeF maxSize=new SizeF(0,0);
			SizeF stringSize;
			ChartRender2003 chart=legend.ChartFrameInternal.Chart;
            ArrayList labs;
			if(aSeries.AxisGroup==AxisGroupTypeChart.PrimaryAxis)
			{
				labs=chart.NSeriesInternal.CategoryLabelsInternal ;

			}
			else
			{
				labs=chart.NSeriesInternal.Category2LabelsInternal ;

			}
			if(labs.Count>0)
			{
				for(int i=0;i<points.Count;i++)
				{ 
					// Fewer labels than points makes every entry measure as a space, the same
					// fallback the renderers draw when labels run out.
					if(labs.Count >= points.Count)
					{
                        
						CategoryLabelRender2003 c = (CategoryLabelRender2003)labs[i] ;
                        
                        string s = FormatLegendText (chart,c,chart.IsDate1904);
                        
						stringSize = PalDrawingUtil.ToSizeF(TextHelperChart2003.GetTextBorderSize(g,s,0,legend.ChartFrameInternal.Font, layout,TextAlignmentTypeChart.Center,TextAlignmentTypeChart.Center,chart.IsCallByPdf));
					}
					else
					{
						stringSize=g.MeasureString(" ",legend.ChartFrameInternal.Font);
					}					
					if(maxSize.Width< stringSize.Width)
					{
						maxSize.Width=stringSize.Width;
					}
					if(maxSize.Height<stringSize.Height)
					{
						maxSize.Height=stringSize.Height;
					}
				}						 
			}
			else
			{
				for(int i=1;i<=points.Count;i++)
				{
					stringSize = PalDrawingUtil.ToSizeF(TextHelperChart2003.GetTextBorderSize(g,i.ToString(),0,legend.ChartFrameInternal.Font, layout,TextAlignmentTypeChart.Center,TextAlignmentTypeChart.Center,chart.IsCallByPdf));
					if(maxSize.Width< stringSize.Width)
					{
						maxSize.Width=stringSize.Width;
					}
					if(maxSize.Height<stringSize.Height)
					{
						maxSize.Height=stringSize.Height;
					}
				}				
			}
			// A zero width (no points) returns zero width with one font height, so row height is
			// never 0.
			if(maxSize.Width==0)
			{
				return new SizeF(0,legend.FontHeight);
			}
			else return maxSize;
		}

		/// <summary>
		/// Turns a category label into legend text using the label's source number format; date
		/// labels are converted from their serial value using the 1900 or 1904 date system before
		/// formatting.
		/// </summary>
		internal static string FormatLegendText(ChartRender2003 chart, CategoryLabelRender2003 categoryLabel, bool date1904)
		{
			string formatString = categoryLabel.SourceFormat;
			if(categoryLabel.IsDate)
			{                   
                double db = System.Convert.ToDouble(categoryLabel.LabelValue);
                DateTime dt = UtilDrawing.GetDateTimeFromDouble(db, date1904);
				return CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, dt, formatString,date1904);
			}
            else 
			{
				return CellStringConverterChart.GetConvertedString(chart.FormatRelInfo,categoryLabel.LabelValue,formatString);
			}
		}
		
		/// <summary>
		/// Sums the unwrapped width of every label and keeps the tallest height, giving the
		/// single-line width for the no-wrap test in Render. It loops over the labels rather than
		/// the points, so the sum covers one label for each category even when there are more
		/// points than categories.
		/// </summary>
		internal static SizeF GetAllSizeOfLegendEntity(AbstractGraphics g,LegendRender2003 legend, SeriesRender2003 aSeries)
		{
			ChartRender2003 chart=legend.ChartFrameInternal.Chart;
			ChartPointCollectionRender2003 points=aSeries.PointsInternal;
			SizeF  allSize= new SizeF(0,0);
			SizeF stringSize;
            ArrayList labs;
			if(aSeries.AxisGroup==AxisGroupTypeChart.PrimaryAxis)
			{
                labs = chart.NSeriesInternal.CategoryLabelsInternal;
			}
			else
			{
				labs = chart.NSeriesInternal.Category2LabelsInternal;

			}
			if(labs.Count>0)
			{
				for(int i=0;i<labs.Count;i++)
				{ 
					if(labs.Count >= points.Count)
					{
                        CategoryLabelRender2003 c = (CategoryLabelRender2003)labs[i];
                        string s = FormatLegendText(chart, c, chart.IsDate1904);
						stringSize=g.MeasureString(s,legend.ChartFrameInternal.Font);

					}
					else
					{
						stringSize=g.MeasureString(" ",legend.ChartFrameInternal.Font);
					}
					
					allSize.Width+=stringSize.Width;
					if(allSize.Height<stringSize.Height)
					{
						allSize.Height=stringSize.Height;
					}
				}						 
			}
			else
			{
				for(int i=1;i<=points.Count;i++)
				{
					stringSize=g.MeasureString(i.ToString(),legend.ChartFrameInternal.Font);
					allSize.Width+=stringSize.Width;
					if(allSize.Height<stringSize.Height)
					{
						allSize.Height=stringSize.Height;
					}
				}				
			}
			return allSize;
		}

		/// <summary>
		/// Key height equals the tallest point label measured in a box of chart width by a third of
		/// chart height, and width is 40% of that.
		/// </summary>
		internal static SizeF GetLegendKeySize(AbstractGraphics g, LegendRender2003 legend, SeriesRender2003 aSeries)
		{
			
			SizeF maxSizeOfLegendEntity=GetMaxSizeOfLegendEntity(g,legend,aSeries,new SizeF(legend.Chart.Width,legend.Chart.Height/3.0f));
			float w= maxSizeOfLegendEntity.Height * RATE_OF_LEGENDMARK;
			float h=  maxSizeOfLegendEntity.Height;
            return new SizeF(w,h);
		}

		/// <summary>
		/// Works out the size of an auto-sized per-point legend from its display entries; a fixed
		/// size is returned unchanged as pixels.
		/// </summary>
		internal static Size GetLegendSize(AbstractGraphics g,  LegendRender2003 legend, SeriesRender2003 aSeries)
		{
			if(!legend.ChartFrameInternal.IsSizeAuto) return legend.ChartFrameInternal.GetPixelSize();
			int entryCount=legend.DisPlayLegendEntries.DisplayEntryCount;
			int sizeW;
			int sizeH;
			int frameBlank=legend.FrameBlank;
			
			// Top and Bottom legends, and undocked ones that are not vertical, are laid out in
			// rows; all other cases are laid out as a single column.
			if((legend.LegendPosition==LegendPositionTypeChart.Top || legend.LegendPosition==LegendPositionTypeChart.Bottom) ||
				(legend.LegendPosition == LegendPositionTypeChart.NotDocked && !legend.IsVertical ))
			{
				SizeF layout=new SizeF(legend.Chart.Width-20,legend.Chart.ChartArea.Height/2-10);
				SizeF keySize=GetLegendKeySizeTrend(g,legend);
				SizeF maxSizeOfLegendEntity=GetMaxSizeOfEntry(g,legend,layout);
				// The extra 1 keeps the entity span at least 1, so the integer division below
				// never divides by zero.
				int EntitySpan=(int)(keySize.Width+maxSizeOfLegendEntity.Width)+1;
				int maxLayoutWidth=(legend.Chart.ChartArea.Width-20)-frameBlank;
				int arrageInRow=maxLayoutWidth/EntitySpan;
				if(arrageInRow==0)
				{
					arrageInRow=1;
				}
			
				SizeF allSize=GetAllSizeOfEntries(g,legend,layout);
				// If every entry fits on one line, the legend is exactly that wide and one text
				// height plus the frame blank top and bottom tall.
				int totalrequestWidth=(int)(keySize.Width * entryCount+allSize.Width) +1; //if legend size only have one column
				if(totalrequestWidth <= maxLayoutWidth)
				{
					sizeW=frameBlank+totalrequestWidth;
					sizeH=(int)allSize.Height+2*frameBlank;
				}
				else
				{
					sizeW=frameBlank+arrageInRow*EntitySpan;
					// Otherwise the legend is as wide as a full row, and its height is the number
					// of rows times the text height plus the frame blanks.
					sizeH=UtilDrawing.ToCeilingInt((float)entryCount/(float)arrageInRow)*(int)allSize.Height+2*frameBlank;
					// maxLegendWidth here holds a height limit of half the chart area height minus
					// 10.
					int maxLegendWidth=legend.Chart.ChartArea.Height/2-10;
					if(sizeH> maxLegendWidth)//legendHeightLimit
						{
						//we reach max limit of the legend height
						int tempsizeH = 0;
						int tempi=0;
						// Adds rows until the limit is passed; example: text height 15, frame
						// blank 4, 3 per row and 20 entries with a limit of 50 give heights 8, 23,
						// 38, then 53, and since 53 > 50 the last row is removed, leaving 38 (two
						// rows).
						while((tempsizeH <=maxLegendWidth) && tempi <= entryCount)
						{
							tempsizeH=UtilDrawing.ToCeilingInt((float)tempi/(float)arrageInRow)*(int)allSize.Height+2*frameBlank;
							tempi+=arrageInRow;
						}
						if(tempi >=entryCount || tempsizeH==maxLegendWidth)
						{
							sizeH=tempsizeH;
						}
						else if(tempsizeH > maxLegendWidth)
						{
							sizeH=tempsizeH-(int)allSize.Height;
						}
					}
				}
				// Height is finally capped at the chart area height less 20.
				if(sizeH > legend.Chart.ChartArea.Height-20)
				{
					sizeH=legend.Chart.ChartArea.Height-20;
				}
			}
			else //left and right
			{
				int maxLegendHeight=legend.Chart.ChartArea.Height-20;
				int maxLegendWidth=(int)legend.Chart.Width/3;
				SizeF layout=new SizeF(maxLegendWidth,maxLegendHeight);
				SizeF keySize=GetLegendKeySizeTrend(g,legend);
				SizeF maxSizeOfLegendEntity=GetMaxSizeOfEntry(g,legend,layout);
				// A column is one key plus the widest entry plus the frame blank and 1, capped at
				// a third of the chart width; its height is one entry height per entry plus the
				// frame blank above and below, capped at the chart area height less 20.
				sizeW=(int)(frameBlank+keySize.Width+maxSizeOfLegendEntity.Width)+1;
				sizeH=(int)(maxSizeOfLegendEntity.Height+2*frameBlank+(entryCount-1)*maxSizeOfLegendEntity.Height);
				if(sizeW > maxLegendWidth)
				{
					sizeW=maxLegendWidth;
				}
				
				if(sizeH > maxLegendHeight)
				{
					sizeH=maxLegendHeight;
				}
			}
			return new Size(sizeW,sizeH);
		}

		/// <summary>
		/// Sizes the legend, places its top-left corner according to the docking position, and
		/// shrinks the plot rectangle passed by reference; the legend's DefaultRect receives the
		/// size and origin, which is also returned.
		/// </summary>
		internal static Point SetLegendPositionAndAdjustPlot(AbstractGraphics g,LegendRender2003 legend, SeriesRender2003 aSeries, ref Rectangle rect)
		{
			float x=0;
			float y=0;
			Size lSize=GetLegendSize(g, legend, aSeries);
			
			int chartHeight=legend.Chart.Height;
			int chartWidth=legend.Chart.Width;
			// The legend is kept 10 units from the chart edge, and the plot is kept 8 units away
			// from the legend.
			int margin=10;
			int interval=8;

			ChartRender2003 chart=legend.Chart;
			legend.ChartFrameInternal.DefaultRect.Size=lSize;
			switch(legend.LegendPosition)
			{
                case LegendPositionTypeChart.Bottom:
                    // Example: chart 400 high with a legend 30 high gives y = 400 − 10 − 30 = 360,
                    // and the plot loses 38 units of height.
                    x = (chartWidth - lSize.Width) / 2.0f;
                    y = chartHeight - margin - lSize.Height;
                    rect.Height -= lSize.Height + interval;
                    // PieBlankRect is kept in step with the shrunken plot so pie layouts respect
                    // the new edge.
                    chart.PieBlankRect.Height = rect.Bottom - chart.PieBlankRect.Y;
                    break;
                case LegendPositionTypeChart.Corner:
                    x = chartWidth - margin - lSize.Width;
                    if (legend.Chart.TitleInternal.IsVisible)
                    {
                        y = margin + legend.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + interval;
                    }
                    else
                    {
                        y = margin;
                    }
                    rect.Width -= lSize.Width + interval;
                    // A corner legend takes width from the plot, and takes height only when the
                    // plot is more than twice the legend's height.
                    if (lSize.Height * 2 < rect.Height)
                        rect.Height -= lSize.Height + interval;
                    break;
                case LegendPositionTypeChart.Left:
                    x = margin;
                    y = (chartHeight - lSize.Height) / 2.0f;
                    rect.X += lSize.Width + interval;
                    rect.Width -= lSize.Width + interval;
                    // The pie area is moved right only if its left edge would lie inside the space
                    // now used by the legend.
                    if (rect.X - interval - chart.PieBlankRect.X > 0)
                    {
                        chart.PieBlankRect.Width -= rect.X - interval - chart.PieBlankRect.X;
                        chart.PieBlankRect.X = rect.X - interval;
                    }
                    break;
                case LegendPositionTypeChart.Right:
                    x = chartWidth - margin - lSize.Width;
                    y = (chartHeight - lSize.Height) / 2.0f;
                    rect.Width -= lSize.Width + interval;
                    chart.PieBlankRect.Width = rect.Right - chart.PieBlankRect.X;
                    break;
                case LegendPositionTypeChart.Top:
                    x = (chartWidth - lSize.Width) / 2.0f;
                    y = margin + legend.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + interval;
                    rect.Y += lSize.Height + interval;
                    rect.Height -= lSize.Height + interval;
                    if (rect.Y - interval - chart.PieBlankRect.Y > 0)
                    {
                        chart.PieBlankRect.Height -= rect.Y - interval - chart.PieBlankRect.Y;
                        chart.PieBlankRect.Y = rect.Y - interval;
                    }
                    break;
                case LegendPositionTypeChart.NotDocked:
                    // An undocked legend is placed from its stored ratios of the chart size and
                    // leaves the plot unchanged.
                    x = (float)(legend.ChartFrameInternal.XRatioToChart * legend.Chart.Width);
                    y = (float)(legend.ChartFrameInternal.YRatioToChart * legend.Chart.Height);
                    legend.ChartFrameInternal.DefaultRect.X = (int)x;
                    legend.ChartFrameInternal.DefaultRect.Y = (int)y;
                    legend.ChartFrameInternal.DefaultRect.Size = lSize;

                    return new Point(legend.ChartFrameInternal.DefaultRect.X, legend.ChartFrameInternal.DefaultRect.Y);
            }
            legend.ChartFrameInternal.DefaultRect.X = (int)x;
            legend.ChartFrameInternal.DefaultRect.Y = (int)y;
            legend.ChartFrameInternal.DefaultRect.Size = lSize;

            return new Point(legend.ChartFrameInternal.DefaultRect.X, legend.ChartFrameInternal.DefaultRect.Y);
        }

        /// <summary>
        /// Same label rules as GetMaxSizeOfLegendEntity, but measured with
        /// UtilDrawing.MeasureString in the given layout, and a zero width is returned as is with
        /// no font-height fallback.
        /// </summary>
        internal static SizeF GetMaxSizeOfLegendEntity2(AbstractGraphics g, LegendRender2003 legend, SeriesRender2003 aSeries, SizeF layout)
        {
            ChartPointCollectionRender2003 points = aSeries.PointsInternal;
            SizeF maxSize = new SizeF(0, 0);
            SizeF stringSize;
            ChartRender2003 chart = legend.ChartFrameInternal.Chart;
            ArrayList labs;
            if (aSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                labs = chart.NSeriesInternal.CategoryLabelsInternal;

            }
            else
            {
                labs = chart.NSeriesInternal.Category2LabelsInternal;

            }
            if (labs.Count > 0)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    string value = "";
                    if (labs.Count >= points.Count)
                    {
                        CategoryLabelRender2003 c = (CategoryLabelRender2003)labs[i] ;
                        value = FormatLegendText(chart, c, chart.IsDate1904);
                    }
                    else
                    {
                        value = " ";
                    }

                    stringSize = UtilDrawing.MeasureString(g, chart.IsCallByPdf, value, legend.ChartFrameInternal.Font, layout);

                    if (stringSize.Width > maxSize.Width)
                    {
                        maxSize.Width = stringSize.Width;
                    }
                    if (stringSize.Height > maxSize.Height)
                    {
                        maxSize.Height = stringSize.Height;
                    }
                }
            }
            else
            {
                for (int i = 1; i <= points.Count; i++)
                {
                    string value = PalFormatter.IntToStr(i);
                    stringSize = UtilDrawing.MeasureString(g, chart.IsCallByPdf, value, legend.ChartFrameInternal.Font, layout);
                    if (stringSize.Width > maxSize.Width)
                    {
                        maxSize.Width = stringSize.Width;
                    }
                    if (stringSize.Height > maxSize.Height)
                    {
                        maxSize.Height = stringSize.Height;
                    }
                }
            }
            return maxSize;
        }
        
        /// <summary>
        /// Like GetAllSizeOfLegendEntity but adds TextSpan on both sides of each label and measures
        /// within the frame's actual size, matching how RenderForCustomSize advances in its
        /// single-line layout.
        /// </summary>
        internal static SizeF GetAllSizeOfLegendEntity2(AbstractGraphics g, LegendRender2003 legend, SeriesRender2003 aSeries)
        {
            int span = legend.TextSpan;
            ChartRender2003 chart = legend.ChartFrameInternal.Chart;
            ChartPointCollectionRender2003 points = aSeries.PointsInternal;
            SizeF allSize = new SizeF(0, 0);
            SizeF stringSize;
            ArrayList labs;
            if (aSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                labs = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                labs = chart.NSeriesInternal.Category2LabelsInternal;

            }
            if (labs.Count > 0)
            {
                for (int i = 0; i < labs.Count; i++)
                {
                    string value = "";
                    if (labs.Count >= points.Count)
                    {
                        CategoryLabelRender2003 c = (CategoryLabelRender2003)labs[i] ;
                        value = FormatLegendText(chart, c, chart.IsDate1904);
                    }
                    else
                    {
                        value = " ";
                    }

                    stringSize = UtilDrawing.MeasureString(g, chart.IsCallByPdf, value, legend.ChartFrameInternal.Font, PalDrawingUtil.ToSizeF( legend.ChartFrameInternal.ActualRect.Size));
                    stringSize.Width += 2 * span;
                    allSize.Width += stringSize.Width;
                    if (allSize.Height < stringSize.Height)
                    {
                        allSize.Height = stringSize.Height;
                    }
                }
            }
            else
            {
                for (int i = 1; i <= points.Count; i++)
                {
                    string value = PalFormatter.IntToStr(i);
                    stringSize = UtilDrawing.MeasureString(g, chart.IsCallByPdf, value, legend.ChartFrameInternal.Font, PalDrawingUtil.ToSizeF(legend.ChartFrameInternal.ActualRect.Size));

                    stringSize.Width += 2 * span;
                    allSize.Width += stringSize.Width;
                    if (allSize.Height < stringSize.Height)
                    {
                        allSize.Height = stringSize.Height;
                    }
                }
            }
            return allSize;
        }

        /// <summary>
        /// A fixed-size legend uses a key one unit narrower than KeyHeight and one font height
        /// tall.
        /// </summary>
        internal static SizeF GetLegendKeySize2(LegendRender2003 legend)
        {
            return new SizeF(legend.KeyHeight - 1, legend.FontHeight);
        }

        /// <summary>
        /// Entry-based counterpart of SetLegendPositionAndAdjustPlot: it sizes with
        /// GetLegendSizeTrend and, for corner legends, moves the plot down as well as shrinking its
        /// height.
        /// </summary>
        internal static Point SetLegendPositionAndAdjustPlotTrend(AbstractGraphics g, LegendRender2003 legend,ref Rectangle rect)
        {
            float x = 0;
            float y = 0;
            Size lSize = GetLegendSizeTrend(g, legend,false);

            int chartHeight = legend.ChartFrameInternal.Chart.Height;
            int chartWidth = legend.ChartFrameInternal.Chart.Width;
            int margin = 10;
            int interval = 8;

            ChartRender2003 chart = legend.Chart;
            switch (legend.LegendPosition)
            {
                case LegendPositionTypeChart.Bottom:
                    x = (chartWidth - lSize.Width) / 2.0f;
                    y = chartHeight - margin - lSize.Height;
                    rect.Height -= lSize.Height + interval;
                    chart.PieBlankRect.Height = rect.Bottom - chart.PieBlankRect.Y;
                    break;
                case LegendPositionTypeChart.Corner:
                    x = chartWidth - margin - lSize.Width;
                    if (legend.ChartFrameInternal.Chart.TitleInternal.IsVisible)
                    {
                        y = margin + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + interval;
                    }
                    else
                    {
                        y = margin;
                    }
                    rect.Width -= lSize.Width + interval;
                    // The plot is moved down and shortened only when it is more than twice the
                    // legend height, so small plots keep their height.
                    if (rect.Height > lSize.Height * 2)
                    {
                        rect.Y += lSize.Height + interval;
                        rect.Height -= lSize.Height + interval;
                    }
                    break;
                case LegendPositionTypeChart.Left:
                    x = margin;
                    y = (chartHeight - lSize.Height) / 2.0f;
                    rect.X += lSize.Width + interval;
                    rect.Width -= lSize.Width + interval;
                    if (rect.X - interval - chart.PieBlankRect.X > 0)
                    {
                        chart.PieBlankRect.Width -= rect.X - interval - chart.PieBlankRect.X;
                        chart.PieBlankRect.X = rect.X - interval;
                    }
                    break;
                case LegendPositionTypeChart.Right:
                    x = chartWidth - margin - lSize.Width;
                    y = (chartHeight - lSize.Height) / 2.0f;
                    rect.Width -= lSize.Width + interval;
                    chart.PieBlankRect.Width = rect.Right - chart.PieBlankRect.X;
                    break;
                case LegendPositionTypeChart.Top:
                    x = (chartWidth - lSize.Width) / 2.0f;
                    y = margin + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + interval;
                    rect.Y += lSize.Height + interval;
                    rect.Height -= lSize.Height + interval;
                    if (rect.Y - interval - chart.PieBlankRect.Y > 0)
                    {
                        chart.PieBlankRect.Height -= rect.Y - interval - chart.PieBlankRect.Y;
                        chart.PieBlankRect.Y = rect.Y - interval;
                    }
                    break;
                case LegendPositionTypeChart.NotDocked:

                    // The legend's width and height are expressed as fractions of the chart size
                    // less 10, to compare against the stored position ratios.
                    float ratiow = (float)lSize.Width / (float)(legend.Chart.Width - 10);
                    float ratioh = (float)lSize.Height / (float)(legend.Chart.Height - 10);
                    // If the legend would run past the right edge, its size is computed again
                    // allowing a switch to vertical, then both ratios are clamped so the legend
                    // starts inside the chart and ends before its right and bottom edges; example:
                    // ratio 0.8 with a width fraction of 0.25 gives 1.05, so the ratio becomes
                    // 0.75.
                    if (legend.ChartFrameInternal.XRatioToChart + ratiow > 1.0)
                    {
                        lSize = GetLegendSizeTrend(g, legend, true);
                        ratiow = (float)lSize.Width / (float)(legend.Chart.Width - 10);
                        ratioh = (float)lSize.Height / (float)(legend.Chart.Height - 10);
                        if (legend.ChartFrameInternal.XRatioToChart + ratiow > 1.0)
                        {
                            legend.ChartFrameInternal.XRatioToChart = 1 - ratiow;
                        }
                        if (legend.ChartFrameInternal.XRatioToChart < 0.0)
                        {
                            legend.ChartFrameInternal.XRatioToChart = 0.0;
                        }
                        if (legend.ChartFrameInternal.YRatioToChart + ratioh > 1.0)
                        {
                            legend.ChartFrameInternal.YRatioToChart = 1 - ratioh;
                        }
                        if (legend.ChartFrameInternal.YRatioToChart < 0.0)
                        {
                            legend.ChartFrameInternal.YRatioToChart = 0.0;
                        }
                    }

                    x = legend.ChartFrameInternal.GetPixelX();
                    y = legend.ChartFrameInternal.GetPixelY();

                    //Process the pixel size and the legend size is different
                    int pixelWidth = legend.ChartFrameInternal.GetPixelWidth();

                    // When the stored pixel width is wider than the computed legend, the legend is
                    // centred horizontally within that width.
                    if (pixelWidth > lSize.Width)
                    {
                        x += (pixelWidth - lSize.Width) / 2f;
                    }
					
                    legend.ChartFrameInternal.DefaultRect.X = (int)x;
                    legend.ChartFrameInternal.DefaultRect.Y = (int)y;
                    legend.ChartFrameInternal.DefaultRect.Size=lSize;

                    return new Point(legend.ChartFrameInternal.DefaultRect.X, legend.ChartFrameInternal.DefaultRect.Y);
            }
            legend.ChartFrameInternal.DefaultRect.X = (int)x;
            legend.ChartFrameInternal.DefaultRect.Y = (int)y;
            legend.ChartFrameInternal.DefaultRect.Size=lSize;

            return new Point(legend.ChartFrameInternal.DefaultRect.X, legend.ChartFrameInternal.DefaultRect.Y);
        }


        /// <summary>
        /// Returns the pixel size of an entry-based legend and sets whether it is laid out
        /// vertically; isInvalid allows an undocked legend that overflows to switch to vertical.
        /// </summary>
        internal static Size GetLegendSizeTrend(AbstractGraphics g, LegendRender2003 legend,bool isInvalid)
        {
            SizeF keySize=GetLegendKeySizeTrend(g,legend);
            int sizeW;
            int sizeH;
            // A fixed-size legend keeps its pixel size; it counts as horizontal only if at least
            // two entries of the widest span fit across that width.
            if (!legend.ChartFrameInternal.IsSizeAuto)
            {
                Size retSize = legend.ChartFrameInternal.GetPixelSize();

                SizeF layout = new SizeF(legend.ChartFrameInternal.Chart.Width, legend.ChartFrameInternal.Chart.Height);
                SizeF maxSizeOfLegendEntity = GetMaxSizeOfEntry(g, legend, layout);
                int entitySpan = UtilDrawing.ToCeilingInt(keySize.Width + maxSizeOfLegendEntity.Width);

                int arrageInRow = UtilDrawing.ToFloorInt((float)retSize.Width / (float)entitySpan);
                if (arrageInRow >= 2)
                    legend.IsVerticalInternal = false;
                else
                {
                    legend.IsVerticalInternal = true;
                }
                return retSize;
            }

            // For an undocked legend, a trial single-column width is compared with the stored
            // pixel width before choosing the layout.
            if (legend.LegendPosition == LegendPositionTypeChart.NotDocked)
            {
                int maxLegendHeight = legend.ChartFrameInternal.Chart.ChartArea.Height - 20;
                int maxLegendWidth = (int)legend.ChartFrameInternal.Chart.Width / 3;

                int maxLayoutWidth = UtilDrawing.ToFloorInt(maxLegendWidth - legend.FrameBlank - keySize.Width);

                SizeF trylayout = new SizeF(maxLayoutWidth, maxLegendHeight);
                SizeF trymaxSizeOfLegendEntity = GetMaxSizeOfEntry(g, legend, trylayout);

                int trysizeW = UtilDrawing.ToCeilingInt(legend.FrameBlank + keySize.Width + trymaxSizeOfLegendEntity.Width);

                int pixelWidth = legend.ChartFrameInternal.GetPixelWidth();
                SizeF tryallSize = GetAllSizeOfEntries(g, legend, trylayout);

                int tryTotalrequestWidth = UtilDrawing.ToCeilingInt(keySize.Width * legend.DisPlayLegendEntries.DisplayEntryCount + tryallSize.Width); //if legend size only have one column
                
                // Switches to vertical only when allowed, when all entries on one line would be
                // wider than the stored width, and when that width is less than one and a half
                // times the single-column width.
                if (isInvalid && tryTotalrequestWidth > pixelWidth && pixelWidth < 3 * trysizeW / 2)
                {
                    legend.IsVertical = true;
                }

            }

            int entryCount=legend.DisPlayLegendEntries.DisplayEntryCount;
            int frameBlank=legend.FrameBlank;
            int textSpan=legend.TextSpan;
            SeriesCollectionRender2003 series=legend.ChartFrameInternal.Chart.NSeriesInternal;
			if((legend.LegendPosition==LegendPositionTypeChart.Top || legend.LegendPosition==LegendPositionTypeChart.Bottom) ||
				(legend.LegendPosition == LegendPositionTypeChart.NotDocked && !legend.IsVertical ))
			{
				SizeF layout=new SizeF(legend.ChartFrameInternal.Chart.Width-20,legend.ChartFrameInternal.Chart.ChartArea.Height/2-10);
				SizeF maxSizeOfLegendEntity=GetMaxSizeOfEntry(g,legend,layout);
				int EntitySpan=UtilDrawing.ToCeilingInt(keySize.Width+maxSizeOfLegendEntity.Width);
				int maxLayoutWidth=UtilDrawing.ToGeneralInt(layout.Width)-frameBlank;
				int arrageInRow=maxLayoutWidth/EntitySpan;
                if (arrageInRow == 0)
                {
                    arrageInRow = 1;
                }
			
				SizeF allSize=GetAllSizeOfEntries(g,legend,layout);
				// A single-line legend is as wide as all keys and labels plus the frame blank and
				// one text span, and one line tall plus frame blanks above and below.
				int totalrequestWidth=UtilDrawing.ToCeilingInt(keySize.Width * entryCount+allSize.Width); //if legend size only have one column
				if(totalrequestWidth <= maxLayoutWidth)
				{
					legend.IsVerticalInternal=false;
					sizeW=frameBlank+totalrequestWidth+textSpan;
					sizeH=UtilDrawing.ToCeilingInt(allSize.Height+2*frameBlank);
				}
				else
				{
					// Layout is marked horizontal only if more than one entry fits in a row; each
					// row is one rounded-up entry height plus a text span.
					if(arrageInRow > 1) legend.IsVerticalInternal=false;
					sizeW=frameBlank+arrageInRow*EntitySpan+textSpan;
					sizeH=UtilDrawing.ToCeilingInt(entryCount/(float)arrageInRow)*(UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height)+textSpan)+2*frameBlank;
					int maxLegendWidth=legend.ChartFrameInternal.Chart.ChartArea.Height/2-10;
					if(sizeH> maxLegendWidth)//legendHeightLimit
						{
						//we reach max limit of the legend height
						int tempsizeH = 0;
						int tempi=0;
						while((tempsizeH <=maxLegendWidth) && tempi <= entryCount)
						{
							// Rows are added until the height limit is passed, and one row is
							// removed if the result overshoots, as in GetLegendSize.
							tempsizeH= UtilDrawing.ToCeilingInt((float)tempi/(float)arrageInRow)*(UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height)+textSpan)+2*frameBlank;
							tempi+=arrageInRow;
						}
						if(tempi >=entryCount || tempsizeH==maxLegendWidth)
						{
							sizeH=tempsizeH;
						}
						else if(tempsizeH > maxLegendWidth)
						{
							sizeH=tempsizeH- (UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height)+textSpan);
						}
					}
				}
				if(sizeH > legend.ChartFrameInternal.Chart.ChartArea.Height-20)
				{
					sizeH=legend.ChartFrameInternal.Chart.ChartArea.Height-20;
				}
			}
			else //left and right
			{
				// Left and right legends are always vertical; the label width available is the
				// limit of a third of the chart width less the frame blank and one key.
				legend.IsVerticalInternal=true;
				int maxLegendHeight=legend.ChartFrameInternal.Chart.ChartArea.Height-20;
				int maxLegendWidth=(int)legend.ChartFrameInternal.Chart.Width/3;
				int maxLayoutWidth=UtilDrawing.ToFloorInt(maxLegendWidth-frameBlank-keySize.Width);
				SizeF layout=new SizeF(maxLayoutWidth,maxLegendHeight);
				SizeF maxSizeOfLegendEntity=GetMaxSizeOfEntry(g,legend,layout);
				sizeW=UtilDrawing.ToCeilingInt(frameBlank+keySize.Width+maxSizeOfLegendEntity.Width);
				// Height is the frame blank once plus each entry's height and text span, capped at
				// the chart area height less 20.
				sizeH=UtilDrawing.ToCeilingInt(frameBlank+ entryCount*(maxSizeOfLegendEntity.Height+textSpan));
				if(sizeW > maxLegendWidth)
				{
					sizeW=maxLegendWidth;
				}
				
				if(sizeH > maxLegendHeight)
				{
					sizeH=maxLegendHeight;
				}
			}
			return new Size(sizeW,sizeH);
		}
		

		/// <summary>
		/// Sums the width of every visible entry name in its own font, each widened by TextSpan on
		/// both sides, and keeps the tallest height; deleted entries are skipped and an empty list
		/// gives (0,0).
		/// </summary>
		internal static SizeF GetAllSizeOfEntries(AbstractGraphics g,LegendRender2003 legend, SizeF layOut)
		{
			ChartRender2003 chart=legend.ChartFrameInternal.Chart;
			LegendEntrieCollectionRender2003 entries=legend.DisPlayLegendEntries;
			SizeF  allSize= new SizeF(0,0);
			SizeF stringSize;
			int span=legend.TextSpan;
			for(int i=0;i<entries.Count;i++)
			{ 
				string name=entries[i].Name;
				if(entries[i].IsDeleted)
				{
					continue;
				}
				stringSize = UtilDrawing.MeasureString(g,chart.IsCallByPdf, name,entries[i].Font, layOut);
				stringSize.Width+=2*span;
				allSize.Width+=stringSize.Width;
				if(allSize.Height<stringSize.Height)
				{
					allSize.Height=stringSize.Height;
				}
			}						 
			
			return allSize;
		}

		/// <summary>
		/// Legends marked as needing wide keys use the legend's stored wide key size; otherwise the
		/// key is KeyHeight wide and one font height tall.
		/// </summary>
		internal static SizeF GetLegendKeySizeTrend(AbstractGraphics g, LegendRender2003 legend)
		{
			if(legend.DisPlayLegendEntries.IsWideKey)
			{
				return legend.WideKeySize;
			}
			else
			{
                return new SizeF(legend.KeyHeight, legend.ChartFrameInternal.FontHeight);
			}	
		}
		
		/// <summary>
		/// Returns the widest visible entry name (plus TextSpan on both sides) and the tallest one,
		/// each measured in its own font within the layout box; deleted entries are skipped.
		/// </summary>
		internal static SizeF GetMaxSizeOfEntry(AbstractGraphics g, LegendRender2003 legend,SizeF layout)
		{
			ChartRender2003 chart=legend.Chart;
			LegendEntryRender entry;
			LegendEntrieCollectionRender2003 entries=legend.DisPlayLegendEntries;
			SizeF maxSize=new SizeF(0,0);
			SizeF stringSize;
			int span=legend.TextSpan;
			for(int i=0;i<entries.Count;i++)
			{ 
				entry=entries[i];
				if(entry.IsDeleted)
				{
					continue;
				}
				string name=entry.Name;
				stringSize = UtilDrawing.MeasureString(g,chart.IsCallByPdf, entry.Name,entries[i].Font, layout);
				stringSize.Width+=2*span;
				if(maxSize.Width < stringSize.Width)
				{
					maxSize.Width=stringSize.Width;
				}
				if(maxSize.Height<stringSize.Height)
				{
					maxSize.Height=stringSize.Height;
				}
			}						 
			return maxSize;
		}

		internal static void RenderTrend(AbstractGraphics g, LegendRender2003 legend,bool primaryAxisIsDisplayAxisSameAsBar,bool secondAxisIsDisplayAxisSameAsBar,SeriesRender2003 firstPrimarySeries)
		{

			// Draws an entry-based legend: it fills the background, lays out the display-ordered
			// entries in one line or a grid, and draws each key followed by its name in the
			// entry's font and colour.
			legend.ChartFrameInternal.SetActualRect();
			Rectangle actualRect=new Rectangle(legend.ChartFrameInternal.ActualRect.X,legend.ChartFrameInternal.ActualRect.Y,legend.ChartFrameInternal.ActualRect.Width,legend.ChartFrameInternal.ActualRect.Height);

			// When the position is fixed but the size is automatic, the drawing box is centred
			// inside the stored pixel box; example: pixel width 200 and actual width 160 shift X
			// right by 20.
			if(!legend.ChartFrameInternal.IsXAuto && !legend.ChartFrameInternal.IsYAuto && legend.ChartFrameInternal.IsSizeAuto)
			{
				int pixelWidth = legend.ChartFrameInternal.GetPixelWidth();
				if(pixelWidth > legend.ChartFrameInternal.ActualRect.Width)
				{
					actualRect.X += (pixelWidth - legend.ChartFrameInternal.ActualRect.Width) / 2;
				}
					
				int pixelHeight = legend.ChartFrameInternal.GetPixelHeight();
				if(pixelHeight  > legend.ChartFrameInternal.ActualRect.Height)
				{
					actualRect.Y +=  ( pixelHeight - legend.ChartFrameInternal.ActualRect.Height) / 2;
				}
			}

			// Entries come back already ordered for vertical or horizontal layout and the axis
			// flags, so the loop below draws them in list order.
			ArrayList aLegendEntryRenders=legend.DisPlayLegendEntries.GetDispalyOrderEntries(legend.IsVerticalInternal,primaryAxisIsDisplayAxisSameAsBar,secondAxisIsDisplayAxisSameAsBar,null);
			
			int entryCount=aLegendEntryRenders.Count;
			ChartRender2003 chart= legend.Chart;

			// The background and border are drawn only when the frame has a size.
			if(!legend.ChartFrameInternal.IsEmptySize())
            {
                using (Brush areaBrush = AreaHelperChart2003.GetAreaBrush(legend.ChartFrameInternal.AreaInternal, PalDrawingUtil.ToRectangleF(actualRect)))
                {
                    g.FillRectangle(areaBrush, actualRect);
                }
                if (legend.ChartFrameInternal.BorderInternal.IsDraw())
				{
                    legend.ChartFrameInternal.BorderInternal.Paint(g, actualRect);
				}
			}

            float layoutHeight = chart.Height / 3.0f;
			SizeF keySize=GetLegendKeySizeTrend(g,legend);

			int frameBlank=legend.FrameBlank;
            int textSpan = legend.TextSpan;
            float oneColumnTextSpan = legend.OneColumnSpan;
            float multiColumnTextSpan = legend.MultiColumnSpan;
            int rowNum = 1;
			int totalWidth=actualRect.Width;
			int totalHeight=actualRect.Height;

            int arrangeInRow = 0;
            int arrangeInCol = 0;
            float blankForSingleEntityW = 0;
            float blankForSingleEntityH = 0;
            SizeF maxSizeOfLegendEntity = SizeF.Empty;
            int entitySpan = 0;
            SizeF layout = SizeF.Empty;

            // Names are measured against the full chart size for the single-line test, so none of
            // them is wrapped there.
            SizeF allSizeOfLegendEntity = GetAllSizeOfEntries(g, legend, new SizeF(chart.Width, chart.Height));
			int totalRequestWidth=(int) (keySize.Width*entryCount+allSizeOfLegendEntity.Width); //if no warp
			bool isNoWarp=false; 
			if(totalRequestWidth <= totalWidth-frameBlank)
			{
                arrangeInRow = entryCount;
                arrangeInCol = 1;
                blankForSingleEntityW = (float)(totalWidth - frameBlank - totalRequestWidth) / (float)arrangeInRow;
				blankForSingleEntityH=(float)(totalHeight-legend.FontHeight*arrangeInCol)/(float)arrangeInCol;
                isNoWarp = true;				
			}
			else
			{
				int maxLayoutWidth=(actualRect.Width-frameBlank) ;
				int maxLayoutTextWidth=maxLayoutWidth-(int)keySize.Width;
				
				layout=new SizeF(maxLayoutTextWidth,layoutHeight);
				maxSizeOfLegendEntity=GetMaxSizeOfEntry(g,legend,layout);
                entitySpan = (int)(keySize.Width + maxSizeOfLegendEntity.Width);
                arrangeInRow = entitySpan == 0 ? 1 : UtilDrawing.ToFloorInt((float)maxLayoutWidth / (float)entitySpan);
                if (arrangeInRow < 1) arrangeInRow = 1;

                arrangeInCol = UtilDrawing.ToCeilingInt((float)entryCount / (float)arrangeInRow);
                // Rows are balanced as in RenderEntiesOfSeries, so the last row is never much
                // shorter than the others.
                if (arrangeInCol > 1 && arrangeInRow > arrangeInCol)
                {
                    int newRow = (int)Math.Ceiling((float)entryCount / (float)arrangeInCol);
                    if (newRow < arrangeInRow) arrangeInRow = newRow;
                }
                blankForSingleEntityW = (float)(maxLayoutWidth - entitySpan * arrangeInRow) / (float)arrangeInRow;
				blankForSingleEntityH = (totalHeight - maxSizeOfLegendEntity.Height*arrangeInCol) / arrangeInCol;
				rowNum= UtilDrawing.ToCeilingInt(maxSizeOfLegendEntity.Height/legend.ChartFrameInternal.FontHeight);
			}
			
			if(blankForSingleEntityW<0) 
			{
				blankForSingleEntityW=0;
			}
			if(rowNum > 1)
			{
				if(blankForSingleEntityH <multiColumnTextSpan)
				{
					blankForSingleEntityH = multiColumnTextSpan;
				}
			}
			else
			{
				if(blankForSingleEntityH < oneColumnTextSpan)
				{
					blankForSingleEntityH = oneColumnTextSpan;
				}
			}
			
			float currWidth=actualRect.X;	
			float currHeight=actualRect.Y;

		
			currWidth+= frameBlank;
			currWidth+= blankForSingleEntityW/2;
			// The absolute value keeps the first row below the top of the frame even if the row
			// gap came out negative.
			currHeight+=Math.Abs(blankForSingleEntityH)/2;
		
			GraphicsState oldState=g.Save();
			RectangleF oldClip=g.ClipBounds;
			g.SetClip(actualRect);
			
	        
			System.Drawing.StringFormat strFormattest = new StringFormat(StringFormat.GenericTypographic);
        
			// The ordered list holds only entries to draw, so i + 1 counts drawn entries when
			// deciding where rows wrap.
			for(int i=0;i<aLegendEntryRenders.Count;i++)
			{ 
				LegendEntryRender2003 theEntry=(LegendEntryRender2003) aLegendEntryRenders[i];
				
				if(currHeight > actualRect.Bottom) break;
				
				RectangleF legendKeyRect=new RectangleF(currWidth,currHeight,keySize.Width,keySize.Height);
                RenderLegendKey(g, legend, legendKeyRect, theEntry);
				string s=theEntry.Name;            
				PointF p=new PointF(currWidth+keySize.Width+textSpan,currHeight);
                    
                // Superscript and subscript entries are moved vertically: a baseline is worked out
                // from the unscaled font's metrics, and the text is then shifted by ScriptOffset
                // percent of that font's rounded height.
                if (theEntry.FontEffect.IsSuperscript || theEntry.FontEffect.IsSubscript)
                {
                    Font f = theEntry.OriginalFont;
                    float cnheight = (float)Math.Ceiling(g.GraphicsTools.Font_GetHeight(f));
                    float ascent = cnheight * f.FontFamily.GetCellAscent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
                    float descent = cnheight * f.FontFamily.GetCellDescent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
                    float nselinespace = cnheight * f.FontFamily.GetLineSpacing(f.Style) / f.FontFamily.GetEmHeight(f.Style);
                    float cnleading = nselinespace - ascent - descent;
                    float y = p.Y - (nselinespace - cnheight) / 2 + ascent;

                    Font f1 = theEntry.Font;
                    float cnheight1 = (float)Math.Ceiling(g.GraphicsTools.Font_GetHeight(f1));
                    float ascent1 = cnheight1 * f1.FontFamily.GetCellDescent(f1.Style) / f1.FontFamily.GetEmHeight(f1.Style);
                    float descent1 = cnheight1 * f1.FontFamily.GetCellAscent(f1.Style) / f1.FontFamily.GetEmHeight(f1.Style);
                    float nselinespace1 = cnheight1 * f1.FontFamily.GetLineSpacing(f1.Style) / f1.FontFamily.GetEmHeight(f1.Style);
                    float cnleading1 = nselinespace1 - ascent1 - descent1;
                    float ny = y - descent1 - 1;
                    p.Y = ny - (float)(theEntry.FontEffect.ScriptOffset / 100.0 * cnheight);
                }
				if(isNoWarp)
				{
					using (Brush fontBrush = new SolidBrush(theEntry.FontColor))
						g.DrawString(s,theEntry.Font,fontBrush,p.X,p.Y,strFormattest);
					// The measuring box is at least one font height plus 1 tall, so a short frame
					// does not measure the label as empty.
					Size tActualSize = actualRect.Size;
					if(tActualSize.Height < legend.ChartFrameInternal.FontHeight)
						tActualSize.Height = UtilDrawing.ToGeneralInt(legend.ChartFrameInternal.FontHeight+1);
					SizeF size = UtilDrawing.MeasureString(g,chart.IsCallByPdf, s,legend.ChartFrameInternal.Font, tActualSize);
                    currWidth+=keySize.Width+size.Width+2*textSpan;
                    currWidth+=blankForSingleEntityW;
                }
                else
                {
                    float width = UtilDrawing.ToCeilingInt(layout.Width);
                    // Wrapped text uses a box as wide as the text layout rounded up, with the
                    // unrounded layout height.
                    float height = layout.Height;
                    RectangleF r = new RectangleF(p.X, p.Y, width, height);
                    using (Brush fontBrush = new SolidBrush(theEntry.FontColor))
                        g.DrawString(s, theEntry.Font, fontBrush, r, strFormattest);
                    currWidth += entitySpan;
					currWidth+=blankForSingleEntityW;
					if((i+1)%arrangeInRow==0)
					{
                        currWidth = actualRect.X + frameBlank + blankForSingleEntityW / 2.0f;
                        currHeight += maxSizeOfLegendEntity.Height;
						currHeight+=blankForSingleEntityH;
					}
				}
			}
			strFormattest.Dispose();
			g.Restore(oldState);
		}
		
		/// <summary>
		/// Draws the key of one legend entry: trendlines get a line sample in the trendline's
		/// format; series get a bubble circle, a line-and-marker sample or a filled rectangle. Any
		/// other entry type draws nothing.
		/// </summary>
		internal static void RenderLegendKey(AbstractGraphics g, LegendRender2003 legend,RectangleF rect, LegendEntryRender2003 entry)
		{
			if(entry.Type == LegendEntryTypeChart.Trendline)
			{
                PointF start = new PointF(rect.X, rect.Y + rect.Height / 2f);
                PointF end = new PointF(rect.Right, rect.Y + rect.Height / 2);
				LineHelperChart2003.RenderLine(g,start,end,entry.TrendlineInternal.BorderInternal);
				
			}
			else if(entry.Type == LegendEntryTypeChart.Series)
			{
                SeriesRender2003 aSeries = entry.ASeries;
                if (aSeries.IsBubbleSeries)
                {
                    // The bubble circle has a diameter of KeyHeight, is centred vertically, and
                    // uses the series area for fill and the series line for its outline.
                    float width = legend.KeyHeight;
                    RectangleF r = new RectangleF(rect.X, rect.Y + (rect.Height - width) / 2f, width, width);
                    using (Brush areaBrush = AreaHelperChart2003.GetAreaBrush(aSeries.AreaInternal, r))
                    {
                        g.FillEllipse(areaBrush, r);
                    }
                    using (Aspose.Cells.Internal.Rendering.GarmenixPen borderPen = LineHelperChart2003.GetLinePen(aSeries.LineInternal))
                    {
                        g.DrawEllipse(borderPen, r);
                    }
                }
                else if (aSeries.IsDrawMarkerInPlot)
                {
                    if(aSeries.LineInternal.IsVisible)
                    {
                        LineHelperChart2003.RenderLine(g, rect.X, rect.Y + rect.Height / 2, rect.X + rect.Width, rect.Y + rect.Height / 2, aSeries.LineInternal);
                    }
                    if (aSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.None)
                    {
                        float x = rect.X + rect.Width / 2f;
                        float y = rect.Y + rect.Height / 2f;
                        float markerSize;
                        if (aSeries.MarkerInternal.MarkerSize == 0)
                        {
                            markerSize = rect.Height * RATE_OF_LEGENDMARK;
                        }
                        else
                        {
                            int temp = (int)((aSeries.Marker.MarkerSize * 72) / g.DpiX);
                            if (temp <= rect.Height * RATE_OF_LEGENDMARK)
                            {
                                markerSize = aSeries.MarkerInternal.MarkerSize;
                            }
                            else
                            {
                                float rate = temp / aSeries.Chart.ChartAreaInternal.Height;
                                if (rate > 1) rate = 1;
                                markerSize = rect.Height * RATE_OF_LEGENDMARK * (1 + rate);
                                markerSize = (int)((markerSize * g.DpiX) / 72 + 0.5f);
                            }


                        }
                        RenderMarker(g, x, y, aSeries.MarkerInternal, markerSize, true);
                    }
                }
                else
                {
                    // Other series get a rectangle as wide as the key and KeyHeight tall, centred
                    // vertically and rounded to whole units, painted with the series area and
                    // line.
                    float w = rect.Width;
                    float h = legend.KeyHeight;
                    RectangleF r = new RectangleF(rect.X, rect.Y + rect.Height / 2 - h / 2, w, h);
                    r = UtilDrawing.RoundRect(r);
                    aSeries.AreaInternal.Paint(r);
                    aSeries.LineInternal.Paint(r);
                }
			}

		}		
	}
}
