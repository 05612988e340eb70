/*
 * Fits and draws chart trendlines for each series, then lays out their equation and R-squared
 * labels. CalculateTrendlines runs first: for every visible trendline it gathers the series' x/y
 * pairs through GetLimits, fits linear, exponential, logarithmic, polynomial or power coefficients
 * through RegressionSolver, and stores them with the R-squared on the trendline. The drawing entry
 * points then map those coefficients, or a moving average of the raw points, to pixels inside the
 * series area, and record each line's last pixel in EndPoint. DrawSeriesTrendlines handles a
 * horizontal category axis and DrawVerticalTrendlines a vertical one. DrawTrendlineEquations reads
 * EndPoint and the stored coefficients, so it must run after both earlier steps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Holds only static helpers and has no instance fields, so calls share nothing except the series
/// and trendline objects passed to them.
/// </summary>
internal struct TrendlineRenderer
{

	/// <summary>
	/// For each series that has trendlines, fits every trendline in turn. Each result goes back
	/// onto its trendline through SetCoefficients and SetRSquared, which the draw and label methods
	/// read later.
	/// </summary>
	internal static void CalculateTrendlines(ChartContext2 aCht)
	{
		foreach(ChartSeries ser in aCht.GetSeries())
		{
			if (ser.GetTrendlines().Count == 0)
				continue;

			SheetComponentSet valAx;
			if (ser.PlotOnSecondAxis())
				valAx = aCht.GetSecondaryCategoryAxis();
			else
				valAx = aCht.GetPrimaryCategoryAxis();

			for (int i=0;i<ser.GetTrendlines().Count;i++)
			{
				double[] Y, X;
				// GetLimits is called inside the loop so that each trendline gets freshly built
				// arrays. The power, logarithmic and exponential fits and the forced-intercept
				// paths overwrite X and Y in place, so one shared pair would pass already-logged
				// or shifted values to the next trendline.
				GetLimits(ser, valAx, out Y, out X);
				
				// r2 stays 0.0 for types the switch does not handle, such as MovingAverage, and
				// that zero is still stored by SetRSquared below.
				double r2=0.0;
				SeriesChartPart trndLine = ser.GetTrendlines().Get(i);
				// Hidden trendlines, and series with fewer than two usable points, keep whatever
				// coefficients they already had, because no fit is attempted for them.
				if (!trndLine.IsHidden() && X.Length>=2 && Y.Length>=2)
				{
					switch(trndLine.GetTrendlineType())
					{
							//Linear
						case ItemValue.Linear:
							// The linear result is slope first, intercept second, which is the
							// order Evaluate and DrawTrendlineEquations read.
							trndLine.SetCoefficients(CalculateLinear(Y, X, trndLine.IsInterceptSet(), trndLine.GetIntercept(), out r2));
							break;
							//Exponential
						case ItemValue.Exponential:
							trndLine.SetCoefficients(CalculateExponential(Y, X, trndLine.IsInterceptSet(), trndLine.GetIntercept(), out r2));
							break;
							//Logarithmic
						case ItemValue.Logarithmic:
							trndLine.SetCoefficients(CalculateLogarithmic(Y, X, out r2));
							break;
							//Polynomial
						case ItemValue.Polynomial:
							// CalculatePolynomial lowers the requested order to one less than the
							// point count, so three points never yield more than a quadratic.
							trndLine.SetCoefficients(CalculatePolynomial(Y, X, trndLine.GetOrder(), trndLine.IsInterceptSet(), trndLine.GetIntercept(), out r2));
							break;
							//Power
						case ItemValue.Power:
							trndLine.SetCoefficients(CalculatePower(Y, X, out r2));
							break;
					}
					trndLine.SetRSquared(r2);
				}
			}
		}
	}


	/// <summary>
	/// Entry point when the category axis runs horizontally. It clips to the series area so that
	/// lines extended by forward and backward periods cannot spill outside the plot, and it
	/// restores the saved state afterwards. A value equal to aMinValue lands on pixel row
	/// aYPixelAtZero, and larger values move up from there.
	/// </summary>
	internal static void DrawSeriesTrendlines(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, double aMinValue)
	{
		// Returning before Save keeps Save and RestoreState paired.
		if (DrawingUtils.IsEmptyRectangle(SeriesArea)) 
			return;

		GraphicsState gState = aDrawObj.Save();
		aDrawObj.SetClip(SeriesArea); 

		for (int i=0;i<series.GetTrendlines().Count;i++)
		{
			SeriesChartPart trndLine = series.GetTrendlines().Get(i);
			if (trndLine.IsHidden())
				continue;

			switch(trndLine.GetTrendlineType())
			{
				case ItemValue.Linear:
					// Fitted types are drawn only when coefficients exist and hold no NaN. Moving
					// averages are computed from the points themselves, so they skip this check.
					if (ValidValues(trndLine.GetCoefficients()))
						DrawLinear(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
				case ItemValue.Exponential:
				case ItemValue.Logarithmic:
				case ItemValue.Polynomial:
				case ItemValue.Power:
					if (ValidValues(trndLine.GetCoefficients()))
						DrawPolynomial(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
				case ItemValue.MovingAverage:
					DrawMovingAverage(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
			}
		}

		aDrawObj.RestoreState(gState);
	}

	/// <summary>
	/// Draws a linear fit as one straight segment between its values at the two ends of the
	/// extended x range. Two end points suffice because the line is straight in category units.
	/// </summary>
	private static void DrawLinear(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		if (aTrendLine.IsHidden())
			return;

		// The series' axis group decides which category and value axes set the pixel scale.
		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double xStart, xEnd;
		GetXRange(series, aTrendLine, out xStart, out xEnd);
		// On a logarithmic value axis, the axis bounds and aMinValue are converted to log10, so
		// pixel offsets are linear in the logged value.
		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		// For a date category axis, majorUnit is replaced by what AxisRenderer.AddDateUnits
		// returns for the axis's major unit and unit scale.
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		double range, start, end;
		// When categories sit between tick marks or the legend is visible, the scale gains one
		// extra major unit and positions shift half a unit inward. For example, catMin 1, catMax
		// 5, majorUnit 1 and width 500 give range 5 and 100 pixels per unit, so xStart 1 maps to
		// 0.5 units, which is 50 pixels from the edge.
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			range = catMax - catMin + majorUnit;
			start = xStart - catMin + majorUnit / 2d;
			end = xEnd - catMin + majorUnit - majorUnit / 2d;
		}
		else
		{
			range = catMax - catMin;
			start = xStart - catMin;
			end = xEnd - catMin;
		}

		//calculate trendline end-points
		double pixXunits = SeriesArea.Width / range;
		double x1 = start * pixXunits;
		// A reversed category axis measures from the right edge instead of the left.
		if (catAxis.IsReversed())
			x1 = SeriesArea.Right - x1;
		else
			x1 = SeriesArea.Left + x1;

		double y1 = aYPixelAtZero;
		// For example, with valMin 0, valMax 100, height 200, aMinValue 0 and a trend value of 25,
		// dy1 is 50. y1 then sits 50 pixels above aYPixelAtZero, or 50 pixels below it on a
		// reversed value axis.
		double dy1 = (Evaluate(aTrendLine, xStart) - aMinValue) / (valMax - valMin) * SeriesArea.Height;
		if (!valAxis.IsReversed())
			y1 -= dy1;
		else
			y1 += dy1;

		double x2 = end * pixXunits;
		if (catAxis.IsReversed())
			x2 = SeriesArea.Right - x2;
		else
			x2 = SeriesArea.Left + x2;

		double y2 = aYPixelAtZero;
		double dy2 = (Evaluate(aTrendLine, xEnd) - aMinValue) / (valMax - valMin) * SeriesArea.Height;
		if (!valAxis.IsReversed())
			y2 -= dy2;
		else
			y2 += dy2;

		LineDrawer.DrawLine(aDrawObj, (float)x1, (float)y1, (float)x2, (float)y2, (LineStyle)aTrendLine.GetChart());
		// EndPoint keeps the pixel at xEnd, where DrawTrendlineEquations later anchors the label
		// box.
		aTrendLine.EndPoint = new PointF((float)x2, (float)y2);
	}

	/// <summary>
	/// Draws curved fits by sampling Evaluate about once per horizontal pixel across the extended x
	/// range, limited to the category axis bounds. The samples are then drawn as a smooth curve.
	/// </summary>
	private static void DrawPolynomial(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		// Visibility here is read from the trendline's line style rather than from IsHidden.
		if (!aTrendLine.GetChart().IsVisible())
			return;

		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double xStart, xEnd;
		GetXRange(series, aTrendLine, out xStart, out xEnd);

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		double range;
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
			range = catMax - catMin + majorUnit;
		else
			range = catMax - catMin;

		IList pathPoints = new ArrayList();
		// step is category units per pixel. For example, a range of 10 over a width of 200 gives a
		// step of 0.05, or about 200 samples.
		double step = range / SeriesArea.Width;
		// The sample range is held to catMin through catMax, so forward and backward extensions
		// never sample outside the axis range.
		double from = xStart < catMin ? catMin : xStart;
		double to = xEnd > catMax ? catMax : xEnd;

		double xval = from;
		// If from exceeds to, no sample is added and nothing is drawn. Because step is added
		// repeatedly in floating point, the last sample can fall slightly short of to.
		while (xval <= to)
		{
			double x;
			if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
				x = (xval - catMin + majorUnit / 2d) * SeriesArea.Width / range;
			else
				x = (xval - catMin) * SeriesArea.Width / range;
			if (catAxis.IsReversed())
				x = SeriesArea.Right - x;
			else
				x = SeriesArea.Left + x;

			double y = aYPixelAtZero;
			double dy = (Evaluate(aTrendLine, xval) - aMinValue) / (valMax - valMin) * SeriesArea.Height;
			if (!valAxis.IsReversed())
				y -= dy;
			else
				y += dy;

			pathPoints.Add(new PointF((float)x, (float)y));
			xval += step;
		}

		//draw the trendline
		DrawPolyline(aDrawObj, pathPoints, aTrendLine, true);
		// EndPoint changes only when at least one sample exists; otherwise it keeps its earlier
		// value.
		if (pathPoints.Count > 0)
			aTrendLine.EndPoint = (PointF)pathPoints[pathPoints.Count - 1];
	}

	/// <summary>
	/// Draws a moving average. For each point from the period-th one on, it averages the last
	/// period values and places that average at the point's own x, then joins the averages with
	/// straight segments.
	/// </summary>
	private static void DrawMovingAverage(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		if (!aTrendLine.GetChart().IsVisible())
			return;

		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		double range;
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
			range = catMax - catMin + majorUnit;
		else
			range = catMax - catMin;

		double pixXunits = SeriesArea.Width / range;
		IList pathPoints = new ArrayList();
		// Windows are taken over the SortedItems order, so each average covers consecutive entries
		// in that order.
		ArrayList points = series.GetPoints().SortedItems();

		//Points from which trendline is to be formed
		for (int n = aTrendLine.GetPeriod() - 1; n < points.Count; n++)
		{
			ChartBuilder point = (ChartBuilder)points[n];
			double movingAvg;
			// A window in which every point is missing adds no vertex, and the polyline joins
			// straight across the gap.
			if (IsEmptyPeriod(n, aTrendLine.GetPeriod(), points, out movingAvg))
				continue;

			double x;
			if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
				x = (point.GetAngle() - catMin + majorUnit / 2d) * pixXunits;
			else
				x = (point.GetAngle() - catMin) * pixXunits;
			if (catAxis.IsReversed())
				x = SeriesArea.Right - x;
			else
				x = SeriesArea.Left + x;

			double y = aYPixelAtZero;
			double dy = (movingAvg - aMinValue) / (valMax - valMin) * SeriesArea.Height;
			if (!valAxis.IsReversed())
				y -= dy;
			else
				y += dy;

			pathPoints.Add(new PointF((float)x, (float)y));
		}

		// Straight segments are used here because the averages are plotted as they are, not as a
		// smooth fit. Nothing in this method updates EndPoint.
		DrawPolyline(aDrawObj, pathPoints, aTrendLine, false);
	}

	/// <summary>
	/// Counterpart of DrawSeriesTrendlines for a vertical category axis. Categories map to rows
	/// counted up from the bottom, values map to columns, and aYPixelAtZero is the pixel column
	/// where aMinValue sits.
	/// </summary>
	internal static void DrawVerticalTrendlines(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, double aMinValue)
	{
		if (DrawingUtils.IsEmptyRectangle(SeriesArea)) 
			return;

		GraphicsState gState = aDrawObj.Save();
		aDrawObj.SetClip(SeriesArea); 

		for (int i=0;i<series.GetTrendlines().Count;i++)
		{
			SeriesChartPart trndLine = series.GetTrendlines().Get(i);
			// Here the NaN and null check is done once, before the switch, for every fitted type.
			// Moving averages are again exempt.
			if (trndLine.IsHidden() || (trndLine.GetTrendlineType() != ItemValue.MovingAverage && !ValidValues(trndLine.GetCoefficients())))
				continue;

			switch(trndLine.GetTrendlineType())
			{
				case ItemValue.Linear:
					DrawVerticalLinear(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
				case ItemValue.Exponential:
				case ItemValue.Logarithmic:
				case ItemValue.Polynomial:
				case ItemValue.Power:
					DrawVerticalPolynomial(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
				case ItemValue.MovingAverage:
					DrawVerticalMovingAverage(aDrawObj, series, SeriesArea, aYPixelAtZero, aMinValue, trndLine);
					break;
			}
		}

		aDrawObj.RestoreState(gState);
	}

	/// <summary>
	/// Same straight-segment approach as DrawLinear, with the roles of the two screen axes swapped.
	/// </summary>
	private static void DrawVerticalLinear(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		if (aTrendLine.IsHidden())
			return;

		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double xStart, xEnd;
		GetXRange(series, aTrendLine, out xStart, out xEnd);
		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		// The same between-categories rule as the horizontal path: one extra major unit of range,
		// and a half-unit offset at both ends.
		double range, start, end;
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			range = catMax - catMin + majorUnit;
			start = xStart - catMin + majorUnit / 2d;
			end = xEnd - catMin + majorUnit - majorUnit / 2d;
		}
		else
		{
			range = catMax - catMin;
			start = xStart - catMin;
			end = xEnd - catMin;
		}

		//calculate trendline end-points
		double pixYunits = SeriesArea.Height / range;
		double y1 = start * pixYunits;
		if (!catAxis.IsReversed())
			y1 = SeriesArea.Bottom - y1;
		else
			y1 = SeriesArea.Top + y1;

		// Value offsets move right from aYPixelAtZero, or left when the value axis is reversed.
		double x1 = aYPixelAtZero;
		double dx1 = (Evaluate(aTrendLine, xStart) - aMinValue) / (valMax - valMin) * SeriesArea.Width;
		if (!valAxis.IsReversed())
			x1 += dx1;
		else
			x1 -= dx1;

		double y2 = end * pixYunits;
		if (!catAxis.IsReversed())
			y2 = SeriesArea.Bottom - y2;
		else
			y2 = SeriesArea.Top + y2;

		double x2 = aYPixelAtZero;
		double dx2 = (Evaluate(aTrendLine, xEnd) - aMinValue) / (valMax - valMin) * SeriesArea.Width;
		if (!valAxis.IsReversed())
			x2 += dx2;
		else
			x2 -= dx2;

		LineDrawer.DrawLine(aDrawObj, (float)x1, (float)y1, (float)x2, (float)y2, (LineStyle)aTrendLine.GetChart());
		// EndPoint is the pixel for xEnd, which anchors the equation label.
		aTrendLine.EndPoint = new PointF((float)x2, (float)y2);
	}

	/// <summary>
	/// Vertical version of DrawPolynomial: samples about once per pixel of height. Here xval runs
	/// from xStart to xEnd exactly as GetXRange returns them.
	/// </summary>
	private static void DrawVerticalPolynomial(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		if (!aTrendLine.GetChart().IsVisible())
			return;

		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double xStart, xEnd;
		GetXRange(series, aTrendLine, out xStart, out xEnd);

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		double range;
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
			range = catMax - catMin + majorUnit;
		else
			range = catMax - catMin;

		IList pathPoints = new ArrayList();
		// step is category units per vertical pixel. For example, a range of 12 over a height of
		// 240 gives 0.05.
		double step = range / SeriesArea.Height;

		double xval = xStart;
		while (xval <= xEnd)
		{
			double y;
			if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
				y = (xval - catMin + majorUnit / 2d) * SeriesArea.Height / range;
			else
				y = (xval - catMin) * SeriesArea.Height / range;
			if (!catAxis.IsReversed())
				y = SeriesArea.Bottom - y;
			else
				y = SeriesArea.Top + y;

			double x = aYPixelAtZero;
			double dx = (Evaluate(aTrendLine, xval) - aMinValue) / (valMax - valMin) * SeriesArea.Width;
			if (!valAxis.IsReversed())
				x += dx;
			else
				x -= dx;

			pathPoints.Add(new PointF((float)x, (float)y));
			xval += step;
		}

		//draw the trendline
		DrawPolyline(aDrawObj, pathPoints, aTrendLine, true);
		if (pathPoints.Count > 0)
			aTrendLine.EndPoint = (PointF)pathPoints[pathPoints.Count - 1];
	}

	/// <summary>
	/// Vertical moving average: the same window averaging as DrawMovingAverage, with categories
	/// placed on rows and averages placed on columns.
	/// </summary>
	private static void DrawVerticalMovingAverage(RenderContext aDrawObj, ChartSeries series, Rectangle SeriesArea, float aYPixelAtZero, 
		double aMinValue, SeriesChartPart aTrendLine)
	{
		if (!aTrendLine.GetChart().IsVisible())
			return;

		SheetComponentSet catAxis, valAxis;
		ChartContext2 chart = series.GetChartContext();
		if (series.GetAxisGroup() == AxisGroup.Primary)
		{
			catAxis = chart.GetPrimaryCategoryAxis();
			valAxis = chart.GetPrimaryValueAxis();
		}
		else
		{
			catAxis = chart.GetSecondaryCategoryAxis();
			valAxis = chart.GetSecondaryValueAxis();
		}

		double valMin = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMinValue()) : valAxis.GetMinValue();
		double valMax = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(valAxis.GetMaxValue()) : valAxis.GetMaxValue();
		aMinValue = valAxis.IsLogScale() ? DrawingUtils.Log10Safe(aMinValue) : aMinValue;

		double majorUnit = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMajorUnit()) : catAxis.GetMajorUnit();
		double catMax = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMaxValue()) : catAxis.GetMaxValue();
		double catMin = catAxis.IsLogScale() ? DrawingUtils.Log10Safe(catAxis.GetMinValue()) : catAxis.GetMinValue();
		if (catAxis.GetAxisKind() == AxisKind.Date)
			majorUnit = AxisRenderer.AddDateUnits(AxisScale.Months, catAxis.GetMajorUnitScale(), (int)catAxis.GetMajorUnit(), 0, series.GetChartContext().IsEnabledFlag());

		double range;
		if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
			range = catMax - catMin + majorUnit;
		else
			range = catMax - catMin;

		double pixYunits = SeriesArea.Height / range;
		IList pathPoints = new ArrayList();
		ArrayList points = series.GetPoints().SortedItems();

		//Points from which trendline is to be formed
		for (int n = aTrendLine.GetPeriod() - 1; n < points.Count; n++)
		{
			ChartBuilder point = (ChartBuilder)points[n];
			double movingAvg;
			if (IsEmptyPeriod(n, aTrendLine.GetPeriod(), points, out movingAvg))
				continue;

			double y;
			if (catAxis.IsBetweenCategories() || chart.IsLegendVisible())
				y = (point.GetAngle() - catMin + majorUnit / 2d) * pixYunits;
			else
				y = (point.GetAngle() - catMin) * pixYunits;
			// A category axis that is not reversed places the first categories near the bottom
			// edge.
			if (!catAxis.IsReversed())
				y = SeriesArea.Bottom - y;
			else
				y = SeriesArea.Top + y;

			double x = aYPixelAtZero;
			double dx = (movingAvg - aMinValue) / (valMax - valMin) * SeriesArea.Width;
			if (!valAxis.IsReversed())
				x += dx;
			else
				x -= dx;

			pathPoints.Add(new PointF((float)x, (float)y));
		}

		DrawPolyline(aDrawObj, pathPoints, aTrendLine, false);
	}

	/// <summary>
	/// Averages the window of period points that ends at index, skipping null and locked points and
	/// leaving them out of the divisor. For example, with period 3 and values 2, locked, 6, the sum
	/// is 8, missing is 1 and the average is 4. Callers must keep index at or above period - 1 so
	/// the window does not start before 0.
	/// </summary>
	static private bool IsEmptyPeriod(int index, int period, ArrayList points, out double average)
	{
		double sum = 0d;
		int missing = 0;
		for (int i = index - period + 1; i <= index; i++)
		{
			ChartBuilder point = (ChartBuilder)points[i];
			if (point == null || point.GetLocked())
				missing++;
			else
				sum += point.GetMargin();
		}
		// When every point in the window is missing, it reports true with a zero average instead
		// of dividing by zero.
		if (period == missing)
		{
			average = 0d;
			return true;
		}
		average = sum / (period - missing);
		return false;
	}

	/// <summary>
	/// Computes the trend value at x from the stored coefficients. Linear is slope then intercept.
	/// Logarithmic is the factor on ln x, then the constant. Polynomial puts the highest power
	/// first. Power and exponential store the exponent or rate first and the multiplier second.
	/// Unknown types give 0.
	/// </summary>
	static private double Evaluate(SeriesChartPart trendLine, double x)
	{
		double[] coef = trendLine.GetCoefficients();
		switch (trendLine.GetTrendlineType())
		{
			case ItemValue.Linear:
				return coef[0] * x + coef[1];
			case ItemValue.Logarithmic:
				// Math.Log returns -Infinity for zero and NaN for negative x, and these flow
				// straight into the pixel coordinates.
				return coef[0] * Math.Log(x) + coef[1];
			case ItemValue.Polynomial:
				double sum = 0d;
				for (int i = 0; i < coef.Length; i++)
					sum += coef[i] * Math.Pow(x, (double)(coef.Length - 1 - i));
				return sum;
			case ItemValue.Power:
				// For example, coefficients [2, 3] give 3·x², so x = 2 yields 12.
				return coef[1] * Math.Pow(x, coef[0]);
			case ItemValue.Exponential:
				return coef[1] * Math.Pow(Math.E, coef[0] * x);
			default:
				return 0d;
		}
	}

	/// <summary>
	/// Turns the collected pixel list into an array and draws it only when at least two points
	/// remain. Smooth fits use DrawCurve and moving averages use DrawLines. The pen comes from the
	/// trendline's line style and is disposed when drawing ends.
	/// </summary>
	internal static void DrawPolyline(RenderContext aDrawObj, IList pathPoints, SeriesChartPart trendLine, bool smooth)
	{
		PointF[] points = new PointF[pathPoints.Count];
		// The path points are copied in first, and the helper is then called on them.
		pathPoints.CopyTo(points, 0);
		DrawingUtils.ProcessPoints(points);
		if (points.Length > 1)
		{
			using (LinePen pen = LineDrawer.CreatePen((LineStyle)trendLine.GetChart()))
			{
				if (smooth)
					aDrawObj.DrawCurve(pen, points);
				else
					aDrawObj.DrawLines(pen, points);
			}
		}
	}

	/// <summary>
	/// Collects the (x, y) pairs used for fitting. A point is kept only if it is non-null,
	/// GetLocked is false and GetVisible is false; x comes from GetAngle and y from GetMargin. The
	/// first pass counts how many points pass so the arrays are sized exactly. Both passes must
	/// apply the same rule, or the indexes would run past the arrays or leave trailing zeros.
	/// </summary>
	static internal void GetLimits(ChartSeries ser, SheetComponentSet valAx, out double[] Y, out double[] X)
	{
		EntryCollection9 points = ser.GetPoints();
		int size = points.Count;
		for (int i = 0; i < points.Count; i++)
		{
			ChartBuilder point = points.ItemAt(i);
			if (point == null || point.GetLocked() || point.GetVisible())
				size--;
		}

		Y = new double[size];
		X = new double[size];

		int j = 0;
		for (int i = 0; i < points.Count; i++)
		{
			ChartBuilder point = points.ItemAt(i);
			if (point != null && !point.GetLocked() && !point.GetVisible())
			{
				Y[j] = point.GetMargin();
				X[j] = point.GetAngle();
				j++;
			}
		}
	}

	/// <summary>
	/// Finds the smallest and largest GetAngle among non-null points whose GetVisible is false;
	/// locked points still count here. If no point qualifies, both ends become 0. Both ends are
	/// then widened by the backward and forward periods, so x from 1 to 10 with backward 2 and
	/// forward 3 gives -1 to 13.
	/// </summary>
	static private void GetXRange(ChartSeries ser, SeriesChartPart trendLine, out double min, out double max)
	{
		min = int.MaxValue;
		max = int.MinValue;
		EntryCollection9 points = ser.GetPoints();
		bool first = true;
		for (int i = 0; i < points.Count; i++)
		{
			if (points[i] != null && !points[i].GetVisible())
			{
				double x = points[i].GetAngle();
				// The first qualifying point overwrites the int sentinels, so they never reach the
				// result when any point exists.
				if (first)
				{
					min = x;
					max = x;
					first = false;
				}
				if (x < min)
					min = x;
				if (x > max)
					max = x;
			}
		}
		if (first)
		{
			min = 0d;
			max = 0d;
		}
		min = min - trendLine.GetBackward();
		max = max + trendLine.GetForward();
	}

	/// <summary>
	/// Returns false for a null array or for any NaN entry. Empty arrays and infinite entries pass.
	/// </summary>
	internal static bool ValidValues(double[] Y)
	{
		if (Y == null)
		{
			return false;
		}

		foreach (double x in Y)
		{
			if (double.IsNaN(x))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Builds a one-column design matrix from X. With IsForced, iYat0 is subtracted from every Y in
	/// place, which changes the caller's array, before SolveForced runs. iYat0 is then written back
	/// as the last coefficient, so Evaluate treats it as the intercept. For example, iYat0 5 turns
	/// Y [7, 9] into [2, 4].
	/// </summary>
	internal static double[] CalculateLinear(double[] Y, double[] X, bool IsForced, double iYat0, out double RSquared)
	{
		double[][] Arg = new double[Y.Length][];
		for (int i = 0; i < Y.Length; i++)
		{
			Arg[i] = new double[] { X[i] };
		}
		object[][] coef = null;
		if (IsForced)
		{
			for (int i = 0; i < Y.Length; i++)
			{
				Y[i] = Y[i] - iYat0;
			}
			coef = RegressionSolver.SolveForced(Y, Arg);
		}
		else
		{
			coef = RegressionSolver.Solve(Y, Arg);
		}
		// coef[0] holds the fitted coefficients and coef[2][0] holds the R-squared.
		double[] c = new double[(int)coef[0].Length];
		for (int i = 0; i < c.Length; i++)
		{
			c[i] = (double)coef[0][i];
			if (i == c.Length - 1 && IsForced)
			{
				c[i] = iYat0;
			}
		}
		RSquared = (double)coef[2][0];
		return c;
	}

	/// <summary>
	/// Lowers the order to the point count minus one, so order 4 with 3 points becomes 2. Each
	/// design row is x, x², and so on up to x^order, so x = 2 at order 3 gives [2, 4, 8]. The
	/// forced-intercept handling matches CalculateLinear.
	/// </summary>
	internal static double[] CalculatePolynomial(double[] Y, double[] X,
		int order, bool IsForced, double iYat0, out double RSquared)
	{
		double[][] Arg = new double[Y.Length][];
		if (order > (Y.Length - 1))
		{
			order = Y.Length - 1;
		}

		for (int i = 0; i < Y.Length; i++)
		{
			Arg[i] = new double[order];
			Arg[i][0] = X[i];
			for (int j = 1; j < order; j++)
				Arg[i][j] = X[i] * Arg[i][j - 1];
		}
		object[][] coef = null;
		if (IsForced)
		{
			for (int i = 0; i < Y.Length; i++)
			{
				Y[i] = Y[i] - iYat0;
			}
			coef = RegressionSolver.SolveForced(Y, Arg);
		}
		else
		{
			coef = RegressionSolver.Solve(Y, Arg);
		}
		double[] c = new double[(int)coef[0].Length];
		for (int i = 0; i < c.Length; i++)
		{
			c[i] = (double)coef[0][i];
			if (i == c.Length - 1 && IsForced)
			{
				c[i] = iYat0;
			}
		}

		RSquared = (double)coef[2][0];
		return c;
	}

	/// <summary>
	/// Fits ln y = b·ln x + ln a by overwriting both arrays with natural logs and reusing the
	/// linear fit. c[0] becomes b, and exponentiating c[1] recovers a. Data from y = 3x² therefore
	/// yields [2, 3]. Zero or negative inputs become -Infinity or NaN before the fit.
	/// </summary>
	internal static double[] CalculatePower(double[] Y, double[] X, out double RSquared)
	{
		for (int i = 0; i < Y.Length; i++)
		{
			Y[i] = Math.Log(Y[i]);
			X[i] = Math.Log(X[i]);
		}

		double[] c = CalculateLinear(Y, X, false, 0, out RSquared);
		c[1] = Math.Exp(c[1]);

		return c;
	}

	/// <summary>
	/// Fits y = m·ln x + c by logging X in place and running a linear fit, so the coefficient order
	/// is the factor on ln x, then the constant.
	/// </summary>
	internal static double[] CalculateLogarithmic(double[] Y, double[] X, out double RSquared)
	{
		for (int i = 0; i < Y.Length; i++)
		{
			X[i] = Math.Log(X[i]);
		}
		return CalculateLinear(Y, X, false, 0, out RSquared);
	}

	/// <summary>
	/// Fits ln y = k·x + ln a by logging Y in place. A forced intercept is moved into log space for
	/// the solve and then stored as it was given. Unforced, the constant is exponentiated back, so
	/// data from y = 2e^(0.5x) yields [0.5, 2].
	/// </summary>
	internal static double[] CalculateExponential(double[] Y, double[] X,
		bool IsForced, double iYat0, out double RSquared)
	{
		for (int i = 0; i < Y.Length; i++)
		{
			Y[i] = Math.Log(Y[i]);
		}
		double forceCoef = 0.0;
		if (IsForced)
		{
			forceCoef = Math.Log(iYat0);
		}

		double[] coef;
		coef = CalculateLinear(Y, X, IsForced, forceCoef, out RSquared);

		if (IsForced)
		{
			coef[1] = iYat0;
		}
		else
		{
			coef[1] = Math.Exp(coef[1]);
		}

		return coef;
	}

	/// <summary>
	/// For each visible trendline with valid coefficients, places its label next to EndPoint. With
	/// no custom text, it builds the equation and R-squared from formatted coefficients and
	/// StringTable pieces, sets the label text, sizes and positions the box, and draws each part
	/// itself. With custom text, it lays out rich or plain text at the same anchor instead.
	/// </summary>
	internal static void DrawTrendlineEquations(RenderContext aDrawObj, ChartSeries series)
	{
		// For the three bar chart types, the label goes below the end point rather than to its
		// left.
		bool isBar = false;
		if (series.GetChartType() == ChartType2.Bar || series.GetChartType() == ChartType2.BarStacked || series.GetChartType() == ChartType2.Bar100PercentStacked)
			isBar = true;

		for (int n = 0; n < series.GetTrendlines().Count; n++)
		{
			SeriesChartPart trndLine = series.GetTrendlines().Get(n);
			if (trndLine.IsHidden() || !ValidValues(trndLine.GetCoefficients()))
				continue;

			string text = null;
			if (trndLine.GetDataLabels().GetText() == null)
			{
				ArrayList equationParts = new ArrayList();
				ArrayList rSquaredParts = new ArrayList();
				if (trndLine.DisplayEquation())
				{
					double[] coef = trndLine.GetCoefficients();
					// coefText holds absolute values, and each sign piece is appended separately
					// by checking coef.
					string[] coefText = FormatCoefficients(series.GetChartContext(), trndLine.GetCoefficients(), trndLine);
					switch (trndLine.GetTrendlineType())
					{
						case ItemValue.Linear:
							text = StringTable.Get(-300959346);
							// Linear: a sign piece goes before the slope only when the slope is
							// negative. A slope of magnitude 1 gets no number before the piece
							// that follows it. The constant term is omitted when zero; otherwise a
							// piece chosen by its sign precedes its magnitude.
							if (coef[0] < 0d)
								text += StringTable.Get(-300959237);
							if (Math.Abs(coef[0]) == 1d)
								text += StringTable.Get(-301208323);
							else
								text = text + coefText[0] + StringTable.Get(-301208323);
							if (coef[1] != 0d)
							{
								if (coef[1] > 0d)
									text += StringTable.Get(-300959246);
								else if (coef[1] < 0d)
									text += StringTable.Get(-301173494);
								text += coefText[1];
							}
							equationParts.Add(text);
							break;
						// Exponential gives two parts: the multiplier coef[1] first, then the rate
						// coef[0]. The second part is later drawn in the small, raised font.
						case ItemValue.Exponential:
							text = StringTable.Get(-300959346);
							if (coef[1] < 0d)
								text += StringTable.Get(-300959237);
							if (Math.Abs(coef[1]) == 1d)
								text += StringTable.Get(-301416139);
							else
								text = text + coefText[1] + StringTable.Get(-301416139);
							equationParts.Add(text);
							text = string.Empty;
							if (coef[0] < 0d)
								text += StringTable.Get(-300959237);
							if (Math.Abs(coef[0]) == 1d)
								text += StringTable.Get(-301208323);
							else
								text = text + coefText[0] + StringTable.Get(-301208323);
							equationParts.Add(text);
							break;
						// Logarithmic follows the linear layout, except that a slope with a
						// magnitude other than 1 is followed by a different StringTable piece.
						case ItemValue.Logarithmic:
							text = StringTable.Get(-300959346);
							if (coef[0] < 0d)
								text += StringTable.Get(-300959237);
							if (Math.Abs(coef[0]) == 1d)
								text += StringTable.Get(-301208323);
							else
								text = text + coefText[0] + StringTable.Get(-300959256);
							if (coef[1] != 0d)
							{
								if (coef[1] > 0d)
									text += StringTable.Get(-300959246);
								else if (coef[1] < 0d)
									text += StringTable.Get(-301173494);
								text += coefText[1];
							}
							equationParts.Add(text);
							break;
						// Polynomial: when coef[0] is nonzero, its text and a further StringTable
						// piece become parts 0 and 1, and the terms for coef[1] and coef[2] form
						// the last part. Only coef[0] through coef[2] are read.
						case ItemValue.Polynomial:
							text = StringTable.Get(-300959346);
							if (coef[0] != 0d)
							{
								if (coef[0] < 0d)
									text += StringTable.Get(-300959237);
								if (Math.Abs(coef[0]) == 1d)
									text += StringTable.Get(-301208323);
								else
									text = text + coefText[0] + StringTable.Get(-301208323);
								equationParts.Add(text);
								equationParts.Add(StringTable.Get(-301377800));
							}
							text = string.Empty;
							if (coef[1] != 0d)
							{
								if (coef[1] < 0d)
									text += StringTable.Get(-301173494);
								else
									text += StringTable.Get(-300959246);
								if (Math.Abs(coef[1]) == 1d)
									text += StringTable.Get(-301208323);
								else
									text = text + coefText[1] + StringTable.Get(-301208323);
							}
							if (coef.Length > 2 && coef[2] != 0d)
							{
								if (coef[2] > 0d)
									text += StringTable.Get(-300959246);
								else if (coef[2] < 0d)
									text += StringTable.Get(-301173494);
								text += coefText[2];
							}
							equationParts.Add(text);
							break;
						// Power gives two parts: the multiplier coef[1] at full size, then the
						// exponent coef[0], which is drawn small and raised.
						case ItemValue.Power:
							text = StringTable.Get(-300959346);
							if (coef[1] < 0d)
								text += StringTable.Get(-300959237);
							if (Math.Abs(coef[1]) == 1d)
								text += StringTable.Get(-301208323);
							else
								text = text + coefText[1] + StringTable.Get(-301208323);
							equationParts.Add(text);
							text = string.Empty;
							if (coef[0] < 0d)
								text += StringTable.Get(-300959237);
							text += coefText[0];
							equationParts.Add(text);
							break;
					}
				}

				// R-squared always yields exactly three parts: a leading piece, a piece drawn
				// small and raised, and the formatted value.
				if (trndLine.DisplayRSquared())
				{
					text = string.Empty;
					text += StringTable.Get(-300959260);
					rSquaredParts.Add(text);
					rSquaredParts.Add(StringTable.Get(-301377800));
					bool isGeneral = true;
					// The label's own number format is used unless it is empty or matches a stored
					// string case-insensitively. In those cases general handling applies, with
					// zero-trimming, as in FormatCoefficients.
					string format = StringTable.Get(-300959268);
					if (trndLine.GetDataLabels().GetNumberFormat() != string.Empty)
					{
						format = trndLine.GetDataLabels().GetNumberFormat();
						isGeneral = false;
						if (format.ToLower().Equals(StringTable.Get(-301253118)))
						{
							format = StringTable.Get(-300959268);
							isGeneral = true;
						}
					}
					text = StringTable.Get(-301137759);
					string value = ValueFormatter.Format(series.GetChartContext().GetPrintSettings(), (object)trndLine.GetRSquared(), format);
					if (isGeneral)
					{
						// Under general handling, a value that parses back as zero is re-formatted
						// with NumberFormatter and split on 'E'. Only the mantissa is trimmed
						// before it is rejoined with a StringTable piece. Any other value just
						// loses its trailing zeros.
						if (DrawingUtils.ParseNumber(value, series.GetChartContext().GetPrintSettings()) == 0d)
						{
							value = NumberFormatter.Format(trndLine.GetRSquared(), StringTable.Get(-301414974));
							string[] parts = value.Split(new char[] { 'E' });
							if (parts.Length > 1)
							{
								value = TrimTrailingZeros(parts[0]) + StringTable.Get(-301416156);
								for (int k = 1; k < parts.Length; k++)
									value += parts[k];
							}
						}
						else
						{
							value = TrimTrailingZeros(value);
						}
					}
					text += value;
					rSquaredParts.Add(text);
				}

				// The concatenated strings become the label's plain text through SetText. The
				// drawing code below still works part by part.
				string equation = string.Empty;
				for (int k = 0; k < equationParts.Count; k++)
					equation += (string)equationParts[k];
				string rSquared = string.Empty;
				for (int k = 0; k < rSquaredParts.Count; k++)
					rSquared += (string)rSquaredParts[k];

				if (equation != string.Empty || rSquared != string.Empty)
				{
					ChartLabel label = trndLine.GetAnchor();
					label.SetText(equation + StringTable.Get(-301373166) + rSquared);
					// smallFont is 70% of the label font size and is used only for the raised
					// middle parts. It is disposed along with the brush at the end of this block.
					Font smallFont = new Font(label.GetFontInfo().GetFont().FontFamily, label.GetFontInfo().GetFont().Size * 0.7f);
					SolidBrush fontBrush = new SolidBrush(label.GetShape().GetFontColor());

					SizeF equationSize = new SizeF(0f, 0f);
					if (equationParts.Count > 0)
					{
						// A one-part equation is measured whole. With more parts, the widths are
						// added up, and the height comes only from the first, full-size part.
						if (equationParts.Count == 1)
						{
							equationSize = TextMeasurer2.MeasureTextUnbounded(aDrawObj, equation, label.GetFontInfo().GetFont());
						}
						else
						{
							string part = (string)equationParts[0];
							SizeF size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetFontInfo().GetFont());
							equationSize.Width += size.Width;
							equationSize.Height += size.Height;
							part = (string)equationParts[1];
							size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, smallFont);
							equationSize.Width += size.Width;
							if (equationParts.Count > 2)
							{
								part = (string)equationParts[2];
								size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetFontInfo().GetFont());
								equationSize.Width += size.Width;
							}
						}
					}

					SizeF rSquaredSize = new SizeF(0f, 0f);
					if (rSquaredParts.Count > 0)
					{
						string part = (string)rSquaredParts[0];
						SizeF size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetFontInfo().GetFont());
						rSquaredSize.Width += size.Width;
						rSquaredSize.Height += size.Height;
						part = (string)rSquaredParts[1];
						size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, smallFont);
						rSquaredSize.Width += size.Width;
						part = (string)rSquaredParts[2];
						size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetFontInfo().GetFont());
						rSquaredSize.Width += size.Width;
					}

					// The shift is a quarter of the line height, and a block with a raised part
					// grows by that amount. A height of 16 gives a shift of 4 and a block height
					// of 20.
					float equationShift = equationSize.Height / 4f;
					if (equationParts.Count > 1)
						equationSize.Height += equationShift;
					float rSquaredShift = rSquaredSize.Height / 4f;
					if (rSquaredParts.Count > 1)
						rSquaredSize.Height += rSquaredShift;

					float width = equationSize.Width > rSquaredSize.Width ? equationSize.Width : rSquaredSize.Width;
					float height = equationSize.Height + rSquaredSize.Height;
					// The box sits 8 pixels left of EndPoint and is centred on it vertically. For
					// bar charts it is centred horizontally and placed 10 pixels below.
					RectangleF bounds = new RectangleF(trndLine.EndPoint.X - width - 8f, trndLine.EndPoint.Y - height / 2f, width, height);
					if (isBar)
						bounds = new RectangleF(trndLine.EndPoint.X - width / 2f, trndLine.EndPoint.Y + 10f, width, height);
					label.GetShape().Bounds = Rectangle.Round(bounds);
					label.GetShape().Layout();

					// After Layout, the actual box is normalized and clamped to the trendline
					// source's bounds. The border and area frame extend 2 pixels past it
					// horizontally and 4 pixels vertically.
					RectangleF textRect = RectangleHelper.Normalize(RectangleHelper.ToRectangleF(label.GetShape().ActualBounds));
					CellRenderer.ClampRectToBounds(ref textRect, trndLine.GetSource());
					RectangleF frame = RectangleHelper.ToRectangleF(textRect);
					frame.Inflate(2f, 4f);
					label.GetShape().GetBorder().SetBounds(frame);
					label.GetShape().GetArea().SetBounds(frame);

					PointF location = textRect.Location;
					float equationIndent = 0f;
					float rSquaredIndent = 0f;
					// The narrower line is indented by half the width difference so it centres
					// under the wider one. For example, widths 120 and 80 give an R-squared indent
					// of 20.
					if (equationSize.Width > rSquaredSize.Width)
						rSquaredIndent = (equationSize.Width - rSquaredSize.Width) / 2f;
					else
						equationIndent = (rSquaredSize.Width - equationSize.Width) / 2f;

					if (equationParts.Count > 0)
					{
						if (equationParts.Count == 1)
						{
							aDrawObj.DrawString(equation, label.GetShape().GetFont(), fontBrush, location);
						}
						else
						{
							// Parts 0 and 2 are drawn shift pixels lower than part 1. Y moves down
							// for the first part, back up for the small middle part, and down
							// again for the last part.
							location.X += equationIndent;
							location.Y += equationShift;
							string part = (string)equationParts[0];
							aDrawObj.DrawString(part, label.GetShape().GetFont(), fontBrush, location);
							SizeF size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetShape().GetFont());
							location.X += size.Width;
							location.Y -= equationShift;
							part = (string)equationParts[1];
							aDrawObj.DrawString(part, smallFont, fontBrush, location);
							if (equationParts.Count > 2)
							{
								size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, smallFont);
								location.X += size.Width;
								location.Y += equationShift;
								part = (string)equationParts[2];
								aDrawObj.DrawString(part, label.GetShape().GetFont(), fontBrush, location);
							}
						}
					}

					if (rSquaredParts.Count > 0)
					{
						location.X = textRect.X;
						// The R-squared line starts below the full equation height, which already
						// includes its shift.
						location.Y = textRect.Y + equationSize.Height;
						location.X += rSquaredIndent;
						location.Y += rSquaredShift;
						string part = (string)rSquaredParts[0];
						aDrawObj.DrawString(part, label.GetShape().GetFont(), fontBrush, location);
						SizeF size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, label.GetShape().GetFont());
						location.X += size.Width;
						location.Y -= rSquaredShift;
						part = (string)rSquaredParts[1];
						aDrawObj.DrawString(part, smallFont, fontBrush, location);
						if (rSquaredParts.Count > 2)
						{
							size = TextMeasurer2.MeasureTextUnbounded(aDrawObj, part, smallFont);
							location.X += size.Width;
							location.Y += rSquaredShift;
							part = (string)rSquaredParts[2];
							aDrawObj.DrawString(part, label.GetShape().GetFont(), fontBrush, location);
						}
					}
					fontBrush.Dispose();
					smallFont.Dispose();
				}
			}
			else
			{
				// Custom label text takes priority over any generated equation.
				text = trndLine.GetDataLabels().GetText();
				if (trndLine.GetAnchor().HasRichText())
				{
					ChartLabel label = trndLine.GetAnchor();
					// For rich text, the box size comes from the shape's width and height, using
					// the same anchor rule. The text rectangle takes its width from GetWidth and
					// its other values from ActualBounds.
					Size size = new Size(label.GetShape().GetWidth(), label.GetShape().GetHeight());
					Rectangle rect = new Rectangle((int)trndLine.EndPoint.X - size.Width - 8, (int)trndLine.EndPoint.Y - size.Height / 2, size.Width, size.Height);
					if (isBar)
						rect = new Rectangle((int)trndLine.EndPoint.X - size.Width / 2, (int)trndLine.EndPoint.Y + 10, size.Width, size.Height);
					label.GetShape().Bounds = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
					label.GetShape().Layout();
					RectangleF textRect = new RectangleF((float)label.GetShape().ActualBounds.X, (float)label.GetShape().ActualBounds.Y, (float)label.GetShape().GetWidth(), (float)label.GetShape().ActualBounds.Height);
					DrawRichLabel(aDrawObj, textRect, label);
				}
				else if (text != string.Empty)
				{
					// Plain custom text is measured within the source element's size, using the
					// label's rotation and alignment. The result is clamped, framed 4 pixels
					// taller on each side, and drawn rotated. Empty text draws nothing.
					ChartLabel label = trndLine.GetAnchor();
					SizeF area = new SizeF((float)((ChartElement)trndLine.GetSource()).Width, (float)((ChartElement)trndLine.GetSource()).Height);
					Size size = TextMeasurer2.MeasureText(aDrawObj, text, label.GetRotation(), label.GetShape().GetFont(), area, label.GetHorizontalAlignment(), label.GetVerticalAlignment(), label.GetShape().GetSettings().IsEnabled());
					Rectangle rect = new Rectangle((int)trndLine.EndPoint.X - size.Width - 8, (int)trndLine.EndPoint.Y - size.Height / 2, size.Width, size.Height);
					if (isBar)
						rect = new Rectangle((int)trndLine.EndPoint.X - size.Width / 2, (int)trndLine.EndPoint.Y + 10, size.Width, size.Height);
					label.GetShape().Bounds = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
					label.GetShape().Layout();
					RectangleF textRect = new RectangleF((float)label.GetShape().ActualBounds.X, (float)label.GetShape().ActualBounds.Y, (float)label.GetShape().ActualBounds.Width, (float)label.GetShape().ActualBounds.Height);
					CellRenderer.ClampRectToBounds(ref textRect, trndLine.GetSource());
					RectangleF frame = textRect;
					frame.Inflate(0f, 4f);
					label.GetShape().GetBorder().SetBounds(frame);
					label.GetShape().GetArea().SetBounds(frame);
					CellRenderer.DrawRotatedText(aDrawObj, label, Rectangle.Round(textRect), text, label.GetRotation(), label.GetShape().GetFont(), label.GetShape().GetFontColor(), label.GetHorizontalAlignment(), label.GetVerticalAlignment());
				}
			}
		}
	}

	/// <summary>
	/// Converts the label's horizontal and vertical alignment into a PenStyle. CharacterClass then
	/// draws the rich text inside bounds, using the label's font, direction, text options and
	/// warning callback.
	/// </summary>
	static private void DrawRichLabel(RenderContext aDrawObj, RectangleF bounds, ChartLabel label)
	{
		PenStyle format = new PenStyle();
		format.SetAlignment(TextMeasurer2.ToStringAlignment(label.GetHorizontalAlignment()));
		format.SetLineAlignment(TextMeasurer2.ToStringAlignment(label.GetVerticalAlignment()));
		new CharacterClass(bounds, format, label.GetRichText(), label.GetShape().GetFont(), label.GetTextDirection(), true)
		{
			TextOptions = (object)label.GetFontInfo().GetTextOptions() as TextOptions,
			WarningCallback = label.GetShape().GetSettings().GetOptions().WarningCallback
		}.Draw(aDrawObj, label.GetShape().GetSettings().IsEnabled());
	}

	/// <summary>
	/// Returns one string per coefficient, formatted from its absolute value because callers add
	/// the signs. Under general handling, values that format to zero and values of at least 1e6 get
	/// separate NumberFormatter formats, with only the mantissa before 'E' trimmed. All others just
	/// lose trailing zeros. Custom formats are kept as ValueFormatter returns them.
	/// </summary>
	static private string[] FormatCoefficients(ChartContext2 chart, double[] coef, SeriesChartPart trendLine)
	{
		bool isGeneral = true;
		string format = StringTable.Get(-300959268);
		if (trendLine.GetDataLabels().GetNumberFormat() != string.Empty)
		{
			format = trendLine.GetDataLabels().GetNumberFormat();
			isGeneral = false;
			// Matching this stored string case-insensitively is treated like having no number
			// format at all.
			if (format.ToLower().Equals(StringTable.Get(-301253118)))
			{
				format = StringTable.Get(-300959268);
				isGeneral = true;
			}
		}

		string[] result = new string[coef.Length];
		for (int i = 0; i < coef.Length; i++)
		{
			result[i] = ValueFormatter.Format(chart.GetPrintSettings(), (object)Math.Abs(coef[i]), format);
			if (isGeneral)
			{
				double value = DrawingUtils.ParseNumber(result[i], chart.GetPrintSettings());
				if (value == 0d)
				{
					result[i] = NumberFormatter.Format(Math.Abs(coef[i]), StringTable.Get(-301414974));
					string[] parts = result[i].Split(new char[] { 'E' });
					if (parts.Length > 1)
					{
						result[i] = TrimTrailingZeros(parts[0]) + StringTable.Get(-301416156);
						for (int k = 1; k < parts.Length; k++)
							result[i] += parts[k];
					}
				}
				else if (Math.Abs(value) >= 1e+06)
				{
					result[i] = NumberFormatter.Format(Math.Abs(coef[i]), StringTable.Get(-300959281));
					string[] parts = result[i].Split(new char[] { 'E' });
					if (parts.Length > 1)
					{
						result[i] = TrimTrailingZeros(parts[0]) + StringTable.Get(-301416156);
						for (int k = 1; k < parts.Length; k++)
							result[i] += parts[k];
					}
				}
				else
				{
					result[i] = TrimTrailingZeros(result[i]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Strips trailing zeros after the current culture's decimal separator, and the separator too
	/// if nothing follows it. Text without a separator is returned unchanged, so "100" keeps its
	/// zeros. With '.', "1.2500" becomes "1.25" and "0.00" becomes "0". Null or empty input gives
	/// an empty string.
	/// </summary>
	static private string TrimTrailingZeros(string text)
	{
		if (text == null || text == string.Empty)
			return string.Empty;

		char separator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		if (text.IndexOf(separator) < 0)
			return text;

		int end = text.Length - 1;
		// The scan stops at the separator at the latest, because the check above guarantees one
		// exists, so end never drops below zero.
		while (text[end] == '0')
			end--;
		if (text[end] == separator)
			end--;
		return text.Substring(0, end + 1);
	}
}
