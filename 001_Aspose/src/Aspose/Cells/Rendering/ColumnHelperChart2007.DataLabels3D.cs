/*
 * Draws 3D line series on a date-scaled category axis and positions data labels for 3D column,
 * stacked column, line and area charts, all in screen coordinates taken from the chart's walls
 * rectangle. RenderTimeLine3Ds walks every series and point, draws each series through
 * RenderLine3D, and returns label entries of the four-element layout that
 * RenderDataLabelsForLine3D reads. Each RenderDataLabelsFor* method reads its own entry layout,
 * then sizes, places and draws each label and its optional leader line. Every position helper ends
 * in GetOneColumn3DPoint, which projects a corner of a floor rectangle centred on the walls using
 * the chart's rotation and elevation. RenderShape3D picks a bar shape and its taper, and
 * AddShapeToList keeps a column parameter list in sorted order.
 */
namespace Aspose.Cells.Rendering
{
	using Aspose.Cells;
	using Aspose.Cells.Charts;
	using System;
	using System.Collections;
	using Aspose.Cells.Collections;

	
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;
	

	/// <summary>
	/// This is artifact tool for rendering chart.
	/// </summary>
	partial struct ColumnHelperChart2007
	{
		
		/// <summary>
		/// Builds and draws the 3D line for each series when the category axis is a time scale, so
		/// a point's x comes from its date's distance from the axis minimum rather than from its
		/// position in the list. Each plotted point also adds an entry {series index, point order,
		/// near point, far point} to the returned list; skipped points add nothing.
		/// </summary>
		private static System.Collections.ArrayList RenderTimeLine3Ds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt)
		{
			SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
			int nseries = seriesCollection.Count;

			AxisRender2007 valueAxis = chart.ValueAxisInternal;
			AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
			AxisRender2007 seriesAxis = chart.SeriesAxisInternal;

			// Rotation-independent depth settings are turned into fractions, e.g. DepthPercent 100
			// becomes 1.0 and GapDepth 150 becomes 1.5.
			float depthPercent = (float)chart.DepthPercent / 100;
			float gapDepthPercent = (float)chart.GapDepth / 100;

			//Collect the paramaters of dataLabels.
			ArrayList paramOfDataLabels = new ArrayList();

			TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
			int minValue = (int)categoryAxis.MinValue;
			int maxValue = (int)categoryAxis.MaxValue;
			int baseUnitCount = 0;
			// A data table forces the between-categories layout, so points sit in the middle of an
			// interval rather than on a tick mark.
			bool isCategoryBetween = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
			if (isCategoryBetween)
			{
				// The extra unit gives the last date an interval of its own. For example, if
				// GetCountOfbaseUnit returns 10, there are 11 intervals across the walls.
				baseUnitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxValue, minValue, chart.IsDate1904) + 1;
			}
			else
			{
				baseUnitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxValue, minValue, chart.IsDate1904);
				// On tick marks a single date would give zero intervals; the minimum of 1 keeps
				// the division below finite.
				if (baseUnitCount == 0)
				{
					baseUnitCount = 1;
				}
			}
			// Example: walls 550 wide with 11 intervals gives intervalWidth 50.
			float intervalWidth = chart.WallsInternal.Width / baseUnitCount;

			// On a logarithmic axis the limits, the crossing value and each point value must all
			// be in log space, so that the ratio used for y below is linear.
			double maxLimitValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
			double minLimitValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;

			categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

			//所有的系列是按照创建的顺序从底向上或者从左往右在绘制。
			//数据顺序是否要反转，那么系列顺序也反转一下就可以了.
			float shapeDepth = intervalWidth * depthPercent / (1 + gapDepthPercent);

			// Holds one series' entries at a time, either {point, two line ends} or null; it is
			// cleared after each series is drawn.
			ArrayList singles = new ArrayList();

			System.Collections.IList colSeries = seriesCollection.GetSeriesByOrder();

			// The category labels are converted to integer date serials, using the workbook's 1904
			// setting, so they can be counted in base units.
			IntArrayList paraLabels = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			
			int countOfData = paraLabels.Count;
			// The two branches differ only in the order in which series and points are visited. A
			// rotation outside 0 to 359 matches neither branch, so nothing is drawn and the list
			// comes back empty.
			if ((chart.Rotation >= 0 && chart.Rotation < 90)
				|| (chart.Rotation >= 180 && chart.Rotation < 270))
			{
				for (int k = 0; k < colSeries.Count; k++)
				{
					// For rotations from 0 to 89 the series are visited from last to first; from
					// 180 to 269 the second flip restores first-to-last. A reversed series axis
					// flips the order once more.
					int seriesOrder = colSeries.Count - 1 - k;
					if (chart.Rotation >= 180 && chart.Rotation < 270)
					{
						seriesOrder = colSeries.Count - 1 - seriesOrder;
					}
					if (seriesAxis.IsPlotOrderReversed)
					{
						seriesOrder = colSeries.Count - 1 - seriesOrder;
					}
					SeriesRender2007 series = (SeriesRender2007)colSeries[seriesOrder];
					int seriesIndex = series.Index;
					ChartPointCollectionRender2007 points = series.PointsInternal;

					for (int j = 0; j < countOfData; j++)
					{
						int jIndex = j;
						// Between 180 and 269 degrees the points are also visited from the last
						// date to the first.
						if (chart.Rotation >= 180 && chart.Rotation < 270)
						{
							jIndex = countOfData - 1 - jIndex;
						}
						int catLabel = paraLabels[jIndex];
						
						catLabel = AxisHelperChart2007.FormatDateTime(baseUnit, catLabel, chart.IsDate1904);
						// Counts whole base units between the axis minimum and this (normalised)
						// date to find its interval. Example: interval 3 with width 50 puts the
						// tick 150 pixels right of the walls' left edge.
						int intervalIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, catLabel, (int)categoryAxis.MinValue, chart.IsDate1904);
						float tickMarkX = (float)(intervalWidth * intervalIndex);

						//Calculate X.
						float intervalX = chart.WallsInternal.X + tickMarkX;
						if (isCategoryBetween)
						{
							// Between categories the point moves to the centre of its interval,
							// e.g. 150 + 25 = 175.
							intervalX += intervalWidth / 2;
						}

						//Calculate Y.
						int orderL = jIndex;
						if (categoryAxis.IsPlotOrderReversed)
						{
							// The date comes from jIndex, but with a reversed category axis the
							// value is read from the mirrored point, so the data runs the other
							// way along the same dates.
							orderL = countOfData - 1 - jIndex;
						}
						ChartPointRender2007 pt = points.getInternalChartPoint(orderL);
						if (pt != null && !pt.NotPlotted)
						{
							double limitValue = valueAxis.GetLimitYValue(pt.YValue);
							// Pixel offset from the category axis line, where negative means up.
							// Example: crossing 0, value 25, limits 0 to 100 and walls height 400
							// give (0 - 25) / 100 * 400 = -100.
							float temp = (float)((categoryAxisCrossAt - limitValue) / (maxLimitValue - minLimitValue) * chart.WallsInternal.Height);
							//测试知道：如果值轴是逆序的，那么y取反.
							if (valueAxis.IsPlotOrderReversed)
							{
								temp = -temp;
							}

							// The series index is turned into a 1-based slot for GetLine3DPoints,
							// which uses it to pick this series' band within the walls depth.
							singles.Add(new object[] { pt, ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, temp, intervalX,
								shapeDepth, seriesIndex + 1, colSeries.Count) });
							// Depth 0 gives the point exactly at (intervalX, y). A depth of
							// shapeDepth gives a point moved by that depth's projection, and these
							// two become the label's anchor and leader-line end.
							PointF pfBegin = GetDataLabelRectLeaderline(chart, intervalX, 0, categoryAxisY + temp);
							PointF pfEnd = GetDataLabelRectLeaderline(chart, intervalX, shapeDepth, categoryAxisY + temp);
							paramOfDataLabels.Add(new object[] { seriesIndex, orderL, pfBegin, pfEnd });
						}
						else
						{
							// A null keeps the point's place in the sequence, so that RenderLine3D
							// can see the gap.
							singles.Add(null);
						}
					}

					// Each series is drawn as soon as its points are gathered, so series are
					// painted in the order chosen above.
					ColumnHelperChart2007.RenderLine3D(g, chart, singles);
					singles.Clear();
				}
			}
			else if ((chart.Rotation >= 90 && chart.Rotation < 180)
				|| (chart.Rotation >= 270 && chart.Rotation < 360))
			{
				for (int k = 0; k < colSeries.Count; k++)
				{
					// Here the visiting order is the reverse of the first branch: from 90 to 179
					// degrees the series go first to last, and from 270 to 359 they go last to
					// first.
					int seriesOrder = k;
					if (chart.Rotation >= 270 && chart.Rotation < 360)
					{
						seriesOrder = colSeries.Count - 1 - seriesOrder;
					}
					if (seriesAxis.IsPlotOrderReversed)
					{
						seriesOrder = colSeries.Count - 1 - seriesOrder;
					}
					SeriesRender2007 series = (SeriesRender2007)colSeries[seriesOrder];
					int seriesIndex = series.Index;
					ChartPointCollectionRender2007 points = series.PointsInternal;

					for (int j = 0; j < countOfData; j++)
					{
						int jIndex = j;
						if (chart.Rotation >= 270 && chart.Rotation < 360)
						{
							jIndex = countOfData - 1 - jIndex;
						}
						//Calculate X.
						int catLabel = paraLabels[jIndex];

						catLabel = AxisHelperChart2007.FormatDateTime(baseUnit, catLabel, chart.IsDate1904);
						int intervalIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, catLabel, (int)categoryAxis.MinValue, chart.IsDate1904);

						float tickMarkX = (float)(intervalWidth * intervalIndex);
						//Calculate X.
						float intervalX = chart.WallsInternal.X + tickMarkX;
						if (isCategoryBetween)
						{
							intervalX += intervalWidth / 2;
						}
						//Calculate Y.
						int orderL = jIndex;
						if (categoryAxis.IsPlotOrderReversed)
						{
							orderL = countOfData - 1 - jIndex;
						}
						ChartPointRender2007 pt = points.getInternalChartPoint(orderL);
						if (pt != null && !pt.NotPlotted)
						{
							double limitValue = valueAxis.GetLimitYValue(pt.YValue);
							float temp = (float)((categoryAxisCrossAt - limitValue) / (maxLimitValue - minLimitValue) * chart.WallsInternal.Height);
							//if valueAxis is inverted, so y is inverted
							if (valueAxis.IsPlotOrderReversed)
							{
								temp = -temp;
							}

							singles.Add(new object[] { pt, GetLine3DPoints(g, chart, categoryAxisY, temp, intervalX,
								shapeDepth, seriesIndex + 1, colSeries.Count) });

							PointF leaderLinePb = GetDataLabelRectLeaderline(chart, intervalX, 0, categoryAxisY + temp);
							PointF leaderLinePe = GetDataLabelRectLeaderline(chart, intervalX, shapeDepth, categoryAxisY + temp);
							paramOfDataLabels.Add(new object[] { seriesIndex, orderL, leaderLinePb, leaderLinePe });

						}
						else
						{
							singles.Add(null);
						}
					}

					ColumnHelperChart2007.RenderLine3D(g, chart, singles);
					singles.Clear();
				}
			}
			return paramOfDataLabels;
		}

		/// <summary>
		/// Inserts aParamOfColumns into paramOfColumns, which is kept sorted by the rounded sum of
		/// its entries 2 and 3. val is the point's original value and is used only to break ties.
		/// An empty list simply receives the entry.
		/// </summary>
		private static void AddShapeToList(double val, object[] aParamOfColumns, ArrayList paramOfColumns, AxisRender2007 valueAxis)
		{
			ChartRender2007 chart = valueAxis.Chart;
			//Determine where the column3D will be inserted.
			int temp = (int)(((float)aParamOfColumns[2]) + ((float)aParamOfColumns[3]) + 0.5);//height
			if (paramOfColumns.Count == 0)
			{
				paramOfColumns.Add(aParamOfColumns);
			}
			else
			{
				for (int j = 0; j < paramOfColumns.Count; j++)
				{
					object[] p = (object[])paramOfColumns[j];
					int temp2 = (int)(((float)p[2]) + ((float)p[3]) + 0.5);
					//Elevation > =0
					if (!(chart.Elevation < 0))
					{
						// With elevation zero or above, the list is in descending order of sum.
						// Example: sums [300, 200] and a new 250 give [300, 250, 200]. A new sum
						// below every existing one is appended by the last-index branch.
						if (temp > temp2)
						{
							paramOfColumns.Insert(j, aParamOfColumns);
							break;
						}
						else if (temp == temp2)
						{
							// On a tie the entry goes before or after the first equal entry found,
							// decided by the value's sign and the axis direction. It is never
							// placed after a later run of equal entries.
							if (valueAxis.IsPlotOrderReversed)
							{
								if (val > 0)//第二个参数是原始值
								{
									paramOfColumns.Insert(j, aParamOfColumns);
									break;
								}
								else
								{
									paramOfColumns.Insert(j + 1, aParamOfColumns);
									break;
								}
							}
							else
							{
								if (val < 0)//第二个参数是原始值
								{
									paramOfColumns.Insert(j, aParamOfColumns);
									break;
								}
								else
								{
									paramOfColumns.Insert(j + 1, aParamOfColumns);
									break;
								}
							}
						}
						else if (j == paramOfColumns.Count - 1)
						{
							paramOfColumns.Add(aParamOfColumns);
							break;
						}
					}
					else
					{
						// With negative elevation the order is ascending, and the tie rule keeps
						// the same structure with the axis test inverted.
						if (temp < temp2)
						{
							paramOfColumns.Insert(j, aParamOfColumns);
							break;
						}
						else if (temp == temp2)
						{
							if (!valueAxis.IsPlotOrderReversed)
							{
								if (val > 0)//第二个参数是原始值
								{
									paramOfColumns.Insert(j, aParamOfColumns);
									break;
								}
								else
								{
									paramOfColumns.Insert(j + 1, aParamOfColumns);
									break;
								}
							}
							else
							{
								if (val < 0)//第二个参数是原始值
								{
									paramOfColumns.Insert(j, aParamOfColumns);
									break;
								}
								else
								{
									paramOfColumns.Insert(j + 1, aParamOfColumns);
									break;
								}
							}
						}
						else if (j == paramOfColumns.Count - 1)
						{
							paramOfColumns.Add(aParamOfColumns);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the anchor point above or below a column's front face at the column's top. valsaVo
		/// is the column's left x; adding half the width moves it to the column centre.
		/// </summary>
		private static PointF GetDataLabelRectCenter(ChartRender2007 chart, float valsaVo, float shapeWidth, float shapeDepth,
			float categoryAxisY, float height, bool isUp)
		{
			float shapeCentreX = shapeWidth / 2;
			float columnPointCentreX;
			float wallsCentreX = chart.WallsInternal.xCenter;
			valsaVo = valsaVo + shapeCentreX;
			PointF point = PointF.Empty;

			// The width is twice the distance to the walls' centre, so the chosen front corner of
			// the centred rectangle lands on the column centre, moved only by half the depth
			// projection. Order 0 is used on the left side and order 1 on the right.
			if (valsaVo <= wallsCentreX)
			{
				//|x1-x2|=2*|x2-x0|
				columnPointCentreX = 2 * (wallsCentreX - valsaVo);
				point = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, columnPointCentreX, shapeDepth, 0);
			}
			else
			{
				//|x1-x2|=2*|x1-x0|
				columnPointCentreX = 2 * (valsaVo - wallsCentreX);
				point = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, columnPointCentreX, shapeDepth, 1);
			}
			// Moves the anchor clear of the label frame's blank margin, upward for labels above
			// the column and downward for labels below it.
			float offset = DataLabelsHelperChart2007.FrameBlank * 2 + 1;
			if (isUp)
			{
				point.Y -= offset;
			}
			else
			{
				point.Y += offset;
			}
			return point;
		}
		/// <summary>
		/// Same corner mapping as GetDataLabelRectCenter, but with x used as given, the y passed in
		/// directly, and no offset. With shapeDepth 0 it returns (x, y) unchanged.
		/// </summary>
		internal static PointF GetDataLabelRectLeaderline(ChartRender2007 chart, float x, float shapeDepth, float y)
		{
			float columnPointCentreX;
			float wallsCentreX = chart.WallsInternal.xCenter;
			if (x <= wallsCentreX)
			{
				//|x1-x2|=2*|x2-x0|
				columnPointCentreX = 2 * (wallsCentreX - x);
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, columnPointCentreX, shapeDepth, 0);
			}
			else
			{
				//|x1-x2|=2*|x1-x0|
				columnPointCentreX = 2 * (x - wallsCentreX);
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, columnPointCentreX, shapeDepth, 1);
			}
		}
		/// <summary>
		/// Gives the anchor at the vertical middle of a stacked segment, on the face visible from
		/// the current rotation.
		/// </summary>
		internal static PointF GetDataLabelRectCenterForStack(ChartRender2007 chart, float valsaVo, float shapeWidth,
			float shapeDepth, float categoryAxisY, float height)
		{
			// Splits the rotation into 45-degree sectors 0 to 8; 8 occurs only at exactly 360. Any
			// other value matches no case and keeps delX 0, the full depth and the front corners.
			int flag = chart.Rotation / 45;
			float delX = 0;
			int orderPt = 0;
			// delX picks the left edge, centre or right edge of the segment. A depth of 0 drops
			// the depth shift, and a non-zero orderPt selects the back corners. Example: rotation
			// 100 falls in sector 2 and gives the segment's right edge with no depth shift.
			switch (flag)
			{
				case 0:
				case 8:
					delX = shapeWidth / 2;
					break;
				case 1:
					delX = shapeWidth;
					shapeDepth = 0;
					break;
				case 2:
					delX = shapeWidth;
					shapeDepth = 0;
					break;
				case 3:
					delX = shapeWidth / 2;
					orderPt = 1;
					break;
				case 4:
					delX = shapeWidth / 2;
					orderPt = 2;
					break;
				case 5:
					delX = 0;
					shapeDepth = 0;
					break;
				case 6:
					delX = 0;
					shapeDepth = 0;
					break;
				case 7:
					delX = shapeWidth / 2;
					break;
			}

			float width;
			float xCenter = chart.WallsInternal.xCenter;
			valsaVo += delX;
			if (valsaVo <= xCenter)
			{
				width = 2 * (xCenter - valsaVo);
				
				// orderPt 1 and 2 both lead to back corner 3 or 2, chosen by which side of the
				// walls' centre the point lies on.
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height / 2, width, shapeDepth, orderPt == 0 ? 0 : 3);
			}
			else
			{
				width = 2 * (valsaVo - xCenter);
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height / 2, width, shapeDepth, orderPt == 0 ? 1 : 2);
			}
		}
		/// <summary>
		/// Reads five-element entries: series index, point order, anchor, a flag for above or
		/// below, and the leader-line start. The i passed to GetDataLabelsSize is the entry's
		/// position in the list.
		/// </summary>
		internal static void RenderDataLabelsForColumn3D(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfDataLabels)
		{
			SeriesCollectionRender2007 nseries = chart.NSeriesInternal;

			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] obj = (object[])paramOfDataLabels[i];
				int indexOfSeries = (int)obj[0];
				int orderOfPoint = (int)obj[1];
				PointF rectCenter = (PointF)obj[2];
				bool isUp = (bool)obj[3];
				PointF leaderLineMostLeft = (PointF)obj[4];

				SeriesRender2007 series = nseries.GetInternalSeries(indexOfSeries);
				DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(orderOfPoint).DataLabelsInternal;

				DataLabelsHelperChart2007.SetSourceDataLabels(chart, indexOfSeries, orderOfPoint, false);
				SizeF trueSize = DataLabelsHelperChart2007.GetDataLabelsSize(g,
					chart.CategoryAxisInternal, nseries, indexOfSeries,
					orderOfPoint, (int)chart.WallsInternal.Width, i);

				//Get the rect at the point that may be overlapped.
				float left = rectCenter.X - trueSize.Width / 2;
				float top;

				float interval = 4;
				if (isUp)
				{
					// Labels above end 4 pixels over the anchor, and labels below start 4 pixels
					// under it. Example: anchor (200, 150) with a 60 x 20 label placed above gives
					// left 170 and top 126.
					top = rectCenter.Y - trueSize.Height - interval;
				}
				else
				{
					top = rectCenter.Y + interval;
				}
				// Left and top are rounded to whole pixels while the size is rounded up, so the
				// text always fits. SetActualRect runs before ActualRect is read for drawing.
				dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(left), UtilDrawing.ToGeneralInt(top),
					UtilDrawing.ToCeilingInt(trueSize.Width), UtilDrawing.ToCeilingInt(trueSize.Height));
				dataLabels.ChartFrameInternal.SetActualRect();
				DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nseries, indexOfSeries, orderOfPoint, dataLabels.ChartFrameInternal.ActualRect);

				// A leader line is drawn only when the frame is not automatically placed on both
				// axes.
				bool invalid = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
				if (series.HasLeaderLines && (!invalid))
				{
					DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal,
						dataLabels.ChartFrameInternal.ActualRect,
						leaderLineMostLeft, 4,
						new RectangleF());
				}
			}
		}
		/// <summary>
		/// Entries are {series index, point order, anchor, leader top-left, leader most-left}, and
		/// each label is centred on its anchor.
		/// </summary>
		internal static void RenderDataLabelsForStackedAndPercentColumn3D(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfDataLabels)
		{
			SeriesCollectionRender2007 nseries = chart.NSeriesInternal;

			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] obj = (object[])paramOfDataLabels[i];
				int indexOfSeries = (int)obj[0];
				int orderOfPoint = (int)obj[1];
				PointF rectCenter = (PointF)obj[2];
				PointF leaderLineTopLeft = (PointF)obj[3];
				PointF leaderLineMostLeft = (PointF)obj[4];

				SeriesRender2007 series = nseries.GetInternalSeries(indexOfSeries);
				DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(orderOfPoint).DataLabelsInternal;

				DataLabelsHelperChart2007.SetSourceDataLabels(chart, indexOfSeries, orderOfPoint, false);

				SizeF trueSize = DataLabelsHelperChart2007.GetDataLabelsSize(
					g, chart.CategoryAxisInternal, nseries,
					indexOfSeries, orderOfPoint, (int)chart.WallsInternal.Width, i);

				//Get the rect at the point that may be overlapped.
				float left = rectCenter.X - trueSize.Width / 2;
				float top = rectCenter.Y - trueSize.Height / 2;
				dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(left), UtilDrawing.ToGeneralInt(top),
					UtilDrawing.ToCeilingInt(trueSize.Width), UtilDrawing.ToCeilingInt(trueSize.Height));
				dataLabels.ChartFrameInternal.SetActualRect();
				DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nseries, indexOfSeries, orderOfPoint, dataLabels.ChartFrameInternal.ActualRect);

				bool invalid = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
				if (series.HasLeaderLines && (!invalid))
				{
					float datalabelErctCenter = dataLabels.ChartFrameInternal.ActualRect.X + dataLabels.ChartFrameInternal.ActualRect.Width / 2;
					// The line starts from whichever leader point is on the label's side, keeping
					// the top-left point's y. Example: x values 100 and 140 have midpoint 120; a
					// label centred at 150 starts the line at (140, top-left y).
					float leaderLineCenter = (leaderLineTopLeft.X + leaderLineMostLeft.X) / 2;
					PointF pb = new PointF(leaderLineTopLeft.X, leaderLineTopLeft.Y);
					if (datalabelErctCenter > leaderLineCenter)
					{
						pb.X = leaderLineMostLeft.X;
					}
					DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal,
						dataLabels.ChartFrameInternal.ActualRect,
						pb, 4, new RectangleF());
				}
			}
		}

		/// <summary>
		/// Entries match the list from RenderTimeLine3Ds: the label begins 4 pixels right of the
		/// near point, centred on it vertically, and its leader line runs to the far point.
		/// </summary>
		internal static void RenderDataLabelsForLine3D(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfDataLabels)
		{
			SeriesCollectionRender2007 nseries = chart.NSeriesInternal;

			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] obj = (object[])paramOfDataLabels[i];
				int indexOfSeries = (int)obj[0];
				int orderOfPoint = (int)obj[1];
				PointF rect = (PointF)obj[2];
				PointF end = (PointF)obj[3];

				SeriesRender2007 series = nseries.GetInternalSeries(indexOfSeries);
				DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(orderOfPoint).DataLabelsInternal;

				DataLabelsHelperChart2007.SetSourceDataLabels(chart, indexOfSeries, orderOfPoint, false);

				SizeF trueSize = DataLabelsHelperChart2007.GetDataLabelsSize(g,
					chart.CategoryAxisInternal, nseries, indexOfSeries,
					orderOfPoint, (int)chart.WallsInternal.Width, i);

				//Get the rect at the point that may be overlapped.
				float left = rect.X + 4;
				float top = rect.Y - trueSize.Height / 2;
				dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(left), UtilDrawing.ToGeneralInt(top),
					UtilDrawing.ToCeilingInt(trueSize.Width), UtilDrawing.ToCeilingInt(trueSize.Height));
				dataLabels.ChartFrameInternal.SetActualRect();
				DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nseries, indexOfSeries, orderOfPoint, dataLabels.ChartFrameInternal.ActualRect);

				bool invalid = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
				if (series.HasLeaderLines && (!invalid))
				{
					DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal,
						dataLabels.ChartFrameInternal.ActualRect,
						end, 4, new RectangleF());
				}
			}
		}
		/// <summary>
		/// Entries are {series index, point order, centre, leader point}; the label is centred on
		/// the first point and its leader line goes to the second.
		/// </summary>
		internal static void RenderDataLabelsForArea3D(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfDataLabels)
		{
			SeriesCollectionRender2007 nseries = chart.NSeriesInternal;

			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] obj = (object[])paramOfDataLabels[i];
				int indexOfSeries = (int)obj[0];
				int orderOfPoint = (int)obj[1];
				PointF mpf = (PointF)obj[2];
				PointF leaderLineLeft = (PointF)obj[3];

				SeriesRender2007 series = nseries.GetInternalSeries(indexOfSeries);
				DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(orderOfPoint).DataLabelsInternal;

				DataLabelsHelperChart2007.SetSourceDataLabels(chart, indexOfSeries, orderOfPoint, false);

				SizeF trueSize = DataLabelsHelperChart2007.GetDataLabelsSize(g,
					chart.CategoryAxisInternal, nseries, indexOfSeries,
					orderOfPoint, (int)chart.WallsInternal.Width, i);

				//Get the rect at the point that may be overlapped.
				float left = mpf.X - trueSize.Width / 2;
				float top = mpf.Y - trueSize.Height / 2;
				dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(left), UtilDrawing.ToGeneralInt(top),
					UtilDrawing.ToCeilingInt(trueSize.Width), UtilDrawing.ToCeilingInt(trueSize.Height));
				dataLabels.ChartFrameInternal.SetActualRect();
				DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nseries, indexOfSeries, orderOfPoint, dataLabels.ChartFrameInternal.ActualRect);

				bool invalid = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
				if (series.HasLeaderLines && (!invalid))
				{
					DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal, dataLabels.ChartFrameInternal.ActualRect,
						leaderLineLeft, 4, new RectangleF());
				}
			}
		}
		/// <summary>
		/// Draws one bar through RenderPlaneShape3D (box and pyramid shapes) or RenderSmoothShape3D
		/// (cylinder and cone shapes), passing two taper fractions for its top and bottom ends.
		/// totalValue is the running stack total up to and including this point, and preParaTop is
		/// read here but not written.
		/// </summary>
		private static void RenderShape3D(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float valsaVo,
			float shapeWidth, float wallsDepth, float categoryAxisY, float height,
			double totalValue, ref double preParaTop)
		{
			SeriesRender2007 series = chartPoint.ChartPoints.ASeries;
			// Both fractions default to 1, so box and cylinder bars have no taper.
			double percentTop = 1;
			double percentBottom = 1;

			switch (series.BarShape)
			{
				case Bar3DShapeTypeChart.Box:
					RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
				case Bar3DShapeTypeChart.PyramidToPoint:

					// For stacked pyramids the fractions measure the remaining distance to the
					// stack's maximum, so the segments of one stack join into a single pyramid.
					if (series.IsStatckedSeries)
					{
						SeriesCollectionRender2007 nseries = chart.NSeriesInternal;
						System.Collections.ArrayList seriesList = nseries.GetSeriesByOrder();
						SeriesRender2007 firstSeries = (SeriesRender2007)seriesList[0];
						// The stack base is the axis minimum for type 1, the axis maximum for type
						// 2, and 0 otherwise; only the first series has its value measured from
						// that base.
						int type = Chart2DHelperChart2007.GetPointValueType(seriesList);
						double baseValue = 0;
						if (type == 1) baseValue = chart.ValueAxis.MinValue;
						else if (type == 2) baseValue = chart.ValueAxis.MaxValue;

						double maxValue, minValue;
						GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);

						// A zero value gives both ends the caller's previous top fraction, so an
						// empty segment is flat and continues the taper of the segment below it.
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							double value = chartPoint.YValue;
							if ((object)series == (object)firstSeries)
								value -= baseValue;
							// Example with base 0 and stack maximum 100: segments 30 and 70 give
							// (0.7, 1) for the first and (0, 0.7) for the second. A maximum of 0
							// falls back to 1 to avoid a division by zero.
							percentTop = (maxValue == 0) ? 1 : ((maxValue - totalValue) / (maxValue - baseValue));
							percentBottom = (maxValue == 0) ? 1 : ((maxValue - (totalValue - value)) / (maxValue - baseValue));
						}
						else
						{
							// Negative values mirror the positive case against the stack minimum.
							double value = chartPoint.YValue;
							if ((object)series == (object)firstSeries)
								value -= baseValue;
							percentTop = (minValue == 0) ? 1 : ((minValue - totalValue) / (minValue - baseValue));
							percentBottom = (minValue == 0) ? 1 : ((minValue - (totalValue - value)) / (minValue - baseValue));
						}
					}
					else if (series.IsPercentSeries)
					{
						double maxValue, minValue;
						GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxValue == 0) ? 1 : ((maxValue - totalValue) / maxValue);
							percentBottom = (maxValue == 0) ? 1 : ((maxValue - (totalValue - chartPoint.YValue)) / maxValue);
						}
						else
						{
							percentTop = (minValue == 0) ? 1 : ((minValue - totalValue) / minValue);
							percentBottom = (minValue == 0) ? 1 : ((minValue - (totalValue - chartPoint.YValue)) / minValue);
						}
					}
					else
					{
						// An unstacked pyramid narrows from full width at the bottom to a point at
						// the top.
						percentTop = 0;
					}
					RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
				case Bar3DShapeTypeChart.PyramidToMax:

					if (series.IsStatckedSeries)
					{
						double maxvalue, minvalue;
						GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxvalue, out minvalue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxvalue == 0) ? 1 : ((maxvalue - totalValue) / maxvalue);
							percentBottom = (maxvalue == 0) ? 1 : ((maxvalue - (totalValue - chartPoint.YValue)) / maxvalue);
						}
						else
						{
							percentTop = (minvalue == 0) ? 1 : ((minvalue - totalValue) / minvalue);
							percentBottom = (minvalue == 0) ? 1 : ((minvalue - (totalValue - chartPoint.YValue)) / minvalue);
						}
					}
					else if (series.IsPercentSeries)
					{
						double maxvalue, minvalue;
						GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxvalue, out minvalue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxvalue == 0) ? 1 : ((maxvalue - totalValue) / maxvalue);
							percentBottom = (maxvalue == 0) ? 1 : ((maxvalue - (totalValue - chartPoint.YValue)) / maxvalue);
						}
						else
						{
							percentTop = (minvalue == 0) ? 1 : ((minvalue - totalValue) / minvalue);
							percentBottom = (minvalue == 0) ? 1 : ((minvalue - (totalValue - chartPoint.YValue)) / minvalue);
						}
					}
					else
					{
						// An unstacked pyramid-to-max bar takes its top width from
						// GetToMaxDepthRate, and its bottom stays at full width.
						percentTop = (float)GetToMaxDepthRate(chartPoint);
						percentBottom = 1;
					}
					RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
				case Bar3DShapeTypeChart.Cylinder:
					RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
				case Bar3DShapeTypeChart.ConeToPoint:

					// Cones to a point share one formula for stacked and percent series, with no
					// base adjustment.
					if (series.IsStatckedSeries || series.IsPercentSeries)
					{
						double maxvalue, minvalue;
						GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxvalue, out minvalue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxvalue == 0) ? 1 : ((maxvalue - totalValue) / maxvalue);
							percentBottom = (maxvalue == 0) ? 1 : ((maxvalue - (totalValue - chartPoint.YValue)) / maxvalue);
						}
						else
						{
							percentTop = (minvalue == 0) ? 1 : ((minvalue - totalValue) / minvalue);
							percentBottom = (minvalue == 0) ? 1 : ((minvalue - (totalValue - chartPoint.YValue)) / minvalue);
						}

					}
					else
					{
						percentTop = 0;
					}
					RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
				case Bar3DShapeTypeChart.ConeToMax:

					// Stacked cones to max use GetMaxYValueStacked rather than the per-index
					// variant, which is used for percent series.
					if (series.IsStatckedSeries)
					{
						double maxvalue, minvalue;
						GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxvalue, out minvalue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxvalue == 0) ? 1 : ((maxvalue - totalValue) / maxvalue);
							percentBottom = (maxvalue == 0) ? 1 : ((maxvalue - (totalValue - chartPoint.YValue)) / maxvalue);
						}
						else
						{
							percentTop = (minvalue == 0) ? 1 : ((minvalue - totalValue) / minvalue);
							percentBottom = (minvalue == 0) ? 1 : ((minvalue - (totalValue - chartPoint.YValue)) / minvalue);
						}

					}
					else if (series.IsPercentSeries)
					{
						double maxvalue, minvalue;
						GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxvalue, out minvalue);
						if (chartPoint.YValue == 0)
						{
							percentTop = preParaTop;
							percentBottom = preParaTop;

						}
						else if (chartPoint.YValue > 0)
						{
							percentTop = (maxvalue == 0) ? 1 : ((maxvalue - totalValue) / maxvalue);
							percentBottom = (maxvalue == 0) ? 1 : ((maxvalue - (totalValue - chartPoint.YValue)) / maxvalue);
						}
						else
						{
							percentTop = (minvalue == 0) ? 1 : ((minvalue - totalValue) / minvalue);
							percentBottom = (minvalue == 0) ? 1 : ((minvalue - (totalValue - chartPoint.YValue)) / minvalue);
						}

					}
					else
					{
						percentTop = (float)GetToMaxDepthRate(chartPoint);
						percentBottom = 1;
					}
					RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)percentTop, (float)percentBottom);
					break;
			}
		}

		/// <summary>
		/// Projects a floor rectangle of width wallsWidth, centred on the walls' horizontal centre
		/// at yFloor, through depth wallsDepth. It returns corner 0 or 1 (near edge, at yFloor +
		/// e/2) or corner 3 or 2 (far edge, at yFloor - e/2).
		/// </summary>
		internal static PointF GetOneColumn3DPoint(ChartRender2007 chart, float yFloor, float wallsWidth, float wallsDepth, int order)
		{
			PointF pvalue = new PointF(chart.WallsInternal.X + chart.WallsInternal.Width / 2, yFloor);
			PointF[] point3Ds = new PointF[4];
			UtilDrawing.InitPointFArray(point3Ds);

			// The horizontal depth shift is s = depth * sin(rotation mod 180) and the vertical one
			// is e = depth * sin(elevation). Example: depth 20, rotation 30 and elevation 15 give
			// s = 10 and e of about 5.18.
			float sinWallsProjectionAngle = wallsDepth * (float)Math.Sin(
				(chart.Rotation % 180) * Math.PI / 180);
			float elevation = wallsDepth * (float)Math.Sin(((chart.Elevation) * Math.PI) / 180);
			// From 0 to 179 degrees the far edge is shifted right by s; otherwise it is shifted
			// left by s. In both cases the rectangle stays centred on the walls.
			if ((chart.Rotation % 360) < 180)
			{

				point3Ds[0].X = pvalue.X - (wallsWidth + sinWallsProjectionAngle) / 2;
				point3Ds[1].X = point3Ds[0].X + wallsWidth;
				point3Ds[2].X = point3Ds[1].X + sinWallsProjectionAngle;
				point3Ds[3].X = point3Ds[0].X + sinWallsProjectionAngle;
			}
			else
			{
				point3Ds[0].X = pvalue.X - (wallsWidth - sinWallsProjectionAngle) / 2;
				point3Ds[1].X = point3Ds[0].X + wallsWidth;
				point3Ds[2].X = point3Ds[1].X - sinWallsProjectionAngle;
				point3Ds[3].X = point3Ds[0].X - sinWallsProjectionAngle;
			}

			point3Ds[0].Y = pvalue.Y + elevation / 2;//地板的左下角
			point3Ds[1].Y = point3Ds[0].Y;
			point3Ds[2].Y = point3Ds[1].Y - elevation;
			point3Ds[3].Y = point3Ds[2].Y;

			// When wallsWidth is twice a point's distance from the centre, the near corner on that
			// point's side sits at x - s/2 (x + s/2 for rotations of 180 and above), and the far
			// corner on that side sits at x + s/2 (x - s/2).
			return point3Ds[order];
		}

		/// <summary>
		/// Returns the two ends of a depth-wise segment at valsaVo, shapeDepth apart, for the
		/// 1-based seriesIndex among seriesCount equal slots of the walls depth. Depths are doubled
		/// because GetOneColumn3DPoint measures from the walls' centre, so a point d from the
		/// centre needs a wallsDepth of 2d.
		/// </summary>
		internal static PointF[] GetLine3DPoints(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, float height,
			float valsaVo, float shapeDepth, int seriesIndex, int seriesCount)
		{
			// The gap is measured in the same units as shapeDepth, e.g. 20 * 150 / 100 = 30.
			float gap = shapeDepth * chart.GapDepth / 100;

			PointF[] pft = new PointF[2];
			UtilDrawing.InitPointFArray(pft);
			float depth;
			float width;
			float xCenter = chart.WallsInternal.xCenter;
			AxisRender2007 axis = chart.SeriesAxisInternal;
			// f is the depth of one series slot and m marks the middle of the walls' depth.
			// Example: depth 400 with 4 series gives f = 100 and m = 2.
			float f = chart.WallsInternal.Depth / seriesCount;
			float m = seriesCount / (float)2f;

			if (axis.IsPlotOrderReversed)
			{
				// With a reversed series axis the slot index is mirrored, e.g. 1 becomes 4 of 4.
				// The first branch below also requires a non-reversed axis, so a reversed axis
				// always takes the second branch.
				seriesIndex = seriesCount + 1 - seriesIndex;
			}
			if (seriesIndex <= m
				&& (!axis.IsPlotOrderReversed))
			{
				// Slots up to the middle use the near corners. Example with f 100, m 2, gap 30 and
				// shapeDepth 20: slot 1 starts 135 from the centre and its second point ends at
				// 115.
				depth = ((m - seriesIndex) * f + gap / 2 + shapeDepth) * 2;
				if (valsaVo <= xCenter)
				{
					width = 2 * (xCenter - valsaVo);
					pft[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 0);

					depth = depth - shapeDepth * 2;
					pft[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 0);
				}
				else
				{
					width = 2 * (valsaVo - xCenter);
					pft[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 1);

					depth = depth - shapeDepth * 2;
					pft[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 1);
				}
			}
			else
			{
				// Later slots use the far corners and measure from the centre toward the back,
				// e.g. slot 3 runs from 65 to 85 with the same numbers.
				depth = ((seriesIndex - m) * f - gap / 2 - shapeDepth) * 2;
				if (valsaVo <= xCenter)
				{
					width = 2 * (xCenter - valsaVo);
					pft[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 3);

					depth = depth + shapeDepth * 2;
					pft[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 3);
				}
				else
				{
					width = 2 * (valsaVo - xCenter);

					pft[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 2);

					depth = depth + shapeDepth * 2;
					pft[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY + height, width, depth, 2);
				}
			}

			return pft;

		}
	}
}
