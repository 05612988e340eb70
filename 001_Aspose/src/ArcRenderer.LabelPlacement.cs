using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// Bar models.
/// </summary>
internal partial struct ArcRenderer
{
	/// <summary>
	/// Calculates the data label positions for a 100% stacked bar chart.
	/// </summary>
	static void PlaceSeriesLabels(RenderContext chart, ChartContext2 tmpBase, float baseWidth, double baseDistance)
	{
		//Get the chart series collection
		SeriesCollection2 series = tmpBase.bldj();
		//Get the chart value axis
		SheetComponentSet tmpA = tmpBase.bldl();
		//Get the chart category axis
		SheetComponentSet tmpC = tmpBase.bldd();
		System.Collections.ArrayList labelItems = new ArrayList();
		//Calculate how many tick marks on the chart category axis
		int maxC = (int)tmpC.bskw();
		int minC = (int)tmpC.bsla();
		AxisScale scale = tmpC.bskk();
		// DateDifference counts the steps between the first and last category, so one is added to
		// count both ends; a range of 1 to 5 in single units gives 5 categories.
		int tickmarkcount = AxisRenderer.DateDifference(scale, maxC, minC, tmpBase.ztr()) + 1;
		// This is the width of one category slot. For example, alqv 400 across 10 categories gives
		// 40.
		float overlap = tmpBase.bldp().alqv() / tickmarkcount;
		//Get the maximum and minimum value of the chart value axis
		double maxA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bskw()) : tmpA.bskw();
		double minA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bsla()) : tmpA.bsla();
		baseDistance = (tmpA.bskp()) ? DrawingUtils.Log10Safe(baseDistance) : baseDistance;
		//Get the offsets
		float width = tmpBase.bldp().alqr(false, tickmarkcount, 1);
		float gapWidth = tmpBase.bldp().alqz();
		float barWidth = width * tmpBase.zsr() / 100f;
		ArrayList indexArr = ChartAxisLayout.anmq((IList)tmpBase.bldj().bqao(), tmpBase.ztr());
		int resultLen = indexArr.Count;
		for (int k = 0; k < resultLen; k++)
		{
			//If the rotation is greater than 180, reverse the order of the categories.
			int indexKey = k;
			// With a rotation above 180, categories are visited from last to first so that nearer
			// bars are handled after farther ones.
			if (tmpBase.zte() > 180)
				indexKey = resultLen - 1 - k;
			int categoryIndex = int.Parse(indexArr[indexKey].ToString());
			categoryIndex = AxisRenderer.StartOfDateUnit(scale, categoryIndex, tmpBase.ztr());
			// The category's slot number is its date distance from the axis minimum, so gaps in
			// the dates leave empty slots.
			int count = AxisRenderer.DateDifference(scale, categoryIndex, (int)tmpC.bsla(), tmpBase.ztr());
			float overlapIndex = overlap * count;
			float yAxisPos = tmpBase.bldp().alqt() + barWidth / 2f + overlapIndex;
			System.Collections.ArrayList cachedItems = new ArrayList();
			//Get chart series by order.
			IList coll = series.bqav();
			for (int a = 0; a < coll.Count; a++)
			{
				ChartSeries r = (ChartSeries)coll[a];
				// Series order
				int IRow = r.aqes();
				// Data point collection
				EntryCollection9 ps = r.azbe();
				int ix = indexKey;
				//If the category axis is reversed, the index of data point will be changed.
				if (tmpC.bskq())
					ix = resultLen - 1 - indexKey;
				//Get data point
				ChartBuilder p = ps.ItemAt(ix);
				int IColum = a;
				if (p != null && !p.GetLocked() && !p.IsTagMatch())
				{
					double x4 = GeometryHelpers.SumAbsoluteValues(coll, ix);
					// A category whose absolute values add up to zero is skipped, which avoids
					// dividing by zero in the percent share below.
					if (x4 != 0d)
					{
						double barx = p.GetMargin();
						double bary = barx;
						if (GeometryHelpers.TryDistributeDeltaByRatio(ref barx, out bary, coll, IColum, ix, (AxisLayoutData)tmpA, x4))
						{
							//Calculate the base length.
							float base1 = (float)(barx * 100d / x4 / (maxA - minA) * tmpBase.bldp().alqx());
							float h1 = (float)(bary * 100d / x4 / (maxA - minA) * tmpBase.bldp().alqx());
							float pointy;
							//If the value axis is reversed, change the coordinate
							if (tmpA.bskq())
								pointy = baseWidth + (h1 - base1);
							else
							{
								pointy = baseWidth - (h1 - base1);
								base1 = -base1;
							}
							// base2 is the other end of the segment, worked out before clamping so
							// that both ends are clamped on their own.
							float base2 = pointy + base1;
							//Keep pointy and base2 inside the plot area.
							if (pointy > tmpBase.bldp().alqu())
								pointy = tmpBase.bldp().alqu();
							// The lower bound is alqu minus alqx, so both ends stay within the
							// span alqx measured back from alqu.
							if (pointy < (tmpBase.bldp().alqu() - tmpBase.bldp().alqx()))
								pointy = tmpBase.bldp().alqu() - tmpBase.bldp().alqx();
							if (base2 > tmpBase.bldp().alqu())
								base2 = tmpBase.bldp().alqu();
							if (base2 < tmpBase.bldp().alqu() - tmpBase.bldp().alqx())
								base2 = tmpBase.bldp().alqu() - tmpBase.bldp().alqx();
							// The length is worked out again from the clamped ends, so a segment
							// cut off at the plot edge keeps a matching length.
							base1 = base2 - pointy;
							//Cache the pos and height which are the parameters for calculating the position and size of the whole bar
							object[] ite = new object[] { p, yAxisPos, pointy, base1, bary };
							// Segments are kept in drawing order by their end position, so the
							// order in which series are visited does not decide which segment is
							// drawn over another.
							InsertLabelSorted(barx, ite, cachedItems, tmpA);
							System.Drawing.PointF point = ComputeLabelOffset(tmpBase, yAxisPos, width, gapWidth, pointy, base1);
							object[] pos = new object[] { IRow, ix, point };
							labelItems.Add(pos);
						}
					}
				}
			}
			//Draw the cached data points in sorted order.
			double datB2 = 1d;
			for (int ii = 0; ii < cachedItems.Count; ii++)
			{
				object[] arr = (object[])cachedItems[ii];
				ChartBuilder point1 = (ChartBuilder)arr[0];
				DispatchSegment(chart, point1, tmpBase, Convert.ToSingle(arr[1]), width, gapWidth, Convert.ToSingle(arr[2]), Convert.ToSingle(arr[3]), Convert.ToDouble(arr[4]), ref datB2);
			}
			// Both lists are emptied after each category, so every category is drawn and labelled
			// on its own.
			cachedItems.Clear();
			//Create data labels
			PositionLabelBounds(chart, tmpBase, labelItems);
			labelItems.Clear();
		}
	}

	/// <summary>
	/// Calculates the data label positions for a bar chart with evenly spaced categories.
	/// </summary>
	internal static void PlaceCategoryLabels(RenderContext chart, ChartContext2 tmpBase, float baseWidth, double baseDistance, int catagoriesCount)
	{
		SeriesCollection2 series = tmpBase.bldj();
		SheetComponentSet tmpA = tmpBase.bldl();
		SheetComponentSet tmpC = tmpBase.bldd();
		// A date category axis needs slot positions taken from date differences, so that case is
		// handed to PlaceStackedLabels.
		if (tmpC.bskl() == AxisKind.TimeScale)
		{
			PlaceStackedLabels(chart, tmpBase, baseWidth, baseDistance);
			return;
		}
		// Both values are percents and are turned into fractions here.
		float ancho1 = tmpBase.zsp() / 100f, ancho2 = tmpBase.zsq() / 100f;
		float overlapRatio = tmpBase.zsr() / 100f;

		//Create some local variables for caching data.
		System.Collections.ArrayList cachedItems = new ArrayList();

		float overlap = tmpBase.bldp().alqv() / catagoriesCount;
		double maxA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bskw()) : tmpA.bskw();
		double minA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bsla()) : tmpA.bsla();
		baseDistance = (tmpA.bskp()) ? DrawingUtils.Log10Safe(baseDistance) : baseDistance;
		// The slot is split so that the bar plus its gap fill it. For example, a slot of 40 with a
		// ratio of 1.0 gives a width of 20 and a bar width of 20.
		float width = overlap / (1f + overlapRatio);
		float barWidth = width * overlapRatio;
		// The depth comes from the same slot width, scaled by the two fractions above.
		float depth = overlap * ancho1 / (1f + ancho2);
		System.Collections.IList coll = series.bqav();

		// The rotation quadrant sets the loop order. In these ranges series form the outer loop
		// and categories the inner one; the else branch swaps them so bars are handled back to
		// front.
		if ((tmpBase.zte() >= 0 && tmpBase.zte() < 90) || (tmpBase.zte() >= 180 && tmpBase.zte() < 270))
		{
			for (int k = 0; k < coll.Count; k++)
			{
				int IRow, kIndex;
				// The series index starts from the last series; rotations from 180 to 270 and a
				// reversed series axis each flip the order back again.
				IRow = coll.Count - 1 - k;
				if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
					IRow = coll.Count - 1 - IRow;
				if (tmpBase.bldn().bskq())
					IRow = coll.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)coll[IRow];
				int i = chartSeries.aqes();
				EntryCollection9 datapoints = chartSeries.azbe();
				for (int index = 0; index < catagoriesCount; index++)
				{
					int j = index;
					if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
						j = catagoriesCount - 1 - j;
					float overlapIndex = overlap * j + barWidth / 2f;
					float yAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					kIndex = j;
					if (tmpC.bskq())
						kIndex = catagoriesCount - 1 - j;
					ChartBuilder point = datapoints.ItemAt(kIndex);
					if (point != null && !point.GetLocked() && !point.IsTagMatch())
					{
						double val = tmpA.bsjs(point.GetMargin());
						// base1 is the signed distance from the baseline to the value, scaled onto
						// alqx; a reversed value axis flips the sign.
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						// i + 1 passes the series order counted from one, together with the total
						// number of series.
						DispatchBySeriesKind(chart, point, tmpBase, baseWidth, base1, yAxisPos, width, depth, i + 1, coll.Count);
						//Calculate position according to rotation.
						System.Drawing.PointF p = GetLabelAnchor(tmpBase, baseWidth, base1, yAxisPos, width, depth, i + 1, coll.Count);
						// The list is emptied before each point, so PositionLabelBounds places
						// exactly one label at a time.
						cachedItems.Clear();
						//If the data point is not null, cache them.
						object[] pos = new object[] { i, kIndex, p };
						cachedItems.Add(pos);
						PositionLabelBounds(chart, tmpBase, cachedItems);
					}
				}
			}
		}
		else if ((tmpBase.zte() >= 90 && tmpBase.zte() < 180) || (tmpBase.zte() >= 270 && tmpBase.zte() < 360))
		{
			for (int k = 0; k < catagoriesCount; k++)
			{
				int j = k;
				if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
					j = catagoriesCount - 1 - j;

				for (int columnindex = 0; columnindex < coll.Count; columnindex++)
				{
					int IColum = columnindex;

					if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
						IColum = coll.Count - 1 - IColum;
					//Change the index of the series.
					if (tmpBase.bldn().bskq())
						IColum = coll.Count - 1 - IColum;
					ChartSeries chartSeries = (ChartSeries)coll[IColum];
					int i = chartSeries.aqes();
					float overlapIndex = overlap * j + barWidth / 2f;
					float yAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					EntryCollection9 datapoints = chartSeries.azbe();
					int IRow = j;
					if (tmpC.bskq())
						IRow = catagoriesCount - 1 - j;
					ChartBuilder point = datapoints.ItemAt(IRow);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						DispatchBySeriesKind(chart, point, tmpBase, baseWidth, base1, yAxisPos, width, depth, i + 1, coll.Count);
						//Calculate position according to rotation.
						System.Drawing.PointF p = GetLabelAnchor(tmpBase, baseWidth, base1, yAxisPos, width, depth, i + 1, coll.Count);
						cachedItems.Clear();
						//If the data point is not null, cache them.
						object[] pos = new object[] { i, IRow, p };
						cachedItems.Add(pos);
						PositionLabelBounds(chart, tmpBase, cachedItems);
					}
				}
			}
		}
	}

	/// <summary>
	/// Calculates the data label positions for a bar chart with a date category axis.
	/// </summary>
	static void PlaceStackedLabels(RenderContext chart, ChartContext2 tmpBase, float baseWidth, double baseDistance)
	{
		SeriesCollection2 series = tmpBase.bldj();
		SheetComponentSet tmpA = tmpBase.bldl();
		SheetComponentSet tmpC = tmpBase.bldd();
		SheetComponentSet seriesAxis = tmpBase.bldn();
		float ancho1 = tmpBase.zsp() / 100f, ancho2 = tmpBase.zsq() / 100f;
		float overlapRatio = tmpBase.zsr() / 100f;

		//Create local variables for caching data.
		System.Collections.ArrayList cachedItems = new ArrayList();

		//Determine the count of tick marks on chart category axis.
		int maxC = (int)tmpC.bskw();
		int minC = (int)tmpC.bsla();
		AxisScale scale = tmpC.bskk();
		int axis = AxisRenderer.DateDifference(scale, maxC, minC, tmpBase.ztr()) + 1;
		float width = tmpBase.bldp().alqv() / axis;
		double maxA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bskw()) : tmpA.bskw();
		double minA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bsla()) : tmpA.bsla();
		baseDistance = (tmpA.bskp()) ? DrawingUtils.Log10Safe(baseDistance) : baseDistance;
		float Width = width / (1f + overlapRatio);
		float oWidth = Width * overlapRatio;
		float height = width * ancho1 / (1f + ancho2);
		System.Collections.IList coll = series.bqav();
		ArrayList ary1 = ChartAxisLayout.anmq((IList)tmpBase.bldj().bqao(), tmpBase.ztr());
		int resuLen = ary1.Count;

		if ((tmpBase.zte() >= 0 && tmpBase.zte() < 90) || (tmpBase.zte() >= 180 && tmpBase.zte() < 270))
		{
			for (int k = 0; k < coll.Count; k++)
			{
				//IRow = the series index
				int IRow = coll.Count - 1 - k;
				//Make decision according to the rotation
				if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
					IRow = coll.Count - 1 - IRow;
				//If the axis is reversed, change the index of the series.
				if (seriesAxis.bskq())
					IRow = coll.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)coll[IRow];
				int i = chartSeries.aqes();
				EntryCollection9 datapointss = chartSeries.azbe();
				for (int j = 0; j < resuLen; j++)
				{
					//IColum = index of the data point
					int IColum = j;
					//Change the index of the data point according to the rotation
					if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
						IColum = resuLen - 1 - IColum;
					int indexColum = int.Parse(ary1[IColum].ToString());
					indexColum = AxisRenderer.StartOfDateUnit(scale, indexColum, tmpBase.ztr());
					int test1 = AxisRenderer.DateDifference(scale, indexColum, (int)tmpC.bsla(), tmpBase.ztr());
					float overlapIndex = width * test1;
					float xAxisPos = tmpBase.bldp().alqt() + overlapIndex + oWidth / 2f;
					int index = IColum;
					//Change the index of the data point if the category axis is reversed
					if (tmpC.bskq())
						index = resuLen - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(index);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						DispatchBySeriesKind(chart, point, tmpBase, baseWidth, base1, xAxisPos, Width, height, i + 1, coll.Count);
						//Calculate the position of the data labels according to the rotation.
						System.Drawing.PointF p = GetLabelAnchor(tmpBase, baseWidth, base1, xAxisPos, Width, height, i + 1, coll.Count);
						cachedItems.Clear();
						//If the data point is not null, cache them.
						object[] pos = new object[] { i, index, p };
						cachedItems.Add(pos);
						PositionLabelBounds(chart, tmpBase, cachedItems);
					}
				}
			}
		}
		else if ((tmpBase.zte() >= 90 && tmpBase.zte() < 180) || (tmpBase.zte() >= 270 && tmpBase.zte() < 360))
		{
			for (int k = 0; k < resuLen; k++)
			{
				//IColum = index of the data point
				int IColum = k;
				if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
					IColum = resuLen - 1 - IColum;
				int kIndex = int.Parse(ary1[IColum].ToString());
				kIndex = AxisRenderer.StartOfDateUnit(scale, kIndex, tmpBase.ztr());
				int test2 = AxisRenderer.DateDifference(scale, kIndex, (int)tmpC.bsla(), tmpBase.ztr());
				float overlapIndex = width * test2;
				float xAxisPos = tmpBase.bldp().alqt() + overlapIndex + oWidth / 2f;
				for (int b = 0; b < coll.Count; b++)
				{
					int IRow = b;
					//Change the index of the series according to the rotation.
					if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
						IRow = coll.Count - 1 - IRow;
					//Change the index of the series if the axis is reversed
					if (seriesAxis.bskq())
						IRow = coll.Count - 1 - IRow;
					ChartSeries chartSeries = (ChartSeries)coll[IRow];
					int i = chartSeries.aqes();
					EntryCollection9 datapointss = chartSeries.azbe();
					int columnIndex = IColum;
					if (tmpC.bskq())
						columnIndex = resuLen - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(columnIndex);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						DispatchBySeriesKind(chart, point, tmpBase, baseWidth, base1, xAxisPos, Width, height, i + 1, coll.Count);
						//Calculate the position of the data labels according to the rotation.
						System.Drawing.PointF p = GetLabelAnchor(tmpBase, baseWidth, base1, xAxisPos, Width, height, i + 1, coll.Count);
						cachedItems.Clear();
						//If the data point is not null, cache them.
						object[] pos = new object[] { i, columnIndex, p };
						cachedItems.Add(pos);
						PositionLabelBounds(chart, tmpBase, cachedItems);
					}
				}
			}
		}
	}

	/// <summary>
	/// Calculates the data label positions for a chart whose points are joined across categories.
	/// </summary>
	internal static void PlaceGroupedLabels(RenderContext chart, ChartContext2 tmpBase, float baseWidth, double baseDistance, int count)
	{
		SeriesCollection2 series = tmpBase.bldj();
		SheetComponentSet tmpA = tmpBase.bldl();
		SheetComponentSet tmpC = tmpBase.bldd();
		if (tmpC.bskl() == AxisKind.TimeScale)
		{
			PlaceClusteredLabels(chart, tmpBase, baseWidth, baseDistance);
			return;
		}
		float ancho1 = tmpBase.zsp() / 100f, ancho2 = tmpBase.zsq() / 100f;

		//Create some local variables for caching data.
		System.Collections.ArrayList cachedItems = new ArrayList();

		double maxA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bskw()) : tmpA.bskw();
		double minA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bsla()) : tmpA.bsla();
		baseDistance = (tmpA.bskp()) ? DrawingUtils.Log10Safe(baseDistance) : baseDistance;
		//Decide whether the points are centered within their categories.
		bool centerOnCategory = tmpC.bski() || tmpBase.zsx();
		// Points centred in their categories need one division per category. Otherwise points sit
		// on tick marks, which leaves count - 1 gaps, so 5 points give 4 gaps.
		int divisions;
		if (centerOnCategory)
			divisions = count;
		else
		{
			divisions = count - 1;
			// A single category would leave zero gaps, so one is used to avoid dividing by zero.
			if (divisions == 0)
				divisions = 1;
		}
		float width = tmpBase.bldp().alqv() / divisions;
		float height = width * ancho1 / (1f + ancho2);
		System.Collections.ArrayList shapeItems = new ArrayList();
		System.Collections.IList btsh = series.bqav();
		if ((tmpBase.zte() >= 0 && tmpBase.zte() < 90) || (tmpBase.zte() >= 180 && tmpBase.zte() < 270))
		{
			for (int jh = 0; jh < btsh.Count; jh++)
			{
				//IRow = the index of the series
				int IRow = btsh.Count - 1 - jh;
				//Change the index of the series according to the rotation.
				if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
					IRow = btsh.Count - 1 - IRow;
				//Change the index of the series according to the axis.
				if (tmpBase.bldn().bskq())
					IRow = btsh.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)btsh[IRow];
				int columnIndex = chartSeries.aqes();
				EntryCollection9 datapointss = chartSeries.azbe();
				//count = the number of data points
				for (int j = 0; j < count; j++)
				{
					//IColum = the index of the data point
					int IColum = j;

					//Change the index of the data point according to the rotation.
					if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
						IColum = count - 1 - IColum;

					float overlapIndex = width * IColum;
					float xAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					// Centred points are moved half a division to sit in the middle of their
					// category.
					if (centerOnCategory)
						xAxisPos += width / 2f;

					int index = IColum;
					//Change the index of the data point if the category axis is reversed
					if (tmpC.bskq())
						index = count - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(index);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						object[] shape = new object[] { point, BuildEndpointPair(chart, tmpBase, baseWidth, base1, xAxisPos, height, columnIndex + 1, btsh.Count) };
						shapeItems.Add(shape);
						// For rotations from 90 to 270 the label is put on the second endpoint of
						// the pair instead of the first.
						int side = 0;
						if (tmpBase.zte() >= 90 && tmpBase.zte() < 270)
							side = 1;
						//Cache the label position of the data point.
						object[] pos = new object[] { columnIndex, index, ((System.Drawing.PointF[])shape[1])[side] };
						cachedItems.Add(pos);
					}
					else
					{
						// A null keeps each shape aligned with its category index, so the chain is
						// broken where a point is missing or locked.
						shapeItems.Add(null);
					}
				}
				// Each series is joined and labelled before the next one, so the shape list and
				// the label list only ever hold one series.
				RenderPolygonChain(chart, tmpBase, shapeItems);
				shapeItems.Clear();
				PositionLabelBounds(chart, tmpBase, cachedItems);
				cachedItems.Clear();
			}
		}
		else if ((tmpBase.zte() >= 90 && tmpBase.zte() < 180) || (tmpBase.zte() >= 270 && tmpBase.zte() < 360))
		{
			for (int k = 0; k < btsh.Count; k++)
			{
				//IRow = the index of the series
				int IRow = k;
				//Change the index of the series according to the rotation.
				if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
					IRow = btsh.Count - 1 - IRow;
				//Change the index of the series according to the axis.
				if (tmpBase.bldn().bskq())
					IRow = btsh.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)btsh[IRow];
				int columnIndex = chartSeries.aqes();
				EntryCollection9 datapointss = chartSeries.azbe();
				for (int j = 0; j < count; j++)
				{
					//IColum = the index of the data point
					int IColum = j;
					//Change the index of the data point according to the rotation.
					if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
						IColum = count - 1 - IColum;
					float overlapIndex = width * IColum;
					float xAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					if (centerOnCategory)
						xAxisPos += width / 2f;
					int p = IColum;
					//Change the index of the data point if the category axis is reversed
					if (tmpC.bskq())
						p = count - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(p);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						object[] shape = new object[] { point, BuildEndpointPair(chart, tmpBase, baseWidth, base1, xAxisPos, height, columnIndex + 1, btsh.Count) };
						shapeItems.Add(shape);
						int side = 0;
						if (tmpBase.zte() >= 90 && tmpBase.zte() < 270)
							side = 1;
						//Cache the label position of the data point.
						object[] pos = new object[] { columnIndex, p, ((System.Drawing.PointF[])shape[1])[side] };
						cachedItems.Add(pos);
					}
				}
				RenderPolygonChain(chart, tmpBase, shapeItems);
				shapeItems.Clear();
				PositionLabelBounds(chart, tmpBase, cachedItems);
				cachedItems.Clear();
			}
		}
	}

	/// <summary>
	/// Calculates the data label positions for a chart whose points are joined across date categories.
	/// </summary>
	static void PlaceClusteredLabels(RenderContext chart, ChartContext2 tmpBase, float baseWidth, double baseDistance)
	{
		SeriesCollection2 series = tmpBase.bldj();
		SheetComponentSet tmpA = tmpBase.bldl();
		SheetComponentSet tmpC = tmpBase.bldd();
		SheetComponentSet seriesAxis = tmpBase.bldn();
		float ancho1 = tmpBase.zsp() / 100f, ancho2 = tmpBase.zsq() / 100f;
		//Create local variables for caching data.
		System.Collections.ArrayList cachedItems = new ArrayList();
		//Fetch the count of data points
		AxisScale scale = tmpC.bskk();
		int minC = (int)tmpC.bsla();
		int maxC = (int)tmpC.bskw();
		bool centerOnCategory = tmpC.bski() || tmpBase.zsx();
		int countR;
		// As in PlaceGroupedLabels, centred points take one division per date unit including both
		// ends; otherwise the date gaps are used, with at least one.
		if (centerOnCategory)
			countR = AxisRenderer.DateDifference(scale, maxC, minC, tmpBase.ztr()) + 1;
		else
		{
			countR = AxisRenderer.DateDifference(scale, maxC, minC, tmpBase.ztr());
			if (countR == 0)
				countR = 1;
		}
		float width = tmpBase.bldp().alqv() / countR;
		double maxA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bskw()) : tmpA.bskw();
		double minA = (tmpA.bskp()) ? DrawingUtils.Log10Safe(tmpA.bsla()) : tmpA.bsla();
		baseDistance = (tmpA.bskp()) ? DrawingUtils.Log10Safe(baseDistance) : baseDistance;
		float overlap = width * ancho1 / (1f + ancho2);
		System.Collections.ArrayList shapeItems = new ArrayList();
		IList coll = series.bqav();
		ArrayList ary1 = ChartAxisLayout.anmq((IList)tmpBase.bldj().bqao(), tmpBase.ztr());
		int resuLen = ary1.Count;
		if ((tmpBase.zte() >= 0 && tmpBase.zte() < 90) || (tmpBase.zte() >= 180 && tmpBase.zte() < 270))
		{
			for (int h = 0; h < coll.Count; h++)
			{
				int IRow = coll.Count - 1 - h;
				//If the rotation is between 180 and 270, the index of the series will be changed.
				if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
					IRow = coll.Count - 1 - IRow;
				//If the series axis is reversed, the index of the series will be changed.
				if (seriesAxis.bskq())
					IRow = coll.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)coll[IRow];
				int columnIndex = chartSeries.aqes();
				EntryCollection9 datapointss = chartSeries.azbe();
				for (int j = 0; j < resuLen; j++)
				{
					//IColum = the index of the data point
					int IColum = j;
					//If the rotation is between 180 and 270, the index of the data point will be changed.
					if (tmpBase.zte() >= 180 && tmpBase.zte() < 270)
						IColum = resuLen - 1 - IColum;
					int indexColum = int.Parse(ary1[IColum].ToString());
					indexColum = AxisRenderer.StartOfDateUnit(scale, indexColum, tmpBase.ztr());
					// The slot comes from the date distance to the axis minimum rather than the
					// loop counter, so missing dates leave gaps along the chain.
					int test = AxisRenderer.DateDifference(scale, indexColum, (int)tmpC.bsla(), tmpBase.ztr());
					float overlapIndex = width * test;
					float xAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					if (centerOnCategory)
						xAxisPos += width / 2f;
					int index = IColum;
					//If the category axis is reversed, the index of the data point will be changed.
					if (tmpC.bskq())
						index = resuLen - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(index);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						object[] shape = new object[] { point, BuildEndpointPair(chart, tmpBase, baseWidth, base1, xAxisPos, overlap, columnIndex + 1, coll.Count) };
						shapeItems.Add(shape);
						int side = 0;
						if (tmpBase.zte() >= 90 && tmpBase.zte() < 270)
							side = 1;
						//Cache the label position of the data point.
						object[] pos = new object[] { columnIndex, index, ((System.Drawing.PointF[])shape[1])[side] };
						cachedItems.Add(pos);
					}
					else
					{
						shapeItems.Add(null);
					}
				}
				RenderPolygonChain(chart, tmpBase, shapeItems);
				shapeItems.Clear();
				PositionLabelBounds(chart, tmpBase, cachedItems);
				cachedItems.Clear();
			}
		}
		else if ((tmpBase.zte() >= 90 && tmpBase.zte() < 180) || (tmpBase.zte() >= 270 && tmpBase.zte() < 360))
		{
			for (int k = 0; k < coll.Count; k++)
			{
				int IRow = k;
				//If the rotation is between 270 and 360, the index of the series will be changed.
				if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
					IRow = coll.Count - 1 - IRow;
				//If the series axis is reversed, the index of the series will be changed.
				if (seriesAxis.bskq())
					IRow = coll.Count - 1 - IRow;
				ChartSeries chartSeries = (ChartSeries)coll[IRow];
				int columnIndex = chartSeries.aqes();
				EntryCollection9 datapointss = chartSeries.azbe();
				for (int b = 0; b < resuLen; b++)
				{
					//IColum = the index of the data point
					int IColum = b;
					//If the rotation is between 270 and 360, the index of the data point will be changed.
					if (tmpBase.zte() >= 270 && tmpBase.zte() < 360)
						IColum = resuLen - 1 - IColum;
					int kIndex = int.Parse(ary1[IColum].ToString());
					kIndex = AxisRenderer.StartOfDateUnit(scale, kIndex, tmpBase.ztr());
					int test = AxisRenderer.DateDifference(scale, kIndex, (int)tmpC.bsla(), tmpBase.ztr());
					float overlapIndex = width * test;
					float xAxisPos = tmpBase.bldp().alqt() + overlapIndex;
					if (centerOnCategory)
						xAxisPos += width / 2f;
					int index = IColum;
					//If the category axis is reversed, the index of the data point will be changed.
					if (tmpC.bskq())
						index = resuLen - 1 - IColum;
					ChartBuilder point = datapointss.ItemAt(index);
					if (point != null && !point.GetLocked())
					{
						double val = tmpA.bsjs(point.GetMargin());
						float base1 = (float)((baseDistance - val) / (maxA - minA) * tmpBase.bldp().alqx());
						if (tmpA.bskq())
							base1 = -base1;
						object[] shape = new object[] { point, BuildEndpointPair(chart, tmpBase, baseWidth, base1, xAxisPos, overlap, columnIndex + 1, coll.Count) };
						shapeItems.Add(shape);
						int side = 0;
						if (tmpBase.zte() >= 90 && tmpBase.zte() < 270)
							side = 1;
						//Cache the label position of the data point.
						object[] pos = new object[] { columnIndex, index, ((System.Drawing.PointF[])shape[1])[side] };
						cachedItems.Add(pos);
					}
				}
				RenderPolygonChain(chart, tmpBase, shapeItems);
				shapeItems.Clear();
				PositionLabelBounds(chart, tmpBase, cachedItems);
				cachedItems.Clear();
			}
		}
	}

	/// <summary>
	/// Inserts a bar segment into the list, keeping the list sorted by the segment's end position.
	/// </summary>
	static void InsertLabelSorted(double mark, System.Object[] por, System.Collections.ArrayList val1, SheetComponentSet cAxis)
	{
		int i, c1, c2;
		System.Object[] item1;
		ChartContext2 tmpBase = cAxis.GetContainer();
		// The segment's far end (start plus length) is rounded to a whole pixel by adding 0.5 and
		// truncating, so 10.4 + 3.3 = 13.7 gives 14; segments whose ends round to the same pixel
		// count as ties.
		c1 = (int)(((float)por[2]) + ((float)por[3]) + 0.5);
		// An empty list takes the first segment as is; the loop below never runs on an empty list.
		if (val1.Count == 0)
		{
			val1.Add(por);
			return;
		}
		for (i = 0; i < val1.Count; i++)
		{
			item1 = (System.Object[])val1[i];
			c2 = (int)(((float)item1[2]) + ((float)item1[3]) + 0.5);
			//If the order of the point is from the large to the small,insert the point before the item be compared.
			if (tmpBase.zss() >= 0)
			{
				if (c1 > c2)
				{
					val1.Insert(i, por);
					return;
				}
				//When the two points are overlapped,the direction of the axis and the value of the data point will be compared.
				if (c1 == c2)
				{
					if (cAxis.bskq())
					{
						if (mark > 0)
							val1.Insert(i, por);
						else
							val1.Insert(i + 1, por);
					}
					else
					{
						if (mark < 0)
							val1.Insert(i, por);
						else
							val1.Insert(i + 1, por);
					}
					return;
				}
				// Reaching the last item without inserting means the new segment sorts after
				// everything, so it is appended.
				if (i == val1.Count - 1)
				{
					val1.Add(por);
					return;
				}
			}
			else
			{
				if (c1 < c2)
				{
					val1.Insert(i, por);
					return;
				}
				if (c1 == c2)
				{
					if (!cAxis.bskq())
					{
						if (mark > 0)
							val1.Insert(i, por);
						else
							val1.Insert(i + 1, por);
					}
					else
					{
						if (mark < 0)
							val1.Insert(i, por);
						else
							val1.Insert(i + 1, por);
					}
					return;
				}
				if (i == val1.Count - 1)
				{
					val1.Add(por);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Calculates the label anchor point according to the rotation of the chart.
	/// </summary>
	static System.Drawing.PointF ComputeLabelAnchor(ChartContext2 tmpBase, float width, float base1, float YPosition, float overlap)
	{
		// The rotation is split into 45-degree octants. For example, 200 degrees gives 4, and 360
		// would give 8, which is handled like 0.
		int rotateAngle = tmpBase.zte() / 45;
		float indexAfterPivot = 0;
		switch (rotateAngle)
		{
			case 0:
			case 3:
			case 4:
			case 7:
			case 8:
				indexAfterPivot = base1 / 2;
				break;
			case 1:
			case 2:
				indexAfterPivot = base1;
				overlap = overlap / 2;
				break;
			case 5:
			case 6:
				indexAfterPivot = 0;
				overlap = overlap / 2;
				break;
		}
		// Calculate the data label position.
		float pivot = tmpBase.bldp().alqy();
		width = width + indexAfterPivot;
		//If the data label position is under the pivot,calculate the position according to the pivot.
		if (width <= pivot)
		{
			float radiant1 = 2 * (pivot - width);
			return GetCornerPoint(tmpBase, YPosition + overlap, radiant1, 0f, 0);
		}
		float radiant0 = 2 * (width - pivot);
		return GetCornerPoint(tmpBase, YPosition + overlap, radiant0, 0f, 1);
	}

	/// <summary>
	/// Calculates the label anchor point of a bar segment according to the rotation of the chart.
	/// </summary>
	internal static System.Drawing.PointF ComputeLabelOffset(ChartContext2 tmpBase, float width, float base1, float YPosition, float overlap, float barWidth)
	{
		int rotateAngle = tmpBase.zte() / 45;
		float indexAfterPivot = 0;
		int index = 0;
		// Each octant decides how far along the bar the anchor sits: the middle, the end, or the
		// start. In octants 1, 2, 5 and 6 the cross offset is also set to zero.
		switch (rotateAngle)
		{
			case 0:
			case 8:
				indexAfterPivot = base1 / 2;
				break;
			case 1:
				indexAfterPivot = base1;
				YPosition = 0;
				break;
			case 2:
				indexAfterPivot = base1;
				YPosition = 0;
				break;
			case 3:
				indexAfterPivot = base1 / 2;
				index = 1;
				break;
			case 4:
				indexAfterPivot = base1 / 2;
				index = 2;
				break;
			case 5:
				indexAfterPivot = 0;
				YPosition = 0;
				break;
			case 6:
				indexAfterPivot = 0;
				YPosition = 0;
				break;
			case 7:
				indexAfterPivot = base1 / 2;
				break;
		}

		float pivot = tmpBase.bldp().alqy();
		width = width + indexAfterPivot;
		// Corner index 0 or 1 is used for octants marked 0, and 3 or 2 for octants 3 and 4,
		// depending on which side of the pivot the anchor falls.
		int pos = 0;
		if (width <= pivot)
		{
			float w1 = 2 * (pivot - width);
			if (index == 0)
				pos = 0;
			else
				pos = 3;
			// The cross position is moved by half the bar width so the anchor sits on the bar's
			// centre line.
			return GetCornerPoint(tmpBase, overlap + barWidth / 2, w1, YPosition, pos);
		}
		float w0 = 2 * (width - pivot);
		if (index == 0)
			pos = 1;
		else
			pos = 2;
		return GetCornerPoint(tmpBase, overlap + barWidth / 2, w0, YPosition, pos);
	}

	/// <summary>
	/// Sets the bounds of the cached data labels around their anchor points and draws them.
	/// </summary>
	internal static void PositionLabelBounds(RenderContext chart, ChartContext2 tmpBase, System.Collections.ArrayList property)
	{
		SeriesCollection2 series = tmpBase.bldj();
		for (int j2 = 0; j2 < property.Count; j2++)
		{
			object[] item1 = (object[])property[j2];
			int index1 = (int)item1[0];
			int index2 = (int)item1[1];
			System.Drawing.PointF pf1 = (System.Drawing.PointF)item1[2];
			// index1 is the series order stored in the cached item and index2 is the data point
			// index.
			ChartLabel label = series.bzoj(index1).azbe().ItemAt(index2).GetLabelSet();
			//Get the size of the data labels.
			System.Drawing.SizeF size = CellRenderer.MeasureCellSize(chart, tmpBase.bldd(), series, index1, index2, (int)tmpBase.bldp().alqv());
			// The label is centred on its anchor. For example, an anchor at (100, 50) with a label
			// size of 40 by 10 gives a top left corner of (80, 45).
			float newX = pf1.X - size.Width / 2;
			float newY = pf1.Y - size.Height / 2;
			//Set the position of the data labels.
			label.scj().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt((double)newX), DrawingUtils.RoundToInt((double)newY), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
			// The label's layout is refreshed after its rectangle is set and before it is drawn,
			// so drawing uses the new bounds.
			label.scj().aebx();
			CellRenderer.RefreshDataLabel(tmpBase, index1, index2);
			CellRenderer.DrawCell(chart, tmpBase.bldd(), series, index1, index2, label.scj().aoec);
		}
		return;
	}
}
