/*
 * Converts timeline and pivot values between enums, indexes, numeric codes and stored strings, and
 * finds the worksheet that a sheet copy state refers to. Each conversion is a static switch with
 * its inverse beside it: level types and indexes 0 to 3, period types and codes 36 to 42, period
 * types and strings, and timeline styles and names. The string parsers test length and one
 * character before a full string comparison. Unknown periods throw CellsException, while unknown
 * styles fall back to Custom and unknown levels fall back to Day.
 */
using System;
using System.Globalization;

using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Settings;
using Aspose.Cells.Timelines;

internal sealed class TimelineConverters
{
	internal static Worksheet FindMatchingWorksheet(SheetCopyState state)
	{
		// GetEntries()[0] needs at least one entry, and only the first entry's bcuy is matched.
		string bcuy = state.GetEntries()[0].bcuy;
		// Returns the first worksheet, in collection order, for which cizy() is true and cixz
		// holds a non-null value under bcuy, or null when none does.
		foreach (Worksheet item in state.GetWorksheets())
		{
			if (item.cizy() && item.cixz[bcuy] != null)
			{
				return item;
			}
		}
		return null;
	}

	internal static string GetLevelText(TimelineLevelType levelType, PivotGlobalizationSettings settings)
	{
		switch (levelType)
		{
		case TimelineLevelType.Year:
			return settings.GetTextOfYears();
		case TimelineLevelType.Quarter:
			return settings.GetTextOfQuarters();
		case TimelineLevelType.Month:
			return settings.GetTextOfMonths();
		// Any level other than Year, Quarter or Month, including values outside the named members,
		// gets the day text.
		default:
			return settings.GetTextOfDays();
		}
	}

	internal static int MonthsToQuarters(int months)
	{
		// Rounds up to whole quarters: 1 to 3 months give 1, 4 gives 2, 12 gives 4, and 0 gives 0.
		return (months + 2) / 3;
	}

	internal static bool IsFilterSupported(PivotFilterType filterType)
	{
		int typeCode = (int)filterType;
		// Type codes 15 and 16 and Unknown are rejected; every other value, including ones with no
		// named member, is accepted.
		if (typeCode == 15 || typeCode == 16 || filterType == PivotFilterType.Unknown)
		{
			return false;
		}
		return true;
	}

	internal static string FormatDate(DateTime dateTime)
	{
		// InvariantCulture keeps the output the same whatever the current thread's culture is.
		return dateTime.ToString(StringTable.xjd(-301118837), CultureInfo.InvariantCulture);
	}

	internal static TimelineLevelType TimelineLevelFromIndex(int index)
	{
		switch (index)
		{
		case 0:
			return TimelineLevelType.Year;
		case 1:
			return TimelineLevelType.Quarter;
		case 2:
			return TimelineLevelType.Month;
		// Any index other than 0, 1 or 2, negatives included, maps to Day. TimelineLevelToIndex
		// maps Day and unnamed values to 3, so indexes 0 to 3 round-trip.
		default:
			return TimelineLevelType.Day;
		}
	}

	internal static int TimelineLevelToIndex(TimelineLevelType levelType)
	{
		switch (levelType)
		{
		case TimelineLevelType.Year:
			return 0;
		case TimelineLevelType.Quarter:
			return 1;
		case TimelineLevelType.Month:
			return 2;
		default:
			return 3;
		}
	}

	internal static string PeriodTypeToText(PeriodType periodType)
	{
		switch (periodType)
		{
		case PeriodType.First:
			return StringTable.xjd(-301956275);
		case PeriodType.Second:
			return StringTable.xjd(-301956944);
		case PeriodType.Third:
			return StringTable.xjd(-301956960);
		case PeriodType.Fourth:
			return StringTable.xjd(-301956971);
		case PeriodType.Fifth:
			return StringTable.xjd(-301956870);
		case PeriodType.Sixth:
			return StringTable.xjd(-301956894);
		case PeriodType.Seventh:
			return StringTable.xjd(-301956920);
		default:
			// Unknown values throw instead of falling back, with the same message ParsePeriodType
			// uses.
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301957077));
		}
	}

	internal static PeriodType ParsePeriodType(string text)
	{
		if (text != null)
		{
			// The length switch, and for length 12 the character at index 11, only narrow the
			// candidates; the == comparison, which is ordinal and case-sensitive, decides the
			// match. Null or any other text falls through to the throw.
			switch (text.Length)
			{
			case 12:
				switch (text[11])
				{
				case '1':
					if (text == StringTable.xjd(-301956960))
					{
						return PeriodType.Third;
					}
					break;
				case '2':
					if (text == StringTable.xjd(-301956971))
					{
						return PeriodType.Fourth;
					}
					break;
				}
				break;
			case 14:
				if (text == StringTable.xjd(-301956275))
				{
					return PeriodType.First;
				}
				break;
			case 9:
				if (text == StringTable.xjd(-301956944))
				{
					return PeriodType.Second;
				}
				break;
			case 17:
				if (text == StringTable.xjd(-301956870))
				{
					return PeriodType.Fifth;
				}
				break;
			case 19:
				if (text == StringTable.xjd(-301956894))
				{
					return PeriodType.Sixth;
				}
				break;
			case 22:
				if (text == StringTable.xjd(-301956920))
				{
					return PeriodType.Seventh;
				}
				break;
			}
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301957077));
	}

	internal static PeriodType PeriodTypeFromCode(int code)
	{
		// Codes run in order from 36 for First to 42 for Seventh, so Fifth is 36 + 4 = 40.
		// PeriodTypeToCode is the exact inverse, and both throw on anything else.
		switch (code)
		{
		case 36:
			return PeriodType.First;
		case 37:
			return PeriodType.Second;
		case 38:
			return PeriodType.Third;
		case 39:
			return PeriodType.Fourth;
		case 40:
			return PeriodType.Fifth;
		case 41:
			return PeriodType.Sixth;
		case 42:
			return PeriodType.Seventh;
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
		}
	}

	internal static int PeriodTypeToCode(PeriodType periodType)
	{
		switch (periodType)
		{
		case PeriodType.First:
			return 36;
		case PeriodType.Second:
			return 37;
		case PeriodType.Third:
			return 38;
		case PeriodType.Fourth:
			return 39;
		case PeriodType.Fifth:
			return 40;
		case PeriodType.Sixth:
			return 41;
		case PeriodType.Seventh:
			return 42;
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
		}
	}

	internal static string TimelineStyleName(TimelineStyle style)
	{
		switch (style)
		{
		case TimelineStyle.TimelineStyleLight1:
			return StringTable.xjd(-301090116);
		case TimelineStyle.TimelineStyleLight2:
			return StringTable.xjd(-301956411);
		case TimelineStyle.TimelineStyleLight3:
			return StringTable.xjd(-301956575);
		case TimelineStyle.TimelineStyleLight4:
			return StringTable.xjd(-301956595);
		case TimelineStyle.TimelineStyleLight5:
			return StringTable.xjd(-301956503);
		case TimelineStyle.TimelineStyleLight6:
			return StringTable.xjd(-301956523);
		case TimelineStyle.TimelineStyleDark1:
			return StringTable.xjd(-301956175);
		case TimelineStyle.TimelineStyleDark2:
			return StringTable.xjd(-301956194);
		case TimelineStyle.TimelineStyleDark3:
			return StringTable.xjd(-301956101);
		case TimelineStyle.TimelineStyleDark4:
			return StringTable.xjd(-301956128);
		case TimelineStyle.TimelineStyleDark5:
			return StringTable.xjd(-301956147);
		case TimelineStyle.TimelineStyleDark6:
			return StringTable.xjd(-301956310);
		default:
			// Custom and any unlisted value get this name instead of an exception.
			return StringTable.xjd(-301179925);
		}
	}

	internal static TimelineStyle ParseTimelineStyle(string styleName)
	{
		if (styleName != null)
		{
			int length = styleName.Length;
			// Length 21 selects the Light candidates and length 20 the Dark ones, with the final
			// digit picking one name to compare in full.
			if (length == 21)
			{
				switch (styleName[20])
				{
				case '1':
					if (styleName == StringTable.xjd(-301090116))
					{
						return TimelineStyle.TimelineStyleLight1;
					}
					break;
				case '2':
					if (styleName == StringTable.xjd(-301956411))
					{
						return TimelineStyle.TimelineStyleLight2;
					}
					break;
				case '3':
					if (styleName == StringTable.xjd(-301956575))
					{
						return TimelineStyle.TimelineStyleLight3;
					}
					break;
				case '4':
					if (styleName == StringTable.xjd(-301956595))
					{
						return TimelineStyle.TimelineStyleLight4;
					}
					break;
				case '5':
					if (styleName == StringTable.xjd(-301956503))
					{
						return TimelineStyle.TimelineStyleLight5;
					}
					break;
				case '6':
					if (styleName == StringTable.xjd(-301956523))
					{
						return TimelineStyle.TimelineStyleLight6;
					}
					break;
				}
			}
			else if (length == 20)
			{
				switch (styleName[19])
				{
				case '1':
					if (styleName == StringTable.xjd(-301956175))
					{
						return TimelineStyle.TimelineStyleDark1;
					}
					break;
				case '2':
					if (styleName == StringTable.xjd(-301956194))
					{
						return TimelineStyle.TimelineStyleDark2;
					}
					break;
				case '3':
					if (styleName == StringTable.xjd(-301956101))
					{
						return TimelineStyle.TimelineStyleDark3;
					}
					break;
				case '4':
					if (styleName == StringTable.xjd(-301956128))
					{
						return TimelineStyle.TimelineStyleDark4;
					}
					break;
				case '5':
					if (styleName == StringTable.xjd(-301956147))
					{
						return TimelineStyle.TimelineStyleDark5;
					}
					break;
				case '6':
					if (styleName == StringTable.xjd(-301956310))
					{
						return TimelineStyle.TimelineStyleDark6;
					}
					break;
				}
			}
		}
		// Null and unmatched names end here and give Custom, not an error, unlike ParsePeriodType.
		return TimelineStyle.Custom;
	}
}
