internal partial struct ChartGeometry
{
	/// <summary>
	/// Computes and draws the stacked segments for i evenly spaced categories. It returns one
	/// object[] {series index, data index, edge point, start point, end point} per drawn segment.
	/// Inside each category, segments are drawn in the order InsertSortedBar gives them. When the
	/// primary axis kind is AxisKind.bqay, the work goes to ComputeStackedBarsByIndex instead,
	/// which takes the baseline computed here.
	/// </summary>
	internal static System.Collections.ArrayList ComputeStackedBars(RenderContext c, ChartTitle e, double g, int i)
	{
		ChartAxisScale axis = null;
		float num2;
		float num4 = 0f;
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		num4 = 0f;
		// num4 is the baseline pixel inside the range [alqu - alqx, alqu], placed at the fraction
		// |bskw / (bskw - bsla)| of alqx. Example: alqu=300, alqx=200, bskw=100, bsla=0 gives a
		// ratio of 1, so the baseline is 100 when bskq() is true and 300 otherwise.
		if (e.GetTitleAxis().bskq())
		{
			num4 = (float)((float)e.GetHeaderText().alqu() - (float)System.Math.Abs(axis.bskw() / (float)(axis.bskw() - axis.bsla())) * (float)e.GetHeaderText().alqx());
		}
		else
		{
			num4 = (float)((float)e.GetHeaderText().alqu() - (float)e.GetHeaderText().alqx() + (float)System.Math.Abs(axis.bskw() / (float)(axis.bskw() - axis.bsla())) * (float)e.GetHeaderText().alqx());
		}
		if (axis2.bskl() == AxisKind.bqay)
		{
			// Passes the pixel baseline num4, not the value g, so the by-index path starts from
			// the same baseline.
			return ComputeStackedBarsByIndex(c, e, (float)num4, g);
		}
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		double num5;
		double num6;
		float num8;
		float num9;
		// num5 and num6 are the two ends of the value range. When bskp() is true they are mapped
		// through bsjt, so the pixel scaling further down works in the mapped space.
		if (axis.bskp())
		{
			num5 = axis.bsjt(axis.bskw());
			num6 = axis.bsjt(axis.bsla());
			g = axis.bsjt(g);
		}
		else
		{
			num5 = axis.bskw();
			num6 = axis.bsla();
		}
		// num10 is the slot width for each category. Example: alqv=400 and i=4 give 100.
		float num10 = e.GetHeaderText().alqv() / (float)i;
		num8 = e.GetHeaderText().alqr(false, i, 1);
		num9 = e.GetHeaderText().alqz();
		// num11 is the padding share of the bar width (PaddingTop percent of num8). Half of it is
		// added before each bar so the bar sits inside its slot.
		float num11 = num8 * (float)e.GetPaddingTop() / 100f;
		System.Collections.IList list2 = conditions.GetSortedCopy();
		for (int j = 0; j < i; j++)
		{
			int num12 = j;
			// For rotations above 180 the drawing slots are walked in reverse, e.g. i=4 and j=0
			// draw into slot 3.
			if (e.GetRotation() > 180)
			{
				num12 = i - j - 1;
			}
			// num13 is the bar's leading edge. Example: alqt=50, num10=100, num12=2, num11=20
			// gives 50+200+10=260.
			float num13 = e.GetHeaderText().alqt() + num10 * (float)num12 + num11 / 2f;
			// list3 holds only this category's segments until they are drawn at the end of the
			// pass.
			System.Collections.ArrayList list3 = new System.Collections.ArrayList();
			for (int k = 0; k < list2.Count; k++)
			{
				ChartSeriesNode obj = (ChartSeriesNode)list2[k];
				int num14 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				int num15 = num12;
				// The data index is mirrored separately from the drawing slot when the primary
				// axis reports bskq(). Slot num12 can therefore show point i-1-num12.
				if (axis2.bskq())
				{
					num15 = i - num12 - 1;
				}
				ChartElement3 element = points.opb(num15);
				int num16 = k;
				// A missing or locked point produces neither a drawn segment nor a result entry.
				if (element != null && !element.GetLocked())
				{
					// num17 is the sum of absolute values of all sorted series at this point. A
					// zero sum skips the point, which also keeps the divisions below from dividing
					// by zero.
					double num17 = GeometryHelpers.SumAbsoluteValues(list2, num15);
					if (num17 != 0.0)
					{
						double num18 = element.GetMargin();
						double num19 = num18;
						// Only when the helper returns true are num18 and num19 turned into a
						// segment. num18 may be changed through ref before it is used.
						if (GeometryHelpers.TryDistributeDeltaByRatio(ref num18, out num19, list2, num16, num15, axis, num17))
						{
							// Scales the value share to pixels. Example: num18=30 and num17=60
							// give 0.5; with num5-num6=1 and alqx=200 the length is 100.
							num2 = (float)(num18 / num17 / (num5 - num6) * (double)e.GetHeaderText().alqx());
							float num20 = (float)(num19 / num17 / (num5 - num6) * (double)e.GetHeaderText().alqx());
							float num21;
							// num21 is the segment start, offset from the baseline by num20-num2.
							// Without bskq() the offset and the length both go the other way.
							// Example: num4=300, num20=150, num2=100 gives 350..450 with bskq()
							// and 250..150 without.
							if (axis.bskq())
							{
								num21 = num4 + (num20 - num2);
							}
							else
							{
								num21 = num4 - (num20 - num2);
								num2 = -num2;
							}
							float num22 = num21 + num2;
							// Both ends are clamped into [alqu - alqx, alqu]. The length is then
							// taken again from the clamped ends, so a segment fully outside
							// shrinks to zero length.
							if ((double)num21 > e.GetHeaderText().alqu())
							{
								num21 = (float)e.GetHeaderText().alqu();
							}
							if ((double)num21 < e.GetHeaderText().alqu() - e.GetHeaderText().alqx())
							{
								num21 = (float)(e.GetHeaderText().alqu() - e.GetHeaderText().alqx());
							}
							if ((double)num22 > e.GetHeaderText().alqu())
							{
								num22 = (float)e.GetHeaderText().alqu();
							}
							if ((double)num22 < e.GetHeaderText().alqu() - e.GetHeaderText().alqx())
							{
								num22 = (float)(e.GetHeaderText().alqu() - e.GetHeaderText().alqx());
							}
							num2 = num22 - num21;
							// The order of this array is fixed. The draw loop reads it back by
							// position as ChartElement3, float, float, float, double, so changing
							// an element's type breaks the unboxing casts.
							object[] value = new object[]
							{
								element,
								num13,
								num21,
								num2,
								num19
							};
							// Places the segment among this category's earlier segments by its
							// rounded far end. See InsertSortedBar.
							InsertSortedBar(num18, value, list3, axis);
							System.Drawing.PointF p = SliceEdgePoint(e, num13, num8, num9, num21, num2);
							// Series for which aqfr() is true get a zero depth for their two
							// radial points.
							float num23 = num9;
							if (obj.aqfr())
							{
								num23 = 0f;
							}
							// Both points use the baseline plus half the clamped length, one at
							// the bar's leading edge and one at its trailing edge num13 + num8.
							System.Drawing.PointF p2 = RadialPoint(e, num13, num23, num4 + num2 / 2f);
							System.Drawing.PointF p3 = RadialPoint(e, num13 + num8, num23, num4 + num2 / 2f);
							result.Add(new object[]
							{
								num14,
								num15,
								p,
								p2,
								p3
							});
						}
					}
				}
			}
			// num25 starts at 1.0 for each category and is passed by ref, so each DrawScaledSeries
			// call in this category sees the value the previous call left.
			double num25 = 1.0;
			int num24 = 0;
			while ((float)num24 < (float)list3.Count)
			{
				object[] array = (object[])list3[num24];
				ChartElement3 array2 = (ChartElement3)array[0];
				DrawScaledSeries(c, array2, e, (float)array[1], num8, num9, (float)array[2], (float)array[3], (double)array[4], ref num25);
				num24++;
			}
			list3.Clear();
		}
		return result;
	}

	/// <summary>
	/// Same stacking as ComputeStackedBars, except that category positions come from label indices
	/// on a date-style scale rather than from even spacing. g is the pixel baseline computed by the
	/// caller. The value i is not read.
	/// </summary>
	private static System.Collections.ArrayList ComputeStackedBarsByIndex(RenderContext c, ChartTitle e, float g, double i)
	{
		ChartAxisScale axis = null;
		float num2;
		float num3;
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		double num4;
		double num5;
		AxisScale scale = axis2.bskk();
		int num7 = (int)axis2.bskw();
		int num8 = (int)axis2.bsla();
		// The slot count is the period difference between bskw and bsla plus one. Example: a
		// difference of 11 gives 12 slots, and alqv=600 then gives slots 50 wide.
		int num9 = AxisPainter.DateDifference(scale, num7, num8, e.IsEnabledFlag()) + 1;
		float num10 = e.GetHeaderText().alqv() / (float)num9;
		if (axis.bskp())
		{
			num4 = axis.bsjt(axis.bskw());
			num5 = axis.bsjt(axis.bsla());
		}
		else
		{
			num4 = axis.bskw();
			num5 = axis.bsla();
		}
		num2 = e.GetHeaderText().alqr(false, num9, 1);
		num3 = e.GetHeaderText().alqz();
		float num11 = num2 * (float)e.GetPaddingTop() / 100f;
		// The label indices come from the canvas's ordered items. indices.lxt() bounds the loop
		// and is used when positions are mirrored.
		IndexList indices = AxisTickCalculator.CollectLabelIndices(e.GetCanvas().GetOrderedItems(), e.IsEnabledFlag());
		int num12 = indices.lxt();
		int j = 0;
		while (j < num12)
		{
			int num13 = j;
			if (e.GetRotation() > 180)
			{
				num13 = num12 - 1 - j;
			}
			int num14 = indices[num13];
			// Each label index is truncated to its period start before it is measured from bsla.
			// Example: an offset of 3 periods with 50-wide slots places the bar 150 past alqt +
			// num11/2.
			num14 = AxisPainter.TruncateToPeriodStart(scale, num14, e.IsEnabledFlag());
			int num15 = AxisPainter.DateDifference(scale, num14, (int)axis2.bsla(), e.IsEnabledFlag());
			float num16 = (float)(num10 * (float)num15);
			float num17 = e.GetHeaderText().alqt() + num11 / 2f + num16;
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			// A new sorted copy of the series is taken for every category here, while
			// ComputeStackedBars takes one for all categories.
			System.Collections.IList list2 = conditions.GetSortedCopy();
			for (int k = 0; k < list2.Count; k++)
			{
				ChartSeriesNode obj = (ChartSeriesNode)list2[k];
				int num18 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				int num19 = num13;
				// The data index is mirrored against the label count num12, not against the slot
				// count num9.
				if (axis2.bskq())
				{
					num19 = num12 - 1 - num13;
				}
				ChartElement3 element = points.opb(num19);
				int num20 = k;
				if (element != null && !element.GetLocked())
				{
					double num21 = GeometryHelpers.SumAbsoluteValues(list2, num19);
					if (num21 != 0.0)
					{
						double num22 = element.GetMargin();
						double num23 = num22;
						if (GeometryHelpers.TryDistributeDeltaByRatio(ref num22, out num23, list2, num20, num19, axis, num21))
						{
							// Same share-to-pixel scaling and end clamping as in
							// ComputeStackedBars, measured from the passed baseline g.
							float num29 = (float)(num22 / num21 / (num4 - num5) * (double)e.GetHeaderText().alqx());
							float num24 = (float)(num23 / num21 / (num4 - num5) * (double)e.GetHeaderText().alqx());
							float num25;
							if (axis.bskq())
							{
								num25 = g + (num24 - num29);
							}
							else
							{
								num25 = g - (num24 - num29);
								num29 = -num29;
							}
							float num26 = num25 + num29;
							if ((double)num25 > e.GetHeaderText().alqu())
							{
								num25 = (float)e.GetHeaderText().alqu();
							}
							if ((double)num25 < e.GetHeaderText().alqu() - e.GetHeaderText().alqx())
							{
								num25 = (float)(e.GetHeaderText().alqu() - e.GetHeaderText().alqx());
							}
							if ((double)num26 > e.GetHeaderText().alqu())
							{
								num26 = (float)e.GetHeaderText().alqu();
							}
							if ((double)num26 < e.GetHeaderText().alqu() - e.GetHeaderText().alqx())
							{
								num26 = (float)(e.GetHeaderText().alqu() - e.GetHeaderText().alqx());
							}
							num29 = num26 - num25;
							object[] value = new object[]
							{
								element,
								num17,
								num25,
								num29,
								num23
							};
							InsertSortedBar(num22, value, arrayList, axis);
							System.Drawing.PointF p = SliceEdgePoint(e, num17, num2, num3, num25, num29);
							float num27 = num3;
							if (obj.aqfr())
							{
								num27 = 0f;
							}
							System.Drawing.PointF p2 = RadialPoint(e, num17, num27, g + num29 / 2f);
							System.Drawing.PointF p3 = RadialPoint(e, num17 + num2, num27, g + num29 / 2f);
							result.Add(new object[]
							{
								num18,
								num19,
								p,
								p2,
								p3
							});
						}
					}
				}
			}
			// num30 resets to 1.0 for each category and carries from one DrawScaledSeries call to
			// the next within it.
			double num30 = 1.0;
			int num28 = 0;
			while ((float)num28 < (float)arrayList.Count)
			{
				object[] array = (object[])arrayList[num28];
				ChartElement3 array2 = (ChartElement3)array[0];
				DrawScaledSeries(c, array2, e, (float)array[1], num2, num3, (float)array[2], (float)array[3], (double)array[4], ref num30);
				num28++;
			}
			arrayList.Clear();
			j++;
		}
		return result;
	}

	/// <summary>
	/// Computes side-by-side bars for o evenly spaced categories. Each bar's length is the distance
	/// of its value from the reference value i. It fills each bar through DispatchSeriesFill and
	/// returns {series index, data index, label point, flag, radial point} for each drawn point.
	/// AxisKind.bqay on the primary axis sends the work to ComputeStackedLabels.
	/// </summary>
	internal static System.Collections.ArrayList ComputeClusteredBars(RenderContext c, ChartTitle e, float g, double i, int o)
	{
		System.Collections.IList list = null;
		ChartAxisScale axis = null;
		float num2;
		float num3;
		float num4;
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		if (axis2.bskl() == AxisKind.bqay)
		{
			return ComputeStackedLabels(c, e, g, i);
		}
		// The three percentages become ratios: MinWidth feeds the depth width, Margin divides it,
		// and PaddingTop sets the gap between bars.
		float widthRatio = (float)e.GetMinWidth() / 100f;
		float depthRatio = (float)e.GetMargin() / 100f;
		float num5 = (float)e.GetPaddingTop() / 100f;
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		float num6 = e.GetHeaderText().alqv() / (float)o;
		double num7;
		double num8;
		if (axis.bskp())
		{
			num7 = axis.bsjt(axis.bskw());
			num8 = axis.bsjt(axis.bsla());
			i = axis.bsjt(i);
		}
		else
		{
			num7 = axis.bskw();
			num8 = axis.bsla();
		}
		// num3 is the bar band and num9 the gap, so num3 + num9 equals the slot width num6.
		// Example: num6=100 and a 25 percent gap give num3=80 and num9=20.
		num3 = num6 / (1f + num5);
		float num9 = num3 * num5;
		// Example: num6=100, widthRatio=1.5 and depthRatio=0.5 give num10=100.
		float num10 = num6 * widthRatio / (1f + depthRatio);
		list = conditions.GetSortedCopy();
		// In rotations [0,90) and [180,270) the series form the outer loop. In [90,180) and
		// [270,360) the categories do. Any other rotation matches neither branch, and the list
		// comes back empty.
		if ((e.GetRotation() >= 0 && e.GetRotation() < 90) || (e.GetRotation() >= 180 && e.GetRotation() < 270))
		{
			int num11 = 0;
			while (num11 < list.Count)
			{
				// The series go in reverse order by default (Count=3, num11=0 picks 2). Rotation
				// [180,270) undoes this, and bskq() on the category axis flips it once more.
				int num12 = list.Count - 1 - num11;
				if (e.GetRotation() >= 180 && e.GetRotation() < 270)
				{
					num12 = list.Count - 1 - num12;
				}
				if (e.GetCategoryAxis().bskq())
				{
					num12 = list.Count - 1 - num12;
				}
				ChartSeriesNode obj = (ChartSeriesNode)list[num12];
				int num13 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				for (int j = 0; j < o; j++)
				{
					int num14 = j;
					if (e.GetRotation() >= 180 && e.GetRotation() < 270)
					{
						num14 = o - 1 - num14;
					}
					// The band starts half a gap into its slot. Example: num6=100, num14=2,
					// num9=20 gives alqt + 210.
					float num15 = num6 * (float)num14 + num9 / 2f;
					num15 = e.GetHeaderText().alqt() + num15;
					int num16 = num14;
					if (axis2.bskq())
					{
						num16 = o - 1 - num14;
					}
					ChartElement3 element = points.opb(num16);
					if (element != null && !element.GetLocked())
					{
						double num17 = axis.bsjs(element.GetMargin());
						// Bar length in pixels is (i - value) / range * alqx. Example: i=0, value
						// 50, range 100 and alqx=200 give -100, which becomes 100 when bskq() is
						// true.
						num2 = (float)(DrawingUtils.SubtractWithPrecision(i, num17) / (num7 - num8) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num2 = -num2;
						}
						// DispatchSeriesFill gets the one-based series index together with the
						// series count.
						DispatchSeriesFill(c, element, e, g, num2, num15, num3, num10, num13 + 1, list.Count);
						// flag stays true unless the pixel length is positive by
						// SubtractWithPrecision. The same flag goes to ComputeLabelPoint and into
						// the result entry.
						bool flag = true;
						if (DrawingUtils.SubtractWithPrecision((double)num2, 0.0) > 0.0)
						{
							flag = false;
						}
						System.Drawing.PointF p = ComputeLabelPoint(e, g, num2, num15, num3, num10, num13 + 1, list.Count, flag);
						System.Drawing.PointF p2 = RadialPoint(e, num15 + num3 / 2f, num10, g + num2);
						arrayList.Add(new object[]
						{
							num13,
							num16,
							p,
							flag,
							p2
						});
					}
				}
				num11++;
			}
		}
		else if ((e.GetRotation() >= 90 && e.GetRotation() < 180) || (e.GetRotation() >= 270 && e.GetRotation() < 360))
		{
			// Category-major order: for each category slot, every series is visited. Rotation
			// [270,360) reverses both the slots and the series.
			for (int k = 0; k < o; k++)
			{
				int num18 = k;
				if (e.GetRotation() >= 270 && e.GetRotation() < 360)
				{
					num18 = o - 1 - num18;
				}
				for (int l = 0; l < list.Count; l++)
				{
					int num19 = l;
					if (e.GetRotation() >= 270 && e.GetRotation() < 360)
					{
						num19 = list.Count - 1 - num19;
					}
					if (e.GetCategoryAxis().bskq())
					{
						num19 = list.Count - 1 - num19;
					}
					ChartSeriesNode obj2 = (ChartSeriesNode)list[num19];
					int num20 = obj2.GetIndex();
					// The slot position depends only on the category, so every series in this pass
					// shares one leading edge num21.
					float num21 = num6 * (float)num18 + num9 / 2f;
					num21 = e.GetHeaderText().alqt() + num21;
					DataPointCollection points2 = obj2.GetSeriesCollection();
					int num22 = num18;
					if (axis2.bskq())
					{
						num22 = o - 1 - num18;
					}
					ChartElement3 element2 = points2.opb(num22);
					if (element2 != null && !element2.GetLocked())
					{
						double num23 = axis.bsjs(element2.GetMargin());
						num4 = (float)(DrawingUtils.SubtractWithPrecision(i, num23) / (num7 - num8) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num4 = -num4;
						}
						DispatchSeriesFill(c, element2, e, g, num4, num21, num3, num10, num20 + 1, list.Count);
						bool flag2 = true;
						if (DrawingUtils.SubtractWithPrecision((double)num4, 0.0) > 0.0)
						{
							flag2 = false;
						}
						System.Drawing.PointF p3 = ComputeLabelPoint(e, g, num4, num21, num3, num10, num20 + 1, list.Count, flag2);
						System.Drawing.PointF p4 = RadialPoint(e, num21 + num3 / 2f, num10, g + num4);
						arrayList.Add(new object[]
						{
							num20,
							num22,
							p3,
							flag2,
							p4
						});
					}
				}
			}
		}
		return arrayList;
	}

	/// <summary>
	/// Date-scale form of the side-by-side bars. Slots come from period differences of truncated
	/// label indices, the same way as in ComputeStackedBarsByIndex. Result entries have six
	/// elements, with the radial point stored at both index 4 and index 5.
	/// </summary>
	private static System.Collections.ArrayList ComputeStackedLabels(RenderContext c, ChartTitle e, float g, double i)
	{
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		ChartAxisScale axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		ChartAxisScale axis3 = e.GetCategoryAxis();
		float num = e.GetMinWidth() / 100f;
		float num2 = e.GetMargin() / 100f;
		float num3 = e.GetPaddingTop() / 100f;
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		int num4 = (int)axis2.bskw();
		int num5 = (int)axis2.bsla();
		AxisScale scale = axis2.bskk();
		// Example: bskw and bsla 5 periods apart give 6 slots of alqv/6 each.
		int num6 = AxisPainter.DateDifference(scale, num4, num5, e.IsEnabledFlag()) + 1;
		float num7 = e.GetHeaderText().alqv() / (float)num6;
		double num8;
		double num9;
		if (axis.bskp())
		{
			num8 = axis.bsjt(axis.bskw());
			num9 = axis.bsjt(axis.bsla());
			i = axis.bsjt(i);
		}
		else
		{
			num8 = axis.bskw();
			num9 = axis.bsla();
		}
		// Band and gap split the slot exactly as in ComputeClusteredBars, num10 + num11 = num7.
		float num10 = num7 / (1f + num3);
		float num11 = num10 * num3;
		float num12 = num7 * num / (1f + num2);
		System.Collections.IList list = conditions.GetSortedCopy();
		IndexList indices = AxisTickCalculator.CollectLabelIndices(e.GetCanvas().GetOrderedItems(), e.IsEnabledFlag());
		int num13 = indices.lxt();
		if ((e.GetRotation() >= 0 && e.GetRotation() < 90) || (e.GetRotation() >= 180 && e.GetRotation() < 270))
		{
			int j = 0;
			while (j < list.Count)
			{
				int num14 = list.Count - 1 - j;
				if (e.GetRotation() >= 180 && e.GetRotation() < 270)
				{
					num14 = list.Count - 1 - num14;
				}
				if (axis3.bskq())
				{
					num14 = list.Count - 1 - num14;
				}
				ChartSeriesNode obj = (ChartSeriesNode)list[num14];
				int num15 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				int k = 0;
				while (k < num13)
				{
					int num16 = k;
					if (e.GetRotation() >= 180 && e.GetRotation() < 270)
					{
						num16 = num13 - 1 - num16;
					}
					int num17 = indices[num16];
					// The leading edge is alqt, plus the slot offset of the truncated label
					// measured from bsla, plus half the gap.
					num17 = AxisPainter.TruncateToPeriodStart(scale, num17, e.IsEnabledFlag());
					int num18 = AxisPainter.DateDifference(scale, num17, (int)axis2.bsla(), e.IsEnabledFlag());
					float num19 = (float)(num7 * (float)num18);
					float num20 = e.GetHeaderText().alqt() + num19;
					num20 += num11 / 2f;
					int num21 = num16;
					if (axis2.bskq())
					{
						// The data index is mirrored against the label count num13 when the
						// primary axis reports bskq().
						num21 = num13 - 1 - num16;
					}
					ChartElement3 element = points.opb(num21);
					if (element != null && !element.GetLocked())
					{
						double num22 = axis.bsjs(element.GetMargin());
						float num23 = (float)(DrawingUtils.SubtractWithPrecision(i, num22) / (num8 - num9) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num23 = -num23;
						}
						DispatchSeriesFill(c, element, e, g, num23, num20, num10, num12, num15 + 1, list.Count);
						bool flag = true;
						if (DrawingUtils.SubtractWithPrecision((double)num23, 0.0) > 0.0)
						{
							flag = false;
						}
						System.Drawing.PointF p = ComputeLabelPoint(e, g, num23, num20, num10, num12, num15 + 1, list.Count, flag);
						System.Drawing.PointF p2 = RadialPoint(e, num20 + num10 / 2f, num12, g + num23);
						arrayList.Add(new object[]
						{
							num15,
							num21,
							p,
							flag,
							p2,
							p2
						});
					}
					k++;
				}
				j++;
			}
		}
		else if ((e.GetRotation() >= 90 && e.GetRotation() < 180) || (e.GetRotation() >= 270 && e.GetRotation() < 360))
		{
			// Label-major order for rotations [90,180) and [270,360). The leading edge is computed
			// once for each label and shared by all series.
			for (int l = 0; l < num13; l++)
			{
				int num24 = l;
				if (e.GetRotation() >= 270 && e.GetRotation() < 360)
				{
					num24 = num13 - 1 - num24;
				}
				int num25 = indices[num24];
				num25 = AxisPainter.TruncateToPeriodStart(scale, num25, e.IsEnabledFlag());
				int num26 = AxisPainter.DateDifference(scale, num25, (int)axis2.bsla(), e.IsEnabledFlag());
				float num27 = (float)(num7 * (float)num26);
				float num28 = e.GetHeaderText().alqt() + num27 + num11 / 2f;
				for (int m = 0; m < list.Count; m++)
				{
					int num29 = m;
					if (e.GetRotation() >= 270 && e.GetRotation() < 360)
					{
						num29 = list.Count - 1 - num29;
					}
					if (axis3.bskq())
					{
						num29 = list.Count - 1 - num29;
					}
					ChartSeriesNode obj2 = (ChartSeriesNode)list[num29];
					int num30 = obj2.GetIndex();
					DataPointCollection points2 = obj2.GetSeriesCollection();
					int num31 = num24;
					if (axis2.bskq())
					{
						num31 = num13 - 1 - num24;
					}
					ChartElement3 element2 = points2.opb(num31);
					if (element2 != null && !element2.GetLocked())
					{
						double num32 = axis.bsjs(element2.GetMargin());
						float num33 = (float)(DrawingUtils.SubtractWithPrecision(i, num32) / (num8 - num9) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num33 = -num33;
						}
						DispatchSeriesFill(c, element2, e, g, num33, num28, num10, num12, num30 + 1, list.Count);
						bool flag2 = true;
						if (DrawingUtils.SubtractWithPrecision((double)num33, 0.0) > 0.0)
						{
							flag2 = false;
						}
						System.Drawing.PointF p3 = ComputeLabelPoint(e, g, num33, num28, num10, num12, num30 + 1, list.Count, flag2);
						System.Drawing.PointF p4 = RadialPoint(e, num28 + num10 / 2f, num12, g + num33);
						arrayList.Add(new object[]
						{
							num30,
							num31,
							p3,
							flag2,
							p4,
							p4
						});
					}
				}
			}
		}
		return arrayList;
	}

	/// <summary>
	/// Builds one band of points for each series across o categories. For every series it collects
	/// {element, edge points} pairs and hands them to DrawPolygonSeries, then empties the list for
	/// the next series. Result entries hold {series index, data index, two points}. AxisKind.bqay
	/// sends the work to ComputeLabelsRange.
	/// </summary>
	internal static System.Collections.ArrayList ComputeClusteredLabels(RenderContext c, ChartTitle e, float g, double i, int o)
	{
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		ChartAxisScale axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		if (axis2.bskl() == AxisKind.bqay)
		{
			return ComputeLabelsRange(c, e, g, i);
		}
		System.Collections.IList list = null;
		double num4;
		double num5;
		if (axis.bskp())
		{
			num4 = axis.bsjt(axis.bskw());
			num5 = axis.bsjt(axis.bsla());
			i = axis.bsjt(i);
		}
		else
		{
			num4 = axis.bskw();
			num5 = axis.bsla();
		}
		float num6 = (float)e.GetMinWidth() / 100f;
		float num7 = (float)e.GetMargin() / 100f;
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		int num9 = o;
		// When neither bski() nor the legend is set, o categories span o-1 intervals (at least 1),
		// so the points fall on slot boundaries rather than slot centres. Example: o=5 and
		// alqv=400 give 100 per interval instead of 80.
		if (!axis2.bski() && !e.IsLegendVisible())
		{
			num9 = o - 1;
			if (num9 == 0)
			{
				num9 = 1;
			}
		}
		float num10 = e.GetHeaderText().alqv() / (float)num9;
		// num11 is the depth width: slot width times MinWidth percent, divided by 1 plus Margin
		// percent.
		float num11 = num10 * num6 / (1f + num7);
		list = conditions.GetSortedCopy();
		if ((e.GetRotation() >= 0 && e.GetRotation() < 90) || (e.GetRotation() >= 180 && e.GetRotation() < 270))
		{
			for (int j = 0; j < list.Count; j++)
			{
				int num12 = list.Count - 1 - j;
				if (e.GetRotation() >= 180 && e.GetRotation() < 270)
				{
					num12 = list.Count - 1 - num12;
				}
				if (e.GetCategoryAxis().bskq())
				{
					num12 = list.Count - 1 - num12;
				}
				ChartSeriesNode obj = (ChartSeriesNode)list[num12];
				int num13 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				for (int k = 0; k < o; k++)
				{
					int num14 = k;
					if (e.GetRotation() >= 180 && e.GetRotation() < 270)
					{
						num14 = o - 1 - num14;
					}
					float num15 = num10 * (float)num14;
					num15 = e.GetHeaderText().alqt() + num15;
					// Points move to the slot centre only when the spacing above used o slots.
					if (axis2.bski() || e.IsLegendVisible())
					{
						num15 += num10 / 2f;
					}
					int num16 = num14;
					if (axis2.bskq())
					{
						num16 = o - 1 - num14;
					}
					ChartElement3 element = points.opb(num16);
					if (element != null && !element.GetLocked())
					{
						double num17 = axis.bsjs(element.GetMargin());
						// This path uses plain subtraction for the offset from i rather than
						// SubtractWithPrecision.
						float num18 = (float)((i - num17) / (num4 - num5) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num18 = -num18;
						}
						object[] array = new object[2];
						array[0] = element;
						System.Drawing.PointF[] value = ComputeBandEdgePoints(c, e, g, num18, num15, num11, num13 + 1, list.Count);
						array[1] = value;
						arrayList.Add(array);
						System.Drawing.PointF point = RadialPoint(e, num15, 0f, g + num18);
						System.Drawing.PointF point2 = RadialPoint(e, num15, num11, g + num18);
						// In this branch both returned points are replaced by the midpoint of the
						// first two edge points from ComputeBandEdgePoints.
						point.Y = (value[0].Y + value[1].Y) / 2f;
						point.X = (value[0].X + value[1].X) / 2f;
						point2.Y = point.Y;
						point2.X = point.X;
						result.Add(new object[]
						{
							num13,
							num16,
							point,
							point2
						});
					}
					else
					{
						// A null placeholder keeps a gap in the band for a missing or locked
						// point.
						arrayList.Add(null);
					}
				}
				// One polygon series per series, drawn as soon as that series' points are
				// collected.
				DrawPolygonSeries(c, e, arrayList);
				arrayList.Clear();
			}
		}
		else if ((e.GetRotation() >= 90 && e.GetRotation() < 180) || (e.GetRotation() >= 270 && e.GetRotation() < 360))
		{
			// In this branch a missing or locked point adds no null placeholder, and the returned
			// points stay as RadialPoint computed them.
			for (int l = 0; l < list.Count; l++)
			{
				int num19 = l;
				if (e.GetRotation() >= 270 && e.GetRotation() < 360)
				{
					num19 = list.Count - 1 - num19;
				}
				if (e.GetCategoryAxis().bskq())
				{
					num19 = list.Count - 1 - num19;
				}
				ChartSeriesNode obj2 = (ChartSeriesNode)list[num19];
				int num20 = obj2.GetIndex();
				DataPointCollection points2 = obj2.GetSeriesCollection();
				for (int m = 0; m < o; m++)
				{
					int num21 = m;
					if (e.GetRotation() >= 270 && e.GetRotation() < 360)
					{
						num21 = o - 1 - num21;
					}
					float num22 = num10 * (float)num21;
					num22 = e.GetHeaderText().alqt() + num22;
					if (axis2.bski() || e.IsLegendVisible())
					{
						num22 += num10 / 2f;
					}
					int num23 = num21;
					if (axis2.bskq())
					{
						num23 = o - 1 - num21;
					}
					ChartElement3 element2 = points2.opb(num23);
					if (element2 != null && !element2.GetLocked())
					{
						double num24 = axis.bsjs(element2.GetMargin());
						float num25 = (float)((i - num24) / (num4 - num5) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num25 = -num25;
						}
						object[] array2 = new object[2];
						array2[0] = element2;
						array2[1] = ComputeBandEdgePoints(c, e, g, num25, num22, num11, num20 + 1, list.Count);
						arrayList.Add(array2);
						System.Drawing.PointF point3 = RadialPoint(e, num22, 0f, g + num25);
						System.Drawing.PointF point4 = RadialPoint(e, num22, num11, g + num25);
						result.Add(new object[]
						{
							num20,
							num23,
							point3,
							point4
						});
					}
				}
				DrawPolygonSeries(c, e, arrayList);
				arrayList.Clear();
			}
		}
		return result;
	}

	/// <summary>
	/// Date-scale form of ComputeClusteredLabels. Positions come from truncated label indices, and
	/// the slot count comes from the period difference between bskw and bsla. Bands are drawn per
	/// series through DrawPolygonSeries, as in the evenly spaced version.
	/// </summary>
	private static System.Collections.ArrayList ComputeLabelsRange(RenderContext c, ChartTitle e, float g, double i)
	{
		FormatConditionList conditions = e.GetCanvas();
		int count = conditions.Count;
		ChartAxisScale axis = e.GetTitleAxis();
		ChartAxisScale axis2 = e.GetPrimaryAxis();
		ChartAxisScale axis3 = e.GetCategoryAxis();
		float num = e.GetMinWidth() / 100f;
		float num2 = e.GetMargin() / 100f;
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		AxisScale scale = axis2.bskk();
		int num3 = (int)axis2.bsla();
		int num4 = (int)axis2.bskw();
		int num5 = 0;
		// With bski() or a visible legend the count is the period difference plus one. Otherwise
		// it is the bare difference, raised to 1 when it is zero, so the division at the next step
		// never divides by zero.
		if (axis2.bski() || e.IsLegendVisible())
		{
			num5 = AxisPainter.DateDifference(scale, num4, num3, e.IsEnabledFlag()) + 1;
		}
		else
		{
			num5 = AxisPainter.DateDifference(scale, num4, num3, e.IsEnabledFlag());
			if (num5 == 0)
			{
				num5 = 1;
			}
		}
		float num6 = e.GetHeaderText().alqv() / (float)num5;
		double num7;
		double num8;
		if (axis.bskp())
		{
			num7 = axis.bsjt(axis.bskw());
			num8 = axis.bsjt(axis.bsla());
			i = axis.bsjt(i);
		}
		else
		{
			num7 = axis.bskw();
			num8 = axis.bsla();
		}
		// num9 is the depth width, scaled from the slot width exactly as in
		// ComputeClusteredLabels.
		float num9 = num6 * num / (1f + num2);
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		System.Collections.IList list = conditions.GetSortedCopy();
		IndexList indices = AxisTickCalculator.CollectLabelIndices(e.GetCanvas().GetOrderedItems(), e.IsEnabledFlag());
		int num10 = indices.lxt();
		if ((e.GetRotation() >= 0 && e.GetRotation() < 90) || (e.GetRotation() >= 180 && e.GetRotation() < 270))
		{
			for (int j = 0; j < list.Count; j++)
			{
				int num11 = list.Count - 1 - j;
				if (e.GetRotation() >= 180 && e.GetRotation() < 270)
				{
					num11 = list.Count - 1 - num11;
				}
				if (axis3.bskq())
				{
					num11 = list.Count - 1 - num11;
				}
				ChartSeriesNode obj = (ChartSeriesNode)list[num11];
				int num12 = obj.GetIndex();
				DataPointCollection points = obj.GetSeriesCollection();
				for (int k = 0; k < num10; k++)
				{
					int num13 = k;
					if (e.GetRotation() >= 180 && e.GetRotation() < 270)
					{
						num13 = num10 - 1 - num13;
					}
					int num14 = indices[num13];
					num14 = AxisPainter.TruncateToPeriodStart(scale, num14, e.IsEnabledFlag());
					int num15 = AxisPainter.DateDifference(scale, num14, (int)axis2.bsla(), e.IsEnabledFlag());
					float num16 = (float)(num6 * (float)num15);
					float num17 = e.GetHeaderText().alqt() + num16;
					// The half-slot shift applies under the same condition that added the extra
					// slot above.
					if (axis2.bski() || e.IsLegendVisible())
					{
						num17 += num6 / 2f;
					}
					int num18 = num13;
					if (axis2.bskq())
					{
						num18 = num10 - 1 - num13;
					}
					ChartElement3 element = points.opb(num18);
					if (element != null && !element.GetLocked())
					{
						double num19 = axis.bsjs(element.GetMargin());
						float num20 = (float)((i - num19) / (num7 - num8) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num20 = -num20;
						}
						object[] array = new object[2];
						array[0] = element;
						System.Drawing.PointF[] value = ComputeBandEdgePoints(c, e, g, num20, num17, num9, num12 + 1, list.Count);
						array[1] = value;
						arrayList.Add(array);
						System.Drawing.PointF point = RadialPoint(e, num17, 0f, g + num20);
						System.Drawing.PointF point2 = RadialPoint(e, num17, num9, g + num20);
						object[] value2 = new object[]
						{
							num12,
							num18,
							point,
							point2
						};
						result.Add(value2);
					}
					else
					{
						// The null placeholder marks a missing or locked point in this series'
						// band.
						arrayList.Add(null);
					}
				}
				DrawPolygonSeries(c, e, arrayList);
				arrayList.Clear();
			}
		}
		else if ((e.GetRotation() >= 90 && e.GetRotation() < 180) || (e.GetRotation() >= 270 && e.GetRotation() < 360))
		{
			// This branch walks the series in forward order, reversed only by rotation [270,360)
			// and by bskq() on the category axis, and it records no placeholder for skipped
			// points.
			for (int l = 0; l < list.Count; l++)
			{
				int num21 = l;
				if (e.GetRotation() >= 270 && e.GetRotation() < 360)
				{
					num21 = list.Count - 1 - num21;
				}
				if (axis3.bskq())
				{
					num21 = list.Count - 1 - num21;
				}
				ChartSeriesNode obj2 = (ChartSeriesNode)list[num21];
				int num22 = obj2.GetIndex();
				DataPointCollection points2 = obj2.GetSeriesCollection();
				for (int m = 0; m < num10; m++)
				{
					int num23 = m;
					if (e.GetRotation() >= 270 && e.GetRotation() < 360)
					{
						num23 = num10 - 1 - num23;
					}
					int num24 = indices[num23];
					num24 = AxisPainter.TruncateToPeriodStart(scale, num24, e.IsEnabledFlag());
					int num25 = AxisPainter.DateDifference(scale, num24, (int)axis2.bsla(), e.IsEnabledFlag());
					float num26 = (float)(num6 * (float)num25);
					float num27 = e.GetHeaderText().alqt() + num26;
					if (axis2.bski() || e.IsLegendVisible())
					{
						num27 += num6 / 2f;
					}
					int num28 = num23;
					if (axis2.bskq())
					{
						num28 = num10 - 1 - num23;
					}
					ChartElement3 element2 = points2.opb(num28);
					if (element2 != null && !element2.GetLocked())
					{
						double num29 = axis.bsjs(element2.GetMargin());
						float num30 = (float)((i - num29) / (num7 - num8) * (double)e.GetHeaderText().alqx());
						if (axis.bskq())
						{
							num30 = -num30;
						}
						object[] array2 = new object[2];
						array2[0] = element2;
						array2[1] = ComputeBandEdgePoints(c, e, g, num30, num27, num9, num22 + 1, list.Count);
						arrayList.Add(array2);
						System.Drawing.PointF point3 = RadialPoint(e, num27, 0f, g + num30);
						System.Drawing.PointF point4 = RadialPoint(e, num27, num9, g + num30);
						object[] value3 = new object[]
						{
							num22,
							num28,
							point3,
							point4
						};
						result.Add(value3);
					}
				}
				DrawPolygonSeries(c, e, arrayList);
				arrayList.Clear();
			}
		}
		return result;
	}

	/// <summary>
	/// Inserts bar entry e into g, ordered by its rounded far end (start e[2] plus length e[3],
	/// plus 0.5, truncated to int). A non-negative gap on the base title sorts descending and a
	/// negative gap sorts ascending. Ties are placed by the sign of value c and by i.bskq().
	/// </summary>
	private static void InsertSortedBar(double c, object[] e, System.Collections.ArrayList g, ChartAxisScale i)
	{
		ChartTitle title = i.GetBaseObject();
		int num2 = (int)((float)e[2] + (float)e[3] + 0.5);
		// The first entry of a category goes straight in.
		if (g.Count == 0)
		{
			g.Add(e);
			return;
		}
		for (int j = 0; j < g.Count; j++)
		{
			object[] obj = (object[])g[j];
			int num3 = (int)((float)obj[2] + (float)obj[3] + 0.5);
			// Example for the descending order: for ends [300, 250] and a new 270, j=0 does not
			// insert, and j=1 inserts at 1, giving [300, 270, 250].
			if (title.GetGap() >= 0)
			{
				if (num2 > num3)
				{
					g.Insert(j, e);
					return;
				}
				// On a tie only the first equal entry is compared. With bskq(), a positive c goes
				// before it and anything else goes after it. Without bskq(), the sign test is on c
				// < 0.
				if (num2 == num3)
				{
					if (i.bskq())
					{
						if (c > 0.0)
						{
							g.Insert(j, e);
							return;
						}
						g.Insert(j + 1, e);
						return;
					}
					else
					{
						if (c < 0.0)
						{
							g.Insert(j, e);
							return;
						}
						g.Insert(j + 1, e);
						return;
					}
				}
				else if (j == g.Count - 1)
				{
					g.Add(e);
					return;
				}
			}
			else
			{
				if (num2 < num3)
				{
					g.Insert(j, e);
					return;
				}
				if (num2 == num3)
				{
					if (!i.bskq())
					{
						if (c > 0.0)
						{
							g.Insert(j, e);
							return;
						}
						g.Insert(j + 1, e);
						return;
					}
					else
					{
						if (c < 0.0)
						{
							g.Insert(j, e);
							return;
						}
						g.Insert(j + 1, e);
						return;
					}
				}
				else if (j == g.Count - 1)
				{
					g.Add(e);
					return;
				}
			}
		}
	}
}
