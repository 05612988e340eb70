/*
 * Works out the value-axis minimum and maximum for chart rendering from lists of series, and
 * rebuilds the per-point value labels. ComputeAxisRange and ComputeMinMax first split the series
 * with SplitSeriesGroups into at most three groups. Each group then goes to ComputeSeriesRange,
 * which picks its method from the first series after sorting: running stack sums, per-category
 * sign sums, percent shares, or plain per-point values. Histogram series pass through
 * BuildHistogram, which stores its binning on the axis base object. ComputeAxisRange can write
 * bounds back to the axis (SetMinValue, SetMaxValue), so the axis state after a call depends on
 * the data. AddPointLabel and RefreshSeriesPoints build label entries and copy font, color and
 * layout from older unlinked label styles at the same index.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Text;
using System.Drawing.Drawing2D;
using Aspose.Cells.Rendering;

internal partial struct AxisTickCalculator
{
	/// <summary>
	/// Adds one value-label entry for point i. The default text is the 1-based index, so point 0
	/// gets the text for 1, and funnel charts put a string-table prefix before it. A non-null
	/// dataRef replaces the whole text with the formatted category label. An entry is added only
	/// when no stored style exists at i or the stored style is not linked; a linked style adds
	/// nothing.
	/// </summary>
	private static void AddPointLabel(ChartTitle chart, ChartSeriesNode series, TextCellLayout layout, int i, CategoryLabel dataRef)
	{
		int barIndex = i + 1;
		string label = NumberFormatter.FormatIndex(barIndex);
		if (series.GetChartType() == ChartType2.Funnel)
		{
			label = StringTable.GetString(-301181912) + label;
		}
		TextStyleBase dataLabel = layout.GetLabelFonts().GetItem(i);
		int wrapCount = 0;
		if (dataRef != null)
		{
			// This overwrites both the index text and any funnel prefix, and wrapCount receives
			// the wrap count produced by the formatting.
			label = LegendLayout.FormatCategoryLabel(chart, dataRef, chart.IsEnabledFlag(), ref wrapCount);
		}
		if (dataLabel == null)
		{
			// With no stored style, the new entry's layout is copied from the overlay context's
			// layout, and it also takes the wrap count.
			LegendEntry2 ldata = new LegendEntry2(chart, layout, i);
			ldata.SetLabel(label);
			ldata.WrapCount = wrapCount;
			if (series.HasNumberFormat())
			{
				ldata.SetNumberFormat(series.GetNumberFormat());
			}
			ldata.SetMode(ItemRole.Value);
			ldata.SetSeries(series);
			SolidPen.CopyLayout(layout.GetContext().GetLayout(), ldata.GetLayout());
			layout.GetValueFonts().AddItem(ldata);
		}
		else if (!dataLabel.IsLinked())
		{
			// Here the stored style is unlinked, so its font, color and layout carry over to the
			// new entry; unlike the branch above, WrapCount is not assigned.
			LegendEntry2 ldata = new LegendEntry2(chart, layout, i);
			ldata.SetLabel(label);
			if (series.HasNumberFormat())
			{
				ldata.SetNumberFormat(series.GetNumberFormat());
			}
			ldata.SetMode(ItemRole.Value);
			ldata.SetSeries(series);
			ldata.SetFont(dataLabel.GetFont());
			ldata.SetColor(dataLabel.GetColor());
			SolidPen.CopyLayout(dataLabel.GetLayout(), ldata.GetLayout());
			layout.GetValueFonts().AddItem(ldata);
		}
	}

	/// <summary>
	/// Rebuilds the value-label collection from the list that BuildItems returns, using the old
	/// label styles as a template matched by index.
	/// </summary>
	private static void RefreshSeriesPoints(ChartTitle chart, bool firstFlag, bool secondFlag)
	{
		TextCellLayout iM = chart.GetOverlay();
		RowCollection2 dataLabels = iM.GetValueFonts();
		RowCollection2 oldDataLabels = iM.GetLabelFonts();
		// temp is built before the collection is cleared, and the loop below refills the
		// collection only from temp.
		ArrayList temp = dataLabels.BuildItems(iM.NeedsWrap(), firstFlag, secondFlag, (ChartGroupTarget)oldDataLabels);
		dataLabels.Clear();
		for(int i = 0; i < temp.Count; i++)
		{
			TextStyleBase vDataLabel = temp[i] as TextStyleBase;
			// Old and new labels are paired by position only, so entry i always takes its style
			// from old entry i.
			TextStyleBase oldDataLabel = oldDataLabels.GetItem(i);
			if(oldDataLabel != null && !oldDataLabel.IsLinked())
			{
				vDataLabel.SetFont(oldDataLabel.GetFont());
				vDataLabel.SetColor(oldDataLabel.GetColor());
				SolidPen.CopyLayout(oldDataLabel.GetLayout(), vDataLabel.GetLayout());
			}
			// On category and date-category axes, an entry whose old style is linked is dropped;
			// on other axes every entry is kept.
			if((chart.GetPoints().GetSettings() != AxisKind4.Category && chart.GetPoints().GetSettings() != AxisKind4.DateCategory) 
				|| oldDataLabel == null || !oldDataLabel.IsLinked())
			{
				dataLabels.AddItem(vDataLabel);
			}
		}

	}

	/// <summary>
	/// Returns the largest point count over all series, or 0 for an empty list; for counts 3, 5 and
	/// 4 it returns 5. Stacked loops iterate up to this count, so shorter series yield null points
	/// past their end.
	/// </summary>
	internal static int GetMaxPointCount(IList biys)
	{
		int ps = 0;
		for (int j = 0; j < biys.Count; j++)
		{
			int currPSize = ((ChartSeriesNode)biys[j]).GetSeriesCollection().Count;
			if (currPSize > ps)
			{
				ps = currPSize;
			}
		}
		return ps;
	}

	/// <summary>
	/// Returns true only when each entry of types matches the chart type of at least one series. An
	/// empty types array gives true.
	/// </summary>
	internal static bool HasAllSeriesTypes(FormatConditionList series, ChartType2[] types)
	{
		bool[] mark = new bool[types.Length];
		for (int temp = 0; temp < mark.Length; temp++)
		{
			mark[temp] = false;
		}
		for (int i = 0; i < series.Count; i++)
		{
			ChartType2 sChartType = ((ChartSeriesNode)series[i]).GetChartType();
			for (int k = 0; k < types.Length; k++)
			{
				if (types[k] == sChartType)
				{
					mark[k] = true;
					break;
				}
			}
		}
		bool flag = true;
		for (int i = 0; i < mark.Length; i++)
		{
			if (!mark[i])
			{
				flag = false;
				break;
			}
		}
		return flag;
	}
		

	/// <summary>
	/// Main range entry. Leading groups that report no values are counted in noValueCount, and the
	/// first group that has values seeds the range. Later groups only widen it. For example, groups
	/// (no values), (-2..8) and (1..12) give noValueCount 1 and a range of -2..12. The return value
	/// tells whether every series reports all points visible.
	/// </summary>
	internal static bool ComputeAxisRange(IList data, out double minValue, out double maxValue, ChartAxisScale axis)
	{
		// data must hold at least one series, because SplitSeriesGroups reads data[0].
		IList newData = SplitSeriesGroups(data);
		minValue = 0d;
		maxValue = 0d;
		int noValueCount = 0;
		for (int j = 0; j < newData.Count; j++)
		{
			double minV;
			double maxV;
			ArrayList data2 = (ArrayList)newData[j];
			bool flag = ComputeSeriesRange(data2, out minV, out maxV, axis, newData.Count);
			// Only groups without values before the first valued group are skipped; a later group
			// without values still merges its minV and maxV.
			if (j == noValueCount && !flag)
			{
				noValueCount++;
				continue;
			}
			if (j == noValueCount)
			{
				minValue = minV;
				maxValue = maxV;
				continue;
			}
			if (minV < minValue)
			{
				minValue = minV;
			}
			if (maxV > maxValue)
			{
				maxValue = maxV;
			}
		}
		// Reached when no group had values and exactly one bound is automatic.
		if (noValueCount == newData.Count && axis.IsAutoMin() != axis.IsAutoMax())
		{
			// A fixed minimum on a linear axis with an automatic maximum keeps the user minimum
			// and returns at once. maxValue stays 0, and the baseline and waterfall steps below
			// are skipped.
			if (!axis.IsAutoMin() && axis.IsAutoMax() && (!axis.IsLogarithmic()))
			{
				minValue = axis.GetMinValue();
				return AllPointsValid(data);
			}
			// Otherwise the range falls back to 0..1, and the fixed bound is rewritten on the axis
			// itself: a linear axis gets min 0 or max 1, a log axis gets min 1 or max LogBase().
			minValue = 0;
			maxValue = 1;
			if (!axis.IsAutoMin())
			{
				axis.SetMinValue((double)(axis.IsLogarithmic() ? 1 : 0));
			}
			if (!axis.IsAutoMax())
			{
				axis.SetMaxValue(axis.IsLogarithmic() ? axis.LogBase() : 1);
			}
		}
		else
		{
			if (!axis.IsAutoMin())
			{
				// Fixed bounds override the computed ones. On a log axis they go through
				// ToScaleValue, as the stacked log branches do with their sums.
				minValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMinValue()) : axis.GetMinValue();
			}
			if (!axis.IsAutoMax())
			{
				maxValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMaxValue()) : axis.GetMaxValue();
			}
		}
		// With a baseline, the range is forced to include zero: 5..20 becomes 0..20, and -8..-3
		// becomes -8..0.
		if(axis.GetBaseObject().GetTargetChart().BaseLine != null)
		{
			if(minValue > 0)
			{
				minValue = 0;
			}
			if(maxValue < 0)
			{
				maxValue = 0;
			}
		}
		// This runs after the fixed-bound override, so for waterfall charts the rounding can
		// replace even a user-set maximum.
		if (TryRoundAxisMax(axis, data[0] as ChartSeriesNode))
		{
			maxValue = axis.GetMaxValue();
		}
		return AllPointsValid(data);
	}

	/// <summary>
	/// Rounds the axis maximum for waterfall series only. The first point must be positive and the
	/// second negative with a smaller magnitude. Above 10000 the maximum snaps to a multiple of
	/// 5000: 12300 gives 2.46, which rounds to 2, giving 10000. Above 1000 it snaps to a multiple
	/// of 500: 2740 gives 5.48, so 2500. Math.Round rounds midpoints to even, so 12500 also gives
	/// 10000. Returns true only when the axis was changed.
	/// </summary>
	private static bool TryRoundAxisMax(ChartAxisScale axis, ChartSeriesNode series)
	{
		if (series.GetChartType() != ChartType2.Waterfall) return false;
		if ((series.GetSeriesCollection() != null) && (series.GetSeriesCollection().Count > 1))
		{
			ChartElement3 point1 = series.GetSeriesCollection().GetPoint(0);
			ChartElement3 point2 = series.GetSeriesCollection().GetPoint(1);
			if (point1 != null && point2 != null)
			{
				double v1 = point1.GetMargin();
				double v2 = point2.GetMargin();
				if (v1 > 0 && v2 < 0 && Math.Abs(v2) < v1)
				{
					if (axis.GetMaxValue() > 10000)
					{
						axis.SetMaxValue((int)Math.Round(axis.GetMaxValue() / 5000d) * 5000);
						return true;
					}
					else if(axis.GetMaxValue() > 1000)
					{
						axis.SetMaxValue((int)Math.Round(axis.GetMaxValue() / 500d) * 500);
						return true;
					}
				}
			}
			
		}
		return false;
	}

	/// <summary>
	/// Splits series into at most three lists, keeping their order. The first list holds series in
	/// the same group as data[0]. The second holds the rest that match the first remaining series.
	/// The third holds everything left over, without splitting it further. If IsSameGroup matched
	/// only equal letters, A,B,A,C,D would give [A,A], [B], [C,D]. Empty lists are left out.
	/// </summary>
	private static IList SplitSeriesGroups(IList data)
	{
		ChartSeriesNode bysTemp = (ChartSeriesNode)data[0];
		IList result = new ArrayList();
		ArrayList seriesGroup1 = new ArrayList();
		ArrayList seriesGroup2 = new ArrayList();
		foreach (ChartSeriesNode j in data)
		{
			if (j.IsSameGroup(bysTemp.GetChartType()))
			{
				seriesGroup1.Add(j);
			}
			else
			{
				seriesGroup2.Add(j);
			}
		}
		if (seriesGroup1.Count > 0)
		{
			result.Add(seriesGroup1);
		}
		ArrayList seriesGroup1_2 = new ArrayList();
		if (seriesGroup2.Count > 0)
		{
			bysTemp = (ChartSeriesNode)seriesGroup2[0];
			ArrayList seriesGroup2_2 = new ArrayList();
			// The remainder is copied first because seriesGroup2 is cleared and refilled with the
			// leftover series while the copy is iterated.
			seriesGroup2_2.AddRange(seriesGroup2);
			seriesGroup2.Clear();
			foreach (ChartSeriesNode j in seriesGroup2_2)
			{
				if (j.IsSameGroup(bysTemp.GetChartType()))
				{
					seriesGroup1_2.Add(j);
				}
				else
				{
					seriesGroup2.Add(j);
				}
			}
		}
		if (seriesGroup1_2.Count > 0)
		{
			result.Add(seriesGroup1_2);
		}
		if (seriesGroup2.Count > 0)
		{
			result.Add(seriesGroup2);
		}
		return result;		
	}

	/// <summary>
	/// Computes one group's range. The group is sorted in place, and the first series then chooses
	/// among stacked (linear or log, area/line or bar), percent-stacked (line, linear chart type,
	/// or other) and plain handling. Returns whether a usable point was found; the percent-stacked
	/// branch always returns true. dataGroupCount lets the percent branch write bounds to the axis
	/// only when there is a single group.
	/// </summary>
	private static bool ComputeSeriesRange(ArrayList data, out double minValue, out double maxValue, ChartAxisScale axis, int dataGroupCount)
	{
		// Sorting changes the order of the caller's group list, so data[0] below is whichever
		// series the comparer puts first.
		data.Sort(new SeriesComparer());
		ChartSeriesNode bys = (ChartSeriesNode)data[0];
		bool flag = false;
		minValue = 0;
		maxValue = 0;
		if (bys.IsStacked())
		{
			if (!axis.IsLogarithmic())
			{
				// Running stack: each unlocked value is added to the category total, and every
				// partial sum is tested. Values 3, -5 and 4 give partials 3, -2 and 2, so the
				// range covers -2..3. The inner loop stops at the first series that is not
				// stacked.
				if (bys.IsStackedArea() || bys.IsStackedLine())
				{
					int num1 = GetMaxPointCount(data);
					bool isfirst = true;
					for (int i = 0; i < num1; i++)
					{
						double result = 0;
						for (int l = 0; l < data.Count; l++)
						{
							ChartSeriesNode bys2 = (ChartSeriesNode)data[l];
							if (!bys2.IsStacked())
							{
								break;
							}
							ChartElement3 ch = bys2.GetSeriesCollection().GetPoint(i);
							if ((ch != null) && (!ch.GetLocked()))
							{
								if (ch != null)
								{
									double val = ch.GetMargin();
									result += val;
									if (isfirst)
									{
										isfirst = false;
										flag = true;
										minValue = result;
										maxValue = result;
									}
									else
									{
										if (result < minValue)
										{
											minValue = result;
										}
										if (result > maxValue)
										{
											maxValue = result;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Bars and columns: positive and negative values are summed separately per
					// category. GetSignPattern returns 1 for all positive, 2 for all negative and
					// 3 for mixed. Values 4, -3 and 6 give sums of 10 and -3.
					int barOverlapValue = GetSignPattern(data);
					int num1 = GetMaxPointCount(data);
					bool isfirst = true;
					for (int i = 0; i < num1; i++)
					{
						double sumVal = 0;
						double negativeVal = 0;
						bool hasPositive = false;
						bool hasNegative = false;
						// The first point of each category is also compared against the minimum
						// (pattern 1) or maximum (pattern 2), so the range need not reach zero.
						// With all positive data and first-series values 5, 2 and 7, the minimum
						// is 2. Locked points count toward the range here, but only unlocked
						// points set flag.
						bool findAxisMin = true;
						for (int l = 0; l < data.Count; l++)
						{
							ChartSeriesNode bys2 = (ChartSeriesNode)data[l];
							if (!bys2.IsStacked())
							{
								break;
							}
							ChartElement3 ch = bys2.GetSeriesCollection().GetPoint(i);
							if (ch != null)
							{
								double temp = ch.GetMargin();
								if (!ch.GetLocked())
								{
									flag = true;
								}
								if (isfirst)
								{
									isfirst = false;
									findAxisMin = false;
									if (barOverlapValue == 1)
									{
										minValue = temp;
									}
									else if (barOverlapValue == 2)
									{
										maxValue = temp;
									}
								}
								else if (findAxisMin)
								{
									findAxisMin = false;
									if (barOverlapValue == 1 && temp < minValue)
									{
										minValue = temp;
									}
									else if (barOverlapValue == 2 && temp > maxValue)
									{
										maxValue = temp;
									}
								}
								if (temp < 0)
								{
									hasNegative = true;
									negativeVal += temp;
								}
								if (temp > 0)
								{
									hasPositive = true;
									sumVal += temp;
								}
							}
						}
						// In the mixed pattern, min and max start at 0 and move only through the
						// sums, so zero always stays inside the range.
						if (hasNegative && (negativeVal < minValue))
						{
							minValue = negativeVal;
						}
						if (hasPositive && (sumVal > maxValue))
						{
							maxValue = sumVal;
						}
					}
				}
			}
			else if (bys.IsStackedArea() || bys.IsStackedLine())
			{
				int num1 = GetMaxPointCount(data);
				bool isfirst = true;
				for (int n = 0; n < num1; n++)
				{
					double result = 0;
					for (int num3 = 0; num3 < data.Count; num3++)
					{
						ChartSeriesNode bys2 = (ChartSeriesNode)data[num3];
						if (!bys2.IsStacked())
						{
							break;
						}
						ChartElement3 ch = bys2.GetSeriesCollection().GetPoint(n);
						if ((ch != null) && (!ch.GetLocked()))
						{
							if (ch != null)
							{
								double val = Convert.ToDouble(ch.GetTag());
								result += val;
								if (isfirst)
								{
									isfirst = false;
									flag = true;
									minValue = result;
									maxValue = result;
								}
								else
								{
									if (result < minValue)
									{
										minValue = result;
									}
									if (result > maxValue)
									{
										maxValue = result;
									}
								}
							}
						}
					}
				}
				minValue = axis.ToScaleValue(minValue);
				maxValue = axis.ToScaleValue(maxValue);
			}
			else
			{
				// Log-axis bars mirror the linear sign-sum logic, again reading values from
				// GetTag() and scaling the bounds at the end.
				int barOverlapValue = GetSignPattern(data);
				int num1 = GetMaxPointCount(data);
				bool isfirst = true;
				for (int n = 0; n < num1; n++)
				{
					double num4 = 0;
					double num5 = 0;
					bool hasPositive = false;
					bool hasNegative = false;
					bool findAxisMin = true;
					for (int num3 = 0; num3 < data.Count; num3++)
					{
						ChartSeriesNode bys2 = (ChartSeriesNode)data[num3];
						if (!bys2.IsStacked())
						{
							break;
						}
						ChartElement3 ch = bys2.GetSeriesCollection().GetPoint(n);
						if (ch != null)
						{
							double temp = Convert.ToDouble(ch.GetTag());
							if (!ch.GetLocked())
							{
								flag = true;
							}
							if (isfirst)
							{
								isfirst = false;
								findAxisMin = false;
								if (barOverlapValue == 1)
								{
									minValue = temp;
								}
								else if (barOverlapValue == 2)
								{
									maxValue = temp;
								}
							}
							else if (findAxisMin)
							{
								findAxisMin = false;
								if (barOverlapValue == 1 && temp < minValue)
								{
									minValue = temp;
								}
								else if (barOverlapValue == 2 && temp > maxValue)
								{
									maxValue = temp;
								}
							}
							if (temp < 0)
							{
								hasNegative = true;
								num5 += temp;
							}
							if (temp > 0)
							{
								hasPositive = true;
								num4 += temp;
							}
						}
					}
					if (hasNegative && (num5 < minValue))
					{
						minValue = num5;
					}
					if (hasPositive && (num4 > maxValue))
					{
						maxValue = num4;
					}
				}
				minValue = axis.ToScaleValue(minValue);
				maxValue = axis.ToScaleValue(maxValue);
			}
		}
		else if (bys.IsPercentStacked())
		{
			// Percent-stacked groups always report values, even when no points exist.
			flag = true;
			if (bys.IsPercentStackedLine())
			{
				// Percent line: the lowest and highest running partial sums are divided by the
				// total of absolute values. Values 2, -1 and 3 give partials 2, 1 and 4 over a
				// total of 6, so the range is 0..0.667. The trackers start at 0, so zero is always
				// included.
				int num1 = GetMaxPointCount(data);
				for (int n = 0; n < num1; n++)
				{
					double result = 0;
					double num4 = 0;
					double num5 = 0;
					double num6 = 0;
					for (int l = 0; l < data.Count; l++)
					{
						ChartSeriesNode bys3 = (ChartSeriesNode)data[l];
						if (!bys3.IsPercentStacked())
						{
							break;
						}
						ChartElement3 ch = bys3.GetSeriesCollection().GetPoint(n);
						if (ch != null)
						{
							double val = ch.GetMargin();
							result += val;
							num4 += Math.Abs(val);
							if (result < num5)
							{
								num5 = result;
							}
							if (result > num6)
							{
								num6 = result;
							}
						}
					}
					// Categories whose values are all zero or missing are skipped, which avoids
					// dividing by zero.
					if (num4 != 0)
					{
						double num7 = num5 / num4;
						if (num7 < minValue)
						{
							minValue = num7;
						}
						num7 = num6 / num4;
						if (num7 > maxValue)
						{
							maxValue = num7;
						}
					}
				}
			}
			else if (bys.IsLinearChartType())
			{
				// num24 tracks the lowest negative share and num23 the highest positive share;
				// each is seeded by the first nonzero share. oldMaxV holds the smallest positive
				// share of the first series, and oldMinV the negative first-series share closest
				// to zero. With all positive data and first-series shares of 0.25 and 0.6, the
				// range becomes 0.25..1.
				int num3 = GetMaxPointCount(data);
				double num23 = 0;
				double num24 = 0;
				bool isfirst = true;
				bool isfirst1 = true;
				double oldMinV = 0;
				double oldMaxV = 0;
				bool first3D = true;
				bool first3D1 = true;
				for (int n = 0; n < num3; n++)
				{
					double temp = 0;
					double num6 = 0;
					double num7 = 0;
					double firstV = 0;
					for (int l = 0; l < data.Count; l++)
					{
						ChartSeriesNode bys3 = (ChartSeriesNode)data[l];
						if (!bys3.IsPercentStacked())
						{
							break;
						}
						ChartElement3 ch = bys3.GetSeriesCollection().GetPoint(n);
						if (ch != null)
						{
							double curV = ch.GetMargin();
							if (l == 0)
							{
								firstV = curV;
							}
							temp += Math.Abs(curV);
							if (curV < 0)
							{
								num7 += curV;
							}
							if (curV > 0)
							{
								num6 += curV;
							}
						}
						// The first-series share is checked after the last series. If temp is 0,
						// the share is NaN and both comparisons fail. If the loop breaks early on
						// a series that is not percent-stacked, this check is skipped for that
						// category.
						if (l == data.Count - 1)
						{
							double fpert2 = firstV / temp;
							if (fpert2 < 0)
							{
								if (first3D1)
								{
									oldMinV = fpert2;
									first3D1 = false;
								}
								else if (fpert2 > oldMinV)
								{
									oldMinV = fpert2;
								}
							}
							if (fpert2 > 0)
							{
								if (first3D)
								{
									oldMaxV = fpert2;
									first3D = false;
								}
								else if (fpert2 < oldMaxV)
								{
									oldMaxV = fpert2;
								}
							}
						}
					}
					if (temp != 0)
					{
						double num11 = num7 / temp;
						if (isfirst && num11 != 0)
						{
							num24 = num11;
							isfirst = false;
						}
						else if (num11 < num24)
						{
							num24 = num11;
						}
						num11 = num6 / temp;
						if (isfirst1 && num11 != 0)
						{
							num23 = num11;
							isfirst1 = false;
						}
						else if (num11 > num23)
						{
							num23 = num11;
						}
					}
				}
				// Only positive shares were seen, so the minimum is the smallest first-series
				// share. With one group and both bounds automatic, the maximum is written to the
				// axis.
				if (!isfirst1 && isfirst)
				{
					maxValue = num23;
					minValue = oldMaxV;
					if ((dataGroupCount == 1) && axis.IsAutoMax() && axis.IsAutoMin())
					{
						axis.SetMaxValue(maxValue);
					}
				}
				else if (isfirst1 && !isfirst)
				{
					// Only negative shares were seen, which mirrors the case above: the maximum
					// comes from the first series and the minimum may be written to the axis.
					maxValue = oldMinV;
					minValue = num24;
					if ((dataGroupCount == 1) && axis.IsAutoMax() && axis.IsAutoMin())
					{
						axis.SetMinValue(minValue);
					}
				}
				else
				{
					// Mixed signs, or no data at all, take both bounds from the shares; no data
					// gives 0..0.
					maxValue = num23;
					minValue = num24;
				}
			}
			else
			{
				// Other percent stacks: each category's negative and positive totals are divided
				// by its total of absolute values. Values 3 and -1 give -0.25..0.75.
				int num1 = GetMaxPointCount(data);
				for (int n = 0; n < num1; n++)
				{
					double result = 0;
					double num4 = 0;
					double num5 = 0;
					for (int l = 0; l < data.Count; l++)
					{
						ChartSeriesNode bys3 = (ChartSeriesNode)data[l];
						if (!bys3.IsPercentStacked())
						{
							break;
						}
						ChartElement3 ch = bys3.GetSeriesCollection().GetPoint(n);
						if (ch != null)
						{
							double val = ch.GetMargin();
							result += Math.Abs(val);
							if (val < 0)
							{
								num5 += val;
							}
							if (val > 0)
							{
								num4 += val;
							}
						}
					}
					if (result != 0)
					{
						double num7 = num5 / result;
						if (num7 < minValue)
						{
							minValue = num7;
						}
						num7 = num4 / result;
						if (num7 > maxValue)
						{
							maxValue = num7;
						}
					}
				}
			}
		}
		else
		{
			// Plain series: each point widens the range, with extra handling for waterfall running
			// totals, error bars, histogram binning and smoothed-curve overshoot.
			bool isfirst = true;
			ChartType2[] rstTypes = new ChartType2[] { ChartType2.LineSmooth, ChartType2.ScatterSmooth };
			for (int n = 0; n < data.Count; n++)
			{
				ChartSeriesNode bys4 = (ChartSeriesNode)data[n];
				DataPointCollection chs = bys4.GetSeriesCollection();
				double sum = 0;
				// Only smoothed line or scatter series collect their values in vals for the
				// overshoot check after the loop.
				bool isBubble = bys4.IsSmoothed() && bys4.IsAnyOf(rstTypes);
				ArrayList vals = new ArrayList();
				bool useLogScale = false;

				DataLabel yey = bys4.GetFillFormat();
				// useLogScale is set when the series has any error-bar type other than None, which
				// turns on the error-bar widening below.
				if (yey != null && yey.GetErrorBarType() != Alignment.None)
				{
					useLogScale = true;
				}
				bool isDoubleNegative = false;
				// IndexOf > 0 means a match at position 0 does not count. The first point's
				// caption can also set this flag, and it is passed on to BuildHistogram.
				if (axis.GetBaseObject().GetPrimaryAxis().GetTextFormat().GetFormatCode().IndexOf(StringTable.GetString(-301423968)) > 0)
				{
					isDoubleNegative = true;
				}
				for (int num1 = 0; num1 < chs.Count; num1++)
				{
					if (num1 == 0 && !isDoubleNegative && chs[num1].GetCaption() != null)
					{
						if (chs[num1].GetCaption().IndexOf(StringTable.GetString(-301423968)) > 0)
						{
							isDoubleNegative = true;
						}
					}
					// Locked points are skipped entirely. Enabled points only set flag, while null
					// or non-enabled points supply values; a null or NaN point counts as 0.
					if ((chs[num1] == null) || (!chs[num1].GetLocked()))
					{
						if ((chs[num1] != null) && chs[num1].GetEnabled())
						{
							flag = true;
						}
						else
						{
							double result = ((chs[num1] == null) || double.IsNaN(chs[num1].GetMargin())) ? 0 : chs[num1].GetMargin();
							// Waterfall values become running totals, and a mirrored point
							// restarts the total at its own value. Values 10, -3, 12 (mirrored)
							// and 2 give 10, 7, 12 and 14.
							if (axis.GetBaseObject().GetChartKind() == ChartType2.Waterfall)
							{
								if ((chs[num1] != null) && chs[num1].GetMirrored())
								{
									sum = result;
								}
								else
								{
									sum += result;
								}
								result = sum;
							}
							if (isBubble)
							{
								vals.Add(result);
							}
							if (isfirst) // 第一个点
							{
								// minValue is still its initial 0 here, so the first waterfall
								// point always gives 0..v, or v..0 when v is negative.
								if (axis.GetBaseObject().GetChartKind() == ChartType2.Waterfall)
								{
									if (minValue >= 0) // 之前点大于零
									{
										if (result >= 0) // 该点大于零
										{
											minValue = 0;
											maxValue = result;
										}
										else // 该点小于零
										{
											minValue = result;
											maxValue = 0;
										}
									}
									else if (minValue < 0) // 之前点小于零
									{
										minValue = result;
										maxValue = 0;
									}
								}
								else
								{
									// Only automatic bounds are seeded from the first point. A
									// fixed bound starts at 0 and is widened by later points;
									// ComputeAxisRange later replaces it with the axis value
									// anyway.
									if (axis.IsAutoMin())
									{
										minValue = result;
									}
									if (axis.IsAutoMax())
									{
										maxValue = result;
									}
								}
								flag = true;
								isfirst = false;
							}
							else
							{
								if (result < minValue)
								{
									minValue = result;
								}
								if (result > maxValue)
								{
									maxValue = result;
								}
							}
							if (useLogScale)
							{
								// Error bars widen the range around the raw point value, not the
								// waterfall total. For value 10 with left 2 and right 3, Both
								// gives 8..13, Minus extends only to 8, and Plus extends only to
								// 13.
								if ((chs[num1] != null) && !chs[num1].GetEnabled())
								{
									double leftval = 0;
									double rightval = 0;

									ErrorBarDrawer.ComputeValueRange(bys4.GetHost().GetTitleAxis(), yey, chs[num1].GetMargin(), num1, chs, chs.Count, ref leftval, ref rightval);

									if (yey.GetErrorBarType() == Alignment.Both)
									{
										double temp2 = chs[num1].GetMargin() + rightval;
										double tmpMin = chs[num1].GetMargin() - leftval;
										if (tmpMin < minValue)
										{
											minValue = tmpMin;
										}
										if (temp2 > maxValue)
										{
											maxValue = temp2;
										}

									}
									else if (yey.GetErrorBarType() == Alignment.Minus)
									{
										double tmpMin = chs[num1].GetMargin() - leftval;
										if (tmpMin < minValue)
										{
											minValue = tmpMin;
										}
									}
									else if (yey.GetErrorBarType() == Alignment.Plus)
									{
										double temp2 = chs[num1].GetMargin() + rightval;
										if (temp2 > maxValue)
										{
											maxValue = temp2;
										}
									}
								}
							}
						}
					}
				}
				// The test uses the group's first series bys, but the binning is built from the
				// current series' points and overwrites any earlier binning on the axis base
				// object.
				if (IsLeftClosedInterval(bys))
				{
					ColumnBinning stLayoutPty = BuildHistogram(minValue, maxValue, chs, isDoubleNegative);
					minValue = stLayoutPty.MinFrequency;
					maxValue = stLayoutPty.MaxFrequency;
					axis.GetBaseObject().Binning = stLayoutPty;
				}
				// With more than two values, a cardinal curve through (index, value) can dip below
				// the minimum. With a single minimum point, its lower neighbour (or the only
				// neighbour at an end) is pinned to the minimum and the curve is measured again.
				// The minimum then drops by 1% of the original dip, either when that ratio test
				// passes or when there are several minima. A minimum of 2 with a curve low point
				// of 1 becomes 1.99.
				if ((isBubble && (vals.Count > 2)))
				{
					GraphicsPath path = new GraphicsPath();
					try
					{
						double[] array = CollectionHelper.ToDoubleArray(vals);
						PointF[] pointfArray = new PointF[array.Length];
						int num7 = 0;
						int count1 = 0;
						int index = 0;
						for (int num12 = 0; num12 < pointfArray.Length; num12++)
						{
							pointfArray[num12] = new PointF((float)num12, (float)((float)array[num12]));
							if (minValue == array[num12])
							{
								num7++;
								index = num12;
							}
							else if (maxValue == array[num12])
							{
								count1++;
							}
						}
						if (num7 > 0)
						{
							path.AddCurve(pointfArray);
							System.Drawing.RectangleF cpRectF = RectangleHelper.GetPathBounds(path);
							if (cpRectF.Y < minValue)
							{
								if (num7 == 1)
								{
									if (index == 0)
									{
										index = 1;
									}
									else if (index == array.Length - 1)
									{
										index--;
									}
									else
									{
										index = ((array[index - 1] < array[index + 1]) ? (index - 1) : (index + 1));
									}
									pointfArray[index].Y = (float)minValue;
									path.Reset();
									path.AddCurve(pointfArray);
									RectangleF cpRectF2 = RectangleHelper.GetPathBounds(path);
									if (((cpRectF.Y - minValue) / (cpRectF2.Y - minValue)) > 0.33)
									{
										minValue=(minValue + (((cpRectF.Y - minValue) / 100)));
									}
								}
								else
								{
									minValue = ((minValue + ((cpRectF.Y - minValue) / 100)));
								}
							}
						}
					}
					finally
					{
						// GraphicsPath wraps a native GDI+ object, so it is disposed even when
						// curve building throws.
						path.Dispose();
					}
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// Returns false unless the host chart is a histogram or Pareto chart. With category grouping
	/// and grouped items present, the result comes from IsCategorySeries; otherwise it comes from
	/// IsIntervalLeftClosed.
	/// </summary>
	private static bool IsLeftClosedInterval(ChartSeriesNode ps)
	{
		bool result = false;
		Aspose.Cells.Charts.SeriesLayoutProperties num1 = ps.GetLayoutProperties();
		if ((ps.GetHost().GetChartKind() == ChartType2.Histogram) || (ps.GetHost().GetChartKind() == ChartType2.Pareto))
		{
			if ((num1.GetGroupingMode() == GroupingMode.ByCategory) && (ps.GetDisplayOptions().GetGroupedItems() != null))
			{
				if (ColumnBinning.IsCategorySeries(ps, num1))
				{
					return true;
				}
				return false;
			}
			if (num1.IsIntervalLeftClosed)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Category series with grouped or primary items return the binning as constructed. Otherwise
	/// each bin is relabelled, its lower edge is stored in Weights and its count is reset, and then
	/// the points are counted. The first bin includes both edges, while later bins are (lower,
	/// upper]. With min 0 and width 10, a value of 10 falls in bin 0 and 10.5 in bin 1; values
	/// outside every bin are not counted.
	/// </summary>
	private static ColumnBinning BuildHistogram(double minVal, double maxVal, DataPointCollection data, bool isDoubleNegative)
	{
		ColumnBinning binning = new ColumnBinning(minVal, maxVal, data, data.GetOwner().GetLayoutProperties(), isDoubleNegative);
		if (ColumnBinning.IsCategorySeries(data.GetOwner(), data.GetOwner().GetLayoutProperties()))
		{
			if ((data.GetOwner().GetDisplayOptions().GetGroupedItems() != null && data.GetOwner().GetDisplayOptions().GetGroupedItems().Length != 0)
				|| data.GetOwner().GetDisplayOptions().GetPrimaryItems().Count > 0)
			{
				return binning;
			}
		}
		string text = string.Empty;
		if (isDoubleNegative)
		{
			// In this mode the bin range comes from the binning itself instead of the arguments, a
			// string-table suffix goes into the labels, and each value passes through ToPercent
			// before it is counted.
			minVal = binning.Minimum;
			maxVal = binning.Maximum;
			text = StringTable.GetString(-301423968);
		}
		double num3 = minVal;
		double num4 = maxVal;
		int pns = binning.BinCount;
		double num6 = binning.BinWidth;
		string[] flbbs = binning.Labels;
		int[] cnts = binning.Frequencies;
		double[] flbsz = binning.Weights;
		int num10 = 0;
		while (num10 < pns)
		{
			flbbs[num10] = string.Empty;
			cnts[num10] = 0;
			double num11 = minVal + (num6 * num10);
			flbsz[num10] = num11;
			string name = string.Empty;
			if (num10 == 0)
			{
				// The first and later bins use different string-table formats, each filled with
				// the lower edge, suffix, upper edge and suffix.
				name = string.Format(StringTable.GetString(-301181926), num11, text, num11 + num6, text);
			}
			else
			{
				name = string.Format(StringTable.GetString(-301181949), num11, text, num11 + num6, text);
			}
			flbbs[num10] = name;
			num10++;
		}
		int num12 = 0;
		while (num12 < data.Count)
		{
			// The point filter matches the plain range branch: locked and enabled points are
			// skipped, and null or NaN points count as 0.
			if ((data[num12] == null) || (!data[num12].GetLocked()))
			{
				if ((data[num12] == null) || (!data[num12].GetEnabled()))
				{
					double num13 = (data[num12] == null || Double.IsNaN(data[num12].GetMargin())) ? 0 : data[num12].GetMargin();
					num13 = ColumnBinning.ToPercent(num13, isDoubleNegative);
					for (int num14 = 0; num14 < pns; num14++)
					{
						if (num14 == 0)
						{
							if ((flbsz[num14] <= num13) && (num13 <= (flbsz[num14] + num6)))
							{
								cnts[num14]++;
								break;
							}
						}
						else if ((flbsz[num14] < num13) && (num13 <= (flbsz[num14] + num6)))
						{
							cnts[num14]++;
							break;
						}
					}
				}
			}
			num12++;
		}
		// Frequencies are final here, so ComputeMinMax runs before the Pareto-only sorting and
		// highlighting.
		binning.ComputeMinMax();
		if(data.GetOwner().GetChartType() == ChartType2.Pareto)
		{
			binning.SortCategories(binning);
			binning.HighlightDominantSeries(binning, data);
		}
		return binning;
	}

	/// <summary>
	/// Returns 1 when at least one point is positive and none are negative, and 2 for the reverse.
	/// All other cases return 3, including all-zero or empty data. Null points are ignored, while
	/// locked points are counted.
	/// </summary>
	internal static int GetSignPattern(ArrayList data)
	{
		bool isP = false;
		bool isN = false;
		for (int num1 = 0; num1 < data.Count; num1++)
		{
			DataPointCollection chs = ((ChartSeriesNode)data[num1]).GetSeriesCollection();
			for (int num2 = 0; num2 < chs.Count; num2++)
			{
				if (chs[num2] != null)
				{
					double val = chs[num2].GetMargin();
					if (val > 0)
					{
						isP = true;
					}
					else if (val < 0)
					{
						isN = true;
					}
				}
			}
		}
		if (isP && !isN)
		{
			return 1;
		}
		else if (!isP && isN)
		{
			return 2;
		}
		return 3;
	}

	/// <summary>
	/// Each series' range comes from GetAngle over points whose GetVisible is false. It is then
	/// widened by the largest plus and minus values among shown data points. Angles of 2..9 with a
	/// maximum plus of 1.5 and a maximum minus of 0.5 give 1.5..10.5. A series with no qualifying
	/// point keeps the sentinel values.
	/// </summary>
	private static bool ComputeStackedRange(IList data, out double minValue, out double maxValue, ChartAxisScale axis)
	{
		minValue = Double.MaxValue;
		maxValue = Double.MinValue;
		bool firstSeries = true;
		for (int i = 0; i < data.Count; i++)
		{
			ChartSeriesNode bys = (ChartSeriesNode)data[i];
			DataPointCollection chs = bys.GetSeriesCollection();
			double minVal = Double.MaxValue;
			double maxVal = Double.MinValue;
			bool first = true;

			for (int j = 0; j < chs.Count; j++)
			{
				if (chs[j] != null && (!chs[j].GetVisible()))
				{
					double val = chs[j].GetAngle();
					if (first)
					{
						minVal = val;
						maxVal = val;
						first = false;
					}

					if (val < minVal)
					{
						minVal = val;
					}
					if (val > maxVal)
					{
						maxVal = val;
					}
				}
			}
			double a1 = 0;
			double b1 = 0;
			for (int j = 0; j < bys.GetDataPoints().Count; j++)
			{
				DrawingContainer dataLable = bys.GetDataPoints().GetPointAt(j);
				if (dataLable.GetFieldSet().IsShown())
				{
					if (dataLable.GetPlusValue() > a1)
					{
						a1 = dataLable.GetPlusValue();
					}
					if (dataLable.GetMinusValue() > b1)
					{
						b1 = dataLable.GetMinusValue();
					}
				}
			}
			minVal = minVal - b1;
			maxVal = maxVal + a1;

			if (firstSeries)
			{
				minValue = minVal;
				maxValue = maxVal;
				firstSeries = false;
			}
			if (minVal < minValue)
			{
				minValue = minVal;
			}
			if (maxVal > maxValue)
			{
				maxValue = maxVal;
			}
		}
		// If no series had a qualifying point, the sentinels are still in place and are turned
		// into 0 here.
		if (minValue == Double.MaxValue)
		{
			minValue = 0;
		}
		if (maxValue == Double.MinValue)
		{
			maxValue = 0;
		}
		if (!axis.IsAutoMin())
		{
			minValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMinValue()) : axis.GetMinValue();
		}
		if (!axis.IsAutoMax())
		{
			maxValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMaxValue()) : axis.GetMaxValue();
		}
		// The result is true only when every series reports all points hidden; an empty list gives
		// true.
		return AllPointsFlagged(data);
	}

	/// <summary>
	/// Snaps the hundredths of |val| to a tier. b is the hundredths digits plus the fractional
	/// part, and the integer part comes from integer division of (int)a. For 3.47, b is about
	/// 47.47, which snaps to 50, giving 3.5. For 3.62, b is about 62.62, which snaps to 90, giving
	/// 3.9. For -0.12, b is about 12.12, which snaps to 10, giving -0.1. Values of b up to 4 are
	/// kept as they are.
	/// </summary>
	private static double NiceRound(double val)
	{
		double temp = Math.Abs(val);
		double a = temp * 100;
		double b = a % 100 + (temp - (int)temp);
		if (b >= 58 && b < 96)
		{
			b = 90;
		}
		else if (b > 38)
		{
			b = 50;
		} else if (b > 28)
		{
			b = 30;
		} else if (b > 19.5)
		{
			b = 20;
		} else if (b > 9.5)
		{
			b = 10;
		} else if (b > 5.71)
		{
			b = 9;
		} else if (b > 4)
		{
			b = 5;
		}
		return ((int) a / 100 + b / 100) * (val > 0 ? 1 : -1);
	}

	/// <summary>
	/// Returns false for empty lists. The first series of each list must belong to the same family
	/// (column variants, bar variants or scatter), and any other family gives false. Two matching
	/// lists still give false when both the title and value axes use log scale.
	/// </summary>
	private static bool AreCompatibleSeries(ChartTitle chart, IList data, IList newData)
	{
		if (newData.Count <= 0 || data.Count <= 0)
		{
			return false;
		}
		ChartAxisScale logAxis1 = chart.GetTitleAxis();
		ChartAxisScale logAxis2 = chart.GetValueAxis();
		ChartSeriesNode series = data[0] as ChartSeriesNode;
		ChartSeriesNode series1 = newData[0] as ChartSeriesNode;
		if (series.GetBaseChartType() == ChartType2.Column || series.GetBaseChartType() == ChartType2.ColumnStacked ||
				series.GetBaseChartType() == ChartType2.Column100PercentStacked ||
				series.GetBaseChartType() == ChartType2.ColumnClustered)
		{
			if (series1.GetBaseChartType() != ChartType2.Column &&
					series1.GetBaseChartType() != ChartType2.ColumnStacked &&
					series1.GetBaseChartType() != ChartType2.Column100PercentStacked &&
					series1.GetBaseChartType() != ChartType2.ColumnClustered)
			{
				return false;
			}
		}
		else if (series.GetBaseChartType() == ChartType2.Bar ||
				series.GetBaseChartType() == ChartType2.BarStacked ||
				series.GetBaseChartType() == ChartType2.Bar100PercentStacked)
		{
			if (series1.GetBaseChartType() != ChartType2.Bar &&
					series1.GetBaseChartType() != ChartType2.BarStacked &&
					series1.GetBaseChartType() != ChartType2.Bar100PercentStacked)
			{
				return false;
			}
		}
		else if (series.GetBaseChartType() == ChartType2.Scatter)
		{
			if (series1.GetBaseChartType() != ChartType2.Scatter)
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		if (logAxis1.IsLogScale() && logAxis2.IsLogScale())
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	private static ChartAxisScale GetPrimaryAxis(ChartTitle chart)
	{
		ChartAxisScale logAxis1 = chart.GetTitleAxis();
		ChartAxisScale logAxis2 = chart.GetValueAxis();
		// The value axis is chosen only when it alone is logarithmic; GetSecondaryAxis makes the
		// opposite choice, so the two methods never return the same axis.
		if (!logAxis1.IsLogScale() && logAxis2.IsLogScale())
		{
			return logAxis2;
		}
		else
		{
			return logAxis1;
		}
	}

	private static ChartAxisScale GetSecondaryAxis(ChartTitle chart)
	{
		ChartAxisScale logAxis1 = chart.GetTitleAxis();
		ChartAxisScale logAxis2 = chart.GetValueAxis();
		if (!logAxis1.IsLogScale() && logAxis2.IsLogScale())
		{
			return logAxis1;
		}
		else
		{
			return logAxis2;
		}
	}

	/// <summary>
	/// Each list is measured with ComputeMinMax and the two ranges are merged, then fixed axis
	/// bounds override the result. Unlike ComputeAxisRange, this skips the no-value, baseline and
	/// waterfall handling.
	/// </summary>
	internal static bool ComputeCombinedRange(IList data, IList data2, out double minValue, out double maxValue, ChartAxisScale axis)
	{
		double temp1, maxValue1, minValue2, maxValue2;
		ComputeMinMax(data, out temp1, out maxValue1, axis);
		ComputeMinMax(data2, out minValue2, out maxValue2, axis);
		if (temp1 < minValue2)
		{
			minValue = temp1;
		}
		else
		{
			minValue = minValue2;
		}
		if (maxValue1 < maxValue2)
		{
			maxValue = maxValue2;
		}
		else
		{
			maxValue = maxValue1;
		}
		if (!axis.IsAutoMin())
		{
			minValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMinValue()) : axis.GetMinValue();
		}
		if (!axis.IsAutoMax())
		{
			maxValue = axis.IsLogarithmic() ? axis.ToScaleValue(axis.GetMaxValue()) : axis.GetMaxValue();
		}
		return AllPointsValid(data) && AllPointsValid(data2);
	}

	/// <summary>
	/// Unlike ComputeAxisRange, the first group always seeds the range, even when it found no
	/// values, because the flags from ComputeSeriesRange are ignored.
	/// </summary>
	internal static void ComputeMinMax(IList barAndLine, out double minValue, out double maxValue, ChartAxisScale axis)
	{
		IList newData = SplitSeriesGroups(barAndLine);
		minValue = 0;
		maxValue = 0;
		for (int j = 0; j < newData.Count; j++)
		{
			double minV;
			double maxV;
			ComputeSeriesRange(newData[j] as ArrayList, out minV, out maxV, axis, newData.Count);
			if (j == 0)
			{
				minValue = minV;
				maxValue = maxV;
			}
			else
			{
				if (minV < minValue)
				{
					minValue = minV;
				}
				if (maxV > maxValue)
				{
					maxValue = maxV;
				}
			}
		}
	}

	/// <summary>
	/// Copies scale type, bounds, cross value, major and minor units and scale mode from axis onto
	/// newAxis.
	/// </summary>
	private static void CopyAxisSettings(ChartAxisScale newAxis, ChartAxisScale axis)
	{
		newAxis.ScaleType = axis.ScaleType;
		newAxis.SetMaxValue(axis.GetMaxValue());
		newAxis.SetMinValue(axis.GetMinValue());
		newAxis.SetCrossValue(axis.GetCrossValue());
		newAxis.SetMajorUnit(axis.GetMajorUnit());
		newAxis.SetScaleMode(axis.GetScaleMode());
		newAxis.SetMinorUnit(axis.GetMinorUnit());
	}

	/// <summary>
	/// Snapshots scale type, bounds and units into the Saved fields; the cross value and scale mode
	/// are not saved.
	/// </summary>
	private static void SaveAxisState(ChartAxisScale logAxis)
	{
		logAxis.SavedScaleType = logAxis.ScaleType;
		logAxis.SavedMaxValue = logAxis.GetMaxValue();
		logAxis.SavedMinValue = logAxis.GetMinValue();
		logAxis.SavedMajorUnit = logAxis.GetMajorUnit();
		logAxis.SavedMinorUnit = logAxis.GetMinorUnit();
	}

	/// <summary>
	/// Checks every series without stopping early; an empty list gives true.
	/// </summary>
	private static bool AllPointsValid(IList data)
	{
		bool flag = true;
		foreach (object j in data)
		{
			if (!((ChartSeriesNode)j).AllPointsVisible())
			{
				flag = false;
			}
		}
		return flag;
	}

	private static bool AllPointsFlagged(IList data)
	{
		bool flag = true;
		foreach (object j in data)
		{
			if (!((ChartSeriesNode)j).AllPointsHidden())
			{
				flag = false;
			}
		}
		return flag;
	}

	/// <summary>
	/// Takes the base chart type from the first entry of series, which must not be empty, and
	/// passes everything on to ComputeAxisLayout.
	/// </summary>
	internal static void DrawSeries(RenderContext context, ChartAxisScale axis, double tempMaxLayoutVal, double tempMinLayoutVal, bool isFixedMin, ArrayList data, FormatConditionList series, Rectangle chartArea, bool flag)
	{
		ChartSeriesNode currentChartSeries = series.GetConditionAt(0);
		ComputeAxisLayout(context, axis, tempMaxLayoutVal, tempMinLayoutVal, isFixedMin, data, currentChartSeries.GetBaseChartType(), chartArea, flag, series);
	}
}
