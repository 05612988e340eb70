using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;
using System;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Declares no fields and only static methods, so every call works purely from its arguments
	/// and the chart objects they reach.
	/// </summary>
	internal struct BarHelperChart2003
	{
		#region 横条形图绘制模块

		/// <summary>
		/// 横条形图绘制调度程序
		/// </summary>
		/// <param name="g">绘图类对象</param>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="aSeries">系列对象</param>
		/// <param name="rect">图表区的矩形数据</param>
		/// <param name="categoryAxisX">分类轴交叉处的坐标</param>
		/// <param name="categoryAxisCrossAt">分类轴的值</param>
		/// <returns>返回Data标志的参数ArrayList</returns>
		internal static ArrayList RenderBars(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, int maxPointsCount)
		{
			// The axis group decides which category/value axis pair measures the bar and which
			// pool of Bar series shares a category slot; secondary-axis bars use the second axis
			// pair and are counted apart from primary ones.
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			// The chart type fixed here is used below to find this series' display order among Bar
			// series only.
			ChartTypeChart aChartType = ChartTypeChart.Bar;
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			int nSeriesLen = nSeries.Count;
			//确定坐标轴类型
			AxisRender2003 aAxisValue, aAxisCategory;
			int aSeriesCount; 
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				// aSeriesCount is the number of Bar series on this axis group; it sets how many
				// bars are packed side by side inside one category slot in the bar height formula
				// inside the loop.
				aSeriesCount	= nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, ChartTypeChart.Bar);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, ChartTypeChart.Bar);
			}
			//判断系列是否是时间坐标
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				// Time-scale category axes place bars by date instead of by point index, so that
				// path does its own layout; the crossing value is passed on unconverted and moved
				// to log space there if needed.
				return RenderTimeScaleBars(g, chart, aSeries, rect, categoryAxisX, categoryAxisCrossAt);
			}
			else
			{
				// On a logarithmic value axis the limits, the major unit and the crossing value
				// are all moved into log space so the pixel mapping below stays a straight ratio
				// of the axis range.
				double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue) : aAxisValue.MaxValue);
				double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue) : aAxisValue.MinValue);
				double majorUnit = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MajorUnit) : aAxisValue.MajorUnit);
				categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
				// Overlap and GapWidth are stored as percentages; dividing by 100 turns them into
				// fractions of one bar height, e.g. Overlap 0 and GapWidth 150 give 0 and 1.5.
				float overlapPercent = aSeries.Overlap / 100f;
				float gapWidthPercent = aSeries.GapWidth / 100f;

				ArrayList paramOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数
				int MaxPointsCount = 0;
				// Number of vertical slots: when the category axis crosses between categories, or
				// a data table is shown, each of the n points gets its own slot; otherwise points
				// sit on tick marks and only n-1 intervals divide the height. With 5 points that
				// is 5 versus 4 slots; a single point would give 0, so the count is clamped to 1
				// to keep the slot height finite.
				if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
				{
					MaxPointsCount	= maxPointsCount;
				}
				else
				{
					MaxPointsCount = maxPointsCount - 1;
					if (MaxPointsCount == 0) MaxPointsCount = 1;
				}

				//每个分类所占得高度（例：柱形峙该数值代表柱形的宽度）
				double oneCategoryHeight = (double)rect.Height / (double)MaxPointsCount;

				// The slot height computed just above is rect.Height split evenly over the slots,
				// e.g. 300 px over 3 slots is 100 px per category. previousValue holds this
				// series' offset inside its slot and is recomputed for each point.
				float previousValue = 0;
				//当前系列的显示次序
				int seriesDisplayOrder =  nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				//当前系列的索引值
				int seriesIndex = aSeries.Index;
				// For each point index i the loop sizes one bar as slot / (n - overlap*(n-1) +
				// gap), so n bars overlapping by the given fraction plus one gap fill the slot
				// exactly. With a 100 px slot, 2 series, overlap 0 and gap 1.5 that is 100/3.5 =
				// 28.57 px, with 42.86 px of gap of which 21.43 px lies before the first bar. The
				// series starts displayOrder*(barHeight - overlapHeight) into the slot, so series
				// 1 starts 28.57 px after series 0; in on-tick mode the whole group moves back
				// half a slot to centre on the tick.
				ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
				//循环当前系列中的所有点并重新计算它们的高度、间隔位置等信息
				for(int i = 0; i < aPoints.Count; i++)
				{
					//当前的点
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(i);

					//每个条形柱的高度
					float barHeight = (float)oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent);
					//系列重叠的实际高度
					float overlapHeight = barHeight * overlapPercent;
					//点与点间的实际距离
					float pointGapWidth = barHeight * gapWidthPercent;
					//先确定当前序列的开始位置(Y坐标)
					previousValue = seriesDisplayOrder * (barHeight - overlapHeight);
					//基于本点Y的正确坐标
					float columnYNormal = (float)oneCategoryHeight * i + pointGapWidth / 2 + previousValue;
					//判断如果日期是在两端，则调整Y坐标
					if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) columnYNormal -= (float)(oneCategoryHeight / 2);
					//Y转化后的坐标
					if (!aAxisCategory.IsPlotOrderReversed)
					{
						// Normal category order counts from the bottom edge upward, so the offset
						// is flipped: top Y = rect bottom - offset - barHeight. For rect.Y 0,
						// height 300, i 0 and display order 0 the offset is 21.43 and the bar
						// spans Y 250 to 278.57.
						columnYNormal = rect.Y + rect.Height - columnYNormal - barHeight;
					}
					else
					{
						// With the category order reversed, categories run from the top edge
						// downward, so the offset is added to rect.Y as it is.
						columnYNormal = rect.Y + columnYNormal;
					}
				 //排除错误数值点
					if(aPoint != null && !aPoint.NotPlotted)
					{
						//获取当前所渲染当前点的Y值
						double aValue = aPoint.YValue;
						//将Y值转化为绘图区的坐标
						float x2py = (float)((categoryAxisCrossAt - aValue) / (maxValue - minValue) * rect.Width);

						//特殊的值需要对其进行调整
						if(x2py < 0 && x2py > -1)
						{
							// The length computed just before is (crossAt - value) / (max - min) *
							// width, negative when the value lies above the crossing; crossAt 0,
							// value 50, axis 0..100 and width 400 give -200. Lengths strictly
							// between -1 and 0 px are widened to -1 so tiny values stay visible,
							// unless the length is under 0.1 px and the major unit exceeds the
							// value more than 1e8 times, in which case it collapses to 0.
							if(Math.Abs(x2py) < 0.1 && majorUnit /Math.Abs(aValue) > 100000000)
							{
								x2py = 0;
							}
							else
							{
								x2py = -1;
							}
						}
						// The same widening on the positive side, for values just below the
						// crossing, goes to +1 px; here the collapse test uses a factor of 1e7
						// instead of 1e8.
						if(x2py > 0 && x2py < 1)
						{
							if(Math.Abs(x2py) < 0.1 && majorUnit / Math.Abs(aValue) > 10000000)
							{
								x2py = 0;
							}
							else
							{
								x2py = 1;
							}
						}

						// A zero length, computed or collapsed, stops RenderBar from painting the
						// bar, but the point can still produce a label record further down.
						bool needPatch = false;
						if(x2py == 0)
						{
							needPatch = true;
						}

						//为条形加入Y方向上的误差
						ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
						// The error anchor starts at the category-axis crossing, vertically
						// centred on the bar, and is moved to the bar's value end below once the
						// amounts are known.
						PointF errorPoint = new PointF(categoryAxisX, columnYNormal + barHeight / 2);
						double errorMinus = 0;
						double errorPlus = 0;
						float errorMinusLen = 0;
						float errorPlusLen = 0;
						if(yErrorBar != null)
						{
							switch(yErrorBar.Type)
							{
								// FixedValue applies the same absolute amount on both sides.
								case ErrorBarTypeChart.FixedValue:
									errorMinus = yErrorBar.Amount;
									errorPlus = errorMinus;
									break;
								// Percent takes Amount percent of the point's own value on both
								// sides, e.g. Amount 10 on a value of 50 gives 5; a negative value
								// yields a negative amount.
								case ErrorBarTypeChart.Percent:
									errorMinus = (yErrorBar.Amount * aValue) / 100;
									errorPlus = errorMinus;
									break;
								// Custom reads per-point minus and plus entries by point index; a
								// list shorter than i+1 leaves that side at 0.
								case ErrorBarTypeChart.Custom:
									double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
									errorMinus = defaultErrorValue;
									defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
									errorPlus = defaultErrorValue;
									break;
							}
							// Error amounts are scaled with the same value-to-pixel factor as the
							// bar, e.g. 5 units on a 0..100 axis 400 px wide become 20 px.
							errorMinusLen = (float)errorMinus / (float)(maxValue - minValue) * rect.Width;
							errorPlusLen = (float)errorPlus / (float)(maxValue - minValue) * rect.Width;

							// Moves the anchor from the axis to the bar's value end. In normal
							// value order the length is negative for values above the crossing, so
							// subtracting it moves right: axis at 200 and length -200 put the
							// anchor at 400. Reversed order adds the length instead, mirroring the
							// direction.
							if(!aAxisValue.IsPlotOrderReversed)
							{
								//反转分类轴
								//正负Y轴方向上趋势线对趋势线起点的影响
								errorPoint.X -= x2py;
								
							}
							else
							{
								//非反转
								//正负Y轴方向上趋势线对趋势线起点的影响
								errorPoint.X += x2py;
							}
						}
						// Passes the anchor and both pixel lengths to the error bar object, which
						// keeps them; no error bar is drawn in this method.
						yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);

						//判断是否是反转分类轴
						float columnX = categoryAxisX; //这是确定矩形的横坐标位置
						// Turns the signed length into a left edge plus a positive width. Normal
						// order: a negative length (value above the crossing) starts at the axis
						// and grows right, a positive one ends at the axis. Reversed order mirrors
						// this, so only negative lengths move the left edge.
						if(aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							if (x2py < 0)
							{
								x2py = -x2py;
								columnX -= x2py;
							}
						}
						else
						{
							//非反转
							if (x2py < 0)
							{
								x2py = -x2py;
							}
							else
							{
								// A bar ending at the axis starts one length to its left, e.g.
								// axis 200 and length 80 give a bar from 120 to 200.
								columnX -= x2py;
							}
						}
						//原始柱体区域
						RectangleF clipRect = new RectangleF(columnX, columnYNormal, (float)x2py, barHeight);
						//柱体原始未修改的区域
						RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
						//决定是否要对柱形进行修剪
						//修剪矩形框只是针对于纵坐标
						//纵坐标部分修剪
						if (clipRect.X < rect.X)	 //左部修剪 
						{
							// Horizontal trimming comes first: a bar starting left of the plot
							// area is cut to begin at rect.X and keeps its right end, e.g. X 90
							// width 50 against rect.X 100 becomes X 100 width 40.
							clipRect.Width -= rect.X - clipRect.X;
							clipRect.X = rect.X;
						}

						// The right side is trimmed only when it overshoots by more than 1 px,
						// which tolerates float rounding; the trim keeps X and shortens the width
						// so the bar ends exactly at rect.Right.
						if(clipRect.Right > rect.Right + 1) //右部修剪
						{
							clipRect.Width -= ((float)clipRect.Right - (float)rect.Right);
						}

						// Bars lying wholly above or below the plot area are dropped here and get
						// no label record; a partly visible bar is trimmed at the one vertical
						// edge it crosses, the top being checked before the bottom.
						if (clipRect.Bottom >= rect.Y && clipRect.Y <= rect.Bottom)
						{
							if (clipRect.Y < rect.Y)  //上部修剪 
							{
								clipRect.Height -= ((float)rect.Y - (float)clipRect.Y);
								clipRect.Y = rect.Y;
							}
							else if (clipRect.Bottom > rect.Bottom)  //下部修剪 
							{
								clipRect.Height -= ((float)clipRect.Bottom - (float)rect.Bottom);
							}

							// Bars cut to under roughly a third of their height are skipped,
							// drawing and label alike: the test is clipped height + 1 >=
							// (barHeight - 1) / 3, so with barHeight 28.57 the clipped height must
							// be at least 8.19 px.
							if (clipRect.Height + 1 >= (barHeight - 1) / 3) //枷锁柱的高度
							{
								//修剪后开始绘制
								if(!needPatch)
									RenderBar(g, aPoint, clipRect, chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex), categoryAxisX, aAxisValue);

								// Each label record is object[4] {series index, point index,
								// unclipped rect, direction}; RenderBarDataLabels casts the
								// entries back in this exact order and with these types, so both
								// sides must change together.
								object[] infoOfDataLabels = new object[4];
								//在竖直坐标轴之前的不渲染
								bool aDirection;
								// Direction is false when the unclipped bar starts left of the
								// crossing, meaning it grows leftward; a zero value follows the
								// value-axis order and is false only when that order is reversed;
								// any other bar is true, meaning it grows rightward.
								if (originalRect.X < categoryAxisX)
								{
									aDirection = false;	///在此之前
								}
								else if (aValue == 0) 
								{
									if (aAxisValue.IsPlotOrderReversed)
									{
										aDirection = false;
									}
									else
									{
										aDirection = true;
									}
									
								}
								else
								{
									aDirection = true;  ///高度累计
								}
									
									
								infoOfDataLabels[0] = seriesIndex;
								infoOfDataLabels[1] = i;
								// The unclipped rect is stored so that label placement follows the
								// full bar even when only part of it was drawn.
								infoOfDataLabels[2] = originalRect;
								infoOfDataLabels[3] = aDirection;
								paramOfDataLabels.Add(infoOfDataLabels);
							}
						}
					}
				}
				//返回需要的数据参数列表
				return paramOfDataLabels;
			}
		}

		//绘制条形函数
		private static void RenderBar(AbstractGraphics g, ChartPointRender2003 point, RectangleF rectBar, Color color, float categoryAxisX, AxisRender2003 axis)
		{
			// The point's PositionRect is set only when it has an area fill or a visible border;
			// otherwise the point keeps whatever PositionRect it already had.
			if (point.AreaInternal.Formatting != FormattingTypeChart.None || point.BorderInternal.IsVisible)
			{
				point.PositionRect = new RectangleF(rectBar.X, rectBar.Y, rectBar.Width, rectBar.Height);
			}

			//为了保证正确填充矩形条区域，必须将floa转化为int
			if (rectBar.Height < 10) rectBar.Y = (int)rectBar.Y;
			// invertIfNegative comes from the series area unless the point's own area turns off
			// automatic inheritance, in which case the point's own flag is used.
			bool invertIfNegative = point.ChartPoints.ASeries.AreaInternal.InvertIfNegative;
			if (!point.AreaInternal.IsAutoInvertIfNegative)
			{
				invertIfNegative = point.AreaInternal.InvertIfNegative;
			}
			// isCorrectRect marks a bar on the far side of the axis from a positive bar: its left
			// edge more than 2 px left of the axis in normal value order, or its right edge more
			// than 2 px right of it when reversed, and only when invertIfNegative is set. The 2 px
			// margin keeps bars that merely touch the axis from counting. The flag is passed to
			// GetAreaBrush together with the rect.
			bool isCorrectRect = false;
			if (((rectBar.X + 2 < categoryAxisX) && invertIfNegative && !axis.IsPlotOrderReversed) ||
				((rectBar.Right - 2 > categoryAxisX) && invertIfNegative && axis.IsPlotOrderReversed))
			{
				isCorrectRect = true;
			}

			// Area formatting None leaves the bar unfilled; the border below is still painted.
			if (point.AreaInternal.Formatting != FormattingTypeChart.None)
			{
				using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(point.AreaInternal, rectBar, isCorrectRect))
				{
					g.FillRectangle(aBrush, rectBar);
				}
			}

			//为了使得边框显示正确，需要将矩形条的右部和下部缩小
			//线条太宽的话，则此问题会很严重
			if (point.BorderInternal.LineStyle.Width > 2)
			{
				// Borders wider than 2 px pull the right and bottom edges in by half the pen
				// width, e.g. a 4 px border shrinks width and height by 2 px each; a side no
				// longer than half the pen width is left unchanged.
				if (rectBar.Width > point.BorderInternal.LineStyle.Width / 2) rectBar.Width -= (float)point.BorderInternal.LineStyle.Width / 2;
				if (rectBar.Height > point.BorderInternal.LineStyle.Width / 2) rectBar.Height -= (float)point.BorderInternal.LineStyle.Width / 2;
			}
			// The border is painted after the fill, so it lies on top of it.
			point.BorderInternal.Paint(g, rectBar);

			// isCorrectShadow is true when the bar's right end lies left of the axis or within 2
			// px of it, as for bars growing leftward from the axis; the vertical shadow stroke on
			// the right side is then left out.
			bool isCorrectShadow = false;
			if (rectBar.Right - 2 < categoryAxisX)
			{
				isCorrectShadow = true;
			}
			// The shadow is a 2 px black stroke offset below and to the right of the bar: a bottom
			// line from X+2 to Right+1 at Bottom+1, then, unless isCorrectShadow, a right line up
			// to Y+2. It is drawn only for shadowed points with area or border formatting.
			if (point.IsShadow && (point.AreaInternal.Formatting != FormattingTypeChart.None || point.BorderInternal.Formatting != FormattingTypeChart.None))
			{
				using(GarmenixPen aPen = new GarmenixPen(Color.Black, 2))
				{
				int ofx = 2;
				int ofy = 1;
				GraphicsPath aPath = new GraphicsPath();
				aPath.AddLine(rectBar.X + ofx, rectBar.Bottom + ofy, rectBar.Right + ofy, rectBar.Bottom + ofy);
				if (!isCorrectShadow)
				{
					aPath.AddLine(rectBar.Right + ofy, rectBar.Bottom + ofy, rectBar.Right + ofy, rectBar.Y + ofx);
				}
				g.DrawPath(aPen, aPath);
				}

			}
		}

		/// <summary>
		/// 渲染横条形图的Data
		/// </summary>
		/// <param name="g">绘图接口对象</param>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="plotRect">绘图区矩形对象</param>
		internal static void RenderBarDataLabels(AbstractGraphics g, ChartRender2003 chart, Rectangle plotRect, ArrayList paramOfDataLabels)
		{
			// An empty plot rectangle draws no labels; otherwise each record in the list is
			// unpacked and its label drawn, in list order.
			if (UtilDrawing.IsEmptySize(plotRect)) return;
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			
			//采用索引递增方式
			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				// The casts mirror the object[4] record built by the 2D render methods: int series
				// index, int point index, RectangleF unclipped bar, bool direction.
				object[] infoOfDataLabels = (object[])paramOfDataLabels[i];
				int aSeriesIndex = (int)infoOfDataLabels[0];
				int aPointIndex = (int)infoOfDataLabels[1];
				RectangleF rectPoint = (RectangleF)infoOfDataLabels[2];
				bool isAtCategoryAxisUp = (bool)infoOfDataLabels[3];
				SeriesRender2003 aSeries = nSeries.GetInternalSeries(aSeriesIndex);
				//系列轴类型
				AxisGroupTypeChart aAxisGroupType = aSeries.AxisGroup;
				AxisRender2003 categoryAxis;
				// The category axis comes from the series' own axis group, the same axis pair used
				// when the bar was laid out.
				if (aAxisGroupType == AxisGroupTypeChart.PrimaryAxis)
				{
					categoryAxis = chart.CategoryAxisInternal;
				}
				else
				{
					categoryAxis = chart.Category2AxisInternal;
				}
				
				// The plot width goes along as the scale width used for sizing the label.
				RenderDataLabelsForBar(g, categoryAxis, nSeries, aSeriesIndex, aPointIndex, rectPoint, isAtCategoryAxisUp, plotRect.Width);
				
			}
		}

		/// <summary>
		/// 绘制一般条形图的Data
		/// </summary>
		/// <param name="axisX">分类轴对象</param>
		/// <param name="seriesIndex">序列索引</param>
		/// <param name="chartPointIndex">点索引</param>
		/// <param name="rectPoint">点所代表横条的矩形对象</param>
		/// <param name="isAtCategoryAxisUp">是否为在竖直坐标轴之前的点，true表示在该点之前，false表示在该点之后</param>
		private static void RenderDataLabelsForBar(AbstractGraphics g, AxisRender2003 axisX, SeriesCollectionRender2003 nSeries, int seriesIndex, int chartPointIndex, RectangleF rectPoint, bool isAtCategoryAxisUp, int scaleWidth)
		{
			//求点和数据
			ChartPointRender2003 point = nSeries.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(chartPointIndex);
			// The label is sized first and then placed, vertically centred on the bar and
			// horizontally according to its position type; the label object is the point's own,
			// not the series'.
			DataLabelsRender2003 dataLabels = point.DataLabelsInternal;
			SizeF aSizeOfDataLabels = DataLabelsHelperChart2003.GetDataLabelsSize(g, axisX, nSeries, seriesIndex, chartPointIndex, scaleWidth);

			float xNormal = 0;
			// Vertical centring, e.g. a bar at Y 250 with height 28.57 and a 14 px tall label
			// gives Y 257.29.
			float yNormal = rectPoint.Y + (rectPoint.Height - aSizeOfDataLabels.Height) / 2;

			//设置bar 类型Data 的偏移量
			int extraLength = 0;
			// extraLength1 is used only by the InsideEnd case for leftward bars; extraLength
			// carries every other fixed offset.
			int extraLength1 = 0;

			//系列类型
			LabelPositionTypeChart aPositionType = dataLabels.LabelPosition;
			// A Custom position is replaced by the automatic position for the series type; the
			// original Custom setting is still checked again further down for very thin bars.
			if (aPositionType == LabelPositionTypeChart.Custom) aPositionType = DataLabelsHelperChart2003.GetAutoLabelPosition(nSeries[seriesIndex].Type);

			// couldSeeDataLabels is set only in the outside-end branch, when the value lies inside
			// (min, max] of the value axis; such labels skip the off-chart test at the end.
			bool couldSeeDataLabels = false; //是否可以显示标志符
			switch (aPositionType)
			{	
				// Center puts the label centre on the bar centre, e.g. bar X 200 width 120 and
				// label width 30 give X 245.
				case LabelPositionTypeChart.Center:
					//水平Data显示在中央
					xNormal = rectPoint.X + rectPoint.Width / 2 - aSizeOfDataLabels.Width / 2;
					break;

				// InsideBase sits against the base: the left end plus 5 px for rightward bars, the
				// right end (label flush inside it) for leftward bars.
				case LabelPositionTypeChart.InsideBase:
					//Data显示在内侧，且靠近基线
					if (isAtCategoryAxisUp)
					{
						xNormal = rectPoint.X;
						extraLength = 5;
						xNormal += extraLength;
					}
					else
					{
						xNormal = rectPoint.X + rectPoint.Width - aSizeOfDataLabels.Width;
					}
					break;

				// InsideEnd sits against the far end: flush inside the right end minus 1 px for
				// rightward bars, the left end plus 6 px for leftward bars.
				case LabelPositionTypeChart.InsideEnd:
					//Data显示在内侧，且紧靠顶端
					if (isAtCategoryAxisUp)
					{
						xNormal = rectPoint.X + rectPoint.Width - aSizeOfDataLabels.Width;
						extraLength = (-1);
						xNormal += extraLength;
					}
					else
					{
						xNormal = rectPoint.X;
						extraLength1 = 6;
						xNormal += extraLength1;
					}
					break;
				// Any other position puts the label outside the far end, 5 px past the right end
				// for rightward bars or 5 px before the left end for leftward bars.
				default: //默认为紧靠顶端
					if (point.YValue <= axisX.GetOtherAxis().MaxValue
							&& point.YValue > axisX.GetOtherAxis().MinValue)
					{
						couldSeeDataLabels = true;
					}
					//Data显示在外侧，且紧靠顶端
					if (isAtCategoryAxisUp)
					{
						xNormal = rectPoint.X + rectPoint.Width;
						extraLength = 5;
						xNormal += extraLength;
					}
					else
					{
						xNormal = rectPoint.X - aSizeOfDataLabels.Width;
						extraLength = (-5);
						xNormal += extraLength;
					}
					break;
			}

			//当当前的系列是条形图时微调横坐标的位置
			//左侧：Data之左边不应该超出矩形条左边
			if (nSeries.GetInternalSeries(seriesIndex).IsSpecifedSeries(ChartTypeChart.Bar))
			{
				// For Bar series the label is pulled back within the bar's extent. With a
				// rightward bar, a label whose left edge minus FrameBlank falls left of the bar's
				// start moves right by exactly the overshoot, e.g. 3 px over means 3 px right.
				if (isAtCategoryAxisUp)
				{
					if (xNormal - DataLabelsHelperChart2003.FrameBlank < rectPoint.X)
					{
						xNormal += rectPoint.X - (xNormal - DataLabelsHelperChart2003.FrameBlank);
					}
				}
				else //右侧：Data之右边不应该超出矩形条右边
				{
					// With a leftward bar, a label whose right edge plus FrameBlank passes the
					// bar's right end moves left by the overshoot, so it ends FrameBlank before
					// that end.
					if (xNormal + DataLabelsHelperChart2003.FrameBlank + aSizeOfDataLabels.Width > rectPoint.Right)
					{
						xNormal -= xNormal + DataLabelsHelperChart2003.FrameBlank + aSizeOfDataLabels.Width - rectPoint.Right;
					}
					// For a Custom position on a bar at most 3 px wide the label instead starts at
					// the bar's right end.
					if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom && rectPoint.Width <= 3)
					{
						//当条形图太小时，标志符显示在条形图的右侧
						xNormal = rectPoint.Right;
					}
				}
			}

			// The position is rounded with ToGeneralInt while the size is rounded up with
			// ToCeilingInt, so rounding never makes the frame smaller than the measured label.
			dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(xNormal), 
				UtilDrawing.ToGeneralInt(yNormal), 
				UtilDrawing.ToCeilingInt(aSizeOfDataLabels.Width), 
				UtilDrawing.ToCeilingInt(aSizeOfDataLabels.Height)
				);
			// SetActualRect has to run before ActualRect is read for the visibility test below.
			dataLabels.ChartFrameInternal.SetActualRect();
			bool couldHitPoint = false;
			PointF lowerRight = new PointF(dataLabels.ChartFrameInternal.ActualRect.X 
				+ dataLabels.ChartFrameInternal.ActualRect.Width, 
				dataLabels.ChartFrameInternal.ActualRect.Y
				+ dataLabels.ChartFrameInternal.ActualRect.Height); 
			//如果下方是多了，则不显示
			if (!couldSeeDataLabels)
			{
				// Labels not already known to be in range are hidden when the frame's lower-right
				// corner falls outside the chart's width or height.
				if (lowerRight.X < 0 || lowerRight.X > axisX.Chart.Width
					|| lowerRight.Y < 0 || lowerRight.Y > axisX.Chart.Height)
					couldHitPoint = true;
			}
			
			// The source data labels are set for this point even when the label itself ends up
			// hidden.
			DataLabelsHelperChart2003.SetSourceDataLabels(axisX.Chart, seriesIndex, chartPointIndex);
			if(!couldHitPoint)
				DataLabelsHelperChart2003.RenderDataLabels(g, axisX, nSeries, seriesIndex, chartPointIndex, dataLabels.ChartFrameInternal.ActualRect);

		}

		/// <summary>
		/// 为时间轴类型的条形图加入
		/// </summary>
		/// <param name="g">绘图类对象</param>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="aSeries">系列类型</param>
		/// <param name="rect">功能后的绘图区矩形对象</param>
		/// <param name="categoryAxisX">分类轴交叉描述，如未设置，则为绘图区顶层</param>
		/// <param name="categoryAxisCrossAt">分类轴的对应绘制的尺标</param>
		private static ArrayList RenderTimeScaleBars(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt)
		{
			// Time-scale counterpart of RenderBars: bars are placed by the date of each category
			// label instead of by point index, and one slot is one base time unit of the category
			// axis.
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aChartType = ChartTypeChart.Bar;
			int nSeriesLen = chart.NSeriesInternal.Count;
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue;
			int aSeriesCount;
			AxisRender2003 aAxisCategory;
			ArrayList categoryValues;
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				// The category labels of the matching axis group are converted just below to
				// integer date serials, honouring the 1904 date system flag.
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, ChartTypeChart.Bar);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, ChartTypeChart.Bar);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
			}
			double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue) : aAxisValue.MaxValue);
			double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue) : aAxisValue.MinValue);
			double majorUnit = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MajorUnit) : aAxisValue.MajorUnit);
			categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			float overlapPercent = aSeries.Overlap / 100f;
			float gapWidthPercent = aSeries.GapWidth / 100f;
			ArrayList arrayListOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数

			//Category向量长度
			int categoryValueLen = categoryValues.Count;
			//分类轴的基础单位
			TimeUnitChart baseTimeScale = aAxisCategory.BaseUnitScale;
			// The category axis limits are truncated to whole serials before the base units
			// between them are counted.
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			//高度中代表的最大值
			int maxCountOfScale = 0;
			// Slot count: between-categories mode, or a shown data table, uses one more slot than
			// the base units spanned by the axis, so a span counted as 4 units gives 5 slots;
			// on-tick mode uses the span itself, clamped to 1 so a zero span still divides the
			// height.
			if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;
			}
			else 
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904);
				if (maxCountOfScale == 0)
				{
					maxCountOfScale = 1;
				}
			}
			//每个分类所占得高度（例：柱形图该数值代表柱形的宽度）
			double oneCategoryHeight = (double)rect.Height / maxCountOfScale;
			// The loop runs over the category labels, not over the series points; a point that is
			// null or not plotted is skipped below, though its slot position is still computed.
			for (int i = 0; i < categoryValueLen; i++)
			{
				//当前的点
				ChartPointRender2003 aPoint = aSeries.PointsInternal.getInternalChartPoint(i);
				
				//每个条形柱的高度
				float barHeight = (float)(oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent));
				float overlapHeight = barHeight * overlapPercent;
				float pointGapWidth = barHeight * gapWidthPercent;
				// Each label is parsed back to int, normalised to the base unit by FormatDateTime
				// and turned into a slot index by counting base units from the axis minimum; slot
				// index times slot height is the bar group's offset.
				int date = int.Parse(categoryValues[i].ToString());
				date = AxisHelperChart2003.FormatDateTime(baseTimeScale, date, chart.IsDate1904);
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, date, (int)aAxisCategory.MinValue, chart.IsDate1904);
				//基于Y的正确坐标
				float columnYNormal = (float)(oneCategoryHeight * baseUnitNum);
				//判断如果日期是在两端，则display柱形
				if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) 
				{
					// On-tick mode moves the group back half a slot so it centres on the date's
					// tick.
					columnYNormal -= (float)(oneCategoryHeight / 2);
				}
				//Y转化后的坐标
				float columnY = 0;
				// Unlike RenderBars, half the gap is applied after the flip: reversed order
				// measures down from the top, normal order up from the bottom, minus the bar
				// height.
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY = rect.Y + columnYNormal + pointGapWidth / 2;
				}
				else
				{
					columnY = rect.Y + rect.Height - barHeight - columnYNormal - pointGapWidth / 2;
				}
				//当前系列的显示次序
				int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				//当前系列的索引值
				int seriesIndex = aSeries.Index;
				// The series' offset inside the slot is also applied after the flip, going
				// downward when reversed and upward when not; display order k moves k*(barHeight -
				// overlapHeight).
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY += seriesDisplayOrder * (barHeight - overlapHeight);
				}
				else
				{
					columnY -= seriesDisplayOrder * (barHeight - overlapHeight);
				}

				// From here the value mapping, the sub-pixel widening, the error anchor and the
				// label direction follow the same rules as in RenderBars.
				if(aPoint != null && !aPoint.NotPlotted)
				{
					//获取当前所渲染系列的点的Y值
					double aValue = aPoint.YValue;
					//将Y值转化为绘图区的坐标
					float x2py = (float)((categoryAxisCrossAt - aValue) / (maxValue - minValue) * rect.Width);

					//特殊的值需要对其进行调整
					if(x2py < 0 && x2py > -1)
					{
						if(Math.Abs(x2py) < 0.1 && majorUnit /Math.Abs(aValue) > 100000000)
						{
							x2py = 0;
						}
						else
						{
							x2py = -1;
						}
					}
					if(x2py > 0 && x2py < 1)
					{
						if(Math.Abs(x2py) < 0.1 && majorUnit / Math.Abs(aValue) > 10000000)
						{
							x2py = 0;
						}
						else
						{
							x2py = 1;
						}
					}

					bool needPatch = false;
					if(x2py == 0)
					{
						needPatch = true;
					}

					// basePointX starts at the crossing and becomes the bar's left edge once the
					// signed length has been made positive.
					float basePointX = categoryAxisX;
					//为条形加入Y方向上的误差
					ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
					PointF errorPoint = new PointF(categoryAxisX, columnY + barHeight / 2);
					double errorMinus = 0;
					double errorPlus = 0;
					float errorMinusLen = 0;
					float errorPlusLen = 0;
					if(yErrorBar != null)
					{
						switch(yErrorBar.Type)
						{
							case ErrorBarTypeChart.FixedValue:
								errorMinus = yErrorBar.Amount;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Percent:
								errorMinus = (yErrorBar.Amount * aValue) / 100;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Custom:
								double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
								errorMinus = defaultErrorValue;
								defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
								errorPlus = defaultErrorValue;
								break;
						}
						errorMinusLen = (float)errorMinus / (float)(maxValue - minValue) * rect.Width;
						errorPlusLen = (float)errorPlus / (float)(maxValue - minValue) * rect.Width;

						if(!aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							//正负Y轴方向上趋势线对趋势线起点的影响
							errorPoint.X -= x2py;
							
						}
						else
						{
							//非反转
							//正负Y轴方向上趋势线对趋势线起点的影响
							errorPoint.X += x2py;
						}
					}
					yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);

					// Normal order: a negative length grows right from the axis and a positive one
					// ends at it. Reversed order: a negative length ends at the axis from the left
					// and a positive one grows right from it.
					if (!aAxisValue.IsPlotOrderReversed)
					{
						//非反转
						if (x2py < 0)
						{
							x2py = -x2py;
						}
						else
						{
							basePointX -= x2py;
						}

					}
					else
					{
						//反转时候，值变化
						if (x2py < 0)
						{
							x2py = -x2py;
							basePointX -= x2py;
						}
					}					
					//原始柱体区域
					RectangleF clipRect = new RectangleF(basePointX, columnY, (float)x2py, barHeight);
					//柱体原始未修改的区域
					RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
					//决定是否要对柱形进行切割

					//修剪矩形框只是针对于纵坐标
					//纵坐标部分修剪
					if (clipRect.Y < rect.Y)   //上部修剪   
					{
						// Here vertical trimming runs first and unconditionally: a bar starting
						// above the plot area is cut to begin at rect.Y.
						clipRect.Height -= (float)rect.Y - (float)clipRect.Y;
						clipRect.Y = rect.Y;
					}

					// The bottom is trimmed only when it overshoots by more than 1 px.
					if(clipRect.Bottom > rect.Bottom + 1) //下部修剪
					{
						clipRect.Height -= (float)clipRect.Bottom - (float)rect.Bottom;
					}
					// Bars lying entirely left or right of the plot area are dropped with no
					// label; otherwise at most one horizontal edge is trimmed, the left one
					// checked first.
					if (clipRect.Right >= rect.X && clipRect.Left <= rect.Right)
					{
						if(clipRect.X < rect.X) 			//左部修剪
						{
							clipRect.Width -= (float)rect.X - (float)clipRect.X;
							clipRect.X = rect.X;
						}
						else if(clipRect.Right > rect.Right) 		//右部修剪
						{
							clipRect.Width -= (float)clipRect.Right - (float)rect.Right;
						}
						// Same one-third-height visibility threshold as RenderBars.
						if (clipRect.Height + 1 >= (barHeight - 1) / 3) 
						{
							if (!needPatch)
							{
								//修剪后开始绘制
								RenderBar(g, 
									aPoint, 
									clipRect, 
									chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex),
									categoryAxisX,
									aAxisValue
									);
							}

							object[] infoOfDataLabels = new object[4];
							//决定Data放置在横坐标上方还是下方
							bool aDirection;
							// Same direction rule as RenderBars, judged on the unclipped rect's
							// left edge.
							if (originalRect.X < categoryAxisX)
							{
								aDirection = false;	///在此之前
							}
							else if (aValue == 0) 
							{
								if (aAxisValue.IsPlotOrderReversed)
								{
									aDirection = false;	///值为0正方向上
								}
								else
								{
									aDirection = true;
								}
							}
							else
							{
								aDirection = true;  ///高度累计
							}
							
							infoOfDataLabels[0] = seriesIndex;
							infoOfDataLabels[1] = i;
							infoOfDataLabels[2] = originalRect;
							infoOfDataLabels[3] = aDirection;
							if(!aPoint.NotPlotted)
								arrayListOfDataLabels.Add(infoOfDataLabels);


						}
					}
				}
			}
			// The returned records use the same layout as RenderBars, so the same label pass can
			// read them.
			return arrayListOfDataLabels;
		}
		#endregion

		#region 横条形堆积图绘制模块
		/// <summary>
		/// Draws the stacked 2D bars of one series. Each segment is offset in its slot by display
		/// order and overlap as in RenderBars, and starts where the earlier series' same-signed
		/// values at that point end. Label records in the RenderBars layout are returned, and drawn
		/// segments are joined by series lines when the series has them.
		/// </summary>
		internal static ArrayList RenderBarStackeds(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, int maxPointsCount)
		{
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aChartType = ChartTypeChart.BarStacked;
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			int nSeriesLen = nSeries.Count;
			//先求出交叉处的横坐标
			AxisRender2003 aAxisValue, aAxisCategory;
			int aSeriesCount;
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				// aSeriesCount counts only BarStacked series on this axis group.
				aSeriesCount	= nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, aChartType);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, aChartType);
			}
			// rectX is the pixel position of value zero on a linear value axis. Normal order
			// measures max/(max-min) of the width back from rect.Right, so an axis -50..150 on 400
			// px puts zero at rect.X + 100; reversed order measures the same fraction from rect.X,
			// giving rect.X + 300.
			float rectX;
			if(aAxisValue.IsPlotOrderReversed)
			{
				rectX = (float)(rect.X + (float)aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
			}
			else
			{
				rectX = (float)(rect.Right -  (float)aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
			}
				//只针对横条形图
			//先确定分类轴的类型，为时间轴时调用，为非时间类型时继续执行
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				// Time-scale stacks use the zero position computed above as their crossing.
				return RenderTimeScaleBarStackeds(g, chart, aSeries, rect, rectX);
			}
			else
			{
				//横坐标的最小、最大值
				double minValue = aAxisValue.MinValue;
				double maxValue = aAxisValue.MaxValue;
				//重叠的百分比
				float overlapPercent = aSeries.Overlap/100f;
				float gapWidthPercent = aSeries.GapWidth/100f;
				
				ArrayList arrayListOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数
				// Same slot count rule as RenderBars.
				int MaxPointsCount = 0;
				if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
				{
					MaxPointsCount	= maxPointsCount;
				}
				else
				{
					MaxPointsCount = maxPointsCount - 1;
					if (MaxPointsCount == 0) MaxPointsCount = 1;
				}
				//每个分类所占得高度（例：柱形图该数值代表柱形的宽度）
				double oneCategoryHeight = (double)rect.Height / (double)MaxPointsCount;

				float previousValue = 0;
				// allSeriesList holds this group's BarStacked series in display order; the entries
				// before this series' own position are the ones stacked beneath it.
				IList allSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, aChartType);
				//当前系列的显示次序
				int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				// A display order of -1 means the series is not in that list; an empty record list
				// is returned and nothing is drawn.
				if (seriesDisplayOrder == -1) return arrayListOfDataLabels;
				//当前系列的索引值
				int seriesIndex = aSeries.Index;
				ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
				//为趋势线准备的缓冲池
				ArrayList perviousShape = new ArrayList();
				// perviousShape, declared just above, carries the last drawn segment's {clipped
				// rect, direction} from one point to the next for series lines; RenderSeriesLine
				// reassigns it.
				for(int i = 0; i < aPoints.Count; i++)
				{
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(i);
					//每个条形柱的高度
					float barHeight = (float)oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent);
					//系列重叠的实际高度
					float overlapHeight = barHeight * overlapPercent;
					//点与点间的实际距离
					float pointGapWidth = barHeight * gapWidthPercent;
					//先确定当前序列的开始位置(Y坐标)
					previousValue = seriesDisplayOrder * (barHeight - overlapHeight);
					//基于本点Y的正确坐标
					float columnYNormal = (float)oneCategoryHeight * i + pointGapWidth / 2 + previousValue;
					//判断如果日期是在两端，则调整Y坐标
					if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) columnYNormal -= (float)(oneCategoryHeight / 2);
					//Y转化后的坐标
					if (!aAxisCategory.IsPlotOrderReversed)	//非反转
					{
						columnYNormal = rect.Y + rect.Height - columnYNormal - barHeight;
					}
					else
					{
						columnYNormal = rect.Y + columnYNormal;
					}
					// This per-point list stays empty unless a segment is drawn and the series has
					// series lines; an empty list leaves perviousShape unchanged.
					ArrayList PositionOfSeriesLines = new ArrayList();
					if(aPoint != null)
					{
						//获取当前所渲染系列的点的Y值，用于横条的长度
						double aValue = aPoint.YValue;
						// barLength becomes the stack end for this segment: a non-negative value
						// adds the positive values of earlier series at the same point, a negative
						// value adds the earlier zero-or-negative ones. With earlier values 30 and
						// -10, a value of 20 gives 50 and a value of -5 gives -15; null earlier
						// points are skipped.
						double barLength = aValue;
						if (aValue >= 0)
						{
							for(int k = 0; k < seriesDisplayOrder; k++)
							{
								ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
								if (tempPoint != null) 
								{
									double tempValue = tempPoint.YValue;
									if (tempValue > 0)
									{
										barLength += tempValue;
									}
								}
							}
						}
						else
						{
							for(int k = 0; k < seriesDisplayOrder; k++)
							{
								ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
								if (tempPoint != null) 
								{
									double tempValue = tempPoint.YValue;
									if (tempValue <= 0)
									{
										barLength += tempValue;
									}
								}
							}
						}
						
						//将Y值转化为绘图区的坐标
						float x2pxForDrawingRect = (float)(Math.Abs(aValue) / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
						// Two pixel lengths on the linear axis: the segment's own |value| and the
						// stack end |barLength|. On a -50..150 axis 400 px wide, value 20 and
						// stack end 50 give 40 px and 100 px.
						float x2pxForFetchingSrcRect	= (float)(Math.Abs(barLength) / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);

						bool needPatch = false;
						// A zero-width segment is not painted but may still get a label record.
						if(x2pxForDrawingRect == 0)
						{
							needPatch = true;
						}

						//为条形加入Y方向上的误差
						ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
						// The error anchor starts at the zero position and is moved to the end of
						// the stack below.
						PointF errorPoint = new PointF(rectX, columnYNormal + barHeight / 2);
						double errorMinus = 0;
						double errorPlus = 0;
						float errorMinusLen = 0;
						float errorPlusLen = 0;
						if(yErrorBar != null)
						{
							switch(yErrorBar.Type)
							{
								case ErrorBarTypeChart.FixedValue:
									errorMinus = yErrorBar.Amount;
									errorPlus = errorMinus;
									break;
								case ErrorBarTypeChart.Percent:
									errorMinus = (yErrorBar.Amount * aValue) / 100;
									errorPlus = errorMinus;
									break;
								case ErrorBarTypeChart.Custom:
									double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
									errorMinus = defaultErrorValue;
									defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
									errorPlus = defaultErrorValue;
									break;
							}
							errorMinusLen = (float)errorMinus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;
							errorPlusLen = (float)errorPlus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;

							// Normal order moves the anchor right by the stack length for positive
							// values and left for zero or negative ones; reversed order swaps the
							// two directions.
							if(!aAxisValue.IsPlotOrderReversed)
							{
								//反转分类轴
								//正负Y轴方向上趋势线对趋势线起点的影响
								if (aValue <= 0)
								{
									errorPoint.X -= x2pxForFetchingSrcRect;
								}
								else
								{
									errorPoint.X += x2pxForFetchingSrcRect;
								}
							}
							else
							{
								//非反转
								//正负Y轴方向上趋势线对趋势线起点的影响
								if (aValue <= 0)
								{
									errorPoint.X += x2pxForFetchingSrcRect;
								}
								else
								{
									errorPoint.X -= x2pxForFetchingSrcRect;
								}
							}
						}
						// Hands the anchor and pixel lengths to the error bar object; no error bar
						// is drawn here.
						yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);

						// Left edge of the segment. Normal order, positive: zero + stack end - own
						// length, so with rectX 100 a 40 px segment ending at 100 px spans
						// 160..200. Normal order, negative: zero - stack end, so a -5 value on a
						// -15 stack (10 px of 30 px) spans 70..80. Reversed order mirrors both
						// cases.
						if(!aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							if (aValue >= 0)
							{
								x2pxForFetchingSrcRect = rectX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
							}
							else
							{
								x2pxForFetchingSrcRect = rectX - x2pxForFetchingSrcRect;
							}
						}
						else
						{
							//非反转
							if (aValue >= 0)
							{
								x2pxForFetchingSrcRect = rectX - x2pxForFetchingSrcRect;
							}
							else
							{
								x2pxForFetchingSrcRect = rectX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
							}
						}

						//原始柱体区域
						RectangleF clipRect = new RectangleF(x2pxForFetchingSrcRect, columnYNormal, x2pxForDrawingRect, barHeight);
						//柱体原始未修改的区域,决定是否要进行切割
						RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
						//纵坐标部分修剪
						if (clipRect.X < rect.X)	 //左部修剪 
						{
							// Clipping and visibility follow RenderBars: horizontal trims first,
							// then the vertical overlap check, the vertical trim and the
							// one-third-height test.
							clipRect.Width -= rect.X - clipRect.X;
							clipRect.X = rect.X;
						}

						if(clipRect.Right > rect.Right + 1) //右部修剪
						{
							clipRect.Width -= ((float)clipRect.Right - (float)rect.Right);
						}

						if(clipRect.Bottom >= rect.Y && clipRect.Y <= rect.Bottom)
						{
							if (clipRect.Y < rect.Y)  //上部修剪 
							{
								clipRect.Height -= ((float)rect.Y - (float)clipRect.Y);
								clipRect.Y = rect.Y;
							}
							else if (clipRect.Bottom > rect.Bottom)  //下部修剪 
							{
								clipRect.Height -= ((float)clipRect.Bottom - (float)rect.Bottom);
							}

							if (clipRect.Height + 1 >= (barHeight - 1) / 3) //太窄条不显示
							{
								if (!needPatch)
								{
									//修剪后开始绘制
									RenderBar(g, 
										aPoint, 
										clipRect, 
										chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex),
										rectX,
										aAxisValue
										);
								}

								object[] infoOfDataLabels = new object[4];
								//决定Data放置在横坐标上方还是下方
								bool aDirection;
								// Direction here compares the centre of the unclipped segment with
								// the zero position rather than its left edge, since a stacked
								// segment can start away from the axis.
								if (originalRect.X + originalRect.Width / 2 < rectX)
								{
									aDirection = false;	///在此之前
								}
								else if (aValue == 0) 
								{
									if (aAxisValue.IsPlotOrderReversed)
									{
										aDirection = false; ///值为0在反转点上方
									}
									else
									{
										aDirection = true;
									}
								}
								else
								{
									aDirection = true;  ///高度累计
								}
									
								infoOfDataLabels[0] = seriesIndex;
								infoOfDataLabels[1] = i;
								infoOfDataLabels[2] = originalRect;
								infoOfDataLabels[3] = aDirection;
								if(!aPoint.NotPlotted) 
									arrayListOfDataLabels.Add(infoOfDataLabels);
								// Series lines get the clipped rect, so they join the visible ends
								// of the segments.
								if(aSeries.HasSeriesLines)
								{
									PositionOfSeriesLines.Add(clipRect);
									PositionOfSeriesLines.Add(aDirection);
								}
							}
						}
					}
					// Called for every point, drawn or not; a skipped point leaves the previous
					// segment stored, so the next drawn one connects across the gap.
					RenderSeriesLine(g, aSeries, ref perviousShape, PositionOfSeriesLines);
				}
				//返回需要的数据参数列表
				return arrayListOfDataLabels;
			}
			
		}

		/// <summary>
		/// 绘制图表趋势线
		/// </summary>
		/// <param name="g">绘图接口</param>
		/// <param name="aSeries">待绘制的系列对象</param>
		/// <param name="previous">前一个点的矩形坐标</param>
		/// <param name="current">当前点的矩形坐标</param>
		private static void RenderSeriesLine(AbstractGraphics g, SeriesRender2003 aSeries, ref ArrayList previous, ArrayList current)
		{
			//如果存在上下不对称的点
			if (previous.Count > 0 && current.Count > 0 && aSeries.HasSeriesLines)
			{
				// previous and current are two-item lists {RectangleF, bool direction}; a line is
				// drawn only when both hold data and the series has series lines.
				RectangleF previousRect = (RectangleF)previous[0];
				bool previousPosition = (bool)previous[1];
				RectangleF currentRect = (RectangleF)current[0];
				bool currentPosition = (bool)current[1];
				PointF beginPoint;
				PointF endPoint;
				// If the previous bar is higher on screen (smaller Y), the line runs from its
				// bottom edge to the current bar's top edge, otherwise from its top edge to the
				// current bar's bottom edge. The X end is the right side for rightward bars
				// (direction true) and the left side otherwise, so the line joins the far ends of
				// the segments.
				if (previousRect.Y < currentRect.Y)
				{
					if (previousPosition)
					{
						beginPoint = new PointF(previousRect.Right, previousRect.Bottom);
					}
					else
					{
						beginPoint = new PointF(previousRect.Left, previousRect.Bottom);
					}
					if (currentPosition)
					{
						endPoint = new PointF(currentRect.Right, currentRect.Top); 
					}
					else
					{
						endPoint = new PointF(currentRect.Left, currentRect.Top);
					}
				}
				else
				{
					if (previousPosition)
					{
						beginPoint = new PointF(previousRect.Right, previousRect.Top);
					}
					else
					{
						beginPoint = new PointF(previousRect.Left, previousRect.Top);
					}
					if (currentPosition)
					{
						endPoint = new PointF(currentRect.Right, currentRect.Bottom); 
					}
					else
					{
						endPoint = new PointF(currentRect.Left, currentRect.Bottom);
					}
				}
				LineHelperChart2003.RenderLine(g, beginPoint, endPoint, aSeries.SeriesLinesInternal);
			}
			// previous is replaced only by non-empty data, so it keeps the last drawn segment; the
			// ref parameter makes the caller's variable follow the change.
			if (current.Count > 0)
			{
				previous = current;
			}
		}

		/// <summary>
		/// 为时间轴类型的横条形图绘值
		/// </summary>
		/// <param name="g">绘图类对象</param>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="aSeries">系列类型</param>
		/// <param name="rect">功能后的绘图区矩形对象</param>
		/// <param name="categoryAxisX">分类轴交叉描述，如未设置，则为绘图区顶层</param>
		private static ArrayList RenderTimeScaleBarStackeds(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisX)
		{
			// Time-scale counterpart of RenderBarStackeds: slots come from dates as in
			// RenderTimeScaleBars, segment lengths and stacking from the earlier series as in
			// RenderBarStackeds, and categoryAxisX is the zero position handed in by the caller.
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aChartType = ChartTypeChart.BarStacked;
			int nSeriesLen = chart.NSeriesInternal.Count;
			
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue;
			int aSeriesCount;
			AxisRender2003 aAxisCategory;
			ArrayList categoryValues;
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, aChartType);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, aChartType);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
			}
			double minValue = aAxisValue.MinValue;
			double maxValue = aAxisValue.MaxValue;
			float overlapPercent = aSeries.Overlap / 100f;
			float gapWidthPercent = aSeries.GapWidth / 100f;
			ArrayList arrayListOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数

			// The loop below runs once per category label.
			int categoryValueLen = categoryValues.Count;
			//分类轴的基础单位
			TimeUnitChart baseTimeScale = aAxisCategory.BaseUnitScale;
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			//高度中代表的最大值
			int maxCountOfScale = 0;
			// Same slot count rule as RenderTimeScaleBars.
			if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;
			}
			else 
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904);
				if (maxCountOfScale == 0) maxCountOfScale = 1;
			}
			//每个分类所占得高度（例：柱形图该数值代表柱形的宽度）
			double oneCategoryHeight = (double)rect.Height / maxCountOfScale;
			//为趋势线准备的缓冲池
			ArrayList perviousShape = new ArrayList();
			for(int i = 0; i < categoryValueLen; i++)
			{
				//当前的点
				ChartPointRender2003 aPoint = aSeries.PointsInternal.getInternalChartPoint(i);
				
				//每个条形柱的高度
				float barHeight = (float)(oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent));
				float overlapHeight = barHeight * overlapPercent;
				float pointGapWidth = barHeight * gapWidthPercent;
				//当前日期参数
				int currentDate = int.Parse(categoryValues[i].ToString());
				//将日期转化成小时数等 
				currentDate = AxisHelperChart2003.FormatDateTime(baseTimeScale, currentDate, chart.IsDate1904);
				//获取当前日期距离最小主刻度的高度
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, currentDate, (int)aAxisCategory.MinValue, chart.IsDate1904);
				//基于Y的正确坐标
				float columnYNormal = (float)(oneCategoryHeight * baseUnitNum);
				//判断如果日期是在两端，则display柱形
				if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) 
				{
					columnYNormal -= (float)(oneCategoryHeight / 2);
				}
				//Y转化后的坐标
				float columnY = 0;
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY = rect.Y + columnYNormal + pointGapWidth / 2;
				}
				else
				{
					columnY = rect.Y + rect.Height - barHeight - columnYNormal - pointGapWidth / 2;
				}
				//当前系列的显示次序
				IList allSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, aChartType);
				// The ordered series list and display order are fetched inside the loop; a -1
				// order returns on the first pass, before any label record has been added.
				int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				if (seriesDisplayOrder == -1) return arrayListOfDataLabels;
				//当前系列的索引值
				int seriesIndex = aSeries.Index;

				//加入条形的Y方向上的偏移量
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY += seriesDisplayOrder * (barHeight - overlapHeight);
				}
				else
				{
					columnY -= seriesDisplayOrder * (barHeight - overlapHeight);
				}

				ArrayList PositionOfSeriesLines = new ArrayList(); 
				if(aPoint != null)
				{
					//获取当前所渲染系列的点的Y值，用于横条的长度
					double aValue = aPoint.YValue;
					// Stack end computed with the same sign-split rule as RenderBarStackeds.
					double barLength = aValue;
					if (aValue >= 0)
					{
						for(int k = 0; k < seriesDisplayOrder; k++)
						{
							ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
							if (tempPoint != null) 
							{
								double tempValue = tempPoint.YValue;
								if (tempValue > 0)
								{
									barLength += tempValue;
								}
							}
						}
					}
					else
					{
						for(int k = 0; k < seriesDisplayOrder; k++)
						{
							ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
							if (tempPoint != null) 
							{
								double tempValue = tempPoint.YValue;
								if (tempValue <= 0)
								{
									barLength += tempValue;
								}
							}
						}
					}
				
					//将Y值转化为绘图区的坐标
					float x2pxForDrawingRect = (float)(Math.Abs(aValue) / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
					//将Y值转化为绘图区的坐标
					float x2pxForFetchingSrcRect = (float)(Math.Abs(barLength) / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);

					bool needPatch = false;
					// A zero-width segment is not painted but may still get a label record.
					if(x2pxForDrawingRect == 0)
					{
						needPatch = true;
					}

					//为条形加入Y方向上的误差
					ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
					// The error anchor starts at the zero position and moves to the end of the
					// stack.
					PointF errorPoint = new PointF(categoryAxisX, columnY + barHeight / 2);
					double errorMinus = 0;
					double errorPlus = 0;
					float errorMinusLen = 0;
					float errorPlusLen = 0;
					if(yErrorBar != null)
					{
						switch(yErrorBar.Type)
						{
							case ErrorBarTypeChart.FixedValue:
								errorMinus = yErrorBar.Amount;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Percent:
								errorMinus = (yErrorBar.Amount * aValue) / 100;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Custom:
								double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
								errorMinus = defaultErrorValue;
								defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
								errorPlus = defaultErrorValue;
								break;
						}
						errorMinusLen = (float)errorMinus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;
						errorPlusLen = (float)errorPlus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;

						if(!aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							//正负Y轴方向上趋势线对趋势线起点的影响
							if (aValue <= 0)
							{
								errorPoint.X -= x2pxForFetchingSrcRect;
							}
							else
							{
								errorPoint.X += x2pxForFetchingSrcRect;
							}
						}
						else
						{
							//非反转
							//正负Y轴方向上趋势线对趋势线起点的影响
							if (aValue <= 0)
							{
								errorPoint.X += x2pxForFetchingSrcRect;
							}
							else
							{
								errorPoint.X -= x2pxForFetchingSrcRect;
							}
						}
					}
					yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);

					// Same left-edge rules as RenderBarStackeds, measured from the zero position
					// passed in instead of one computed here.
					if (!aAxisValue.IsPlotOrderReversed)
					{
						//反转分类轴
						if (aValue >= 0)
						{
							x2pxForFetchingSrcRect = categoryAxisX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
						}
						else
						{
							x2pxForFetchingSrcRect = categoryAxisX - x2pxForFetchingSrcRect;
						}
					}
					else
					{
						//非反转
						if (aValue >= 0)
						{
							x2pxForFetchingSrcRect = categoryAxisX - x2pxForFetchingSrcRect;
						}
						else
						{
							x2pxForFetchingSrcRect = categoryAxisX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
						}
					}
					//原始柱体区域
					RectangleF clipRect = new RectangleF(x2pxForFetchingSrcRect, columnY, x2pxForDrawingRect, barHeight);
					//柱体原始未修改的区域
					RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
					//决定是否要对柱形进行切割

					//修剪矩形框只是针对于纵坐标
					//纵坐标部分修剪
					if (clipRect.Y < rect.Y)   //上部修剪   
					{
						// Vertical trimming first, then horizontal trimming only for bars
						// overlapping the plot area horizontally, as in RenderTimeScaleBars.
						clipRect.Height -= (float)rect.Y - (float)clipRect.Y;
						clipRect.Y = rect.Y;
					}

					if(clipRect.Bottom > rect.Bottom + 1) //下部修剪
					{
						clipRect.Height -= (float)clipRect.Bottom - (float)rect.Bottom;
					}
					if (clipRect.Right >= rect.X && clipRect.Left <= rect.Right)
					{
						if(clipRect.X < rect.X) 			//左部修剪
						{
							clipRect.Width -= (float)rect.X - (float)clipRect.X;
							clipRect.X = rect.X;
						}
						else if(clipRect.Right > rect.Right) 		//右部修剪
						{
							clipRect.Width -= (float)clipRect.Right - (float)rect.Right;
						}
						if (clipRect.Height + 1 >= (barHeight - 1) / 3)  //太窄的柱形不能显示
						{
							if (!needPatch)
							{
								//修剪后开始绘制
								RenderBar(g, 
									aPoint, 
									clipRect, 
									chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex),
									categoryAxisX,
									aAxisValue
									);
							}

							object[] infoOfDataLabels = new object[4];
							//决定Data放置在横坐标上方还是下方
							bool aDirection = false;
							// Direction compares the centre of the unclipped segment with the zero
							// position.
							if (originalRect.X + originalRect.Width / 2 < categoryAxisX)
							{
								aDirection = false;	///之前
							}
						   else if (aValue == 0) 
							{
								if (aAxisValue.IsPlotOrderReversed)
								{
									aDirection = false; ///值为0正方向上
								}
								else
								{
									aDirection = true;
								}
							}
							else
							{
								aDirection = true;  ///高度累计
							}

							infoOfDataLabels[0] = seriesIndex;
							infoOfDataLabels[1] = i;
							infoOfDataLabels[2] = originalRect;
							infoOfDataLabels[3] = aDirection;
							if(!aPoint.NotPlotted)
								arrayListOfDataLabels.Add(infoOfDataLabels);
							if(aSeries.HasSeriesLines)
							{
								// The clipped rect and direction are kept for the series line to
								// this point.
								PositionOfSeriesLines.Add(clipRect);
								PositionOfSeriesLines.Add(aDirection);
							}
						}
					}
				}
				// Called for every label index so skipped points leave the previous segment in
				// place.
				RenderSeriesLine(g, aSeries, ref perviousShape, PositionOfSeriesLines);
			}
			return arrayListOfDataLabels;
		
		}
		#endregion

		#region 百分比横条形堆积图绘制模块
		/// <summary>
		/// Draws the 100%-stacked 2D bars of one series. It works like RenderBarStackeds, but every
		/// length is first expressed as a percentage of the sum of absolute values of all series at
		/// the same point before it is mapped to pixels, so the value axis is read in percent.
		/// </summary>
		internal static ArrayList RenderBar100PercentStackeds(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, int maxPointsCount)
		{
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aChartType = ChartTypeChart.Bar100PercentStacked;
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			int nSeriesLen = nSeries.Count;
			//先求出交叉处的横坐标
			AxisRender2003 aAxisValue, aAxisCategory;
			int aSeriesCount;
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				aSeriesCount	= nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, ChartTypeChart.Bar100PercentStacked);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, ChartTypeChart.Bar100PercentStacked);
			}
			float rectX;
			if(aAxisValue.IsPlotOrderReversed)
			{
				// Zero position computed as in RenderBarStackeds.
				rectX = (float)(rect.X + (float)aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
			}
			else
			{
				rectX = (float)(rect.Right -  (float)aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
			}
			
			//只针对横条形图
			//先确定分类轴的类型，为时间轴时调用，为非时间类型时继续执行
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				return RenderTimeScaleBar100PercentStackeds(g, chart, aSeries, rect, rectX);
			}
			else
			{
				//横坐标的最小、最大值
				double minValue = aAxisValue.MinValue;
				double maxValue = aAxisValue.MaxValue;
				//重叠的百分比
				float overlapPercent = aSeries.Overlap/100f;
				float gapWidthPercent = aSeries.GapWidth/100f;
				
				ArrayList arrayListOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数
				int MaxPointsCount = 0;
				if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
				{
					MaxPointsCount	= maxPointsCount;
				}
				else
				{
					MaxPointsCount = maxPointsCount - 1;
					if (MaxPointsCount == 0) MaxPointsCount = 1;
				}
				//每个分类所占得高度（例：柱形图该数值代表柱形的宽度）
				double oneCategoryHeight = (double)rect.Height / (double)MaxPointsCount;

				float previousValue = 0;
				// Ordered BarPercent series of this axis group; earlier positions stack beneath
				// this series.
				IList allSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, aChartType);
				//当前系列的显示次序
				int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				if (seriesDisplayOrder == -1) return arrayListOfDataLabels;
				//当前系列的索引值
				int seriesIndex = aSeries.Index;
				ArrayList perviousShape = new ArrayList();
				ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
				for(int i = 0; i < aPoints.Count; i++)
				{
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(i);
					//每个条形柱的高度
					float barHeight = (float)oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent);
					//系列重叠的实际高度
					float overlapHeight = barHeight * overlapPercent;
					//点与点间的实际距离
					float pointGapWidth = barHeight * gapWidthPercent;
					//先确定当前序列的开始位置(Y坐标)
					previousValue = seriesDisplayOrder * (barHeight - overlapHeight);
					//基于本点Y的正确坐标
					float columnYNormal = (float)oneCategoryHeight * i + pointGapWidth / 2 + previousValue;
					//判断如果日期是在两端，则调整Y坐标
					if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) 
					{
						columnYNormal -= (float)(oneCategoryHeight / 2);
					}
					//Y转化后的坐标
					if (!aAxisCategory.IsPlotOrderReversed)	//非反转
					{
						columnYNormal = rect.Y + rect.Height - columnYNormal - barHeight;
					}
					else
					{
						columnYNormal = rect.Y + columnYNormal;
					}
					ArrayList PositionOfSeriesLines = new ArrayList();
					if(aPoint != null)
					{

						//获取当前所渲染系列的点的Y值，用于横条的长度
						double aValue = aPoint.YValue;
						double barLength = aValue;
						if (aValue >= 0)
						{
							for(int k = 0; k < seriesDisplayOrder; k++)
							{
								ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
								if (tempPoint != null) 
								{
									double tempValue = tempPoint.YValue;
									if (tempValue > 0)
									{
										barLength += tempValue;
									}
								}
							}
						}
						else
						{
							for(int k = 0; k < seriesDisplayOrder; k++)
							{
								ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
								if (tempPoint != null) 
								{
									double tempValue = tempPoint.YValue;
									if (tempValue <= 0)
									{
										barLength += tempValue;
									}
								}
							}
						}
						//所有组的总和
						double totalLength = 0;
						// totalLength sums |value| over all series of this type at point i, e.g.
						// values 30, -10 and 20 give 60.
						for(int k = 0; k < allSeriesList.Count; k++)
						{
							ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
							if (tempPoint != null) 
							{
								double tempValue = tempPoint.YValue;
								totalLength += Math.Abs(tempValue);
							}
						}
						//将Y值转化为绘图区的坐标
						float x2pxForDrawingRect = (float)0;
						float x2pxForFetchingSrcRect = (float)0;
						// Lengths become percentages of that total before axis scaling: stack end
						// 50 and value 20 on a 0..100 axis 400 px wide give 83.33% = 333.3 px and
						// 33.33% = 133.3 px. A zero total leaves both lengths at 0, so the segment
						// is not painted.
						if (totalLength != 0)
						{
							x2pxForDrawingRect = (float)(Math.Abs(aValue) * 100 / totalLength / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
							x2pxForFetchingSrcRect = (float)(Math.Abs(barLength) * 100 / totalLength / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
						}
						bool needPatch = false;
						if(x2pxForDrawingRect == 0)
						{
							needPatch = true;
						}

						//为条形加入Y方向上的误差
						ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
						PointF errorPoint = new PointF(rectX, columnYNormal + barHeight / 2);
						double errorMinus = 0;
						double errorPlus = 0;
						float errorMinusLen = 0;
						float errorPlusLen = 0;
						if(yErrorBar != null)
						{
							switch(yErrorBar.Type)
							{
								case ErrorBarTypeChart.FixedValue:
									errorMinus = yErrorBar.Amount;
									errorPlus = errorMinus;
									break;
								case ErrorBarTypeChart.Percent:
									errorMinus = (yErrorBar.Amount * aValue) / 100;
									errorPlus = errorMinus;
									break;
								case ErrorBarTypeChart.Custom:
									double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
									errorMinus = defaultErrorValue;
									defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
									errorPlus = defaultErrorValue;
									break;
							}
							// Error amounts are turned into percentages of the same total, so they
							// share the bar's scale.
							errorMinus = (errorMinus * 100) / totalLength;
							errorPlus = (errorPlus * 100) / totalLength;
							errorMinusLen = (float)errorMinus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;
							errorPlusLen = (float)errorPlus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;

							// The anchor direction here splits on value < 0, so a zero value moves
							// like a positive one, whereas RenderBarStackeds moves a zero value
							// like a negative one.
							if(!aAxisValue.IsPlotOrderReversed)
							{
								//反转分类轴
								//正负Y轴方向上趋势线对趋势线起点的影响
								if (aValue < 0)
								{
									errorPoint.X -= x2pxForFetchingSrcRect;
								}
								else
								{
									errorPoint.X += x2pxForFetchingSrcRect;
								}
							}
							else
							{
								//非反转
								//正负Y轴方向上趋势线对趋势线起点的影响
								if (aValue < 0)
								{
									errorPoint.X += x2pxForFetchingSrcRect;
								}
								else
								{
									errorPoint.X -= x2pxForFetchingSrcRect;
								}
							}
						}
						yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);
						// Same left-edge rules as RenderBarStackeds, applied to the percentage
						// lengths.
						if (!aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							if (aValue >= 0)
							{
								x2pxForFetchingSrcRect = rectX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
							}
							else
							{
								x2pxForFetchingSrcRect = rectX - x2pxForFetchingSrcRect;
							}
						}
						else
						{
							//非反转
							if (aValue >= 0)
							{
								x2pxForFetchingSrcRect = rectX - x2pxForFetchingSrcRect;
							}
							else
							{
								x2pxForFetchingSrcRect = rectX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
							}
						}

						//原始柱体区域
						RectangleF clipRect = new RectangleF(x2pxForFetchingSrcRect, columnYNormal, x2pxForDrawingRect, barHeight);
						//柱体原始未修改的区域,决定是否要进行切割
						RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
						//纵坐标部分修剪
						if (clipRect.X < rect.X)	 //左部修剪 
						{
							clipRect.Width -= rect.X - clipRect.X;
							clipRect.X = rect.X;
						}

						if(clipRect.Right > rect.Right + 1) //右部修剪
						{
							clipRect.Width -= ((float)clipRect.Right - (float)rect.Right);
						}

						if(clipRect.Bottom >= rect.Y && clipRect.Y <= rect.Bottom)
						{
							if (clipRect.Y < rect.Y)  //上部修剪 
							{
								clipRect.Height -= ((float)rect.Y - (float)clipRect.Y);
								clipRect.Y = rect.Y;
							}
							else if (clipRect.Bottom > rect.Bottom)  //下部修剪 
							{
								clipRect.Height -= ((float)clipRect.Bottom - (float)rect.Bottom);
							}

							if (clipRect.Height + 1 >= (barHeight - 1) / 3) //太窄条不显示
							{
								if (!needPatch)
								{
									//修剪后开始绘制
									RenderBar(g, 
										aPoint, 
										clipRect, 
										chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex),
										rectX,
										aAxisValue
										);
								}

								object[] infoOfDataLabels = new object[4];
								//决定Data放置在横坐标上方还是下方
								bool aDirection;
								// Direction compares the centre of the unclipped segment with the
								// zero position.
								if (originalRect.X + originalRect.Width / 2 < rectX)
								{
									aDirection = false;	///在此之前
								}
								else if (aValue == 0) 
								{
									if (aAxisValue.IsPlotOrderReversed)
									{
										aDirection = false;
									}
									else
									{
										aDirection = true;
									}
								}
								else
								{
									aDirection = true;  ///高度累计
								}

								infoOfDataLabels[0] = seriesIndex;
								infoOfDataLabels[1] = i;
								infoOfDataLabels[2] = originalRect;
								infoOfDataLabels[3] = aDirection;
								if(!aPoint.NotPlotted) 
									arrayListOfDataLabels.Add(infoOfDataLabels);
								if(aSeries.HasSeriesLines)
								{
									PositionOfSeriesLines.Add(clipRect);
									PositionOfSeriesLines.Add(aDirection);
								}
							}
						}
					}
					// Called for every point so a skipped point leaves the previous segment in
					// place.
					RenderSeriesLine(g, aSeries, ref perviousShape, PositionOfSeriesLines);
				}
				//返回需要的数据参数列表
				return arrayListOfDataLabels;
			}
			
		}
	
		/// <summary>
		/// Time-scale counterpart of RenderBar100PercentStackeds: date slots as in
		/// RenderTimeScaleBars, percentage stacking as in RenderBar100PercentStackeds, with
		/// categoryAxisX as the zero position handed in by the caller.
		/// </summary>
		private static ArrayList RenderTimeScaleBar100PercentStackeds(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisX)
		{
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aChartType = ChartTypeChart.Bar100PercentStacked;
			int nSeriesLen = chart.NSeriesInternal.Count;
			
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue;
			int aSeriesCount;
			AxisRender2003 aAxisCategory;
			ArrayList categoryValues;
			if(axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				aAxisCategory = chart.CategoryAxisInternal;
				aAxisValue = chart.ValueAxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, aChartType);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			}
			else 
			{
				aAxisCategory = chart.Category2AxisInternal;
				aAxisValue = chart.Value2AxisInternal;
				aSeriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, aChartType);
				//柱形图时值的Category向量
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
			}
			double minValue = aAxisValue.MinValue;
			double maxValue = aAxisValue.MaxValue;
			float overlapPercent = aSeries.Overlap / 100f;
			float gapWidthPercent = aSeries.GapWidth / 100f;
			ArrayList arrayListOfDataLabels = new ArrayList(); //定义格式传往 Data 的参数

			int categoryValueLen = categoryValues.Count;
			//分类轴的基础单位
			TimeUnitChart baseTimeScale = aAxisCategory.BaseUnitScale;
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			//高度中代表的最大值
			int maxCountOfScale = 0;
			if (aAxisCategory.AxisBetweenCategories || chart.IsDataTableShown)
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;
			}
			else 
			{
				maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904);
				if (maxCountOfScale == 0) maxCountOfScale = 1;
			}
			//每个分类所占得高度（例：柱形图该数值代表柱形的宽度）
			double oneCategoryHeight = (double)rect.Height / maxCountOfScale;
			ArrayList perviousShape = new ArrayList();
			for(int i = 0; i < categoryValueLen; i++)
			{
				//当前的点
				ChartPointRender2003 aPoint = aSeries.PointsInternal.getInternalChartPoint(i);
				
				//每个条形柱的高度
				float barHeight = (float)(oneCategoryHeight / (aSeriesCount - overlapPercent * (aSeriesCount - 1) + gapWidthPercent));
				float overlapHeight = barHeight * overlapPercent;
				float pointGapWidth = barHeight * gapWidthPercent;
				//当前日期参数
				int currentDate = int.Parse(categoryValues[i].ToString());
				//将日期转化成小时数等 
				currentDate = AxisHelperChart2003.FormatDateTime(baseTimeScale, currentDate, chart.IsDate1904);
				//获取当前日期距离最大主刻度的高度
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseTimeScale, currentDate, (int)aAxisCategory.MinValue, chart.IsDate1904);
				//基于Y的正确坐标
				float columnYNormal = (float)(oneCategoryHeight * baseUnitNum);
				//判断如果日期是在两端，则display柱形
				if (!aAxisCategory.AxisBetweenCategories && !chart.IsDataTableShown) 
				{
					columnYNormal -= (float)(oneCategoryHeight / 2);
				}
				//Y转化后的坐标
				float columnY = 0;
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY = rect.Y + columnYNormal + pointGapWidth / 2;
				}
				else
				{
					columnY = rect.Y + rect.Height - barHeight - columnYNormal - pointGapWidth / 2;
				}
				//当前系列的显示次序
				IList allSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, aChartType);
				// A -1 display order returns on the first pass, before any label record exists.
				int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aChartType);
				if (seriesDisplayOrder == -1) return arrayListOfDataLabels;
				//当前系列的索引值
				int seriesIndex = aSeries.Index;

				//加入条形的Y方向上的偏移量
				if (aAxisCategory.IsPlotOrderReversed)
				{
					columnY += seriesDisplayOrder * (barHeight - overlapHeight);
				}
				else
				{
					columnY -= seriesDisplayOrder * (barHeight - overlapHeight);
				}
				ArrayList PositionOfSeriesLines = new ArrayList(); 
				if(aPoint != null)
				{
					//获取当前所渲染系列的点的Y值，用于横条的长度
					double aValue = aPoint.YValue;
					double barLength = aValue;
					if (aValue >= 0)
					{
						for(int k = 0; k < seriesDisplayOrder; k++)
						{
							ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
							if (tempPoint != null) 
							{
								double tempValue = tempPoint.YValue;
								if (tempValue > 0)
								{
									barLength += tempValue;
								}
							}
						}
					}
					else
					{
						for(int k = 0; k < seriesDisplayOrder; k++)
						{
							ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
							if (tempPoint != null) 
							{
								double tempValue = tempPoint.YValue;
								if (tempValue <= 0)
								{
									barLength += tempValue;
								}
							}
						}
					}
					//所有组的总和
					double totalLength = 0;
					// Sum of absolute values over all series of this type at this point, the 100%
					// reference.
					for(int k = 0; k < allSeriesList.Count; k++)
					{
						ChartPointRender2003 tempPoint = ((SeriesRender2003)allSeriesList[k]).PointsInternal.getInternalChartPoint(i);
						if (tempPoint != null) 
						{
							double tempValue = tempPoint.YValue;
							totalLength += Math.Abs(tempValue);
						}
					}
					//将Y值转化为绘图区的坐标
					float x2pxForDrawingRect = (float)0;
					float x2pxForFetchingSrcRect = (float)0;
					// A zero total leaves both lengths at 0 and the segment unpainted.
					if (totalLength != 0)
					{
						x2pxForDrawingRect = (float)(Math.Abs(aValue) * 100 / totalLength / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
						x2pxForFetchingSrcRect = (float)(Math.Abs(barLength) * 100 / totalLength / (aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width);
					}
					bool needPatch = false;
					if(x2pxForDrawingRect == 0)
					{
						needPatch = true;
					}


					//为条形加入Y方向上的误差
					ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
					PointF errorPoint = new PointF(categoryAxisX, columnY + barHeight / 2);
					double errorMinus = 0;
					double errorPlus = 0;
					float errorMinusLen = 0;
					float errorPlusLen = 0;
					if(yErrorBar != null)
					{
						switch(yErrorBar.Type)
						{
							case ErrorBarTypeChart.FixedValue:
								errorMinus = yErrorBar.Amount;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Percent:
								errorMinus = (yErrorBar.Amount * aValue) / 100;
								errorPlus = errorMinus;
								break;
							case ErrorBarTypeChart.Custom:
								double defaultErrorValue = (yErrorBar.MinusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i]) : 0);
								errorMinus = defaultErrorValue;
								defaultErrorValue = (yErrorBar.PlusValue.Count > i ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i]) : 0);
								errorPlus = defaultErrorValue;
								break;
						}
						// Error amounts are converted to percentages of the same total.
						errorMinus = (errorMinus * 100) / totalLength;
						errorPlus = (errorPlus * 100) / totalLength;
						errorMinusLen = (float)errorMinus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;
						errorPlusLen = (float)errorPlus / (float)(aAxisValue.MaxValue - aAxisValue.MinValue) * rect.Width;

						if(!aAxisValue.IsPlotOrderReversed)
						{
							//反转分类轴
							//正负Y轴方向上趋势线对趋势线起点的影响
							if (aValue < 0)
							{
								errorPoint.X -= x2pxForFetchingSrcRect;
							}
							else
							{
								errorPoint.X += x2pxForFetchingSrcRect;
							}
						}
						else
						{
							//非反转
							//正负Y轴方向上趋势线对趋势线起点的影响
							if (aValue < 0)
							{
								errorPoint.X += x2pxForFetchingSrcRect;
							}
							else
							{
								errorPoint.X -= x2pxForFetchingSrcRect;
							}
						}
					}
					yErrorBar.AddErrorBarInfo(errorPoint, errorMinusLen, errorPlusLen);

					// Left edge from the zero position: with categoryAxisX 100, a positive segment
					// of 133.3 px ending 333.3 px from zero spans 300..433.3 in normal order.
					if (!aAxisValue.IsPlotOrderReversed)
					{
						//反转分类轴
						if (aValue >= 0)
						{
							x2pxForFetchingSrcRect = categoryAxisX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
						}
						else
						{
							x2pxForFetchingSrcRect = categoryAxisX - x2pxForFetchingSrcRect;
						}
					}
					else
					{
						//非反转
						if (aValue >= 0)
						{
							x2pxForFetchingSrcRect = categoryAxisX - x2pxForFetchingSrcRect;
						}
						else
						{
							x2pxForFetchingSrcRect = categoryAxisX + x2pxForFetchingSrcRect - x2pxForDrawingRect;
						}
					}
					//原始柱体区域
					RectangleF clipRect = new RectangleF(x2pxForFetchingSrcRect, columnY, x2pxForDrawingRect, barHeight);
					//柱体原始未修改的区域
					RectangleF originalRect = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
					//决定是否要对柱形进行切割					
					//纵坐标部分修剪
					if (clipRect.Y < rect.Y)   //上部修剪   
					{
						// Vertical trimming first, then horizontal trimming only when the bar
						// overlaps the plot area horizontally.
						clipRect.Height -= (float)rect.Y - (float)clipRect.Y;
						clipRect.Y = rect.Y;
					}

					if(clipRect.Bottom > rect.Bottom + 1) //下部修剪
					{
						clipRect.Height -= (float)clipRect.Bottom - (float)rect.Bottom;
					}
					if (clipRect.Right >= rect.X && clipRect.Left <= rect.Right)
					{
						if(clipRect.X < rect.X) 			//左部修剪
						{
							clipRect.Width -= (float)rect.X - (float)clipRect.X;
							clipRect.X = rect.X;
						}
						else if(clipRect.Right > rect.Right) 		//右部修剪
						{
							clipRect.Width -= (float)clipRect.Right - (float)rect.Right;
						}
						if (clipRect.Height + 1 >= (barHeight - 1) / 3)  //太窄的柱形不能显示
						{
							if (!needPatch)
							{
								//修剪后开始绘制
								RenderBar(g, 
									aPoint, 
									clipRect, 
									chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex),
									categoryAxisX,
									aAxisValue
									);
							}

							object[] infoOfDataLabels = new object[4];
							//决定Data放置在横坐标上方还是下方
							bool aDirection = false;
							// Direction compares the centre of the unclipped segment with the zero
							// position.
							if (originalRect.X + originalRect.Width / 2 < categoryAxisX)
							{
								aDirection = false;	///之前
							}
						   else if (aValue == 0) 
							{
								if (aAxisValue.IsPlotOrderReversed)
								{
									aDirection = false; ///值为0正方向上
								}
								else
								{
									aDirection = true;
								}
							}
							else
							{
								aDirection = true;  ///高度累计
							}

							infoOfDataLabels[0] = seriesIndex;
							infoOfDataLabels[1] = i;
							infoOfDataLabels[2] = originalRect;
							infoOfDataLabels[3] = aDirection;
							if(!aPoint.NotPlotted) arrayListOfDataLabels.Add(infoOfDataLabels);
							if(aSeries.HasSeriesLines)
							{
								PositionOfSeriesLines.Add(clipRect);
								PositionOfSeriesLines.Add(aDirection);
							}
						}
					}
				}
				// Called for every label index so the series line skips gaps.
				RenderSeriesLine(g, aSeries, ref perviousShape, PositionOfSeriesLines);
			}
			return arrayListOfDataLabels;
		}
		#endregion

		#region 3D条形图绘制模块

		/// <summary>
		/// Draws 3D clustered bars on the primary axes. Each category slot of the chart walls holds
		/// one bar per series in display order; every bar is drawn at once through
		/// RenderBarShape3D, and a single label pass runs after all bars so the labels paint over
		/// them.
		/// </summary>
		internal static void RenderBar3DClustereds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisX, double categoryAxisCrossAt, int maxPointsCount)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			int nSeriesLen = nSeries.Count;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			// Time-scale categories are laid out by date in a separate method.
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				RenderTimeBar3DClustereds(g, chart, categoryAxisX, categoryAxisCrossAt);
			}
			else
			{
				ArrayList arrayListOfDataLabels = new ArrayList();
				// Slot height is the walls' height split over maxPointsCount categories, e.g. 300
				// over 3 is 100.
				float barHeight = chart.WallsInternal.Height / maxPointsCount;
				//横坐标的最小、最大值
				double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
				double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
				categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
				// shapeWidth comes from the walls for maxPointsCount categories and all nSeriesLen
				// series; the gap is GapWidth percent of it, e.g. shapeWidth 20 and GapWidth 150
				// give 30.
				float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, nSeriesLen);
				float shapeDepth = chart.WallsInternal.GetShapeDepth();
				float gapDepth = shapeWidth * chart.GapWidth / 100;
				// Categories run from the walls' Y upward: shapeY = walls Y - (j*slot + gap/2 +
				// i*shapeWidth), so series i sits i bar widths further along its slot.
				for(int j = 0; j < maxPointsCount; j++)  //分类
				{
					//当前分类下的所有点
					ArrayList allSeries = nSeries.GetSeriesByOrder();
					//当前分类下的系列点渲染
					for(int i = 0; i < allSeries.Count; i++)  //系列
					{
						SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
						//当前系列的索引值
						int seriesIndex = aSeries.Index;
						//计算当前系列在总的柱体中距离开始位置的偏移量
						float previousValue = i * shapeWidth;

						float shapeY = barHeight * j + gapDepth / 2 + previousValue;

						shapeY = chart.WallsInternal.Y - shapeY;

						ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
						int pointIndex = j;
						//坐标轴反转方案
						if (aAxisCategory.IsPlotOrderReversed) pointIndex = maxPointsCount - 1 - pointIndex;
						// With reversed category order, slot j draws point maxPointsCount-1-j, so
						// the last point takes the first slot.
						ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
						// Null, not-plotted and YValueIsErrorNA points leave their place empty and
						// add no label.
						if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
						{
							// The value is limited by the axis' GetLimitYValue, then its signed
							// distance from the crossing is scaled to the walls' width: value 75,
							// crossing 0, axis 0..100 and width 400 give 300 px. Unlike the 2D
							// code, positive means rightward; reversed value order negates it.
							double aValue = aAxisValue.GetLimitYValue(aPoint.YValue);
							float x2pxForDrawingRect = (float)((aValue - categoryAxisCrossAt) / (maxValue - minValue) * chart.WallsInternal.Width);
							if (aAxisValue.IsPlotOrderReversed)
							{
								//反转,则底端向上
								x2pxForDrawingRect = (float)-x2pxForDrawingRect;
							}

							// NaN is passed as the total value; only the stacked and percent
							// branches of RenderBarShape3D do arithmetic with it.
							RenderBarShape3D(g, aPoint, chart, shapeY, shapeWidth,
								shapeDepth, categoryAxisX, x2pxForDrawingRect, double.NaN);
							PointF dataLabelRectCenter = GetDataLabelRectCenter(chart, shapeY, shapeWidth,
								shapeDepth, categoryAxisX, x2pxForDrawingRect);
							// 3D label records are object[3] {series index, point index, label
							// centre}, read back in this order by RenderDataLabelsForBar3D.
							object[] aParamOfBar = new object[3];
							aParamOfBar[0] = seriesIndex;
							aParamOfBar[1] = pointIndex;
							aParamOfBar[2] = dataLabelRectCenter;
							arrayListOfDataLabels.Add(aParamOfBar);
						}
					}
				}
				RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);
			}
		}

		/// <summary>
		/// Time-scale form of RenderBar3DClustereds: the slot of each category label comes from its
		/// date counted in base units from the axis minimum, with one slot more than the counted
		/// span of the axis.
		/// </summary>
		private static void RenderTimeBar3DClustereds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisX, double categoryAxisCrossAt)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			WallsRender2003 Walls = chart.WallsInternal;
			int nSeriesLen = nSeries.Count;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			ArrayList arrayListOfDataLabels = new ArrayList();

			int categoryValueLen = 0;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			TimeUnitChart baseUnitOfTime = aAxisCategory.BaseUnitScale;
			// Slot count is the counted span plus one regardless of the between-categories
			// setting.
			int maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;;
			float barHeight = Walls.Height / maxCountOfScale;
			//横坐标的最小、最大值
			double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
			double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
			categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxCountOfScale, nSeriesLen);
			float shapeDepth = chart.WallsInternal.GetShapeDepth();
			float gapDepth = shapeWidth * chart.GapWidth / 100;
			//Category向量
			ArrayList categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			//Category向量长度
			categoryValueLen = categoryValues.Count;
			// One pass per category label; the slot index comes from the label's date.
			for(int k = 0; k < categoryValueLen; k++)  //分类
			{
				int date = int.Parse(categoryValues[k].ToString());
				date = AxisHelperChart2003.FormatDateTime(baseUnitOfTime, date, chart.IsDate1904);
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, date, (int)aAxisCategory.MinValue, chart.IsDate1904);
				float originY = (float)(barHeight * baseUnitNum);

				float shapeY = originY + gapDepth / 2; //柱体的高度
				// shapeY starts one shapeWidth past the slot edge because the series loop
				// subtracts shapeWidth before each series; series 0 therefore sits at walls Y -
				// (slot offset + gap/2) and each later series one width further on.
				shapeY = chart.WallsInternal.Y - shapeY + shapeWidth; //z轴的正确位置计算

				//当前分类下的所有点
				ArrayList allSeries = nSeries.GetSeriesByOrder();
				//当前分类下的系列点渲染
				for(int i = 0; i < allSeries.Count; i++)  //系列
				{
					SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
					//当前系列的索引值
					int seriesIndex = aSeries.Index;
					float previousValue = shapeWidth;
					shapeY = shapeY - previousValue;

					ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
					// Reversed category order mirrors the point index by the number of labels.
					int pointIndex = k;
					//坐标轴反转方案
					if (aAxisCategory.IsPlotOrderReversed) pointIndex = categoryValueLen - 1 - pointIndex;
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
					
					if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
					{
						double aValue = aAxisValue.GetLimitYValue(aPoint.YValue);
						float x2pxForDrawingRect = (float)((aValue - categoryAxisCrossAt) / (maxValue - minValue) * chart.WallsInternal.Width);
						if (aAxisValue.IsPlotOrderReversed)
						{
							//反转,则底端向上
							x2pxForDrawingRect = (float)-x2pxForDrawingRect;
						}

						RenderBarShape3D(g, aPoint, chart, shapeY, shapeWidth,
							shapeDepth, categoryAxisX, x2pxForDrawingRect, double.NaN);

						PointF dataLabelRectCenter = GetDataLabelRectCenter(chart, shapeY, shapeWidth,
							shapeDepth, categoryAxisX, x2pxForDrawingRect);
						object[] aParamOfBar = new object[3];
						aParamOfBar[0] = seriesIndex;
						aParamOfBar[1] = pointIndex;
						aParamOfBar[2] = dataLabelRectCenter;
						arrayListOfDataLabels.Add(aParamOfBar);
					}
				}
			}
			RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);

		}


		#endregion
	
		#region 3D堆积条形图绘制模块

		/// <summary>
		/// Draws 3D stacked bars on the primary axes. For each category every series' segment is
		/// measured through ChartUtil.GetStackedValTotal, clamped to the walls and queued by
		/// AddShapeToList; the queue is drawn once the category is complete, and labels are
		/// rendered after all categories.
		/// </summary>
		internal static void RenderBar3DStacks(AbstractGraphics g, ChartRender2003 chart, double categoryAxisCrossAt, int maxPointsCount)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			float rectX = 0;
			// Zero position on the walls: normal order uses walls X + |min/(max-min)| of the
			// width, reversed order walls X + |max/(max-min)|. An axis -50..150 on a 400 px wall
			// gives X + 100 normal and X + 300 reversed.
			if (chart.ValueAxisInternal.IsPlotOrderReversed)
			{
				rectX = chart.WallsInternal.X + (float)Math.Abs(aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue)) * chart.WallsInternal.Width;
			}
			else
			{
				rectX = chart.WallsInternal.X + (float)Math.Abs(aAxisValue.MinValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue)) * chart.WallsInternal.Width;
			}
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				RenderTimeBar3DStacks(g, chart, rectX, categoryAxisCrossAt);
			}
			else
			{
				ArrayList arrayListOfDataLabels = new ArrayList();
				// Slot height is the walls' height split over the categories.
				float barHeight = chart.WallsInternal.Height / maxPointsCount;
				//横坐标的最小、最大值
				double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
				double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
				categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
				// Passing 1 as the series count gives a single bar width per category, shared by
				// all stacked series.
				float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, 1);
				float shapeDepth = chart.WallsInternal.GetShapeDepth();
				float gapDepth = shapeWidth * chart.GapWidth / 100;
				for(int j = 0; j < maxPointsCount; j++)  //分类
				{
					// aColumns queues this category's segments so they can be drawn in sorted
					// order after every series has been measured.
					ArrayList aColumns = new ArrayList();   //临时存放Column的参数List
					//当前分类下的所有点
					ArrayList allSeries = nSeries.GetSeriesByOrder();
					//当前分类下的系列点渲染
					for(int i = 0; i < allSeries.Count; i++)  //系列
					{
						SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
						//当前系列的索引值
						int seriesIndex = aSeries.Index;
						// All series of a category share the same shapeY.
						float shapeY = barHeight * j + gapDepth / 2;
						shapeY = chart.WallsInternal.Y - shapeY;

						ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
						int pointIndex = j;
						//坐标轴反转方案
						if (aAxisCategory.IsPlotOrderReversed) pointIndex = maxPointsCount - 1 - pointIndex;
						ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
						int aSeriesIndex = i;
						if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
						{
							double aValueOfNow = aPoint.YValue;
							double aValueBefore;
							// GetStackedValTotal may adjust aValueOfNow and fills aValueBefore; a
							// false result skips the series for this category, with no drawing and
							// no label.
							bool totalValOfNowAndBefore = ChartUtil.GetStackedValTotal(ref aValueOfNow, out aValueBefore, allSeries, aSeriesIndex, pointIndex, aAxisValue.MaxValue, aAxisValue.MinValue);
							if (!totalValOfNowAndBefore) continue;

							// The segment's far end lands at the zero position plus
							// pixel(aValueBefore) and its length is pixel(aValueOfNow): with zero
							// at 100, aValueBefore 50 giving 100 px and aValueOfNow 20 giving 40
							// px, the segment spans 160..200. Reversed order mirrors this about
							// the zero position and makes the length negative.
							float x2pxForDrawingRect = (float)(aValueOfNow / (maxValue - minValue) * chart.WallsInternal.Width);
							float x2pxForDrawingRectBefore = (float)(aValueBefore / (maxValue - minValue) * chart.WallsInternal.Width);

							//决定rect的Height
							float basePointX ;
							if (aAxisValue.IsPlotOrderReversed)
							{
								basePointX = rectX - (x2pxForDrawingRectBefore - x2pxForDrawingRect);
								x2pxForDrawingRect = (float)-x2pxForDrawingRect;
							}
							else
							{
								basePointX = rectX + (x2pxForDrawingRectBefore - x2pxForDrawingRect);
							}
							// Both ends are clamped to the walls' horizontal extent and the length
							// recomputed from them, e.g. a segment from 480 to 520 on walls ending
							// at 500 becomes 480..500 with length 20; in reversed order the length
							// can stay negative.
							float right = basePointX + x2pxForDrawingRect;
							if (basePointX < chart.WallsInternal.X) basePointX = chart.WallsInternal.X;
							if (basePointX > chart.WallsInternal.X + chart.WallsInternal.Width) basePointX = chart.WallsInternal.X + chart.WallsInternal.Width;
							if (right < chart.WallsInternal.X) right = chart.WallsInternal.X;
							if (right > chart.WallsInternal.X + chart.WallsInternal.Width) right = chart.WallsInternal.X + chart.WallsInternal.Width;
							x2pxForDrawingRect = right - basePointX;
							
							// Queued entry object[5] {point, shapeY, start X, signed length,
							// aValueBefore}; the draw loop below casts in the same order.
							object[] aParamOfColumn = new object[5];
							aParamOfColumn[0] = aPoint;
							aParamOfColumn[1] = shapeY; //决定纵坐标位置
							aParamOfColumn[2] = basePointX;
							aParamOfColumn[3] = x2pxForDrawingRect; //决定高度
							aParamOfColumn[4] = aValueBefore;
							// Inserted in order of end position (start + length) instead of
							// appended.
							AddShapeToList(aValueOfNow, aParamOfColumn, aColumns, aAxisValue);

							// The label centre uses the clamped segment, so labels follow the
							// visible part.
							PointF dataLabelRectCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth,
								shapeDepth, basePointX, x2pxForDrawingRect);
							object[] aParamOfBar = new object[3];
							aParamOfBar[0] = seriesIndex;
							aParamOfBar[1] = pointIndex;
							aParamOfBar[2] = dataLabelRectCenter;
							arrayListOfDataLabels.Add(aParamOfBar);
						}
					}
					//按列表中的顺序依次渲染柱体
					for (int i = 0; i < aColumns.Count; i++)
					{
						// Segments are drawn in their sorted order, so a segment drawn later
						// paints over earlier ones where they overlap.
						object[] aParameterOfColumn = (object[])aColumns[i];
						ChartPointRender2003 aPoint = (ChartPointRender2003)aParameterOfColumn[0];
						RenderBarShape3D(g, aPoint, chart, (float)aParameterOfColumn[1], shapeWidth,
							shapeDepth, (float)aParameterOfColumn[2], (float)aParameterOfColumn[3], (double)aParameterOfColumn[4]);
					}
					// The queue is emptied before the next category.
					aColumns.Clear();
				}
				RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);
			}
		}

		/// <summary>
		/// Time-scale form of RenderBar3DStacks: date slots as in RenderTimeBar3DClustereds, with
		/// categoryAxisX as the zero position handed in by the caller.
		/// </summary>
		private static void RenderTimeBar3DStacks(AbstractGraphics g, ChartRender2003 chart, float categoryAxisX, double categoryAxisCrossAt)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			int nSeriesLen = nSeries.Count;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			ArrayList arrayListOfDataLabels = new ArrayList();

			int categoryValueLen = 0;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			TimeUnitChart baseUnitOfTime = aAxisCategory.BaseUnitScale;
			// One slot more than the counted span, as in the other 3D time-scale methods.
			int maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;;

			float barHeight = chart.WallsInternal.Height / maxCountOfScale;
			double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
			double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
			categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxCountOfScale, 1);
			float shapeDepth = chart.WallsInternal.GetShapeDepth();
			float gapDepth = shapeWidth * chart.GapWidth / 100;
			//Category向量
			ArrayList categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			//Category向量长度
			categoryValueLen = categoryValues.Count;
			// Per category label: compute its date slot, measure and queue every series' segment,
			// then draw the queue.
			for(int k = 0; k < categoryValueLen; k++)  //分类
			{
				ArrayList aColumns = new ArrayList();   //临时存放Column的参数List
				int date = int.Parse(categoryValues[k].ToString());
				date = AxisHelperChart2003.FormatDateTime(baseUnitOfTime, date, chart.IsDate1904);
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, date, (int)aAxisCategory.MinValue, chart.IsDate1904);
				float originY = (float)(barHeight * baseUnitNum);

				float shapeY = originY + gapDepth / 2;
				shapeY = chart.WallsInternal.Y - shapeY;

				//当前分类下的所有点
				ArrayList allSeries = nSeries.GetSeriesByOrder();
				//当前分类下的系列点渲染
				for(int i = 0; i < allSeries.Count; i++)  //系列
				{
					SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
					//当前系列的索引值
					int seriesIndex = aSeries.Index;

					ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
					int pointIndex = k;
					//坐标轴反转方案
					if (aAxisCategory.IsPlotOrderReversed) pointIndex = categoryValueLen - 1 - pointIndex;
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
					int aSeriesIndex = i;
					if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
					{
						double aValueOfNow = aPoint.YValue;
						double aValueBefore;
						bool totalValOfNowAndBefore = ChartUtil.GetStackedValTotal(ref aValueOfNow, out aValueBefore, allSeries, aSeriesIndex, pointIndex, aAxisValue.MaxValue, aAxisValue.MinValue);
						if (!totalValOfNowAndBefore) continue;
						
						float x2pxForDrawingRect = (float)(aValueOfNow / (maxValue - minValue) * chart.WallsInternal.Width);
						//将Y值转化为绘图区的坐标
						float x2pxForDrawingRectBefore = (float)(aValueBefore / (maxValue - minValue) * chart.WallsInternal.Width);

						float basePointX;
						if (aAxisValue.IsPlotOrderReversed)
						{
							basePointX = categoryAxisX - (x2pxForDrawingRectBefore - x2pxForDrawingRect);
							x2pxForDrawingRect = (float)-x2pxForDrawingRect;
						}
						else
						{
							basePointX = categoryAxisX + (x2pxForDrawingRectBefore - x2pxForDrawingRect);
						}
						float right = basePointX + x2pxForDrawingRect;
						if (basePointX < chart.WallsInternal.X) basePointX = chart.WallsInternal.X;
						if (basePointX > chart.WallsInternal.X + chart.WallsInternal.Width) basePointX = chart.WallsInternal.X + chart.WallsInternal.Width;
						if (right < chart.WallsInternal.X) right = chart.WallsInternal.X;
						if (right > chart.WallsInternal.X + chart.WallsInternal.Width) right = chart.WallsInternal.X + chart.WallsInternal.Width;
	 					x2pxForDrawingRect = right - basePointX;
						object[] aParamOfColumn = new object[5];
						aParamOfColumn[0] = aPoint;
						aParamOfColumn[1] = shapeY; //决定纵坐标位置
						aParamOfColumn[2] = basePointX;
						aParamOfColumn[3] = x2pxForDrawingRect; //决定高度
						aParamOfColumn[4] = aValueBefore;
						AddShapeToList(aValueOfNow, aParamOfColumn, aColumns, aAxisValue);

						PointF dataLabelRectCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth,
							shapeDepth, basePointX, x2pxForDrawingRect);
						object[] aParamOfBar = new object[3];
						aParamOfBar[0] = seriesIndex;
						aParamOfBar[1] = pointIndex;
						aParamOfBar[2] = dataLabelRectCenter;
						arrayListOfDataLabels.Add(aParamOfBar);
					}
				}
				//按列表中的顺序依次渲染柱体
				for (int i = 0; i < aColumns.Count; i++)
				{
					object[] aParameterOfColumn = (object[])aColumns[i];
					ChartPointRender2003 aPoint = (ChartPointRender2003)aParameterOfColumn[0];
					RenderBarShape3D(g, aPoint, chart, (float)aParameterOfColumn[1], shapeWidth,
						shapeDepth, (float)aParameterOfColumn[2], (float)aParameterOfColumn[3], (double)aParameterOfColumn[4]);
				}
				aColumns.Clear();
			}
			RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);
		}
		#endregion

		#region 100%3D堆积柱形图
		/// <summary>
		/// Draws 3D 100%-stacked bars: works like RenderBar3DStacks, but each category's values are
		/// scaled by 100 over the category total from GetStackedPercentTotalAll before mapping to
		/// the walls.
		/// </summary>
		internal static void RenderBar3DStack100s(AbstractGraphics g, ChartRender2003 chart, double categoryAxisCrossAt, int maxPointsCount)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			float rectX = 0;
			// Zero position: reversed order is walls X + |max/(max-min)| of the width; normal
			// order measures the same fraction back from the right edge, so 0..100 puts zero at
			// walls X.
			if (chart.ValueAxisInternal.IsPlotOrderReversed)
			{
				rectX = chart.WallsInternal.X + (float)Math.Abs(aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue)) * chart.WallsInternal.Width; 
			}
			else
			{
				rectX = chart.WallsInternal.X + chart.WallsInternal.Width 
					- (float)Math.Abs(aAxisValue.MaxValue / (float)(aAxisValue.MaxValue - aAxisValue.MinValue)) * chart.WallsInternal.Width ;
			}
			if(aAxisCategory.CategoryType == CategoryTypeChart.TimeScale)
			{
				RenderTimeBar3DStack100s(g, chart, rectX, categoryAxisCrossAt);
			}
			else
			{
				ArrayList arrayListOfDataLabels = new ArrayList();
				float barHeight = chart.WallsInternal.Height / maxPointsCount;
				//横坐标的最小、最大值
				double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
				double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
				categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
				float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, 1);
				float shapeDepth = chart.WallsInternal.GetShapeDepth();
				float gapDepth = shapeWidth * chart.GapWidth / 100;
				for(int j = 0; j < maxPointsCount; j++)  //分类
				{
					ArrayList aColumns = new ArrayList();   //临时存放Column的参数List
					//当前分类下的所有点
					ArrayList allSeries = nSeries.GetSeriesByOrder();
					//当前分类下的系列点渲染
					for(int i = 0; i < allSeries.Count; i++)  //系列
					{
						SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
						//当前系列的索引值
						int seriesIndex = aSeries.Index;

						float shapeY = barHeight * j + gapDepth / 2;
						shapeY = chart.WallsInternal.Y - shapeY;

						ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
						int pointIndex = j;
						//坐标轴反转方案
						if (aAxisCategory.IsPlotOrderReversed) pointIndex = maxPointsCount - 1 - pointIndex;
						ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
						int aSeriesIndex = i;
						if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
						{
							// A zero category total skips the point entirely, with no segment and
							// no label.
							double totalVal = ChartUtil.GetStackedPercentTotalAll(allSeries, pointIndex);
							if (totalVal == (double)0)
							{
								continue;
							}
							double aValueOfNow = aPoint.YValue;
							double aValueBefore = aValueOfNow;
							bool totalValOfNowAndBefore = ChartUtil.GetStackedPercentValTotal(ref aValueOfNow, out aValueBefore, 
								allSeries, aSeriesIndex, pointIndex, aAxisValue, totalVal);
							if (!totalValOfNowAndBefore) continue;
							
							// Percentage scaling, e.g. value 20 of a total 60 on a 0..100 axis 400
							// px wide is 33.33% = 133.3 px.
							float x2pxForDrawingRect = (float)(aValueOfNow * 100 / totalVal / (maxValue - minValue) * chart.WallsInternal.Width);
							float x2pxForDrawingRectBefore = (float)(aValueBefore * 100 / totalVal / (maxValue - minValue) * chart.WallsInternal.Width);

							//决定rect的Height
							float basePointX;
							if (aAxisValue.IsPlotOrderReversed)
							{
								basePointX = rectX - (x2pxForDrawingRectBefore - x2pxForDrawingRect);
								x2pxForDrawingRect = (float)-x2pxForDrawingRect;
							}
							else
							{
								basePointX = rectX + (x2pxForDrawingRectBefore - x2pxForDrawingRect);
							}
							float right = basePointX + x2pxForDrawingRect;
							if (basePointX < chart.WallsInternal.X) basePointX = chart.WallsInternal.X;
							if (basePointX > chart.WallsInternal.X + chart.WallsInternal.Width) basePointX = chart.WallsInternal.X + chart.WallsInternal.Width;
							if (right < chart.WallsInternal.X) right = chart.WallsInternal.X;
							if (right > chart.WallsInternal.X + chart.WallsInternal.Width) right = chart.WallsInternal.X + chart.WallsInternal.Width;
							x2pxForDrawingRect = right - basePointX;

							object[] aParamOfColumn = new object[5];
							aParamOfColumn[0] = aPoint;
							aParamOfColumn[1] = shapeY; //决定纵坐标位置
							aParamOfColumn[2] = basePointX;
							aParamOfColumn[3] = x2pxForDrawingRect; //决定高度
							aParamOfColumn[4] = aValueBefore;
							AddShapeToList(aValueOfNow, aParamOfColumn, aColumns, aAxisValue);

							PointF dataLabelRectCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth,
								shapeDepth, basePointX, x2pxForDrawingRect);
							object[] aParamOfBar = new object[3];
							aParamOfBar[0] = seriesIndex;
							aParamOfBar[1] = pointIndex;
							aParamOfBar[2] = dataLabelRectCenter;
							arrayListOfDataLabels.Add(aParamOfBar);
						}
					}
					//按列表中的顺序依次渲染柱体
					for (int i = 0; i < aColumns.Count; i++)
					{
						object[] aParameterOfColumn = (object[])aColumns[i];
						ChartPointRender2003 aPoint = (ChartPointRender2003)aParameterOfColumn[0];
						RenderBarShape3D(g, aPoint, chart, (float)aParameterOfColumn[1], shapeWidth,
							shapeDepth, (float)aParameterOfColumn[2], (float)aParameterOfColumn[3], (double)aParameterOfColumn[4]);
					}
					aColumns.Clear();
				}
				RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);
			}
		}

		/// <summary>
		/// Time-scale form of RenderBar3DStack100s, with date slots and the zero position handed in
		/// by the caller.
		/// </summary>
		private static void RenderTimeBar3DStack100s(AbstractGraphics g, ChartRender2003 chart, float categoryAxisX, double categoryAxisCrossAt)
		{
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			AxisRender2003 aAxisValue = chart.ValueAxisInternal;
			AxisRender2003 aAxisCategory = chart.CategoryAxisInternal;
			ArrayList arrayListOfDataLabels = new ArrayList();

			int categoryValueLen = 0;
			int categoryAxisMaxValue = (int)aAxisCategory.MaxValue;
			int categoryAxisMinValue = (int)aAxisCategory.MinValue;
			TimeUnitChart baseUnitOfTime = aAxisCategory.BaseUnitScale;
			int maxCountOfScale = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, categoryAxisMaxValue, categoryAxisMinValue, chart.IsDate1904) + 1;;

			float barHeight = chart.WallsInternal.Height / maxCountOfScale;
			double maxValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MaxValue ) : aAxisValue.MaxValue );
			double minValue = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(aAxisValue.MinValue ) : aAxisValue.MinValue );
			categoryAxisCrossAt = (aAxisValue.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxCountOfScale, 1);
			float shapeDepth = chart.WallsInternal.GetShapeDepth();
			float gapDepth = shapeWidth * chart.GapWidth / 100;
			//Category向量
			ArrayList categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			//Category向量长度
			categoryValueLen = categoryValues.Count;
			for(int k = 0; k < categoryValueLen; k++)  //分类
			{
				ArrayList aColumns = new ArrayList();   //临时存放Column的参数List
				int date = int.Parse(categoryValues[k].ToString());
				date = AxisHelperChart2003.FormatDateTime(baseUnitOfTime, date, chart.IsDate1904);
				int baseUnitNum = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitOfTime, date, (int)aAxisCategory.MinValue, chart.IsDate1904);
				float originY = (float)(barHeight * baseUnitNum);

				float shapeY = originY + gapDepth / 2;
				shapeY = chart.WallsInternal.Y - shapeY;

				//当前分类下的所有点
				ArrayList allSeries = nSeries.GetSeriesByOrder();
				//当前分类下的系列点渲染
				for(int i = 0; i < allSeries.Count; i++)  //系列
				{
					SeriesRender2003 aSeries = (SeriesRender2003)allSeries[i];
					//当前系列的索引值
					int seriesIndex = aSeries.Index;

					ChartPointCollectionRender2003 aPoints = aSeries.PointsInternal;
					int pointIndex = k;
					//坐标轴反转方案
					if (aAxisCategory.IsPlotOrderReversed) pointIndex = categoryValueLen - 1 - pointIndex;
					ChartPointRender2003 aPoint = aPoints.getInternalChartPoint(pointIndex);
					int aSeriesIndex = i;
					if(aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
					{
						// A zero category total skips the point.
						double totalVal = ChartUtil.GetStackedPercentTotalAll(allSeries, pointIndex);
						if (totalVal == (double)0)
						{
							continue;
						}
						double aValueOfNow = aPoint.YValue;
						double aValueBefore = aValueOfNow;
						bool totalValOfNowAndBefore = ChartUtil.GetStackedPercentValTotal(ref aValueOfNow, out aValueBefore, 
							allSeries, aSeriesIndex, pointIndex, aAxisValue, totalVal);
						if (!totalValOfNowAndBefore) continue;
						
						float x2pxForDrawingRect = (float)(aValueOfNow * 100 / totalVal / (maxValue - minValue) * chart.WallsInternal.Width);
						//将Y值转化为绘图区的坐标
						float x2pxForDrawingRectBefore = (float)(aValueBefore * 100 / totalVal / (maxValue - minValue) * chart.WallsInternal.Width);

						float basePointX;
						if (aAxisValue.IsPlotOrderReversed)
						{
							basePointX = categoryAxisX - (x2pxForDrawingRectBefore - x2pxForDrawingRect);
							x2pxForDrawingRect = (float)-x2pxForDrawingRect;
						}
						else
						{
							basePointX = categoryAxisX + (x2pxForDrawingRectBefore - x2pxForDrawingRect);
						}
						float right = basePointX + x2pxForDrawingRect;
						if (basePointX < chart.WallsInternal.X) basePointX = chart.WallsInternal.X;
						if (basePointX > chart.WallsInternal.X + chart.WallsInternal.Width) basePointX = chart.WallsInternal.X + chart.WallsInternal.Width;
						if (right < chart.WallsInternal.X) right = chart.WallsInternal.X;
						if (right > chart.WallsInternal.X + chart.WallsInternal.Width) right = chart.WallsInternal.X + chart.WallsInternal.Width;
						x2pxForDrawingRect = right - basePointX;
						
						object[] aParamOfColumn = new object[5];
						aParamOfColumn[0] = aPoint;
						aParamOfColumn[1] = shapeY; //决定纵坐标位置
						aParamOfColumn[2] = basePointX;
						aParamOfColumn[3] = x2pxForDrawingRect; //决定高度
						aParamOfColumn[4] = aValueBefore;
						AddShapeToList(aValueOfNow, aParamOfColumn, aColumns, aAxisValue);

						PointF dataLabelRectCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth,
							shapeDepth, basePointX, x2pxForDrawingRect);
						object[] aParamOfBar = new object[3];
						aParamOfBar[0] = seriesIndex;
						aParamOfBar[1] = pointIndex;
						aParamOfBar[2] = dataLabelRectCenter;
						arrayListOfDataLabels.Add(aParamOfBar);
					}
				}
				//按列表中的顺序依次渲染柱体
				for (int i = 0; i < aColumns.Count; i++)
				{
					object[] aParameterOfColumn = (object[])aColumns[i];
					ChartPointRender2003 aPoint = (ChartPointRender2003)aParameterOfColumn[0];
					RenderBarShape3D(g, aPoint, chart, (float)aParameterOfColumn[1], shapeWidth,
						shapeDepth, (float)aParameterOfColumn[2], (float)aParameterOfColumn[3], (double)aParameterOfColumn[4]);
				}
				aColumns.Clear();
			}
			RenderDataLabelsForBar3D(g, chart, arrayListOfDataLabels);
		}

		#region 公共函数
		/// <summary>
		/// 将当前的值从 aParamOfColumns 加入 paramOfColumns 列表中去,按照val从小到大的顺序进行排序
		/// </summary>
		/// <param name="val">数值大小</param>
		/// <param name="aParamOfColumns">矩形的参数列表</param>
		/// <param name="paramOfColumns">存储矩形图列表</param>
		/// <param name="valueAxis">坐标轴类型对象</param>
		private static void AddShapeToList(double val, object[] aParamOfColumns, ArrayList paramOfColumns, AxisRender2003 valueAxis)
		{
			// Keeps paramOfColumns ordered by each entry's end position, start X plus signed
			// length (entries [2] and [3]). The new entry goes before the first entry ending
			// further right; on an exact tie, normal value order puts a negative value before the
			// tied entry and a non-negative one after it, reversed order the other way round. With
			// no entry ending further right it is appended; e.g. ends [120, 200] plus a new end
			// 160 give [120, 160, 200].
			ChartRender2003 chart = valueAxis.Chart;
			float basePointX = (float)aParamOfColumns[2] + (float)aParamOfColumns[3];
			if (paramOfColumns.Count == 0)
			{
				paramOfColumns.Add(aParamOfColumns);
			}
			else
			{
				for (int i = 0; i < paramOfColumns.Count; i++)
				{
					object[] aColumn = (object[])paramOfColumns[i];
					float right = (float)aColumn[2] + (float)aColumn[3];
					if (basePointX < right)
					{
						paramOfColumns.Insert(i, aParamOfColumns);
						break;
					}
					else if (basePointX == right)
					{
						// Tie on end position: the sign of the value and the value-axis order
						// decide which side of the tied entry the new one takes.
						if (valueAxis.IsPlotOrderReversed)
						{
							if (val >= 0)
							{
								paramOfColumns.Insert(i, aParamOfColumns);
								break;
							}
							else
							{
								paramOfColumns.Insert(i + 1, aParamOfColumns);
								break;
							}
						}
						else
						{
							if (val < 0)
							{
								paramOfColumns.Insert(i, aParamOfColumns);
								break;
							}
							else
							{
								paramOfColumns.Insert(i + 1, aParamOfColumns);
								break;
							}
						}
					}
					else if (i == paramOfColumns.Count - 1)
					{
						// Reached only at the last entry without a larger end, so the new entry
						// goes to the back.
						paramOfColumns.Add(aParamOfColumns);
						break;
					}
				}
			}
		}

		/// <summary>
		/// 求出3D柱体上当前Data所在的中心点坐标
		/// </summary>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="shapeY">决定纵坐标的参数值</param>
		/// <param name="shapeWidth">决定纵坐标的参数值</param>
		/// <param name="shapeDepth">决定纵坐标的参数值(竖直坐标轴绝对长度)</param>
		/// <param name="categoryAxisX">决定纵坐标的参数值（决定纵向坐标轴的值）</param>
		/// <param name="height">决定当前条带的长度</param>
		/// <returns>返回3D柱体上当前Data所在的中心点坐标</returns>
		private static PointF GetDataLabelRectCenter(ChartRender2003 chart, float shapeY, float shapeWidth, float shapeDepth,
			float categoryAxisX, float height)
		{
			// The label centre's X comes from the bar's far end (axis + signed length) passed to
			// GetOneColumn3DPoint with depth twice its distance from the walls' centre X, e.g.
			// centre 200 and far end 150 give depth 100. The last argument depends on the side of
			// the centre and on whether the bar extends left (axis > far end): 0 or 3 left of the
			// centre, 1 or 2 right of it.
			PointF aPoint;
			//判断当前系列是否在坐标轴的左侧
			float right = categoryAxisX + height;
			//此时height为正
			float depth;
			float centerX = chart.WallsInternal.xCenter;
			int antirotate;
			if (right <= centerX)
			{
				depth = 2 * (centerX - right);
				if (categoryAxisX > right)
				{
					antirotate = 0;
				}
				else
				{
					antirotate = 3;
				}
				aPoint = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
					shapeY, depth, shapeDepth, antirotate);
			}
			else
			{
				if (categoryAxisX > right)
				{
					antirotate = 1;
				}
				else
				{
					antirotate = 2;
				}
				depth = 2 * (right - centerX);
				aPoint = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
					shapeY, depth, shapeDepth, antirotate);
			}
			//求左右坐标轴位置
			PointF xRight = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
				shapeY, 1, shapeDepth, 0);
			// Y comes from a second projection at the same shapeY, raised by half of shapeWidth
			// plus the elevation-projected depth: shapeDepth 20 at elevation 30 gives 10, so with
			// shapeWidth 30 the centre sits 20 px above that point.
			float elevationDepth = shapeDepth * (float)Math.Sin(chart.Elevation * Math.PI / 180);
			return new PointF(aPoint.X, 
				xRight.Y - (shapeWidth + elevationDepth) / 2);
		}
		/// <summary>
		/// 求出3D柱体上当前Data所在的中心点坐标
		/// </summary>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="shapeY">决定纵坐标的参数值</param>
		/// <param name="shapeWidth">柱体的宽度</param>
		/// <param name="shapeDepth">深度</param>
		/// <param name="x">决定横坐标的参数值</param>
		/// <param name="height">决定当前条带的长度</param>
		/// <returns>返回3D柱体上当前Data所在的中心点坐标</returns>
		private static PointF GetDataLabelRectCenterForStack(ChartRender2003 chart, float shapeY, float shapeWidth, float shapeDepth,
			float x, float height)
		{
			//判断当前系列是否在坐标轴的左侧
			//此时height为正
			x += height / 2;
			// x has just been moved to the segment's middle; the centre is projected with depth
			// twice its distance from the walls' centre, code 0 left of the centre and 1 right of
			// it, at shapeY - shapeWidth/2.
			float depth;
			float centerX = chart.WallsInternal.xCenter;
			if (x <= centerX)
			{
				depth = 2 * (centerX - x);
				return ColumnHelperChart2003.GetOneColumn3DPoint(chart,
					shapeY - shapeWidth / 2, depth, shapeDepth, 0);
			}
			else
			{
				depth = 2 * (x - centerX);
				return ColumnHelperChart2003.GetOneColumn3DPoint(chart,
					shapeY - shapeWidth / 2, depth, shapeDepth, 1);
			}
		}

		private static void RenderDataLabelsForBar3D(AbstractGraphics g, 
			ChartRender2003 chart, ArrayList paramOfDataLabels)
		{
			// Unpacks object[3] records {series index, point index, centre} and draws each label
			// centred on its point, e.g. centre (300, 120) and a 40x14 label give a rect at (280,
			// 113).
			SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] paramOfDataLabel = (object[])paramOfDataLabels[i];
				int seriesIndex = (int)paramOfDataLabel[0];
				int pointIndex = (int)paramOfDataLabel[1];
				PointF rectCenter = (PointF)paramOfDataLabel[2];


				// The label object is the series' DataLabelsInternal, whereas the 2D pass uses
				// each point's own; sizes use the primary category axis and the walls' width as
				// scale.
				DataLabelsRender2003 dataLabels = (DataLabelsRender2003)nSeries.GetInternalSeries(seriesIndex).DataLabelsInternal;
				SizeF dataLabelsSize = DataLabelsHelperChart2003.GetDataLabelsSize(g, chart.CategoryAxisInternal, nSeries, 
					seriesIndex, pointIndex, (int)chart.WallsInternal.Width);
				RectangleF rect = new RectangleF(rectCenter.X - dataLabelsSize.Width / 2, 
					rectCenter.Y - dataLabelsSize.Height / 2,
					dataLabelsSize.Width,
					dataLabelsSize.Height
					);
				// Position rounded with ToGeneralInt, size rounded up with ToCeilingInt, as in the
				// 2D label pass.
				dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(rect.X), 
					UtilDrawing.ToGeneralInt(rect.Y), 
					UtilDrawing.ToCeilingInt(rect.Width), 
					UtilDrawing.ToCeilingInt(rect.Height)
					);
				dataLabels.ChartFrameInternal.SetActualRect();
				DataLabelsHelperChart2003.SetSourceDataLabels(chart, seriesIndex, pointIndex);
				// The float rect built above is what is passed for drawing, after the frame's
				// actual rect has been set.
				DataLabelsHelperChart2003.RenderDataLabels(g, chart.CategoryAxisInternal, nSeries, seriesIndex, pointIndex, rect);
			}
		}

		/// <summary>
		/// render BarShape3D
		/// </summary>
		/// <param name="g">绘图接口</param>
		/// <param name="chartPoint">绘图点对象</param>
		/// <param name="chart">ChartRender 对象</param>
		/// <param name="shapeY">top程度上的深度</param>
		/// <param name="shapeWidth">宽度</param>
		/// <param name="wallsDepth">墙的深度</param>
		/// <param name="categoryAxisX">分类轴上位置</param>
		/// <param name="height">高度</param>
		/// <param name="totalValue">总数值</param>
		private static void RenderBarShape3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart, 
			float shapeY, float shapeWidth, float wallsDepth,
			float categoryAxisX, float height, 
			double totalValue)
		{
			// topRate and bottomRate scale the cross-section at the far end and at the base; 1
			// keeps full size and 0 shrinks it to a point. Box and Cylinder keep both at 1.
			SeriesRender2003 aSeries = chartPoint.ChartPoints.ASeries;
			//初始化参数
			//顶部此时为值则正确。反之底部参数正确
			double topRate = 1;
			double bottomRate = 1;
			switch (aSeries.BarShape)
			{
				case Bar3DShapeTypeChart.Box:
					
					RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
				// Stacked or percent pyramids taper across the whole stack: each segment gets top
				// = (max - total)/max and bottom = (max - (total - value))/max from the largest
				// stack total for this point index. With max 100, total 60 and value 20 that is
				// 0.4 and 0.6; a zero max keeps 1, negative values use the negative-side maximum,
				// and non-stacked bars get a top rate of 0.
				case Bar3DShapeTypeChart.PyramidToPoint:
					if (aSeries.IsStatckedSeries || aSeries.IsPercentSeries)
					{
						//普通柱形系列图
						double maxYValueForPositive;
						double maxYValueForNegative;
						ColumnHelperChart2003.GetMaxYValueStackedByIndex(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForPositive, out maxYValueForNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - totalValue) / maxYValueForPositive;
							bottomRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - (totalValue - chartPoint.YValue)) / maxYValueForPositive;
						}
						else
						{
							topRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative  - totalValue) / maxYValueForNegative;
							bottomRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - (totalValue - chartPoint.YValue)) / maxYValueForNegative;
						}
					}
					else
					{
						topRate = 0;
					}
					
					RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
				// To-max pyramids: stacked series take the maximum from GetMaxYValueStacked
				// instead of the per-index one, percent series the per-index maximum, and other
				// bars a top rate from GetToMaxDepthRate with a full-size base.
				case Bar3DShapeTypeChart.PyramidToMax:
					if (aSeries.IsStatckedSeries)
					{
						//普通柱形系列图
						double maxYValueForPositive;
						double maxYValueForNegative;
						ColumnHelperChart2003.GetMaxYValueStacked(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForPositive, out maxYValueForNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - totalValue) / maxYValueForPositive;
							bottomRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - (totalValue - chartPoint.YValue)) / maxYValueForPositive;
						}
						else
						{
							topRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - totalValue) / maxYValueForNegative;
							bottomRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - (totalValue - chartPoint.YValue)) / maxYValueForNegative;
						}
					}
					else if (aSeries.IsPercentSeries)
					{
						double maxYValueForTotalPositive;
						double maxYValueForTotalNegative;
						ColumnHelperChart2003.GetMaxYValueStackedByIndex(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForTotalPositive, out maxYValueForTotalNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForTotalPositive == 0 ? 1 : (maxYValueForTotalPositive - totalValue) / maxYValueForTotalPositive;
							bottomRate = maxYValueForTotalPositive == 0 ? 1 : (maxYValueForTotalPositive - (totalValue - chartPoint.YValue)) / maxYValueForTotalPositive;
						}
						else
						{
							topRate = maxYValueForTotalNegative == 0 ? 1 : (maxYValueForTotalNegative - totalValue) / maxYValueForTotalNegative;
							bottomRate = maxYValueForTotalNegative == 0 ? 1 : (maxYValueForTotalNegative - (totalValue - chartPoint.YValue)) / maxYValueForTotalNegative;
						}
					}
					else
					{
						topRate = (float)ColumnHelperChart2003.GetToMaxDepthRate(chartPoint);
						bottomRate = 1;
					}
					RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
				// Cylinders keep both rates at 1 and are drawn as smooth surfaces.
				case Bar3DShapeTypeChart.Cylinder:
					RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
				// Cones use the pyramid rate rules but are drawn as smooth surfaces.
				case Bar3DShapeTypeChart.ConeToPoint:
					if (aSeries.IsStatckedSeries || aSeries.IsPercentSeries)
					{
						double maxYValueForPositive;
						double maxYValueForNegative;
						ColumnHelperChart2003.GetMaxYValueStackedByIndex(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForPositive, out maxYValueForNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - totalValue) / maxYValueForPositive;
							bottomRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - (totalValue - chartPoint.YValue)) / maxYValueForPositive;
						}
						else
						{
							topRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - totalValue) / maxYValueForNegative;
							bottomRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - (totalValue - chartPoint.YValue)) / maxYValueForNegative;
						}
					}
					else
					{
						topRate = 0;
					}
					
					RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
				case Bar3DShapeTypeChart.ConeToMax:
					if (aSeries.IsStatckedSeries)
					{
						//普通柱形系列图
						double maxYValueForPositive;
						double maxYValueForNegative;
						ColumnHelperChart2003.GetMaxYValueStacked(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForPositive, out maxYValueForNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - totalValue) / maxYValueForPositive;
							bottomRate = maxYValueForPositive == 0 ? 1 : (maxYValueForPositive - (totalValue - chartPoint.YValue)) / maxYValueForPositive;
						}
						else
						{
							topRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - totalValue) / maxYValueForNegative;
							bottomRate = maxYValueForNegative == 0 ? 1 : (maxYValueForNegative - (totalValue - chartPoint.YValue)) / maxYValueForNegative;
						}
					}
					else if (aSeries.IsPercentSeries)
					{
						double maxYValueForTotalPositive;
						double maxYValueForTotalNegative;
						ColumnHelperChart2003.GetMaxYValueStackedByIndex(aSeries.NSeries, chartPoint.Index, 
							out maxYValueForTotalPositive, out maxYValueForTotalNegative);
						if (chartPoint.YValue > 0)
						{
							topRate = maxYValueForTotalPositive == 0 ? 1 : (maxYValueForTotalPositive - totalValue) / maxYValueForTotalPositive;
							bottomRate = maxYValueForTotalPositive == 0 ? 1 : (maxYValueForTotalPositive - (totalValue - chartPoint.YValue)) / maxYValueForTotalPositive;
						}
						else
						{
							topRate = maxYValueForTotalNegative == 0 ? 1 : (maxYValueForTotalNegative - totalValue) / maxYValueForTotalNegative;
							bottomRate = maxYValueForTotalNegative == 0 ? 1 : (maxYValueForTotalNegative - (totalValue - chartPoint.YValue)) / maxYValueForTotalNegative;
						}
					}
					else
					{
						topRate = (float)ColumnHelperChart2003.GetToMaxDepthRate(chartPoint);
						bottomRate = 1;
					}
					RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth,
						wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
					break;
			}
		}
		/// <summary>
		/// Draws a box or pyramid bar from eight projected corners: entries 0 and 3 at the base
		/// end, 1 and 2 at the far end, and 4 to 7 the same corners shifted up by the scaled bar
		/// width. The base end uses paraBottom and the far end paraTop to shrink width and depth
		/// while keeping the cross-section centred; the visible faces are then filled and outlined.
		/// </summary>
		private static void RenderBarPlaneShape3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart, float shapeY, float shapeWidth, float wallsDepth,
			float categoryAxisX, float height, float paraTop, float paraBottom)
		{
			AreaRender2003 aArea = chartPoint.AreaInternal;
			PointF[] points = new PointF[8];
			UtilDrawing.InitPointFArray(points);
			//确定point
			float depth;
			float centerX = chart.WallsInternal.xCenter;
			//判断当前系列是否在坐标轴的左侧
			float right = categoryAxisX; 
			int antirotate = 3;
			PointF tempPoint = PointF.Empty;
			// Scaled base cross-section: width and depth times paraBottom, shifted by half the
			// width lost so it stays centred, e.g. shapeWidth 30 and rate 0.5 give width 15 moved
			// 7.5 px.
			float realWallsDepth = wallsDepth * paraBottom;
			float realShapeWidth = shapeWidth * paraBottom;
			float realShapeY = shapeY - shapeWidth * (1 - paraBottom) / 2;
			// Two passes: the first at the axis end uses code 0 (left of the walls' centre) or 1
			// (right of it) for entry 0 and code 3 or 2 for entry 3; the second, after antirotate
			// becomes 1, does the same at the far end into entries 1 and 2.
			for (int i = 0; i < 2; i++)
			{
				if (right <= centerX)
				{
					depth = 2 * (centerX - right);
					//下面的部分
					points[i] = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
						realShapeY, depth, realWallsDepth, 0);
					points[i + 4].X = points[i].X;
					points[i + 4].Y = points[i].Y - realShapeWidth;
					//上面的部分
					points[i + antirotate] = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
						realShapeY, depth, realWallsDepth, 3);
					points[i + antirotate + 4].X = points[i + antirotate].X;
					points[i + antirotate + 4].Y = points[i + antirotate].Y - realShapeWidth;;
				}
				else
				{
					depth = 2 * (right - centerX);
					//下面的部分
					points[i] = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
						realShapeY, depth, realWallsDepth, 1);
					points[i + 4].X = points[i].X;
					points[i + 4].Y = points[i].Y - realShapeWidth;
					//上面的部分
					points[i + antirotate] = ColumnHelperChart2003.GetOneColumn3DPoint(chart,
						realShapeY, depth, realWallsDepth, 2);
					points[i + antirotate + 4].X = points[i + antirotate].X;
					points[i + antirotate + 4].Y = points[i + antirotate].Y - realShapeWidth;
				}
				// Switch to the far end: its corners go to entries 1 and 2, and the top rates
				// replace the base rates.
				antirotate = 1;
				right += height;
				realShapeY = shapeY - shapeWidth * (1 - paraTop) / 2;
				realWallsDepth = wallsDepth * paraTop;
				realShapeWidth = shapeWidth * paraTop;
			}
			// Corners 0..3 go to the point's TopPoints and 4..7 to its BottomPoints, so the point
			// keeps its outline after drawing.
			chartPoint.TopPoints.Add(new PointF(points[0].X, points[0].Y));
			chartPoint.TopPoints.Add(new PointF(points[1].X, points[1].Y));
			chartPoint.TopPoints.Add(new PointF(points[2].X, points[2].Y));
			chartPoint.TopPoints.Add(new PointF(points[3].X, points[3].Y));

			chartPoint.BottomPoints.Add(new PointF(points[4].X, points[4].Y));
			chartPoint.BottomPoints.Add(new PointF(points[5].X, points[5].Y));
			chartPoint.BottomPoints.Add(new PointF(points[6].X, points[6].Y));
			chartPoint.BottomPoints.Add(new PointF(points[7].X, points[7].Y));

			//绘制图形
			using(GarmenixPen aPen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
			{
				// A nonzero length draws the front face (0,1,5,4) and the upper face (4,5,6,7),
				// the latter built with a 1/1.5 brush argument.
				if (height != 0)
				{
					GraphicsPath aPath = new GraphicsPath();
					aPath.AddPolygon(new PointF[] {points[0], points[1], points[5], points[4]});
					using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath)))
					{
						g.FillPath(aBrush, aPath);
					}
					GraphicsPath aPath1 = new GraphicsPath();
					aPath1.AddPolygon(new PointF[] {points[4], points[5], points[6], points[7]});
					using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath1), (float)1 / (float)1.5))
					{
						g.FillPath(aBrush, aPath1);
					}
					g.DrawPath(aPen, aPath);
					g.DrawPath(aPen, aPath1);
				}
				// One end cap follows: the far end (1,2,6,5) with 1/2 for positive lengths, the
				// base end (0,3,7,4) with 0 for negative lengths, and the base end with 1/2 for a
				// zero length, which is then the only face drawn.
				if (height > 0)
				{
					GraphicsPath aPath = new GraphicsPath();
					aPath.AddPolygon(new PointF[] {points[1], points[2], points[6], points[5]});
					using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath), 1/(float)2))
					{
						g.FillPath(aBrush, aPath);
					}
					g.DrawPath(aPen, aPath);
				}
				else if (height < 0)
				{
					GraphicsPath aPath = new GraphicsPath();
					aPath.AddPolygon(new PointF[] {points[0], points[3], points[7], points[4]});
					using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath), 0/(float)2))
					{
						g.FillPath(aBrush, aPath);
					}
					g.DrawPath(aPen, aPath);
				}
				else
				{
					GraphicsPath aPath = new GraphicsPath();
					aPath.AddPolygon(new PointF[] {points[0], points[3], points[7], points[4]});
					using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath), 1/(float)2))
					{
						g.FillPath(aBrush,aPath);
					}
					g.DrawPath(aPen, aPath);
				}
			}
		}

		/// <summary>
		/// Draws cylinder and cone bars as two projected ellipses, one at the base end and one at
		/// the far end, joined by a side surface painted in angular strips. Each ellipse is a
		/// Hashtable keyed by whole degrees 0 to 360; paraBottom and paraTop scale the base and far
		/// ellipses.
		/// </summary>
		private static void RenderBarSmoothShape3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart, float shapeY, float shapeWidth, float wallsDepth,
			float categoryAxisX, float height, float paraTop, float paraBottom)
		{
			AreaRender2003 aArea = chartPoint.AreaInternal;
			//确定point
			float depth;
			float centerX = chart.WallsInternal.xCenter;
			//判断当前系列是否在坐标轴的左侧
			Hashtable parametersOfPointOnBottom = new Hashtable();
			// The second table holds the far-end ellipse.
			Hashtable parametersOfPointOnTop = new Hashtable();
			float right = categoryAxisX; 
			// top is the cross-section's centre line, half a bar width above shapeY.
			float top = shapeY - shapeWidth / 2;
			// Only a quarter turn is computed: for angle a, depth factor cos(a) and vertical
			// offset ±width*rate/2*sin(a) give four mirrored points keyed 180-a, 180+a, a and
			// 360-a. The ContainsKey checks drop the repeats at a = 0 (180 twice) and a = 90 (90
			// and 270 twice), leaving 361 keys, 0 to 360, in each table.
			for (int angle = 0; angle <= 90; angle++)
			{
				double radians = angle * Math.PI / 180;
				float realWallsDepth = (float)(wallsDepth * paraBottom * Math.Cos(radians));
				float realShapeYTop = (float)(top - shapeWidth * paraBottom / 2 * Math.Sin(radians));
				float realShapeYBottom = (float)(top + shapeWidth * paraBottom / 2 * Math.Sin(radians));
				// Keys around 180 use code 0 left of the walls' centre and 1 right of it; keys
				// around 0 and 360 use 3 and 2.
				if (right <= centerX)
				{
					depth = 2 * (centerX - right);
					if (!parametersOfPointOnBottom.ContainsKey(180 - angle))
					{
						parametersOfPointOnBottom.Add(180 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop, depth, realWallsDepth, 0));
					}
					if (!parametersOfPointOnBottom.ContainsKey(180 + angle))
					{
						parametersOfPointOnBottom.Add(180 + angle,
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom, depth, realWallsDepth, 0));
					}
					if (!parametersOfPointOnBottom.ContainsKey(angle))
					{
						parametersOfPointOnBottom.Add(angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop, depth, realWallsDepth, 3));
					}
					if (!parametersOfPointOnBottom.ContainsKey(360 - angle))
					{
						parametersOfPointOnBottom.Add(360 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom, depth, realWallsDepth, 3));
					}
				}
				else
				{
					depth = 2 * (right - centerX);
					if (!parametersOfPointOnBottom.ContainsKey(180 - angle))
					{
						parametersOfPointOnBottom.Add(180 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop, depth, realWallsDepth, 1));
					}
					if (!parametersOfPointOnBottom.ContainsKey(180 + angle))
					{
						parametersOfPointOnBottom.Add(180 + angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom, depth, realWallsDepth, 1));
					}
					if (!parametersOfPointOnBottom.ContainsKey(angle))
					{
						parametersOfPointOnBottom.Add(angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop, depth, realWallsDepth, 2));
					}
					if (!parametersOfPointOnBottom.ContainsKey(360 - angle))
					{
						parametersOfPointOnBottom.Add(360 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom, depth, realWallsDepth, 2));
					}
				}
				// The far-end ellipse is built the same way at right + height with paraTop.
				float right1 = right + height;
				float realWallsDepth1 = (float)(wallsDepth * paraTop * Math.Cos(radians));
				float realShapeYTop1 = (float)(top - shapeWidth * paraTop / 2 * Math.Sin(radians));
				float realShapeYBottom1 = (float)(top + shapeWidth * paraTop / 2 * Math.Sin(radians));
				if (right1 <= centerX)
				{
					depth = 2 * (centerX - right1);
					if (!parametersOfPointOnTop.ContainsKey(180 - angle))
					{
						parametersOfPointOnTop.Add(180 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop1, depth, realWallsDepth1, 0));
					}
					if (!parametersOfPointOnTop.ContainsKey(180 + angle))
					{
						parametersOfPointOnTop.Add(180 + angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom1, depth, realWallsDepth1, 0));
					}
					if (!parametersOfPointOnTop.ContainsKey(angle))
					{
						parametersOfPointOnTop.Add(angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop1, depth, realWallsDepth1, 3));
					}
					if (!parametersOfPointOnTop.ContainsKey(360 - angle))
					{
						parametersOfPointOnTop.Add(360 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom1, depth, realWallsDepth1, 3));
					}
				}
				else
				{
					depth = 2 * (right1 - centerX);
					if (!parametersOfPointOnTop.ContainsKey(180 - angle))
					{
						parametersOfPointOnTop.Add(180 - angle, 
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop1, depth, realWallsDepth1, 1));
					}
					if (!parametersOfPointOnTop.ContainsKey(180 + angle))
					{
						parametersOfPointOnTop.Add(180 + angle,
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom1, depth, realWallsDepth1, 1));
					}
					if (!parametersOfPointOnTop.ContainsKey(angle))
					{
						parametersOfPointOnTop.Add(angle,
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYTop1, depth, realWallsDepth1, 2));
					}
					if (!parametersOfPointOnTop.ContainsKey(360 - angle))
					{
						parametersOfPointOnTop.Add(360 - angle,
							ColumnHelperChart2003.GetOneColumn3DPoint(chart,
							realShapeYBottom1, depth, realWallsDepth1, 2));
					}
				}
			}
			// Keys 0 to 359 are copied to the point's BottomPoints (base ellipse) and TopPoints
			// (far ellipse); key 360 is not copied.
			for (int i = 0; i < 360; i++)
			{
				chartPoint.BottomPoints.Add(parametersOfPointOnBottom[i]);
				chartPoint.TopPoints.Add(parametersOfPointOnTop[i]);
			}
			PointF maxPointfOfGround;
			PointF minPointfOfGround;
			PointF maxPointfOfTop;
			PointF minPointfOfTop;
			int maxPointOfGroundAngle;
			int minPointOfGroundAngle;
			int maxPointOfTopAngle;
			int minPointOfTopAngle;
			// The lowest and highest screen points of each ellipse bound the silhouette and the
			// side strips.
			GetMaxMinYPoint(parametersOfPointOnBottom, out maxPointfOfGround, out minPointfOfGround, out maxPointOfGroundAngle, out minPointOfGroundAngle);
			GetMaxMinYPoint(parametersOfPointOnTop, out maxPointfOfTop, out minPointfOfTop, out maxPointOfTopAngle, out minPointOfTopAngle);
			// The side surface is swept from 90 - elevation to 270 - elevation degrees in 7.5°
			// strips, each a quad between the base and far ellipses; the first strip starts at the
			// min-Y points and the last ends at the max-Y points.
			if (height != 0)
			{
				int startAngle = 90;//最遥远的点(0 < + angle < 90)
				int endAngle = 270;// 如果 90 + elevation 小于 270
				float angleOfDegress = 0.5f;
				int elevation = chart.Elevation;
				float defaultKeepDegrees = (float)7.5;
				for (float angle = startAngle - elevation; angle <= (endAngle - elevation); angle += defaultKeepDegrees)
				{
					int cutreflectAngle = (int)(angle % 360);
					PointF beginPoint;
					PointF beginReflectPoing;
					PointF endPoint;
					PointF endReflectPoint;
					//设置从开始结束点
					beginPoint = (PointF)parametersOfPointOnBottom[cutreflectAngle]; //开始点
					beginReflectPoing = (PointF)parametersOfPointOnTop[cutreflectAngle];
					if (angle == startAngle - elevation) 
					{
						//开始点为边界点
						beginPoint = minPointfOfGround;
						beginReflectPoing = minPointfOfTop;
					}
					// Some strips are doubled to 15° at fixed offsets, and when elevation is not a
					// multiple of 7.5 the first strip covers only the remainder: elevation 10
					// gives a first strip from 80 to 82.5.
					float tempAngle = defaultKeepDegrees; //填充结束位置
					if (angle - startAngle == 30 && elevation <= 30 ||
						angle - startAngle == 75 ||
						angle - startAngle == 120 && elevation > 30)
					{
						tempAngle = 2 * defaultKeepDegrees;
					} 
					else if (angle - startAngle == 30 && elevation > 30)
					{
						tempAngle = defaultKeepDegrees;
					}
					else if (angle == startAngle - elevation && elevation % defaultKeepDegrees != 0) 
					{
						tempAngle = elevation % defaultKeepDegrees;
					}
					// The strip's end key is cut back to the end of the sweep.
					int endReflectAngle = (angle + tempAngle > (endAngle - elevation) 
						? (endAngle - elevation) % 360
						: (int)((angle + tempAngle) % 360)); //反射p
					endPoint = (PointF)parametersOfPointOnBottom[endReflectAngle];
					endReflectPoint = (PointF)parametersOfPointOnTop[endReflectAngle];
					if (angle + tempAngle >= (endAngle - elevation))
					{
						endPoint = maxPointfOfGround;
						endReflectPoint = maxPointfOfTop;
					}

					//填充平滑的区域
					GraphicsPath aPath = new GraphicsPath();
					PointF []aPoints = new PointF[(int)tempAngle + 1];
					UtilDrawing.InitPointFArray(aPoints);
					int ii = 0;
					for (int ccAngle = (int)angle; ccAngle <= (int)angle + (int)tempAngle; ccAngle++, ii++)
					{
						aPoints[ii] = (PointF)parametersOfPointOnBottom[ccAngle % 360];
					}
					aPath.AddLine(beginPoint, endPoint); //延长线
					aPath.AddLine(endPoint, endReflectPoint);
					aPoints = new PointF[(int)tempAngle + 1]; //对3D图形，截面角度可能大于90，故须应修改
					UtilDrawing.InitPointFArray(aPoints);
					ii = 0;
					for (int ccAngle = (int)angle + (int)tempAngle; ccAngle >= (int)angle; ccAngle--, ii++)
					{
						aPoints[ii] = (PointF)parametersOfPointOnTop[ccAngle % 360];
					}
					aPath.AddLine(endReflectPoint, beginReflectPoing);
					aPath.AddLine(beginReflectPoing, beginPoint);
					//填充Rect
					if (elevation >= 0 && elevation <= 30)
					{
						if (angle - startAngle <= 30)
						{
							// The brush argument changes linearly with the strip's offset from
							// 90°: up to elevation 30 it rises from 11/12 by offset/360 until
							// offset 30 and falls after; above 30 it rises from 2/3 until offset
							// 120. Both reach 1 at the turn.
							angleOfDegress = (float)(11.0 / 12.0 + (1.0 / 2.0) * ((angle - startAngle) / 180)); //angle = (angle - startAngle)
						}
						else
						{
							angleOfDegress = (float)(13.0 / 12.0 - (1.0 / 2) * ((angle - startAngle) / 180));
						}
					} 
					else
					{
						if (angle - startAngle <= 120)
						{
							angleOfDegress = (float)(2.0 / 3.0 + (1.0 / 2.0) * ((angle - startAngle) / 180));
						}
						else
						{
							angleOfDegress = (float)(4.0 / 3 - (1.0 / 2) * ((angle - startAngle) / 180));
						}
					}
					// An argument of exactly 1 is nudged down to 1 - 1/90.
					if (angleOfDegress == 1) angleOfDegress -= 1.0f / 90.0f;
					using (Brush topBacBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath), angleOfDegress))
					{
						using (GarmenixPen aPen = new GarmenixPen(topBacBrush))
						{
							// Each strip's edges are stroked with a pen made from the strip's own
							// brush, then the strip is filled.
							g.DrawLine(aPen, beginPoint, beginReflectPoing);
							g.DrawLine(aPen, endPoint, endReflectPoint);
							g.DrawLine(aPen, endReflectPoint, beginReflectPoing);
							g.DrawLine(aPen, beginPoint, endPoint);
						}
						g.FillPath(topBacBrush, aPath);
					}
					// Adding back tempAngle minus the loop step makes the next strip start where
					// this one ended: a 2.5° strip at 80 leaves 75, and the step brings it to
					// 82.5.
					angle = angle + tempAngle - defaultKeepDegrees;
				}
			}
			// Outline pass: both ellipses are turned into curve paths from all 361 keys.
			using(GarmenixPen aPen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
			{
				//绘制图形

				PointF[] dotOfGround = new PointF[parametersOfPointOnBottom.Count];
				PointF[] dotOfTop = new PointF[parametersOfPointOnTop.Count];
				UtilDrawing.InitPointFArray(dotOfGround);
				UtilDrawing.InitPointFArray(dotOfTop);
				for (int angle = 0; angle <= 360; angle++)
				{
					dotOfGround[angle] = (PointF)parametersOfPointOnBottom[angle];
					dotOfTop[angle] = (PointF)parametersOfPointOnTop[angle];
				}

				GraphicsPath aPath = new GraphicsPath();
				aPath.AddCurve(dotOfGround);
				GraphicsPath aPath1 = new GraphicsPath();
				aPath1.AddCurve(dotOfTop);
				// With nonzero rotation the visible end is filled: the far ellipse for positive
				// lengths, the base ellipse for negative ones and the base ellipse for zero;
				// nonzero lengths also get half arcs of the other ellipse. With zero rotation the
				// ends are seen edge-on, so each ellipse is drawn as a line between its min-Y and
				// max-Y points.
				if (chart.Rotation != 0)
				{
					if (height > 0)
					{
						using (Brush topBaceBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath1), (float)0.7))
						{
							g.FillPath(topBaceBrush, aPath1);
						}
						g.DrawPath(aPen, aPath1);
						ColumnHelperChart2003.DrawHalfArc(g, maxPointOfGroundAngle, minPointOfGroundAngle, 
							parametersOfPointOnBottom, aPen);
					}
					else if (height < 0)
					{
						using (Brush groundBacBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath1), (float)0))
						{
							g.FillPath(groundBacBrush, aPath);
						}
						g.DrawPath(aPen, aPath);
						ColumnHelperChart2003.DrawHalfArc(g, maxPointOfGroundAngle, minPointOfGroundAngle, 
							parametersOfPointOnTop, aPen);
					}
					else
					{
						using (Brush aBrush = AreaHelperChart2003.GetAreaBrush(aArea, PalDrawingUtil.GetGraphicsPathBounds(aPath1), (float)0.7))
						{
							g.FillPath(aBrush, aPath);
						}
						g.DrawPath(aPen, aPath);
					}
				}
				else
				{
					g.DrawLine(aPen, 
						minPointfOfGround.X, minPointfOfGround.Y, 
						maxPointfOfGround.X, maxPointfOfGround.Y);
					g.DrawLine(aPen,
						minPointfOfTop.X, minPointfOfTop.Y, 
						maxPointfOfTop.X, maxPointfOfTop.Y);
				}
				//绘制上下部的两条最高点和最低点间的连线
				if (height != 0)
				{
					g.DrawLine(aPen, 
						minPointfOfGround.X, minPointfOfGround.Y,
						minPointfOfTop.X, minPointfOfTop.Y);
					g.DrawLine(aPen,
						maxPointfOfGround.X, maxPointfOfGround.Y, 
						maxPointfOfTop.X, maxPointfOfTop.Y);
				}
			}
		}

		/// <summary>
		/// Scans a degree-keyed point table for the points with the largest and smallest Y and
		/// returns them with their keys; PointF.Empty marks "not yet set", and ties keep the first
		/// point met in Hashtable enumeration order. An empty table returns PointF.Empty and key 0
		/// for both.
		/// </summary>
		private static void GetMaxMinYPoint(Hashtable htPoint, 
			out PointF max, out PointF min, 
			out int maxAngle, out int minAngle)
		{
			max = PointF.Empty;
			min = PointF.Empty;
			maxAngle = 0;
			minAngle = 0;
			IDictionaryEnumerator keyEnum = htPoint.GetEnumerator();
			while (keyEnum.MoveNext())
			{
				PointF tempPoint = (PointF)keyEnum.Value;
				if (max == PointF.Empty || tempPoint.Y > max.Y)
				{
					max = tempPoint;
					maxAngle = (int)keyEnum.Key;
				}
				if (min == PointF.Empty || tempPoint.Y < min.Y)
				{
					min = tempPoint;
					minAngle = (int)keyEnum.Key;
				}
			}
		}
		#endregion
		#endregion
	}
}
