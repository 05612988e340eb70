/*
 * Picks tick spacing and label rotation for date axes, builds logarithmic value-axis scale lists,
 * and flattens multi-level category label trees. SetTimeScale measures the formatted MaxValue
 * label, estimates how many base-unit labels the axis must hold, and writes MajorUnit, MinorUnit
 * and their time scales, possibly stepping the label rotation from 0 to 45 to 90. GetYScalesForLog
 * settles units and bounds in CalculateMaxMinValueForLog, fills the scales list with log exponents
 * in GetYScaleForLog, and then widens the step while GetTickLabelsLengthForLog reports that labels
 * overflow. Every method mutates the axis it is given, and the scales list is cleared and refilled
 * on each pass.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.Collections;
using System.Drawing;
using System;

namespace Aspose.Cells.Rendering
{
	internal partial class Chart2DHelperChart2003
	{
		#region AxisTimeScale
		/// <summary>
		/// Set value for Scale of time axis
		/// </summary>
		private static void SetTimeScale(AbstractGraphics g, AxisRender2003 axis, Rectangle rect, 
			ChartTypeChart chartType, bool isDisplayAxisSameAsBar, bool isAutoLabels)
		{
			ChartRender2003 chart = axis.Chart;
			float relationGap = 0;
			float width, height;
			// Only the MaxValue label is measured, and its size stands for every tick label;
			// rotation 0 is passed so the code below derives rotated footprints itself.
			string str = AxisHelperChart2003.FormatScale(axis, axis.MaxValue);
			SizeF sizeF = new SizeF(rect.Width, rect.Height);
			bool autoRotation = axis.TickLabelsInternal.AutoRotation;
			Size textSize = TextHelperChart2003.GetExactTextBorderSize(chart.Graphics, 
				str, 0, axis.TickLabelsInternal.Font, 
				sizeF, 
				TextAlignmentTypeChart.Center, 
				TextAlignmentTypeChart.Center,
				chart.IsCallByPdf);
			
			if(isDisplayAxisSameAsBar)
			{//display by  vertically
				// In this orientation height takes the rectangle's height and width takes the
				// label text's height, and the fit tests below compare count*height against width
				// using exactly these values.
				height = (float)rect.Height;
				width = (float)textSize.Height;
			}
			else
			{//display by level
				// Here width is the free length along the axis and height is the length one label
				// takes along it.
				width = rect.Width;
				if(autoRotation)
				{
					height = textSize.Width;
				}
				else
				{//no AutoRotaion, it mean that axis labels are arbitrary arranged by axis.TickLabelsInternal.Rotation
					// With rotation 0 a label takes its full text width, at ±90 its text height,
					// and otherwise textHeight/sin(|angle|); for example a text height of 12 at 30
					// degrees gives 12/0.5 = 24.
					if(axis.TickLabelsInternal.Rotation == 0)
						height = textSize.Width;
					else if(axis.TickLabelsInternal.Rotation == 90 || axis.TickLabelsInternal.Rotation == -90)
						height = textSize.Height;
					else
						height = (float)(textSize.Height/Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation)*Math.PI/180));
				}
			}
			int count;
			// Axis bounds are truncated to whole serial numbers before the base-unit count is
			// taken.
			int maxInt = (int)(axis.MaxValue);
			int minInt = (int)(axis.MinValue);
			TimeUnitChart fromUnit = axis.BaseUnitScale;
			// An extra slot is counted when the axis sits between categories or a data table is
			// shown; otherwise the count is clamped to at least 1 so an empty range still holds
			// one label.
			if(axis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				count = AxisHelperChart2003.GetCountOfbaseUnit(fromUnit, maxInt, minInt, axis.Chart.IsDate1904) + 1;
			}
			else
			{
				count = AxisHelperChart2003.GetCountOfbaseUnit(fromUnit, maxInt, minInt, axis.Chart.IsDate1904);
				if(count == 0)
					count = 1 ;
			}

			// Four cases follow: both units automatic, only major automatic, only minor automatic,
			// and both fixed; only the automatic units are written.
			if(axis.IsAutoMajorUnit && axis.IsAutoMinorUnit)
			{
				relationGap = 0;
				// The loop runs again only after the rotation moves from 0 to 45 and height is
				// recomputed; every other path reaches the break, so there are at most two passes.
				while(true)
				{
					// For example count 10, height 20 and width 250 give 200 < 250, so every base
					// unit gets its own label.
					if(count*(height + relationGap) < width)
					{
						//space for All of labels
						axis.MajorUnit = 1 ;
						axis.MinorUnit = 1 ;
						axis.MajorUnitScale = axis.BaseUnitScale;
						axis.MinorUnitScale = axis.BaseUnitScale ;
					}
					else
					{
						// Rotation changes only when AutoRotation is on and isAutoLabels is false;
						// the step from 45 to 90 takes the text height and falls through without a
						// retest.
						if(autoRotation && !isAutoLabels)
						{
							if(axis.TickLabelsInternal.Rotation == 0)
							{//If AutoRotation is set and the text does not fit along the axis, rotate the text to an angle of 45 degrees.
								axis.TickLabelsInternal.Rotation = 45;
								//reset height
								height = (float)(textSize.Height/Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation)*Math.PI/180));
								continue;
							}
							else if(axis.TickLabelsInternal.Rotation == 45)
							{//If the text still does not fit, rotate the text in a downward direction.
								axis.TickLabelsInternal.Rotation = 90;
								height = textSize.Height;
							}
						}

						//occupy some space, sometimes some date labels will be unseen, vice verse
						int skipSpace = (int)(width/(height + relationGap));
						if(skipSpace == 0)
							skipSpace = 1;
						//1 means no skip
						int skipValue = count%skipSpace == 0? count/skipSpace: count/skipSpace + 1;
						//according to timeunitScale set major unit and minor unit.
						if(axis.BaseUnitScale == TimeUnitChart.Days)
						{
							if(skipValue <= 2)
							{//space for days
								axis.MajorUnit = skipValue;
								axis.MinorUnit = 1; //Excel 2007+ beh
								axis.MajorUnitScale = axis.BaseUnitScale;
								axis.MinorUnitScale = axis.BaseUnitScale;
							}
							else if(skipValue > 2 && skipValue <= 7)
							{//space for 7 days
								axis.MajorUnit = 7;
								axis.MinorUnit = 1; //Excel 2007+ beh
								axis.MajorUnitScale = axis.BaseUnitScale;
								axis.MinorUnitScale = axis.BaseUnitScale;
							}
							else if(skipValue > 7 && skipValue <= 14)
							{//space for 14 days
								axis.MajorUnit = 14;
								axis.MinorUnit = 7;
								axis.MajorUnitScale = axis.BaseUnitScale;
								axis.MinorUnitScale = axis.BaseUnitScale;
							}
							else if(skipValue > 14 && skipValue <= 30)
							{//space for every month
								axis.MajorUnit = 1;
								axis.MinorUnit = 1; //Excel 2007+ beh
								axis.MajorUnitScale = TimeUnitChart.Months;
								axis.MinorUnitScale = TimeUnitChart.Months;
							}
							else if(skipValue > 30 && skipValue <= 360)
							{
								// The skip is rounded up to whole months; skipValue 75 gives 75/30
								// = 2 remainder 15, so 3 months with minor unit 1.
								axis.MajorUnit = skipValue%30 == 0 ? skipValue/30:skipValue/30 + 1 ;
								// The minor unit is half the major unit, truncated, but never
								// below 1.
								axis.MinorUnit = (int)(axis.MajorUnit/2) == 0? 1:(int)(axis.MajorUnit/2);
								axis.MajorUnitScale = TimeUnitChart.Months;
								axis.MinorUnitScale = TimeUnitChart.Months;
							}
							else
							{
								// For example skipValue 800 gives 800/360 = 2 remainder 80, so a
								// 3-year major unit and a 1-year minor unit.
								axis.MajorUnit = skipValue%360 == 0? skipValue/360:skipValue/360+1;
								axis.MinorUnit = (int)(axis.MajorUnit/2) == 0 ? 1 :(int)(axis.MajorUnit/2);
								axis.MajorUnitScale = TimeUnitChart.Years;
								axis.MinorUnitScale = TimeUnitChart.Years;
							}
						}
						else if(axis.BaseUnitScale == TimeUnitChart.Months)
						{
							// For a Months base unit a skip under 12 stays in months; otherwise it
							// becomes years rounded up, so a skip of 14 gives 2 years.
							if(skipValue < 12)
							{
								axis.MajorUnit = (skipValue); 	//space for composed version
								axis.MinorUnit = (int)(axis.MajorUnit/2) == 0? 1:(int)(axis.MajorUnit/2);
								axis.MajorUnitScale = TimeUnitChart.Months;
								axis.MinorUnitScale = TimeUnitChart.Months;
							}
							else
							{//space for year version
								axis.MajorUnit = skipValue%12 == 0 ? skipValue/12:skipValue/12 + 1;
								axis.MinorUnit = (int)(axis.MajorUnit/2) == 0? 1:(int)(axis.MajorUnit/2);
								axis.MajorUnitScale = TimeUnitChart.Years;
								axis.MinorUnitScale = TimeUnitChart.Years;
							}
						}
						else
						{
							//space for Years
							axis.MajorUnit = skipValue;
							axis.MinorUnit = (int)(axis.MajorUnit/2) == 0? 1:(int)(axis.MajorUnit/2);
							axis.MajorUnitScale = TimeUnitChart.Years;
							axis.MinorUnitScale = TimeUnitChart.Years;
						}
					}
					break;
				}
			}
			else if(axis.IsAutoMajorUnit && ! axis.IsAutoMinorUnit)
			{
				// The label count comes from the fixed minor unit: the number of MinorUnitScale
				// units between the bounds, divided by MinorUnit and passed through ToCeilingInt.
				int number = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2003.GetCellingCountOfbaseUnit(
					axis.MinorUnitScale, maxInt, minInt, axis.Chart.IsDate1904) / axis.MinorUnit));
				if(axis.AxisBetweenCategories || chart.IsDataTableShown)
				{
					count = number + 1;
				}
				else
				{
					count = number ;
					if(count == 0)
						count = 1 ;
				}
                // When everything fits, the major unit simply copies the fixed minor unit and its
                // scale.
                relationGap = 0;
				while(true)
				{
					if(count*(height + relationGap) < width)
					{
						//space for All of labels
						axis.MajorUnitScale = axis.MinorUnitScale;
						axis.MajorUnit = axis.MinorUnit;
					}
					else
					{
						if(autoRotation && !isAutoLabels)
						{
							if(axis.TickLabelsInternal.Rotation == 0)
							{
								axis.TickLabelsInternal.Rotation = 45;
								//reset height
								height = (float)(textSize.Height/Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation)*Math.PI/180));
								continue;
							}
							else if(axis.TickLabelsInternal.Rotation == 45)
							{
								axis.TickLabelsInternal.Rotation = 90;
								height = textSize.Height;
							}
						}
						// Once labels are rotated to a positive angle, their footprint is doubled,
						// so only half as many are placed and slanted labels keep gaps between
						// them.
						if(autoRotation && !isAutoLabels && axis.TickLabelsInternal.Rotation > 0)
						{
							height *= 2;
						}

						//occupy some space
						int skip = (int)(width/(height + relationGap));
						if(skip == 0)
							skip = 1;
						//1 means no skip
						int jump = count%skip == 0? count/skip: count/skip + 1;
						//according to timeunitScale set major unit and minor unit.
						if(axis.BaseUnitScale == TimeUnitChart.Days)
						{
							//space for days
							if(jump <= 2)
							{
								// The scale test compares TimeUnitChart values numerically; when
								// the fixed minor scale is coarser than the base, the major copies
								// the minor so it is never finer.
								if(axis.MinorUnitScale > axis.BaseUnitScale)
								{
									axis.MajorUnitScale = axis.MinorUnitScale;
									axis.MajorUnit = axis.MinorUnit;
								}
								else
								{
									axis.MajorUnitScale = axis.BaseUnitScale;
									axis.MajorUnit = jump;
									// A chosen major unit smaller than the fixed minor unit is
									// raised to the minor unit in the same scale.
									if(axis.MajorUnit < axis.MinorUnit)
									{
										axis.MajorUnit = axis.MinorUnit;
									}
								}
							}
							else if(jump > 2 && jump <= 7)
							{//space for 7 days
								if(axis.MinorUnitScale > axis.BaseUnitScale)
								{
									axis.MajorUnitScale = axis.MinorUnitScale;
									axis.MajorUnit = axis.MinorUnit;
								}
								else
								{
									axis.MajorUnitScale = axis.BaseUnitScale;
									axis.MajorUnit = 7 ;
									if(axis.MajorUnit < axis.MinorUnit)
									{
										axis.MajorUnit = axis.MinorUnit;
									}									
								}
							}
							else if(jump > 7 && jump <= 14)
							{//space for 14 days
								if(axis.MinorUnitScale > axis.BaseUnitScale)
								{
									axis.MajorUnitScale = axis.MinorUnitScale;
									axis.MajorUnit = axis.MinorUnit;
								}
								else
								{
									axis.MajorUnitScale = axis.BaseUnitScale;
									axis.MajorUnit = 14 ;
									if(axis.MajorUnit < axis.MinorUnit)
									{
										axis.MajorUnit = axis.MinorUnit;
									}									
								}
							}
							else if(jump > 14 && jump <= 30)
							{//space for every month
								// When the minor unit counts years, the major copies it; otherwise
								// the major is in months and is raised to MinorUnit only when the
								// minor unit also counts months.
								if(axis.MinorUnitScale == TimeUnitChart.Years)
								{
									axis.MajorUnitScale = axis.MinorUnitScale;
									axis.MajorUnit = axis.MinorUnit;
								}
								else
								{
									axis.MajorUnitScale = TimeUnitChart.Months;
									axis.MajorUnit = 1 ;
									if(axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Months)
									{
										axis.MajorUnit = axis.MinorUnit;
									}									
								}
							}
							else if(jump > 30 && jump <= 360)
							{
								if(axis.MinorUnitScale == TimeUnitChart.Years)
								{
									axis.MajorUnitScale = axis.MinorUnitScale;
									axis.MajorUnit = axis.MinorUnit;
								}
								else
								{
									axis.MajorUnitScale = TimeUnitChart.Months;
									axis.MajorUnit = jump%30 == 0 ? jump/30:jump/30 + 1 ;
									if(axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Months)
									{
										axis.MajorUnit = axis.MinorUnit;
									}
								}
							}
							else
							{
								// Past 360 days the jump becomes years rounded up, raised to
								// MinorUnit only when the minor unit is in years.
								axis.MajorUnit = jump%360 == 0? jump/360:jump/360+1;
								axis.MajorUnitScale = TimeUnitChart.Years;
								if(axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Years)
								{
									axis.MajorUnit = axis.MinorUnit;
								}
							}
						}
						else if(axis.BaseUnitScale == TimeUnitChart.Months)
						{
							if(jump < 12)
							{
								if(axis.MinorUnitScale == TimeUnitChart.Months)
								{
									if(axis.MinorUnit <= jump)
									{
										axis.MajorUnit = jump;
										axis.MajorUnitScale = TimeUnitChart.Months;
									}
									else
									{
										axis.MajorUnit = axis.MinorUnit;
										axis.MajorUnitScale = TimeUnitChart.Months;
									}
								}
								else
								{//axis.MinorUnitScale == TimeUnitChart.Years
									axis.MajorUnit = axis.MinorUnit;
									axis.MajorUnitScale = TimeUnitChart.Years;
								}
							}
							else
							{
								// The jump is rounded up to whole years; a jump of 30 gives 30/12
								// = 2 remainder 6, so 3.
								jump = jump%12 == 0 ? jump/12:jump/12 + 1;
								if(axis.MinorUnitScale == TimeUnitChart.Months)
								{
									axis.MajorUnit = jump;
									axis.MajorUnitScale = TimeUnitChart.Years;
								}
								else
								{//Years
									if(axis.MinorUnit <= jump)
									{//space for year version
										axis.MajorUnit = jump;
										axis.MajorUnitScale = TimeUnitChart.Years;
									}
									else
									{
										axis.MajorUnit = axis.MinorUnit;
										axis.MajorUnitScale = TimeUnitChart.Years;
									}
								}
							}
						}
						else
						{
							//space for Years
							if(axis.MinorUnit <= jump)
							{
								axis.MajorUnit = jump;
							}
							else
							{
								axis.MajorUnit = axis.MinorUnit;
							}
							axis.MajorUnitScale = TimeUnitChart.Years;
						}
					}
					break;	
				}
			}
			else if(!axis.IsAutoMajorUnit && axis.IsAutoMinorUnit)
			{
				//If MajorUnit is set, you can only afford adjust the MinorUnit
				axis.MinorUnit = (int)(axis.MajorUnit/2) == 0? 1:(int)(axis.MajorUnit/2);
				axis.MinorUnitScale = axis.MajorUnitScale;
				if(autoRotation && !isAutoLabels)
				{
					// The label count here comes from the fixed major unit and is used only to
					// decide on rotation.
					int number = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2003.GetCellingCountOfbaseUnit(axis.MajorUnitScale, maxInt, minInt, axis.Chart.IsDate1904) / axis.MajorUnit));
					if(axis.AxisBetweenCategories || chart.IsDataTableShown)
					{
						count = number + 1;
					}
					else
					{
						count = number ;
						if(count == 0)
							count = 1 ;
					}
					// The rotation moves from 0 to 45 and is retested with the new height, and
					// from 45 to 90 ends the loop; any other angle ends it at once.
					while(count*(height + relationGap) > width)
					{
						if(axis.TickLabelsInternal.Rotation == 0)
						{
							axis.TickLabelsInternal.Rotation = 45;
							//reset height
							height = (float)(textSize.Height/Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation)*Math.PI/180));
						}
						else if(axis.TickLabelsInternal.Rotation == 45)
						{
							axis.TickLabelsInternal.Rotation = 90 ;
							break;
						}
						else
						{
							break;
						}
					}
				}
			}
			else
			{
				// With both units fixed the units are left untouched and only the label rotation
				// may change.
				if(autoRotation && !isAutoLabels)
				{//change Rotation
					int number = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2003.GetCellingCountOfbaseUnit(axis.MajorUnitScale, maxInt, minInt, axis.Chart.IsDate1904) / axis.MajorUnit));
					if(axis.AxisBetweenCategories || chart.IsDataTableShown)
					{
						count = number + 1;
					}
					else
					{
						count = number ;
						if(count == 0)
							count = 1 ;
					}
					while(count*(height + relationGap) > width)
					{
						if(axis.TickLabelsInternal.Rotation == 0)
						{
							axis.TickLabelsInternal.Rotation = 45;
							//reset height
							height = (float)(textSize.Height/Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation)*Math.PI/180));
						}
						else if(axis.TickLabelsInternal.Rotation == 45)
						{
							axis.TickLabelsInternal.Rotation = 90 ;
							break;
						}
						else
						{
							break;
						}
					}
				}
			}
		}
		#endregion

		#region GetValueOfScales

		/// <summary>
		/// Each item must be a CategoryLabelRender2003, or the cast throws; the result holds one
		/// converted integer per label in the same order.
		/// </summary>
		internal static ArrayList ConvertObjectToInt(IList list, bool date1904)
		{
			ArrayList arrayList = new ArrayList();
			for(int i=0; i<list.Count; i++)
			{
				int intValue;
				ConvertObjectToInt(((CategoryLabelRender2003)list[i]).LabelValue, date1904, out intValue);
				arrayList.Add(intValue);
			}
			return arrayList;
		}
		#endregion

		#region Log
		/// <summary>
		/// Scale entries are exponents from UtilDrawing.GetLogValue, kept in descending order, and
		/// GetPowerValue turns them back into axis values at the end.
		/// </summary>
		internal static void GetYScalesForLog(AbstractGraphics g, AxisRender2003 axis, 
			double maxValue, double minValue, 
			ArrayList scales, ChartTypeChart chartType, Rectangle rect, 
			bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries)
		{
			double originalMaxValue = maxValue;
			double originalMinValue = minValue;
			ChartRender2003 chart = axis.Chart;
			// An all-zero range becomes 1 to 10 so the logarithmic axis has a span; the local
			// minValue stays 0.
			if(maxValue == minValue && maxValue == 0)
			{
				axis.MaxValue = 10 ;
				maxValue = 10;
				originalMaxValue = 10;
				axis.MinValue = 1;
			}
			
			//Backup for getting true MaxValue and MinValue in UseSeriesValue
			bool oldAxisAutoMin = axis.IsAutoMinimum;
			bool oldAxisAutoMax = axis.IsAutoMaximum;

			//Step Value
			double logValue = 0;
			int direction = 1;
			bool isPercent = firstSeries.IsPercentSeries;
			// Percent series get an upper bound of 100 when the data peaks at exactly 100, and a
			// lower bound of 1 when no value falls below 1, provided those bounds are automatic.
			if (isPercent)
			{
				if (maxValue == 100 && axis.IsAutoMaximum)
				{
					axis.MaxValue = 100;
				}
				if (minValue >= 1 && axis.IsAutoMinimum)
				{
					axis.MinValue = 1;
				}
			}

			double calculateMinValue = 0;
			double calculateMaxValue = 0;
			// This call sets the start and end exponents, the step and the walk direction that
			// GetYScaleForLog uses.
			CalculateMaxMinValueForLog(ref calculateMaxValue, ref calculateMinValue, 
				ref minValue, ref maxValue,
				ref logValue, ref direction, axis, isDisplayAxisSameAsBar);
			GetYScaleForLog(axis, direction, logValue, calculateMinValue, 
				calculateMaxValue, scales, originalMaxValue, originalMinValue, 
				oldAxisAutoMax, oldAxisAutoMin, isPercent);
			// The measured label length is compared against the wall size for 3D charts or the
			// plot rectangle otherwise, taking width or height by orientation.
			int length = GetTickLabelsLengthForLog(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);
			int maxLength;
			if (axis.Chart.Is3DChart() )
			{
				if(isDisplayAxisSameAsBar)
				{
					maxLength = (int)axis.Chart.WallsInternal.Width ;
				}
				else
				{
					maxLength = (int)axis.Chart.WallsInternal.Height;
				}
			}
			else
			{
				if(isDisplayAxisSameAsBar)
				{
					maxLength = rect.Width;
				}
				else
				{
					maxLength = rect.Height;
				}
			}
			// Each pass widens the step by one exponent until labels fit, stopping at three scales
			// or when the step is fixed; exponents 0..6 give 7 entries with step 1, 4 with step 2
			// and 3 with step 3.
			while(axis.IsAutoMajorUnit && scales.Count > 3 && length > maxLength && maxLength != 0)
			{
				logValue ++;
				GetYScaleForLog(axis, direction, logValue, calculateMinValue, calculateMaxValue, 
					scales, originalMaxValue, originalMinValue, oldAxisAutoMax, oldAxisAutoMin, isPercent);
				length = GetTickLabelsLengthForLog(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);
			}

			// With fewer than two scales the axis bounds and units are left as they are.
			if(scales.Count < 2)
			{
				return ;
			}
			//recaculate MinValue and MaxValue, MajorUnit and MinorUnit
			axis.MaxValue = UtilDrawing.GetPowerValue((double)scales[0]) ;
			axis.MinValue = UtilDrawing.GetPowerValue((double)scales[scales.Count-1]) ;
			if(axis.IsAutoMajorUnit)
			{
				axis.MajorUnit = UtilDrawing.GetPowerValue(logValue);
			}
			// An automatic minor unit follows the major unit, so minor ticks coincide with major
			// ticks.
			if(axis.IsAutoMinorUnit)
			{
				axis.MinorUnit = axis.MajorUnit;
			}
		}

		/// <summary>
		/// calculate Max & Min value when transition is logarithm(in not critical condition)
		/// </summary>
		private static void CalculateMaxMinValueForLog(ref double calculateMaxValue, ref double calculateMinValue,
			ref double minValue, ref double maxValue, 
			ref double step, ref int direction, AxisRender2003 axis, bool isDisplayAxisSameAsBar)
		{
			//convert MinorUnitValue and MajorUnitValue
			if(axis.IsAutoMajorUnit==false)
			{
				// A fixed unit whose logarithm is exactly 0 cannot serve as a step, so that unit
				// reverts to automatic.
				if(UtilDrawing.GetLogValue(axis.MajorUnit) == 0)
				{
					axis.IsAutoMajorUnit = true;
				}
			}
			if(axis.IsAutoMinorUnit==false)
			{
				if(UtilDrawing.GetLogValue(axis.MinorUnit) == 0)
				{
					axis.IsAutoMinorUnit = true;
				}
			}

			
			// An automatic major unit means one exponent per tick.
			step = 1;
			if(axis.IsAutoMajorUnit)
			{
				//MinValue or MaxValue is unlimited, so we will calculate MinValue and MaxValue from raw-data. 
				//use graphic value

				double mn = GetMinScaleForLog(minValue);
				double mx= GetMaxScaleForLog(maxValue);
				calculateMinValue = mn;
				calculateMaxValue = mx; 

				//is All unlimited
				if (axis.IsAutoMaximum && axis.IsAutoMinimum)
				{
					direction = 3;
					if (mn >= 0 && mx >= 0)
					{
						axis.MinValue = UtilDrawing.GetPowerValue(0);
						direction = 2;
						calculateMinValue = 0;
					}
					else
					{
						axis.MinValue = UtilDrawing.GetPowerValue(mn);
						direction = 2;
						calculateMinValue = mn;
					}
				}
				////if max limited, calculate min
				else if(!(axis.IsAutoMaximum) && axis.IsAutoMinimum)
				{
					// A fixed maximum makes the walk go downward from the logarithm of MaxValue.
					direction = 1;
					calculateMaxValue = UtilDrawing.GetLogValue(axis.MaxValue);
					maxValue = calculateMaxValue;
				}
				else if (axis.IsAutoMaximum && !(axis.IsAutoMinimum)) //if min limited, calculate max
				{
					// A fixed minimum walks upward from its logarithm; if the data's ceiling lies
					// below it, the top becomes one step above the minimum so at least two entries
					// exist.
					direction = 2;
					calculateMinValue = UtilDrawing.GetLogValue(axis.MinValue);
					if (calculateMaxValue < calculateMinValue)
					{
						calculateMaxValue = calculateMinValue + step;
					}
					minValue = calculateMinValue;
				}
				else   //if all limited
				{
					// With both bounds fixed, the walk runs between the logarithms of the user's
					// bounds.
					direction = 2;
					calculateMinValue = UtilDrawing.GetLogValue(axis.MinValue);
					calculateMaxValue = UtilDrawing.GetLogValue(axis.MaxValue);
					minValue = UtilDrawing.GetLogValue(axis.MinValue);
					maxValue = UtilDrawing.GetLogValue(axis.MaxValue);				
				}
			}
			else  //MajorUnit
			{
				// The step is the logarithm of the fixed major unit; zero or negative results fall
				// back to 1.
				step = UtilDrawing.GetLogValue(axis.MajorUnit);
				if(step <= 0)
				{
					////Atleast 10 to 100 for Log scale
					step = 1;
				}

				// Here the bounds are truncated toward zero, and the top gets one extra step so
				// the data stays below the last tick.
				double mn = (int)(minValue);
				double mx= (int)(maxValue) + step;
				calculateMinValue =  mn;
				calculateMaxValue = mx; 

				//is All unlimited
				if(axis.IsAutoMaximum && axis.IsAutoMinimum)
				{
					direction = 3;
					if (mn >= 0 && mx >= 0)
					{
						axis.MinValue = UtilDrawing.GetPowerValue(0);
						direction = 2;
						calculateMinValue = 0;
					}
					else
					{
						axis.MinValue = UtilDrawing.GetPowerValue(mn);
						direction = 2;
						calculateMinValue = mn;
					}
				}
				//if max limited, calculate min
				else if(!(axis.IsAutoMaximum) && axis.IsAutoMinimum)
				{
					direction = 1;
					calculateMaxValue = UtilDrawing.GetLogValue(axis.MaxValue);
					maxValue = calculateMaxValue;
				}
				else if(axis.IsAutoMaximum && !(axis.IsAutoMinimum))  //if min limited, calculate max
				{
					direction = 2;
					calculateMinValue = UtilDrawing.GetLogValue(axis.MinValue);
					minValue = calculateMinValue;
				}
				else   //if all limited
				{
					direction = 2;
					calculateMinValue = UtilDrawing.GetLogValue(axis.MinValue);
					calculateMaxValue = UtilDrawing.GetLogValue(axis.MaxValue);
					minValue = UtilDrawing.GetLogValue(axis.MinValue);
					maxValue = UtilDrawing.GetLogValue(axis.MaxValue);				
				}
			}
		}

		/// <summary>
		/// set axis.Scales using min, max, standard deviation
		/// </summary>
		private static void GetYScaleForLog(AxisRender2003 axis, int direction, double step, 
			double calculateMinValue, double calculateMaxValue, 
			ArrayList scales, double originalMaxValue, double originalMinValue, 
			bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart)
		{
			//likely case(max min does not close to each other)
			scales.Clear();
			// The downward walk replaces any exponent below a fixed LogMinValue with LogMinValue
			// itself.
			if(direction == 1)
			{
				double temp = calculateMaxValue;
				while(temp >= calculateMinValue ||  UtilDrawing.Reduce2Double(calculateMinValue,temp) < step)
				{
					if(axis.IsAutoMinimum == false && temp < axis.LogMinValue)
					{
						scales.Add(axis.LogMinValue);
					}
					else
					{
						scales.Add(temp);
					}
					temp -= step;
				}
			}
			else if(direction == 2)
			{
				double temp = calculateMinValue;
				// The walk may end up to one step above the maximum: min 0, max 2.5 and step 1
				// give 0, 1, 2, 3, which are then reversed to 3, 2, 1, 0.
				while(temp <= calculateMaxValue || temp < calculateMaxValue + step)
				{
					if(axis.IsAutoMaximum == false && temp > axis.LogMaxValue)
					{
						scales.Add(axis.LogMaxValue);
					}
					else
					{
						scales.Add(temp);
					}
					temp += step;
				}
				scales.Reverse();
			}
			else
			{
				// The mixed case lists 0 and the positive exponents in descending order, then
				// appends -step, -2*step and so on, so the whole list still descends.
				double temp = 0;
				//positive or negtive value,0 included in 
				while(temp <= calculateMaxValue || UtilDrawing.Reduce2Double(temp,calculateMaxValue) < step)
				{
					if(axis.IsAutoMaximum == false && temp > axis.LogMaxValue)
					{
						scales.Add(axis.LogMaxValue);
					}
					else
					{
						scales.Add(temp);
					}
					temp += step;
				}
				scales.Reverse();
				//the negtive part
				temp = -step;
				while(temp >= calculateMinValue || UtilDrawing.Reduce2Double(calculateMinValue,temp) < step)
				{
					if(axis.IsAutoMinimum == false && temp < axis.LogMinValue)
					{
						scales.Add(axis.LogMinValue);
					}
					else
					{
						scales.Add(temp);
					}
					temp -= step;
				}
			}
		}

		/// <summary>
		/// Rounds away from zero: 2.1 gives 3 and -2.1 gives -3.
		/// </summary>
		private static int ToIntForLog(double val)
		{
			if(val >= 0){
				return (int)Math.Ceiling(val);
			}
			else{
				return -(int)Math.Ceiling(-val);
			}
		}


		/// <summary>
		/// The result is the summed label extent along the axis in pixels; 0 when tick labels are
		/// hidden, which ends the widening loop in GetYScalesForLog.
		/// </summary>
		private static int GetTickLabelsLengthForLog(AbstractGraphics g, AxisRender2003 axis, bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries, Rectangle rect)
		{
			if(axis.TickLabelPosition == TickLabelPositionTypeChart.None)
			{
				return 0;
			}

			ChartRender2003 chart = axis.Chart;
			TickLabelsRender2003 TickLabels = axis.TickLabelsInternal;
			// Format and culture come from the first point of the first series; when there is none
			// they stay null and false and linked-source formatting is off.
			ChartPointRender2003 p = firstSeries.PointsInternal.getInternalChartPoint(0) as ChartPointRender2003;
			string Format = p != null ? p.YFormat : null;
			bool ValueIsCulture = p != null ? p.YValueIsCulture : false;
			bool isLinkedSource = false;
			if (TickLabels.LinkedSource && p != null)
			{
				isLinkedSource = true;
			}
			int width = 0;
			//maybe Min!=MinLog or Max!=MaxLog(some changeLog method didn't creat new axis)
			for(int i = 0; i < axis.Scales.Count; i++)
			{
				double scaleValue = UtilDrawing.GetPowerValue((double)axis.Scales[i]);
				// Percent series show each scale value divided by 100 with a "0%" format.
				if (firstSeries.IsPercentSeries)
				{
					scaleValue = scaleValue/100;
					Format = "0%";
				}
				//get Text Format, Maybe General or may-be LinkedSource
				string formatValue = "";
				if (isLinkedSource)
				{
					formatValue = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo
						, scaleValue
						, Format
						, ValueIsCulture
						, chart.IsDate1904);
				}
				else
				{
					formatValue = AxisHelperChart2003.FormatScale(axis, scaleValue);
				}
				
				Size textSize = TextHelperChart2003.GetExactTextBorderSize(chart.Graphics ,
					formatValue, TickLabels.Rotation, TickLabels.Font,
					new Size(rect.Width,rect.Height),
					TextAlignmentTypeChart.Center,
					TextAlignmentTypeChart.Center,
					chart.IsCallByPdf);
				// The extent counts text width on one orientation and text height on the other;
				// end labels count half, less 1 px each, and inner labels full, less 2 px each.
				if(isDisplayAxisSameAsBar)
				{
					//vertical  bar
					if(i == 0 || i == axis.Scales.Count-1)
					{
						width += textSize.Width / 2; 
					}
					else
					{
						width += textSize.Width; 
					}
				}
				else
				{
					//horizontal Bar
					if(i == 0 || i == axis.Scales.Count-1)
					{
						width += textSize.Height / 2;
					}
					else
					{
						width += textSize.Height; 
					}
				}
				// For three labels with text height 14 on a horizontal bar this gives (7-1) +
				// (14-2) + (7-1) = 24.
				if(i == 0 || i == axis.Scales.Count-1)
				{
					width -= 1; //we don't care about the heading and tailing one.
				}
				else
				{
					width -= 2; //because if they are langerous, they will be overlapping, so the last and the heading one will be shortened, but only 1, then we reserved 2px space between labels.
				}
			}

			return (int)(width + 0.5);
		}
		/// <summary>
		/// get the single closest maximum integer, based on source data(Positive or negative)
		/// </summary>
		private static double GetMaxScaleForLog(double val)
		{
			// The result is the ceiling of val: 2.3 gives 3, while -2.5 gives -2.
			bool isPositive = true;
			if (val < 0)
			{
				isPositive = false;
			}
			val = Math.Abs(val);
			if(isPositive)
			{
				double temp = UtilDrawing.ToFloorInt(val);
				if(temp != val)
				{
					temp++;
				}
				return temp;
			}
			else
			{
				double temp = UtilDrawing.ToFloorInt(val);
				return -(temp);
			}
		}

		/// <summary>
		/// get the single closest minimum integer, based on source data(Positive or negative)
		/// </summary>
		private static double GetMinScaleForLog(double val)
		{
			// The result is the floor of val: 2.7 gives 2, while -2.5 gives -3.
			bool isPositive = true;
			if (val < 0)
			{
				isPositive = false;
			}

			val = Math.Abs(val);

			if(isPositive == false)
			{//MinScale of Negative is positive value
				double temp = UtilDrawing.ToFloorInt(val);
				if(temp != val)
				{
					temp++;
				}
				return -(temp);
			}
			else   //if value is positive ,MinScale is positive value as well
			{
				double temp = UtilDrawing.ToFloorInt(val);
				return temp;
			}
		}
		#endregion

		#region SpecialConverstion

		#region Convert 2003(ConvertCategroyLabels) to 2007(our representational form)
		/// <summary>
		/// Any radar series makes the result false before the secondary-axis check; otherwise it is
		/// true when any series plots on the second axis.
		/// </summary>
		private static bool IsHasSecondSeries(ChartRender2003 c)
		{
			for(int j = 0 ; j < c.NSeries.Count ; j++)
			{
				SeriesRender se = c.NSeries[j] ;
				if(se.Type == ChartTypeChart.Radar ||
					se.Type == ChartTypeChart.RadarFilled || 
					se.Type == ChartTypeChart.RadarWithDataMarkers)
				{
					return false ;
				}
			}
			for(int i = 0 ; i < c.NSeries.Count ; i++)
			{
				SeriesRender serie = c.NSeries[i] ;
				if(serie.PlotOnSecondAxis)
				{
					return true ;
				}
			}
			return false ;
		}

		/// <summary>
		/// Applies only to a hidden secondary axis; flags are always copied, and each value only
		/// when its matching auto flag is off.
		/// </summary>
		private static void SetX2SameAsX1(AxisRender x2, AxisRender x1)
		{
			if(x2.IsVisible)
				return ;

			x2.AxisBetweenCategories = x1.AxisBetweenCategories ;
			x2.CategoryType = x1.CategoryType ;
			x2.IsAutoBaseUnitScale = x1.IsAutoBaseUnitScale ;
			if(x1.IsAutoBaseUnitScale == false)
			{
				x2.BaseUnitScale = x1.BaseUnitScale ;
			}
			x2.MajorUnitScale = x1.MajorUnitScale ;
			x2.MinorUnitScale = x1.MinorUnitScale ;
			x2.IsPlotOrderReversed = x1.IsPlotOrderReversed ;
			x2.IsAutoMajorUnit = x1.IsAutoMajorUnit ;
			if(x1.IsAutoMajorUnit == false)
			{
				x2.MajorUnit = x1.MajorUnit ;
			}
			x2.IsAutoMinorUnit = x1.IsAutoMinorUnit ;
			if(x1.IsAutoMinorUnit == false)
			{
				x2.MinorUnit = x1.MinorUnit ;
			}
			x2.IsAutoMaximum = x1.IsAutoMaximum ;
			if(x1.IsAutoMaximum == false)
			{
				x2.MaxValue = x1.MaxValue ;
			}
			x2.IsAutoMinimum = x1.IsAutoMinimum ;
			if(x1.IsAutoMinimum == false)
			{
				x2.MinValue = x1.MinValue ;
			}
		}
		/// <summary>
		/// The current secondary labels are first copied into OriginalCategory2Labels, and only
		/// then is the list cleared and refilled with copies of the primary labels; reversing that
		/// order would lose them.
		/// </summary>
		private static void SetLabel2SameAsLabel1(ChartRender2003 c)
		{
			for(int i = 0 ; i < c.NSeriesInternal.Category2LabelsInternal.Count ; i++)
			{
				CategoryLabelRender old = (CategoryLabelRender)c.NSeriesInternal.Category2LabelsInternal[i] ;
				CategoryLabelRender label = new CategoryLabelRender2003(null,old.LabelValue);//Set Parent null to dismiss dead cycle when calling GetScales
				label.IsCulture = old.IsCulture ;
				label.IsDate = old.IsDate ;
				label.IsNull = old.IsNull ;
				label.SourceFormat = old.SourceFormat ;
				c.NSeriesInternal.OriginalCategory2Labels.Add(label) ;

			}
			c.NSeriesInternal.Category2LabelsInternal.Clear() ;
			for(int i = 0 ; i < c.NSeriesInternal.CategoryLabelsInternal.Count ; i++)
			{
				CategoryLabelRender old = (CategoryLabelRender)c.NSeriesInternal.CategoryLabelsInternal[i] ;
				CategoryLabelRender label = new CategoryLabelRender2003(null,old.LabelValue);//Set Parent null to dismiss dead cycle when calling GetScales
				label.IsCulture = old.IsCulture ;
				label.IsDate = old.IsDate ;
				label.IsNull = old.IsNull ;
				label.SourceFormat = old.SourceFormat ;
				c.NSeriesInternal.Category2LabelsInternal.Add(label) ;
			}
		}
		/// <summary>
		/// Returns null for fewer than two levels; otherwise entry i holds every label at depth i
		/// from the top, with the deepest level left out.
		/// </summary>
		internal static ArrayList[] GetParentCategoryLabelList(System.Collections.Generic.List<CategoryLabelRender> categoryLabels)
		{
			ArrayList[] parentLabelList = null;
			int level = GetLevel(categoryLabels);
			if (level > 1)
			{
				parentLabelList = new ArrayList[level - 1];
				for (int i=0; i<level - 1; i++)
				{
					parentLabelList[i] = new ArrayList();
					GetLevelCategoryLabel(categoryLabels, i, 0, parentLabelList[i]);
				}
			}
			return parentLabelList;
		}

		/// <summary>
		/// Collects the deepest level of the tree; an empty input yields an empty list.
		/// </summary>
		internal static ArrayList GetFirstLevelCategoryLabelList(System.Collections.Generic.List<CategoryLabelRender> categoryLabels)
		{
			ArrayList parentLabelList = null;
			parentLabelList = new ArrayList();
			int level = GetLevel(categoryLabels);
			GetLevelCategoryLabel(categoryLabels, level - 1, 0, parentLabelList);
			return parentLabelList;
		}

		/// <summary>
		/// Gets the category label level.
		/// </summary>
		/// <param name="categoryLabels">The category labels.</param>
		private static int GetLevel(System.Collections.Generic.List<CategoryLabelRender> categoryLabels)
        {
            // Depth is measured only along the first label's chain of first children, so all
            // branches are taken to be equally deep; years, quarters and months give 3.
            if (categoryLabels.Count == 0) return 0;

            var categoryLabel = categoryLabels[0];

            int level = 1;
            while (categoryLabel.Children.Count > 0)
            {
                categoryLabel = categoryLabel.Children[0];
                level++;
            }

            return level;
        }

		/// <summary>
		/// The walk is depth-first and keeps sibling order, adding every label found at
		/// targetLevel, with the top list counted as level 0.
		/// </summary>
		private static void GetLevelCategoryLabel(System.Collections.Generic.List<CategoryLabelRender> categoryLabels, int targetLevel, int seekLevel, ArrayList list )
		{
			if (targetLevel == seekLevel)
			{
				for (int n=0; n<categoryLabels.Count; n++)
				{
                    CategoryLabelRender categoryLabel = categoryLabels[n] as CategoryLabelRender;
					list.Add(categoryLabel);
				}
			}
			else
			{
				for (int i=0; i<categoryLabels.Count; i++)
				{
                    CategoryLabelRender categoryLabel = categoryLabels[i] as CategoryLabelRender;
					//forward
					GetLevelCategoryLabel(categoryLabel.Children, targetLevel, seekLevel + 1, list);
				}

			}
		}
		#endregion

		#endregion
	}
}
