/*
 * Computes the layout of a timeline: its size, table-element styles, the data-range label, range
 * and bar positions, and one CellStyleSet per period slot in Items. The constructor runs
 * Initialize, which sets styles and labels and then calls the first Build; that Build turns the
 * visible and data date ranges into item counts and pixel positions, and the second Build steps
 * period by period from timeline.ciip to create the items. The level in timeline.ciin picks the
 * period unit for counting and items, while the label text switches on timeline.ciio.
 */
using System;
using System.Collections;
using System.Text;

using Aspose.Cells;
using Aspose.Cells.Timelines;
using Aspose.Cells.Tables;
using Aspose.Cells.Settings;

internal sealed class TimelineLayout
{
	internal Style WholeTableStyle;
	internal float Width;
	internal float Height;
	internal float BorderWidth;

	internal Style HeaderRowStyle;
	internal String FirstLabel;

	internal Style FirstPeriodStyle;
	internal String LastLabel;

	internal Style SecondPeriodStyle;

	internal ArrayList Items = new ArrayList ();

	internal float LeftMargin;
	internal float TopMargin;
	internal float Gap;

	internal bool ShowRange;
	internal float RangeStart;
	internal float RangeLength;
	
	internal float RangeEnd;
	internal float BarWidth;
	internal float BarOffset;
	internal float BarEnd;
	 
	internal TimelineLayout(Timeline timeline)
	{
		Initialize (timeline, timeline.Shape.ceja().cjet().Settings.GlobalizationSettings.PivotSettings);
	}

	internal String Caption;

	internal void Initialize(Timeline timeline, PivotGlobalizationSettings pgs)
	{
		Width = timeline.ciiu.Width;
		Height = timeline.ciiu.Height;

		BorderWidth = 1.500000f;

		//Tablestyle
		CellStyleFormat tl = timeline.ciiw();
		WholeTableStyle = tl[TableStyleElementType.WholeTable];

		Caption = timeline.Caption;

		HeaderRowStyle = tl[TableStyleElementType.HeaderRow];

		// Describes the data range timeline.ciit.bbgs.tzl; when it is null, GetDescription returns
		// the all-periods text from pgs and reads no dates.
		FirstLabel = GetDescription (timeline.ciit.bbgs.tzl, timeline, pgs);

		FirstPeriodStyle = tl.bgln(PeriodType.SelectionLabel);

		LastLabel = TimelineConverters.GetLevelText (timeline.ciin, pgs);

		SecondPeriodStyle = tl.bgln(PeriodType.TimeLevel);

		Build (timeline, tl, pgs);
	}

	private String GetDescription(DateRange range, Timeline timeline, PivotGlobalizationSettings pgs)
	{
		if (range == null)
			return pgs.GetTextOfAllPeriods ();

		StringBuilder builder = new StringBuilder();

		int startYear = range.yif.Year;
		int endYear = range.yig.Year;

		int startMonth = range.yif.Month;
		int endMonth = range.yig.Month;

		int startDay = range.yif.Day;
		int endDay = range.yig.Day;

		// Each level writes both ends at its own granularity and drops repeated parts when both
		// share a year; at Year level 2019 to 2021 gives "2019 - 2021", while 2020 to 2020 gives
		// just "2020".
		switch (timeline.ciio)
		{
			case TimelineLevelType.Year:
				builder.Append(NumberFormatter.aped(startYear));
				if (endYear > startYear)
				{ 
					builder.Append(" - ");
					builder.Append(NumberFormatter.aped(endYear));
				}
				break;
			case TimelineLevelType.Quarter:
				{
					int q1 = TimelineConverters.MonthsToQuarters(startMonth);
					int q2 = TimelineConverters.MonthsToQuarters(endMonth);

					// Across years both ends get prefix, quarter and year; within one year the
					// year is written once, so quarters 2 to 3 of 2021 give prefix 2 - prefix 3
					// 2021, and equal quarters give prefix 2 2021.
					if (endYear > startYear)
					{
						builder.Append(StringTable.xjd(-301290592) + NumberFormatter.aped(q1));
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(startYear));
						builder.Append(" - ");
						builder.Append(StringTable.xjd(-301290592) + NumberFormatter.aped(q2));
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(endYear));
					}
					else
					{
						builder.Append(StringTable.xjd(-301290592) + NumberFormatter.aped(TimelineConverters.MonthsToQuarters(startMonth)));
						if (q1 == q2)
						{
							builder.Append(" ");
							builder.Append(NumberFormatter.aped(startYear));
						}
						else
						{
							builder.Append(" - ");
							builder.Append(StringTable.xjd(-301290592) + NumberFormatter.aped(q2));
							builder.Append(" ");
							builder.Append(NumberFormatter.aped(endYear));
						}
					}
					break;
				}
			case TimelineLevelType.Month:
				if (endYear > startYear)
				{
					builder.Append(pgs.GetShortTextOf12Months()[startMonth - 1]);
					builder.Append(" ");
					builder.Append(NumberFormatter.aped(startYear));
					builder.Append(" - ");
					builder.Append(pgs.GetShortTextOf12Months()[endMonth - 1]);
					builder.Append(" ");
					builder.Append(NumberFormatter.aped(endYear));
				}
				else
				{
					builder.Append(pgs.GetShortTextOf12Months()[startMonth - 1]);
					// Within one year, March to June 2021 reads "Mar - Jun 2021" using the
					// locale's short names from the 12-entry array (index month - 1), and a single
					// month gives "Mar 2021".
					if (startMonth == endMonth)
					{
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(startYear));
					}
					else
					{
						builder.Append(" - ");
						builder.Append(pgs.GetShortTextOf12Months()[endMonth - 1]);
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(endYear));
					}
				}
				break;
			case TimelineLevelType.Day:
				if (endYear > startYear)
				{ 
					builder.Append(pgs.GetShortTextOf12Months()[startMonth - 1]);
					builder.Append(" ");
					builder.Append(NumberFormatter.aped(startDay));
					builder.Append("日");
					builder.Append(NumberFormatter.aped(startYear));
					builder.Append(" - ");
					builder.Append(pgs.GetShortTextOf12Months()[endMonth - 1]);
					builder.Append(" ");
					builder.Append(NumberFormatter.aped(endDay));
					builder.Append("日");
					builder.Append(NumberFormatter.aped(endYear));
				}
				else
				{
					builder.Append(pgs.GetShortTextOf12Months()[startMonth - 1]);
					// Within one month only the days form the span, so days 3 to 9 of March 2021
					// give "Mar 3 - 9 2021".
					if (startMonth == endMonth)
					{
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(startDay));
						builder.Append(" - ");
						builder.Append(NumberFormatter.aped(endDay));
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(startYear));
					}
					else
					{ 
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(startDay));
						builder.Append(" - ");
						builder.Append(pgs.GetShortTextOf12Months()[endMonth - 1]);
						builder.Append(" ");
						builder.Append(NumberFormatter.aped(endDay));
						builder.Append("日");
						builder.Append(NumberFormatter.aped(endYear));
					}
				}
				break;
		}

		return builder.ToString ();
	}

	private void Build (Timeline timeline, CellStyleFormat tl, PivotGlobalizationSettings pgs)
	{
		int itemCount;
		DateRange dataRange = timeline.ciit.bbgs.tzl;
		DateRange visibleRange = timeline.ciit.bbgs.tzm;

		// itemCount is the number of periods in the visible range tzm and is the divisor for every
		// proportion below.
		itemCount = CalcItemCount(visibleRange.yif, visibleRange.yig, timeline.ciin);

		LeftMargin = 15;
		TopMargin = 8;
		Gap = 5;

		// Usable width is the integer part of Width minus 12 and both side margins; Width 300.7
		// gives 300 - 12 - 30 = 258.
		float w = (float)((int)Width-12 - LeftMargin * 2);

		int itemWidth;
		int showCount;
		int suggestheight;

		itemWidth = GetItemWidth(timeline, pgs);
		// CalcShowCount gets the width before the margins are removed; it returns the number of
		// period slots in suggestheight and the leftover pixels in showCount.
		CalcShowCount (timeline, pgs, (int)Width-12, itemWidth, out suggestheight, out showCount);

		// The range marker is used only when fewer slots fit than there are periods and
		// timeline.ciim is set; with w 258 and 6 slots for 24 months, RangeStart is 64.5, and a
		// ciip three months after the visible start gives startoffset 4 and RangeEnd 43.
		if (suggestheight < itemCount && timeline.ciim)
		{
			ShowRange = true;
			RangeStart = w*suggestheight / itemCount;
			RangeLength = 15;
			int startoffset = CalcItemCount(visibleRange.yif, timeline.ciip, timeline.ciin);
			RangeEnd = w*startoffset / itemCount;			//start offset
		}
		else
		{
			ShowRange = false;
		}

		// BarWidth is the data range's share of w; 6 data months out of 24 visible gives 258 * 6 /
		// 24 = 64.5, and with no data range the bar spans all of w.
		int refDataItemCount;

		//  item width
		if (dataRange != null)
			refDataItemCount = CalcItemCount(dataRange.yif, dataRange.yig, timeline.ciin);
		else
			refDataItemCount = itemCount;

		BarOffset = 7;
		//* the width of the colored range
		BarWidth = w *refDataItemCount / itemCount;

		// refSelOffset counts periods from the visible start through the data start and BarEnd
		// scales it by w / itemCount; without a data range it equals itemCount, so BarEnd equals
		// w.
		int refSelOffset;
		if (dataRange != null)
			refSelOffset = CalcItemCount(visibleRange.yif, dataRange.yif, timeline.ciin);
		else
			refSelOffset = itemCount;

		BarEnd = w * refSelOffset / itemCount;

		// Clamping stops the item loop from making more items than the visible range holds; 6
		// slots over 4 periods builds 4 items.
		if (suggestheight > itemCount)
		{
			suggestheight = itemCount;
		}

		Build (timeline, pgs, tl, dataRange, suggestheight, showCount, itemWidth);
	}

	private void Build(Timeline timeline, PivotGlobalizationSettings pgs, CellStyleFormat tl, DateRange dataRange, int suggestheight, int showCount, int itemWidth)
	{
		int year;
		int month;
		int q;
		int day;

		CellStyleSet item;

		// Items start at timeline.ciip, not at the visible range start, and each step advances its
		// unit and carries into the next.
		DateTime start = timeline.ciip;

		year = start.Year;
		month = start.Month;
		q = TimelineConverters.MonthsToQuarters(month);
		day = start.Day;

		for (int i = 0; i < suggestheight; i++)
		{
			item = new CellStyleSet ();
			switch (timeline.ciin)
			{
				case TimelineLevelType.Year:
					BuildYearLevel (timeline, pgs, tl, dataRange, year, item);
					year++;
					break;
				case TimelineLevelType.Quarter:
					BuildQuarterLevel (timeline, pgs, tl, dataRange, year, q, i, item);
					q++;
					if (q > 4)
					{
						q = 1;
						year++;
					}
					break;
				case TimelineLevelType.Month:
					BuildMonthLevel (timeline, pgs, tl, dataRange, year, month, i, item, itemWidth);

					month++;
					if (month > 12)
					{
						month = 1;
						year++;
					}
					break;
				case TimelineLevelType.Day:
					BuildDayLevel (timeline, pgs, tl, dataRange, year, month, day, i, item);

					day++;
					// DaysInMonth uses the month before it is advanced, so 31 January rolls to 1
					// February, and 31 December passes through month 13 to January of the next
					// year.
					int daycount = DateTime.DaysInMonth (year, month);
					if (day > daycount)
					{
						day = 1;
						month++;
					}
					if (month > 12)
					{
						month = 1;
						year++;
					}
					break;
				default:
					throw new CellsException (ExceptionType.InvalidData, "TODO: Added timeline level description!");
			}

			//Fix the width of the last
			if (i == suggestheight-1 && showCount>1)
			{
				item.SecondIndex = showCount;
			}

			Items.Add (item);
		}
	}

	private void BuildYearLevel (Timeline timeline, PivotGlobalizationSettings pgs, CellStyleFormat tl, DateRange dataRange, int year, CellStyleSet item)
	{
		// Year items get only a right label; index 52 matches the Year width in GetItemWidth, as
		// 33, itemWidth and 29 do for the other levels.
		item.RightText = EnumStringConverter.adba(year);
		item.bsze = tl.bgln(PeriodType.PeriodLabel2);
		item.FirstIndex = 17;
		item.SecondIndex = 52;

		if (dataRange == null || IsDataInYear (dataRange, year))
		{
			item.HeaderStyle = tl.bgln (PeriodType.SelectedTimeBlock);
		}
		else
		{
			item.HeaderStyle = tl.bgln (PeriodType.UnselectedTimeBlock);
		}
	}

	private void BuildQuarterLevel (Timeline timeline, PivotGlobalizationSettings pgs, CellStyleFormat tl, DateRange dataRange, int year, int q, int i, CellStyleSet item)
	{
		// The left label goes on the first item and on each first quarter, so a year heading
		// appears once per year group.
		if (i == 0 || q == 1)
		{
			item.LeftText = EnumStringConverter.adba(year);
			item.LeftStyle = tl.bgln(PeriodType.PeriodLabel1);
		}

		item.RightText = StringTable.xjd(-301290592) + NumberFormatter.aped(q);
		item.bsze = tl.bgln(PeriodType.PeriodLabel2);
		item.FirstIndex = 17;
		item.SecondIndex = 33;

		if (dataRange == null || IsDataInQuarter (dataRange, year, q))
		{
			item.HeaderStyle = tl.bgln (PeriodType.SelectedTimeBlock);
		}
		else
		{
			item.HeaderStyle = tl.bgln (PeriodType.UnselectedTimeBlock);
		}
	}

	private void BuildMonthLevel(Timeline timeline, PivotGlobalizationSettings pgs, CellStyleFormat tl, DateRange dataRange, int year, int month, int i, CellStyleSet item, int itemWidth)
	{
		if (i == 0 || month == 1)
		{
			item.LeftText = NumberFormatter.aped(year);
			item.LeftStyle = tl.bgln(PeriodType.PeriodLabel1);
		}

		item.RightText = pgs.GetShortTextOf12Months()[month - 1];
		item.bsze = tl.bgln(PeriodType.PeriodLabel2);
		item.FirstIndex = 17;
		item.SecondIndex = itemWidth;

		// A first month that starts after the 1st gets a negative ratio of start day to month
		// length; starting on the 15th of a 30-day month gives -0.5.
		if (i == 0 && timeline.ciip.Day != 1)
		{
			DateTime sd = timeline.ciip;
			double t = DateTime.DaysInMonth(year, month);
			item.Ratio = ((-sd.Day) / t);
		}

		if (dataRange == null || IsDataInMonth(dataRange, year, month))
		{
			item.HeaderStyle = tl.bgln(PeriodType.SelectedTimeBlock);
		}
		else
		{
			item.HeaderStyle = tl.bgln(PeriodType.UnselectedTimeBlock);
		}
	}

	private void BuildDayLevel(Timeline timeline, PivotGlobalizationSettings pgs, CellStyleFormat tl, DateRange dataRange, int year, int month, int day, int i, CellStyleSet item)
	{
		// The left label joins month name, a string-table separator and year, and appears on the
		// first item and on each first day of a month.
		if (i == 0 || day == 1)
		{
			item.LeftText = pgs.GetShortTextOf12Months()[month - 1] + StringTable.xjd(-301352415) + NumberFormatter.aped(year);
			item.LeftStyle = tl.bgln(PeriodType.PeriodLabel1);
		}

		item.RightText = EnumStringConverter.adba(day);
		item.bsze = tl.bgln(PeriodType.PeriodLabel2);
		item.FirstIndex = 17;
		item.SecondIndex = 29;

		if (dataRange == null || IsDataInDay(dataRange, year, month, day))
		{
			item.HeaderStyle = tl.bgln(PeriodType.SelectedTimeBlock);
		}
		else
		{
			item.HeaderStyle = tl.bgln(PeriodType.UnselectedTimeBlock);
		}
	}

	private int CalcItemCount(DateTime start, DateTime end, TimelineLevelType type)
	{
		switch (type)
		{
			case TimelineLevelType.Year:
				// Year, Quarter and Month counts include both ends, so 2020 to 2022 gives 3.
				return end.Year - start.Year + 1;

			case TimelineLevelType.Quarter:
				{
					int x = TimelineConverters.MonthsToQuarters(start.Month);
					int y = TimelineConverters.MonthsToQuarters(end.Month);

					int count = 0;
					// Across years the count is the quarters to the first year's end, the whole
					// middle years and the quarters into the last year; Q2 2020 to Q1 2022 gives 1
					// + 5 - 2 + 4 = 8.
					if (end.Year == start.Year)
						count = y - x + 1;
					else
						count = y + 5 - x + (end.Year - start.Year - 1) * 4;
					return count;
				}

			case TimelineLevelType.Month:
				{
					int x = start.Month;
					int y = end.Month;

					int count = 0;
					// March 2020 to February 2022 gives 2 + 12 + 1 - 3 + 12 = 24 months.
					if (end.Year == start.Year)
						count = y - x + 1;
					else
						count = y + 12 + 1 - x + (end.Year - start.Year - 1) * 12;
					return count;
				}

			case TimelineLevelType.Day:
				// Day level returns whole days between the two times with the fraction dropped, so
				// 1 January to 10 January at midnight gives 9.
				return (int)((TimeSpan)(end - start)).TotalDays;

			// Any level besides the four listed throws CellsException of type InvalidData.
			default:
				throw new CellsException(ExceptionType.InvalidData, "TODO: Added timeline level description!");
		}
	}

	private bool IsDataInYear (DateRange range, int year)
	{
		int start = range.yif.Year;
		int end = range.yig.Year;

		if (year < start || year > end)
		{
			return false;
		}

		return true;
	}

	private bool IsDataInQuarter (DateRange range, int year, int q)
	{
		int start = range.yif.Year;
		int end = range.yig.Year;

		int startq = TimelineConverters.MonthsToQuarters (range.yif.Month);
		int endq = TimelineConverters.MonthsToQuarters (range.yig.Month);

		// Middle years match any quarter, a one-year range needs the quarter inside both bounds,
		// the first year needs q >= startq and the last q <= endq; Q3 2020 to Q1 2022 accepts all
		// of 2021, 2020 from Q3, and only Q1 of 2022.
		if (year > start && year < end)
		{
			return true;
		}
		else if (start == end && year == start && q >= startq && q <= endq)
		{
			return true;
		}
		else if (year == start && year < end && q >= startq)
		{
			return true;
		}
		else if (year == end && year > start && q <= endq)
		{
			return true;
		}

		return false;
	}

	private bool IsDataInMonth(DateRange range, int year, int month)
	{
		int start = range.yif.Year;
		int end = range.yig.Year;

		int startq = range.yif.Month;
		int endq = range.yig.Month;

		if (year > start && year < end)
		{
			return true;
		}
		else if (start == end && year == start && month >= startq && month <= endq)
		{
			return true;
		}
		else if (year == start && year < end && month >= startq)
		{
			return true;
		}
		else if (year == end && year > start && month <= endq)
		{
			return true;
		}

		return false;
	}

	private bool IsDataInDay(DateRange range, int year, int month, int day)
	{
		DateTime time = new DateTime (year, month, day);

		// The day is taken at midnight and compared with both range bounds inclusively.
		if (time >= range.yif && time <= range.yig)
			return true;

		return false;
	}

	private int GetItemWidth(Timeline timeline, PivotGlobalizationSettings pgs)
	{
		switch (timeline.ciin)
		{
			case TimelineLevelType.Year:
				return 52;
			case TimelineLevelType.Quarter:
				return 33;
			case TimelineLevelType.Month:
				// Month slots are 34 wide when the first short month name has fewer than 3
				// characters, otherwise 49; unlisted levels fall back to 29.
				if (pgs.GetShortTextOf12Months()[0].Length < 3)
					return 34;
				else
					return 49;
			case TimelineLevelType.Day:
				return 29;
			default:
				return 29;
		}
	}

	/// <summary>
	/// Splits the width h into slots for the level, using itemHeight only at Month level, and adds
	/// a slot when pixels remain; Year with h 288 gives 5 full slots and 28 pixels, so count 6 and
	/// showCount 28.
	/// </summary>
	private void CalcShowCount(Timeline timeline, PivotGlobalizationSettings pgs, int h, int itemHeight, out int count, out int showCount)
	{
		switch (timeline.ciin)
		{
			case TimelineLevelType.Year:
				count = h / 52;
				showCount = h % 52;
				break;

			case TimelineLevelType.Quarter:
				count = h / 33;
				showCount = h % 33;
				break;
			case TimelineLevelType.Month:
				count = 0;
				// Month level reserves an extra slot when timeline.ciip is not on the 1st,
				// matching the partial first month from BuildMonthLevel.
				if (timeline.ciip.Day != 1)
				{
					count = 1;
				}

				count = count + h / itemHeight;
				showCount = h % itemHeight;
				break;
			case TimelineLevelType.Day:
				count = h / 29;
				showCount = h % 29;
				break;
			default:
				throw new CellsException (ExceptionType.InvalidData, "TODO: Added timeline level description!");
		}

		if (showCount > 0)
		{
			count = count + 1;
		}
	}
}
