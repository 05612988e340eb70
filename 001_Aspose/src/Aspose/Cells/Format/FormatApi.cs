using System;
using System.Text;
using System.Drawing;
namespace Aspose.Cells.Format
{
	/// <summary>
	/// Date time field type, used to specifying the sections in date time format.
	/// </summary>
	[Aspose.Cells.Internal.Porting.CXXEnumOperator("And")]
	[Aspose.Cells.Internal.Porting.CXXEnumOperator("Or")]
	internal enum DateTimeFieldType
	{
		/// <summary>
		/// No field.
		/// </summary>
		None = 0,
		/// <summary>
		/// Date time field type of year format section is "yyyy";
		/// </summary>
		Year = 1,
		/// <summary>
		/// Date time field type of month long format section is "mmmm";
		/// </summary>
		MonthLong = 1 << 1,
		/// <summary>
		/// Date time field type of month short format section is "mmm";
		/// </summary>
		MonthShort = 1 << 2,
		/// <summary>
		/// Date time field type of month digit format section is "mm" or "m";
		/// </summary>
		MonthDigit = 1 << 3,
		/// <summary>
		/// Date time field type of day format section is "dd" or "d";
		/// </summary>
		Day = 1 << 4,
		/// <summary>
		/// Date time field type of hour format section is "hh" or "h";
		/// </summary>
		Hour = 1 << 5,
		/// <summary>
		/// Date time field type of minute format section is "nn" or "n";
		/// </summary>
		Minute = 1 << 6,
		/// <summary>
		/// Date time field type of second format section is "ss" or "s";
		/// </summary>
		Second = 1 << 7,
		/// <summary>
		/// Date time field type of am/pm format section is "AM/PM" or "am/pm" etc;
		/// </summary>
		AmPm = 1 << 8,
		/// <summary>
		/// Date time field type of Japanese, Korean and Chinese Era format section is "ggg",  "ggge" etc;
		/// </summary>
		G = 1 << 9,
		/// <summary>
		/// Date time field type of week day format section is "dddd", "ddd" etc;
		/// </summary>
		WeekDay = 1 << 10,
		/// <summary>
		/// Composite date time field type of month text format sections, which consing of MonthLong and MonthShort.
		/// </summary>
		MonthText = MonthLong | MonthShort,
		/// <summary>
		/// Composite date time field type of month format section, which consing of MonthLong, Month Short and MonthDigit.
		/// </summary>
		Month = MonthLong | MonthShort | MonthDigit,
		/// <summary>
		/// Composite date time field type of date format section, which consing of Month, Day, Year and G.
		/// </summary>
		Date = Month | Day | Year | G,
		/// <summary>
		/// Composite date time field type of time (hour, minute, second) format section, which consing of Hour, Minute and Second.
		/// </summary>
		Time = Hour | Minute | Second
	}
	[Aspose.Cells.Internal.Porting.CXXCovariantInterface]
	internal interface ICellsFormatter
	{
		/// <summary>
		/// The three overloads add, in turn, a TypeCode and then a NumberPatternType to the same
		/// options and value.
		/// </summary>
		FormattedInfo Format(FormatOptions options, object value);
		FormattedInfo Format(FormatOptions options, System.TypeCode vt, object value);
		FormattedInfo Format(FormatOptions options, System.TypeCode vt, object value, NumberPatternType npt);
		NumberPatternType NumberPatternType
		{
			get;
		}
		NumberCategoryType NumberCategoryType
		{
			get;
		}
		CellsFormatterParams FormatterParams
		{
			get;
		}
		bool OnFormatRelInfoChanged(FormatRelInfo relInfo);
	}
	internal interface IDigitsCalculator
	{
		int GetMaxDigits(string append, bool negative);
		int GetMaxCount(string append, char c);
		int GetMaxCount(string append, string extend);
		bool IsDisplayable(string content);
		int GetDisplayable(char[] cs);
		bool IsPrintView
		{
			get;
		}
	}
	internal interface IIndexedColorProvider
	{
		Color GetColor(int index);
	}
	/// <summary>
	/// Each check reads cs from startPos; only the percent and currency checks take reversed, so
	/// only those symbols can be sought in either direction.
	/// </summary>
	internal interface IParseTokenInspector
	{
		int CheckNumberDecimalSeparator(char[] cs, int startPos);
		int CheckNumberGroupSeparator(char[] cs, int startPos);
		int CheckPercentSymbol(char[] cs, int startPos, bool reversed);
		int CheckCurrencySymbol(char[] cs, int startPos, bool reversed);
		int CheckDateSeparator(char[] cs, int startPos);
		int CheckTimeSeparator(char[] cs, int startPos);
		ParsedDateTimeField CheckDateTimeField(char[] cs, int startPos);
		ParsedDateTimeField CheckDateTimeFieldSuffix(char[] cs,int startPos, int value);
		/// <summary>
		/// CheckAm and CheckPm also receive a StringBuilder, so besides returning an int they can
		/// write to the caller's format text.
		/// </summary>
		int CheckAm(char[] cs, int startPos, System.Text.StringBuilder formatBuffer);
		int CheckPm(char[] cs, int startPos, System.Text.StringBuilder formatBuffer);
		int CheckTextMonth(char[] cs, int startPos);
	}
	/// <summary>
	/// Values start at 2, so 0 and 1 name no order. Only mdy, dmy and ymd match MDY, DMY and YMD in
	/// TextFieldDataType; ydm, myd and dym are 5, 6 and 7 here against 7, 5 and 6 there, so casting
	/// between the two enums mixes them up.
	/// </summary>
	internal enum YMDOrder
	{
		mdy = 2,
		dmy = 3,
		ymd = 4,
		ydm = 5,
		myd = 6,
		dym = 7,
	}
}
