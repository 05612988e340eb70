/*
 * Measures how much room a chart axis's tick labels need and stores the results on the axis
 * object. MeasureLabelBlock finds a per-division step from the axis end points, then picks one of
 * three ways to measure: automatic rotation, a fixed angle of 0 or ±90 degrees, or any other
 * angle. Each formatted label is measured with TextMeasurer2, and MeasureMaxTextWidth supplies the
 * widest single label as a fit threshold. The first two ways loop, either raising the value read
 * by bslc through bsjs or shrinking a layout ratio until labels fit; the third makes one pass and
 * tracks how far rotated labels run past the axis ends. Results go to bsho, bshp, bshq, bshr, bshs
 * and bsht, and the calls to bsjs and bsjv change the axis state.
 */
namespace Aspose.Cells;

internal partial struct AxisRenderer
{
	/// <summary>
	/// Returns the width and height of the label block. It returns 0x0 when bskr() is false, the
	/// label position is None, there are no values, or the bounds are empty. categoryCount sets the
	/// division count on category axes that are not time scales. series is only passed on to
	/// MeasureMaxTextWidth, ShouldHideLabel and ShouldRotateLabel.
	/// </summary>
	internal static System.Drawing.Size MeasureLabelBlock(RenderContext context, SheetComponentSet axis, System.Drawing.Rectangle bounds, int categoryCount, bool isVertical, ChartSeries series)
	{
		float step;
		StyleFontColor textStyle;
		// ArrayList.Clone makes a shallow copy, so the loops below walk their own list holding the
		// same label values as bshk.
		System.Collections.ArrayList values = (System.Collections.ArrayList)axis.bshk.Clone();
		textStyle = axis.GetSortState();
		if (!axis.bskr() || axis.bslb() == LabelPosition.None || values.Count == 0 || DrawingUtils.IsEmptyRectangle(bounds))
		{
			return new System.Drawing.Size(0, 0);
		}
		ChartContext2 chart = axis.GetContainer();
		int extent;
		int startOverflow;
		int endOverflow;
		int position;
		int maxHeight;
		System.Collections.ArrayList categoryItems;
		int maxWidth;
		int labelIndex;
		float ratio;
		float plainRatio;
		int itemIndex;
		System.Drawing.PointF[] axisPoints;
		bool isCategoryAxis;
		int divisions;
		bool isNearHorizontal;
		string formatCode;
		bool isLinked;
		float sizeRatio;
		int reverseIndex;
		bool isHorizontal;
		float stepX;
		float stepY;
		int tickInterval;
		System.Collections.ArrayList[] groups;
		bool isTimeScale;
		bool useCategoryFormat;
		bool hasGroups;
		float maxTextWidth;
		string labelText;
		float plainMaxTextWidth;
		string itemText;
		string positionText;
		int groupIndex;
		bool matchByValue;
		float zoom;
		System.Drawing.SizeF layoutSize;
		System.Collections.IList group;
		// sameRange is true when bsla() and bskm() of the axis returned by bldl() are equal, and
		// it is only read in the negative-gap check below.
		SheetComponentSet otherAxis = chart.bldl();
		bool sameRange = false;
		if (otherAxis.bsla() == otherAxis.bskm())
		{
			sameRange = true;
		}
		if (chart.GetGap() < 0)
		{
			if (chart.GetGap() >= 0 || sameRange || axis.bslb() != LabelPosition.NextTo)
			{
				return new System.Drawing.Size(0, 0);
			}
		}
		isCategoryAxis = true;
		// When bskj() returns 0 the axis is treated as a category axis with end points from adki.
		// Any other value uses adkj and treats it as a value axis, which changes the divisions,
		// rotation rules and formatting below.
		if ((int)axis.bskj() == 0)
		{
			axisPoints = AxisGeometry.adki(chart);
		}
		else
		{
			axisPoints = AxisGeometry.adkj(chart);
			isCategoryAxis = false;
		}
		isTimeScale = false;
		// Time-scale category axes call bsjv(false) and set bsjs back to 1, so the retry loops
		// below start counting from 1.
		if (isCategoryAxis && axis.bskl() == AxisKind.TimeScale)
		{
			isTimeScale = true;
			axis.bsjv(false);
			axis.bsjs(1);
		}
		isHorizontal = false;
		// Equal Y values at both end points mean the axis line is flat and horizontal.
		if (axisPoints[0].Y == axisPoints[1].Y)
		{
			isHorizontal = true;
		}
		divisions = 0;
		bool betweenCategories;
		int minDate;
		int maxDate;
		AxisScale baseUnit;
		// Divisions split the axis length into label slots. With 5 categories, betweenCategories
		// (bski() or IsLegendVisible()) gives 5 slots, otherwise 4. A single on-tick category
		// would give 0, so it is forced to 1 to keep the step division finite. Time scales count
		// base units between bldd().bskw() and bldd().bsla() through DateDifference, and value
		// axes use one slot per label value.
		if (isCategoryAxis)
		{
			betweenCategories = axis.bski() || chart.IsLegendVisible();
			if (isTimeScale)
			{
				minDate = (int)chart.bldd().bskw();
				maxDate = (int)chart.bldd().bsla();
				baseUnit = axis.bskk();
				if (betweenCategories)
				{
					divisions = DateDifference(baseUnit, minDate, maxDate, axis.GetContainer().IsEnabledFlag()) + 1;
				}
				else
				{
					divisions = DateDifference(baseUnit, minDate, maxDate, axis.GetContainer().IsEnabledFlag());
					if (divisions == 0)
					{
						divisions = 1;
					}
				}
			}
			else if (betweenCategories)
			{
				divisions = categoryCount;
			}
			else
			{
				divisions = categoryCount - 1;
				if (divisions == 0)
				{
					divisions = 1;
				}
			}
		}
		else
		{
			divisions = values.Count;
		}
		// Example: end points at x=50 and x=450 with 4 divisions give stepX = 100, while a flat
		// axis gets stepY = 0.
		stepX = System.Math.Abs((axisPoints[1].X - axisPoints[0].X) / divisions);
		stepY = System.Math.Abs((axisPoints[1].Y - axisPoints[0].Y) / divisions);
		// For vertical category labels the step comes from bldp().alqx() divided by the divisions,
		// not from the end points.
		if (isCategoryAxis && isVertical)
		{
			stepX = 0f;
			stepY = chart.bldp().alqx() / divisions;
		}
		// Gives the slope of the axis line in whole degrees: equal X values give 90, dx=100 with
		// dy=100 gives 45, and a flat line gives 0. Angles up to HorizontalAngleThreshold count as
		// near horizontal.
		int angle = DrawingUtils.RoundToInt(((axisPoints[1].X == axisPoints[0].X) ? 1.5707963267948966 : System.Math.Atan(System.Math.Abs((axisPoints[0].Y - axisPoints[1].Y) / (axisPoints[1].X - axisPoints[0].X)))) * 180.0 / 3.1415926535897931);
		isNearHorizontal = false;
		if (angle <= HorizontalAngleThreshold)
		{
			isNearHorizontal = true;
		}
		// Automatic rotation is switched off and the angle reset to 0 for category axes that are
		// flat or steeper than the threshold, and for value axes steeper than the threshold. Only
		// sloped near-horizontal category axes and near-horizontal value axes keep automatic
		// rotation.
		if (isCategoryAxis)
		{
			if (textStyle.GetIsAutoValue() && (isHorizontal || !isNearHorizontal))
			{
				textStyle.SetIsAutoValue(false);
				textStyle.SetRotationAngle(0);
			}
		}
		else if (textStyle.GetIsAutoValue() && !isNearHorizontal)
		{
			textStyle.SetIsAutoValue(false);
			textStyle.SetRotationAngle(0);
		}
		// When tickInterval is larger than bslc(), it sets the slot span on non-vertical axes
		// instead of bslc().
		tickInterval = ComputeTickInterval(axis);
		categoryItems = chart.bldj().bqao();
		groups = chart.bldj().bqaq();
		matchByValue = chart.bldj().bqag;
		hasGroups = false;
		// hasGroups marks multi-level category labels: a category axis with at least one group
		// list from bqaq and at least one category item from bqao.
		if (isCategoryAxis && groups != null && groups.Length != 0 && categoryItems.Count > 0)
		{
			hasGroups = true;
		}
		// zoom divides the sample width whenever the label scale factor is updated below.
		zoom = GeometryHelpers.ComputeZoomPercent(chart, isVertical);
		formatCode = string.Empty;
		isLinked = false;
		useCategoryFormat = false;
		// Per-category number formats apply when category items exist and either
		// textStyle.GetIsEnabled() is true or group lists exist. Otherwise labels keep the text
		// from FormatAxisValue.
		if (isCategoryAxis)
		{
			if (textStyle.GetIsEnabled() && categoryItems.Count > 0)
			{
				useCategoryFormat = true;
			}
			if (groups != null && groups.Length != 0 && categoryItems.Count > 0)
			{
				useCategoryFormat = true;
			}
		}
		// These start at zero so the group step, the bsho/bshp stores and the return value are
		// defined on every branch.
		layoutSize = new System.Drawing.SizeF(0f, 0f);
		maxWidth = 0;
		maxHeight = 0;
		startOverflow = 0;
		endOverflow = 0;
		// Automatic branch. Each pass resets the maxima and builds a layout box for one label
		// slot, and it may raise bslc and retry. It then measures all labels and decides whether
		// to shrink ratio and measure again.
		if (textStyle.GetIsAutoValue())
		{
			ratio = 0.55f;
			// Measures a fixed sample string from the string table in the label font. Its height
			// is the smallest usable slot, and its width feeds the scale factor.
			System.Drawing.Size sampleSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), textStyle.GetDrawingFont());
			maxTextWidth = MeasureMaxTextWidth(context, axis, series);
			while (true)
			{
				maxWidth = 0;
				maxHeight = 0;
				startOverflow = 0;
				endOverflow = 0;
				if (isVertical)
				{
					// A vertical slot is stepY times bslc() tall and ratio times the bounds width
					// wide. When bsld() is true, unrotated labels need one sample line of height
					// and 90-degree labels need the widest text; otherwise bslc is raised, but
					// only while it is below the label count.
					layoutSize.Height = stepY * axis.bslc();
					layoutSize.Width = bounds.Width * ratio;
					if (axis.bsld())
					{
						if (System.Math.Abs(textStyle.GetRotationAngle()) == 0)
						{
							if (layoutSize.Height < (float)sampleSize.Height && axis.bslc() < values.Count)
							{
								axis.bsjs(axis.bslc() + 1);
								continue;
							}
						}
						else if (System.Math.Abs(textStyle.GetRotationAngle()) == 90 && layoutSize.Height < maxTextWidth && axis.bslc() < values.Count)
						{
							axis.bsjs(axis.bslc() + 1);
							continue;
						}
					}
				}
				else
				{
					// The slot spans tickInterval steps when that is larger than bslc(), and
					// bslc() steps otherwise. Steep axes use half the bounds width and a slot
					// height along Y. Example: stepX = 30, bslc() = 2 and tickInterval = 1 give a
					// 60-wide slot.
					if (tickInterval > axis.bslc())
					{
						if (isHorizontal)
						{
							layoutSize.Width = (float)stepX * (float)tickInterval;
							layoutSize.Height = (float)bounds.Height * ratio;
						}
						else if (isNearHorizontal)
						{
							layoutSize.Width = (float)stepX * (float)tickInterval;
							layoutSize.Height = (float)bounds.Height * ratio;
						}
						else
						{
							layoutSize.Width = (float)bounds.Width * 0.5f;
							layoutSize.Height = (float)stepY * (float)tickInterval;
						}
					}
					else if (isHorizontal)
					{
						layoutSize.Width = (float)stepX * (float)axis.bslc();
						layoutSize.Height = (float)bounds.Height * ratio;
					}
					else if (isNearHorizontal)
					{
						layoutSize.Width = (float)stepX * (float)axis.bslc();
						layoutSize.Height = (float)bounds.Height * ratio;
					}
					else
					{
						layoutSize.Width = (float)bounds.Width * 0.5f;
						layoutSize.Height = (float)stepY * (float)axis.bslc();
					}
					if (axis.bsld())
					{
						if (System.Math.Abs(textStyle.GetRotationAngle()) == 0)
						{
							if (isHorizontal)
							{
								// A zero-width slot (stepX of 0) sets bsjs to the label count and
								// falls back to half the bounds width without retrying.
								if (layoutSize.Width == 0f)
								{
									axis.bsjs(values.Count);
									layoutSize.Width = (float)bounds.Width * 0.5f;
								}
								else if ((layoutSize.Width < maxTextWidth) & (axis.bslc() < values.Count))
								{
									if (isCategoryAxis)
									{
										axis.bsjs(axis.bslc() + 1);
										continue;
									}
									textStyle.SetRotationAngle(90);
									if (layoutSize.Width < (float)sampleSize.Height)
									{
										axis.bsjs(axis.bslc() + 1);
									}
									continue;
								}
							}
							else if (isNearHorizontal)
							{
								// On sloped near-horizontal axes any axis type switches to 90
								// degrees, as the value-axis case does above.
								if ((layoutSize.Width < maxTextWidth) & (axis.bslc() < values.Count))
								{
									textStyle.SetRotationAngle(90);
									if (layoutSize.Width < (float)sampleSize.Height)
									{
										axis.bsjs(axis.bslc() + 1);
									}
									continue;
								}
							}
							else if (layoutSize.Height < (float)sampleSize.Height)
							{
								axis.bsjs(axis.bslc() + 1);
								continue;
							}
						}
						else if (System.Math.Abs(textStyle.GetRotationAngle()) == 90 && layoutSize.Width < (float)sampleSize.Height && axis.bslc() < values.Count)
						{
							axis.bsjs(axis.bslc() + 1);
							continue;
						}
					}
				}
				// Measures each label as printed inside the slot. The widest and tallest results
				// become maxWidth and maxHeight, and half of the first and last label extents
				// along the axis become the start and end overflow.
				for (labelIndex = 0; labelIndex < values.Count; labelIndex++)
				{
					if (labelIndex == 0)
					{
						// On the first label the scale factor becomes the sample width times the
						// current factor divided by zoom, rounded up.
						axis.GetSortState().SetScaleFactor((float)DrawingUtils.CeilingToInt(sampleSize.Width * axis.GetSortState().GetScaleFactor() / zoom));
					}
					labelText = string.Empty;
					labelText = FormatAxisValue(axis, values[labelIndex]);
					if (isCategoryAxis && useCategoryFormat)
					{
						// With a time scale and bqag set, the loop looks for the category item
						// whose abdv value converts to the same index as this label's value, and
						// takes its format code (abdx) and linked flag (abdw). If none matches,
						// the FormatAxisValue text stays.
						if (isTimeScale && matchByValue)
						{
							System.Collections.IEnumerator enumerator = categoryItems.GetEnumerator();
							try
							{
								while (enumerator.MoveNext())
								{
									CategoryItem current = (CategoryItem)enumerator.Current;
									if (ChartAxisLayout.TryConvertToIndex(current.abdv(), chart.IsEnabledFlag(), out var parsedIndex) && parsedIndex == System.Convert.ToInt32(values[labelIndex]))
									{
										formatCode = current.abdx();
										isLinked = current.abdw();
										labelText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[labelIndex], formatCode, isLinked, chart.IsEnabledFlag());
										break;
									}
								}
							}
							finally
							{
								if (enumerator is System.IDisposable disposable)
								{
									disposable.Dispose();
								}
							}
						}
						else
						{
							// Position-based lookup: an index past the item count gets an empty
							// format code and an unlinked flag.
							formatCode = ((labelIndex >= categoryItems.Count) ? string.Empty : ((CategoryItem)categoryItems[labelIndex]).abdx());
							isLinked = labelIndex < categoryItems.Count && ((CategoryItem)categoryItems[labelIndex]).abdw();
							labelText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[labelIndex], formatCode, isLinked, chart.IsEnabledFlag());
						}
					}
					System.Drawing.Size textSize = new System.Drawing.Size(0, 0);
					// With grouped categories and horizontal unrotated labels, the slot widens by
					// one unit and only the first label is measured, because the loop breaks after
					// index 0.
					if (hasGroups && textStyle.GetRotationAngle() == 0 && !isVertical)
					{
						layoutSize.Width += 1f;
					}
					textSize = TextMeasurer2.MeasureText(context, labelText, textStyle.GetRotationAngle(), textStyle.GetDrawingFont(), layoutSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
					if (textSize.Width > maxWidth)
					{
						maxWidth = textSize.Width;
					}
					if (textSize.Height > maxHeight)
					{
						maxHeight = textSize.Height;
					}
					if (labelIndex == 0)
					{
						// Half the label's extent along the axis: its width on horizontal layouts
						// and its height on vertical ones. A 40-wide first label gives
						// startOverflow 20.
						startOverflow = ((!isVertical) ? (textSize.Width / 2) : (textSize.Height / 2));
					}
					if (labelIndex == values.Count - 1)
					{
						endOverflow = ((!isVertical) ? (textSize.Width / 2) : (textSize.Height / 2));
					}
					if (hasGroups && labelIndex == 0 && textStyle.GetRotationAngle() == 0 && !isVertical)
					{
						break;
					}
				}
				// bshq and bshr hold the largest single label height and width, before any group
				// bands are added.
				axis.bshq = maxHeight;
				axis.bshr = maxWidth;
				if (isVertical)
				{
					// Shrinks ratio by a fifth and measures again while the slot is over twice the
					// tallest label, ratio is above 0.2, and four fifths of the slot width still
					// exceeds the widest text. From 0.55 the ratio goes 0.44, 0.352, 0.2816,
					// 0.22528, 0.180224, so at most five shrinks happen.
					if (!((layoutSize.Height / (float)maxHeight > 2f) & !((double)ratio <= 0.2)) || !(layoutSize.Width * 4f / 5f > maxTextWidth))
					{
						break;
					}
					ratio = ratio * 4f / 5f;
					continue;
				}
				// Flat axes stop after one full measuring pass. Sloped near-horizontal axes shrink
				// while the slot is over twice the widest label, and steep ones while it is over
				// twice the tallest.
				if (isHorizontal)
				{
					break;
				}
				if (isNearHorizontal)
				{
					if (!(layoutSize.Width / (float)maxWidth > 2f & !((double)ratio <= 0.2)))
					{
						break;
					}
					ratio = ratio * 4f / 5f;
				}
				else
				{
					if (!(layoutSize.Height / (float)maxHeight > 2f & !((double)ratio <= 0.2)))
					{
						break;
					}
					ratio = ratio * 4f / 5f;
				}
			}
			// When bskq() is true the start and end overflows trade places.
			if (axis.bskq())
			{
				int swap = startOverflow;
				startOverflow = endOverflow;
				endOverflow = swap;
			}
		}
		else if (textStyle.GetRotationAngle() == 0 || System.Math.Abs(textStyle.GetRotationAngle()) == 90)
		{
			plainRatio = 0.55f;
			System.Drawing.Size plainSampleSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), textStyle.GetDrawingFont());
			plainMaxTextWidth = MeasureMaxTextWidth(context, axis, series);
			while (true)
			{
				maxWidth = 0;
				maxHeight = 0;
				startOverflow = 0;
				endOverflow = 0;
				if (isVertical)
				{
					layoutSize.Height = stepY * axis.bslc();
					layoutSize.Width = bounds.Width * plainRatio;
					if (axis.bsld())
					{
						if (System.Math.Abs(textStyle.GetRotationAngle()) == 0)
						{
							if (layoutSize.Height < (float)plainSampleSize.Height && axis.bslc() < values.Count)
							{
								axis.bsjs(axis.bslc() + 1);
								continue;
							}
						}
						else if (System.Math.Abs(textStyle.GetRotationAngle()) == 90 && layoutSize.Height < plainMaxTextWidth && axis.bslc() < values.Count)
						{
							axis.bsjs(axis.bslc() + 1);
							continue;
						}
					}
				}
				else
				{
					if (tickInterval > axis.bslc())
					{
						if (isHorizontal)
						{
							layoutSize.Width = (float)stepX * (float)tickInterval;
							layoutSize.Height = (float)bounds.Height * plainRatio;
						}
						else if (isNearHorizontal)
						{
							layoutSize.Width = (float)stepX * (float)tickInterval;
							layoutSize.Height = (float)bounds.Height * plainRatio;
						}
						else
						{
							layoutSize.Width = (float)bounds.Width * 0.5f;
							layoutSize.Height = (float)stepY * (float)tickInterval;
						}
					}
					else if (isHorizontal)
					{
						layoutSize.Width = (float)stepX * (float)axis.bslc();
						layoutSize.Height = (float)bounds.Height * plainRatio;
					}
					else if (isNearHorizontal)
					{
						layoutSize.Width = (float)stepX * (float)axis.bslc();
						layoutSize.Height = (float)bounds.Height * plainRatio;
					}
					else
					{
						layoutSize.Width = (float)bounds.Width * 0.5f;
						layoutSize.Height = (float)stepY * (float)axis.bslc();
					}
					if (axis.bsld())
					{
						if (System.Math.Abs(textStyle.GetRotationAngle()) == 0)
						{
							if (isHorizontal)
							{
								if (layoutSize.Width == 0f)
								{
									axis.bsjs(values.Count);
									layoutSize.Width = (float)bounds.Width * 0.5f;
								}
								else if ((layoutSize.Width < plainMaxTextWidth) & (axis.bslc() < values.Count))
								{
									axis.bsjs(axis.bslc() + 1);
									continue;
								}
							}
							else if (isNearHorizontal)
							{
								if ((layoutSize.Width < plainMaxTextWidth) & (axis.bslc() < values.Count))
								{
									axis.bsjs(axis.bslc() + 1);
									continue;
								}
							}
							else if ((layoutSize.Height < (float)plainSampleSize.Height) & (axis.bslc() < values.Count))
							{
								axis.bsjs(axis.bslc() + 1);
								continue;
							}
						}
						else if (System.Math.Abs(textStyle.GetRotationAngle()) == 90)
						{
							if (isHorizontal)
							{
								if ((layoutSize.Width < (float)plainSampleSize.Height) & (axis.bslc() < values.Count))
								{
									axis.bsjs(axis.bslc() + 1);
									continue;
								}
							}
							else if (isNearHorizontal)
							{
								if ((layoutSize.Width < (float)plainSampleSize.Height) & (axis.bslc() < values.Count))
								{
									axis.bsjs(axis.bslc() + 1);
									continue;
								}
							}
							else if (layoutSize.Width < (float)plainSampleSize.Height && axis.bslc() < values.Count)
							{
								axis.bsjs(axis.bslc() + 1);
								continue;
							}
						}
					}
				}
				// This measuring pass matches the automatic one, with the same format lookup and
				// overflow rules.
				for (itemIndex = 0; itemIndex < values.Count; itemIndex++)
				{
					if (itemIndex == 0)
					{
						axis.GetSortState().SetScaleFactor((float)DrawingUtils.CeilingToInt(plainSampleSize.Width * axis.GetSortState().GetScaleFactor() / zoom));
					}
					itemText = string.Empty;
					itemText = FormatAxisValue(axis, values[itemIndex]);
					if (isCategoryAxis && useCategoryFormat)
					{
						if (isTimeScale && matchByValue)
						{
							System.Collections.IEnumerator enumerator = categoryItems.GetEnumerator();
							try
							{
								while (enumerator.MoveNext())
								{
									CategoryItem current2 = (CategoryItem)enumerator.Current;
									if (ChartAxisLayout.TryConvertToIndex(current2.abdv(), chart.IsEnabledFlag(), out var parsedIndex2) && parsedIndex2 == System.Convert.ToInt32(values[itemIndex]))
									{
										formatCode = current2.abdx();
										isLinked = current2.abdw();
										itemText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[itemIndex], formatCode, isLinked, chart.IsEnabledFlag());
										break;
									}
								}
							}
							finally
							{
								if (enumerator is System.IDisposable disposable2)
								{
									disposable2.Dispose();
								}
							}
						}
						else
						{
							formatCode = ((itemIndex >= categoryItems.Count) ? string.Empty : ((CategoryItem)categoryItems[itemIndex]).abdx());
							isLinked = itemIndex < categoryItems.Count && ((CategoryItem)categoryItems[itemIndex]).abdw();
							itemText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[itemIndex], formatCode, isLinked, chart.IsEnabledFlag());
						}
					}
					System.Drawing.Size itemSize = new System.Drawing.Size(0, 0);
					if (hasGroups && textStyle.GetRotationAngle() == 0 && !isVertical)
					{
						layoutSize.Width += 1f;
					}
					itemSize = TextMeasurer2.MeasureText(context, itemText, textStyle.GetRotationAngle(), textStyle.GetDrawingFont(), layoutSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
					if (itemSize.Width > maxWidth)
					{
						maxWidth = itemSize.Width;
					}
					if (itemSize.Height > maxHeight)
					{
						maxHeight = itemSize.Height;
					}
					if (itemIndex == 0)
					{
						startOverflow = ((!isVertical) ? (itemSize.Width / 2) : (itemSize.Height / 2));
					}
					if (itemIndex == values.Count - 1)
					{
						endOverflow = ((!isVertical) ? (itemSize.Width / 2) : (itemSize.Height / 2));
					}
				}
				axis.bshq = maxHeight;
				axis.bshr = maxWidth;
				// Uses the same stop and shrink rules as the automatic branch, applied to
				// plainRatio.
				if (isVertical)
				{
					if (!((layoutSize.Height / (float)maxHeight > 2f) & !((double)plainRatio <= 0.2)) || !(layoutSize.Width * 4f / 5f > plainMaxTextWidth))
					{
						break;
					}
					plainRatio = plainRatio * 4f / 5f;
					continue;
				}
				if (isHorizontal)
				{
					break;
				}
				if (isNearHorizontal)
				{
					if (!(layoutSize.Width / (float)maxWidth > 2f & !((double)plainRatio <= 0.2)))
					{
						break;
					}
					plainRatio = plainRatio * 4f / 5f;
				}
				else
				{
					if (!(layoutSize.Height / (float)maxHeight > 2f & !((double)plainRatio <= 0.2)))
					{
						break;
					}
					plainRatio = plainRatio * 4f / 5f;
				}
			}
			if (axis.bskq())
			{
				int swap2 = startOverflow;
				startOverflow = endOverflow;
				endOverflow = swap2;
			}
		}
		else
		{
			sizeRatio = 0.5f;
			step = 0f;
			step = ((!isVertical) ? stepX : stepY);
			System.Drawing.Size rotatedSampleSize = new System.Drawing.Size(0, 0);
			for (position = 0; position < values.Count; position++)
			{
				// reverseIndex counts the same label from the other end. Which index sets the
				// remaining room depends on bskq() and the sign of the angle.
				reverseIndex = values.Count - 1 - position;
				if (isVertical)
				{
					if (axis.bskq())
					{
						if (textStyle.GetRotationAngle() > 0)
						{
							layoutSize.Width = bounds.Width * sizeRatio;
							// Example: alqx() = 300, step = 50 and index 1 give 300 - 50 - 25 =
							// 225.
							layoutSize.Height = (float)chart.bldp().alqx() - (float)position * step - step / 2f;
						}
						else
						{
							layoutSize.Width = bounds.Width * sizeRatio;
							layoutSize.Height = (float)chart.bldp().alqx() - (float)reverseIndex * step - step / 2f;
						}
					}
					else if (textStyle.GetRotationAngle() > 0)
					{
						layoutSize.Width = bounds.Width * sizeRatio;
						layoutSize.Height = (float)chart.bldp().alqx() - (float)reverseIndex * step - step / 2f;
					}
					else
					{
						layoutSize.Width = bounds.Width * sizeRatio;
						layoutSize.Height = (float)chart.bldp().alqx() - (float)position * step - step / 2f;
					}
				}
				else if (axis.bskq())
				{
					if (textStyle.GetRotationAngle() > 0)
					{
						layoutSize.Width = (float)chart.bldp().alqv() - (float)position * step - step / 2f;
						layoutSize.Height = (float)bounds.Height * sizeRatio;
					}
					else
					{
						layoutSize.Width = (float)chart.bldp().alqv() - (float)reverseIndex * step - step / 2f;
						layoutSize.Height = (float)bounds.Height * sizeRatio;
					}
				}
				else if (textStyle.GetRotationAngle() > 0)
				{
					layoutSize.Width = (float)chart.bldp().alqv() - (float)reverseIndex * step - step / 2f;
					layoutSize.Height = (float)bounds.Height * sizeRatio;
				}
				else
				{
					layoutSize.Width = (float)chart.bldp().alqv() - (float)position * step - step / 2f;
					layoutSize.Height = (float)bounds.Height * sizeRatio;
				}
				// Slots are never smaller than half the bounds in either direction, so labels near
				// the far end still get room to measure.
				if (layoutSize.Width < (float)bounds.Width * sizeRatio)
				{
					layoutSize.Width = (float)bounds.Width * sizeRatio;
				}
				if (layoutSize.Height < (float)bounds.Height * sizeRatio)
				{
					layoutSize.Height = (float)bounds.Height * sizeRatio;
				}
				// The sample string is measured only on the first label, and the scale factor is
				// updated then, as in the other branches.
				if (position == 0)
				{
					rotatedSampleSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), textStyle.GetDrawingFont());
					axis.GetSortState().SetScaleFactor((float)DrawingUtils.CeilingToInt(rotatedSampleSize.Width * axis.GetSortState().GetScaleFactor() / zoom));
				}
				positionText = string.Empty;
				positionText = FormatAxisValue(axis, values[position]);
				if (isCategoryAxis && useCategoryFormat)
				{
					if (isTimeScale && matchByValue)
					{
						System.Collections.IEnumerator enumerator = categoryItems.GetEnumerator();
						try
						{
							while (enumerator.MoveNext())
							{
								CategoryItem current3 = (CategoryItem)enumerator.Current;
								if (ChartAxisLayout.TryConvertToIndex(current3.abdv(), chart.IsEnabledFlag(), out var parsedIndex3) && parsedIndex3 == System.Convert.ToInt32(values[position]))
								{
									formatCode = current3.abdx();
									isLinked = current3.abdw();
									positionText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[position], formatCode, isLinked, chart.IsEnabledFlag());
									break;
								}
							}
						}
						finally
						{
							if (enumerator is System.IDisposable disposable3)
							{
								disposable3.Dispose();
							}
						}
					}
					else
					{
						formatCode = ((position >= categoryItems.Count) ? string.Empty : ((CategoryItem)categoryItems[position]).abdx());
						isLinked = position < categoryItems.Count && ((CategoryItem)categoryItems[position]).abdw();
						positionText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[position], formatCode, isLinked, chart.IsEnabledFlag());
					}
				}
				System.Drawing.Size positionSize = TextMeasurer2.MeasureText(context, positionText, textStyle.GetRotationAngle(), textStyle.GetDrawingFont(), layoutSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
				if (positionSize.Width > maxWidth)
				{
					maxWidth = positionSize.Width;
				}
				if (positionSize.Height > maxHeight)
				{
					maxHeight = positionSize.Height;
				}
				// extent is the running maximum across labels (width when horizontal, height when
				// vertical), so each label's offset is compared with the largest label seen so
				// far.
				extent = maxWidth;
				if (isVertical)
				{
					extent = maxHeight;
				}
				// For Bottom and Left, a positive angle updates startOverflow and any other angle
				// updates endOverflow; Top and Right do the same with negative angles. bskq()
				// swaps whether position or reverseIndex gives the offset. Example: step 40 at
				// index 0 gives offset 20, and an extent of 50 overflows by 30.
				switch (axis.bskd())
				{
				case AxisRef.Bottom:
				{
					if (axis.bskq())
					{
						if (textStyle.GetRotationAngle() > 0)
						{
							float offset = (float)reverseIndex * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)startOverflow)
								{
									startOverflow = (int)overflow;
								}
							}
						}
						else
						{
							float offset = (float)position * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)endOverflow)
								{
									endOverflow = (int)overflow;
								}
							}
						}
					}
					else if (textStyle.GetRotationAngle() > 0)
					{
						float offset = (float)position * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)startOverflow)
							{
								startOverflow = (int)overflow;
							}
						}
					}
					else
					{
						float offset = (float)reverseIndex * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)endOverflow)
							{
								endOverflow = (int)overflow;
							}
						}
					}
					continue;
				}
				case AxisRef.Top:
				{
					if (axis.bskq())
					{
						if (textStyle.GetRotationAngle() < 0)
						{
							float offset = (float)reverseIndex * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)startOverflow)
								{
									startOverflow = (int)overflow;
								}
							}
						}
						else
						{
							float offset = (float)position * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)endOverflow)
								{
									endOverflow = (int)overflow;
								}
							}
						}
					}
					else if (textStyle.GetRotationAngle() < 0)
					{
						float offset = (float)position * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)startOverflow)
							{
								startOverflow = (int)overflow;
							}
						}
					}
					else
					{
						float offset = (float)reverseIndex * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)endOverflow)
							{
								endOverflow = (int)overflow;
							}
						}
					}
					continue;
				}
				case AxisRef.Left:
				{
					if (axis.bskq())
					{
						if (textStyle.GetRotationAngle() > 0)
						{
							float offset = (float)reverseIndex * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)startOverflow)
								{
									startOverflow = (int)overflow;
								}
							}
						}
						else
						{
							float offset = (float)position * step + step / 2f;
							if (extent > offset)
							{
								float overflow = extent - offset;
								if (overflow > (float)endOverflow)
								{
									endOverflow = (int)overflow;
								}
							}
						}
					}
					else if (textStyle.GetRotationAngle() > 0)
					{
						float offset = (float)position * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)startOverflow)
							{
								startOverflow = (int)overflow;
							}
						}
					}
					else
					{
						float offset = (float)reverseIndex * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)endOverflow)
							{
								endOverflow = (int)overflow;
							}
						}
					}
					continue;
				}
				// Right leaves the switch and runs the block after it. The other named sides go
				// straight to the next label, and any other side value skips overflow tracking.
				case AxisRef.Right:
					break;
				default:
					continue;
				}
				if (axis.bskq())
				{
					if (textStyle.GetRotationAngle() < 0)
					{
						float offset = (float)reverseIndex * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)startOverflow)
							{
								startOverflow = (int)overflow;
							}
						}
					}
					else
					{
						float offset = (float)position * step + step / 2f;
						if (extent > offset)
						{
							float overflow = extent - offset;
							if (overflow > (float)endOverflow)
							{
								endOverflow = (int)overflow;
							}
						}
					}
				}
				else if (textStyle.GetRotationAngle() < 0)
				{
					float offset = (float)position * step + step / 2f;
					if (extent > offset)
					{
						float overflow = extent - offset;
						if (overflow > (float)startOverflow)
						{
							startOverflow = (int)overflow;
						}
					}
				}
				else
				{
					float offset = (float)reverseIndex * step + step / 2f;
					if (extent > offset)
					{
						float overflow = extent - offset;
						if (overflow > (float)endOverflow)
						{
							endOverflow = (int)overflow;
						}
					}
				}
			}
			// Only the per-label maxima are stored here; start and end overflows stay as tracked
			// above.
			axis.bshr = maxWidth;
			axis.bshq = maxHeight;
		}
		// Grouped categories add one band per group level. bsjs goes back to 1, and each level is
		// measured with MeasureLabelGroup in slots equal to the bounds divided by its item count.
		// Example: 400-wide bounds with 4 items gives 100-wide slots. Bands are unrotated on
		// horizontal axes and at 90 degrees on vertical ones, and they add to the width when
		// vertical, otherwise to the height.
		if (isCategoryAxis && groups != null && groups.Length != 0 && categoryItems.Count > 0)
		{
			axis.bsjs(1);
			int groupRotation = 0;
			if (isVertical)
			{
				groupRotation = 90;
			}
			for (groupIndex = 0; groupIndex < groups.Length; groupIndex++)
			{
				group = groups[groupIndex];
				if (isVertical)
				{
					layoutSize.Height = (float)bounds.Height / (float)group.Count;
					layoutSize.Width = (float)bounds.Width * 0.5f;
				}
				else
				{
					layoutSize.Width = (float)bounds.Width / (float)group.Count;
					layoutSize.Height = (float)bounds.Height * 0.5f;
				}
				System.Drawing.Size groupSize = MeasureLabelGroup(context, group, groupRotation, textStyle, layoutSize);
				if (isVertical)
				{
					maxWidth += groupSize.Width;
				}
				else
				{
					maxHeight += groupSize.Height;
				}
			}
		}
		// bsho and bshp hold the full block size, group bands included; the same size is returned.
		axis.bsho = maxWidth;
		axis.bshp = maxHeight;
		// When ShouldHideLabel is true, both bshs and bsht get half the block's extent along the
		// axis. Otherwise, when ShouldRotateLabel is true, they take the tracked overflows; if
		// neither holds, they keep their earlier values.
		if (ShouldHideLabel(axis, series))
		{
			if (isVertical)
			{
				axis.bshs = (float)maxHeight / 2f;
			}
			else
			{
				axis.bshs = (float)maxWidth / 2f;
			}
			axis.bsht = axis.bshs;
		}
		else if (ShouldRotateLabel(axis, series))
		{
			axis.bshs = startOverflow;
			axis.bsht = endOverflow;
		}
		return new System.Drawing.Size(maxWidth, maxHeight);
	}

	/// <summary>
	/// Returns the widest single-line width among all axis labels in the label font, or 0 when bshk
	/// is empty. It reads bshk directly, and on category axes takes formats by position only, with
	/// no time-scale value matching.
	/// </summary>
	private static float MeasureMaxTextWidth(RenderContext context, SheetComponentSet axis, ChartSeries series)
	{
		int index;
		System.Collections.ArrayList categoryItems;
		System.Collections.ArrayList values;
		string text;
		ChartContext2 chart = axis.GetContainer();
		values = axis.bshk;
		bool useCategoryFormat;
		float maxWidth;
		StyleFontColor textStyle = axis.GetSortState();
		string formatCode = string.Empty;
		bool isLinked = false;
		useCategoryFormat = false;
		categoryItems = chart.bldj().bqao();
		System.Collections.ArrayList[] groups = chart.bldj().bqaq();
		// Uses the same format rule as MeasureLabelBlock: category items must exist, plus either
		// GetIsEnabled() or group lists.
		if (textStyle.GetIsEnabled() && categoryItems.Count > 0)
		{
			useCategoryFormat = true;
		}
		if (groups != null && groups.Length != 0 && categoryItems.Count > 0)
		{
			useCategoryFormat = true;
		}
		maxWidth = 0f;
		for (index = 0; index < values.Count; index++)
		{
			text = string.Empty;
			// bskj() equal to 0 marks a category axis here too; value axes always use
			// FormatAxisValue.
			if ((int)axis.bskj() == 0)
			{
				if (useCategoryFormat)
				{
					formatCode = ((index >= categoryItems.Count) ? string.Empty : ((CategoryItem)categoryItems[index]).abdx());
					isLinked = index < categoryItems.Count && ((CategoryItem)categoryItems[index]).abdw();
					text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), values[index], formatCode, isLinked, chart.IsEnabledFlag());
				}
				else
				{
					text = FormatAxisValue(axis, values[index]);
				}
			}
			else
			{
				text = FormatAxisValue(axis, values[index]);
			}
			// Only the widest line of each label counts, and the running maximum becomes the
			// result.
			float width = TextMeasurer2.MeasureMaxLineWidth(context, text, textStyle.GetDrawingFont());
			if (width > maxWidth)
			{
				maxWidth = width;
			}
		}
		return maxWidth;
	}
}
