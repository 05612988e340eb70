/*
 * Static helpers for comparing and shifting DateTime values, parsing dates with a culture,
 * escaping quote characters, and turning a date string into a DateTime plus a culture pattern.
 */
using System;
using System.Globalization;
using System.Text;

sealed class DateTimeHelper
{
    public DateTimeHelper()
	{
	}


	internal static bool IsGreaterOrEqual(DateTime left, DateTime right)
	{
		return left >= right;
	}


	internal static bool IsGreater(DateTime left, DateTime right)
	{
		return left > right;
	}


	internal static bool IsLessOrEqual(DateTime left, DateTime right)
	{
		return left <= right;
	}


	internal static bool IsLess(DateTime left, DateTime right)
	{
		return left < right;
	}


    internal static TimeSpan Subtract(DateTime left, DateTime right)
	{
		return left - right;
	}


	internal static DateTime AddTime(DateTime date, TimeSpan span)
	{
		return date + span;
	}


	internal static DateTime ParseDateCulture(string text, CultureInfo culture)
	{
		return DateTime.Parse(text, culture);
	}


	internal static DateTime ParseDateCultureExact(string text, CultureInfo culture)
	{
		return DateTime.Parse(text, culture);
	}


	internal static bool IsDate(object value)
	{
		return value is DateTime;
	}


	/// <summary>
	/// Anything that is not a boxed DateTime, null included, yields DateTime.MinValue.
	/// </summary>
	internal static DateTime AsDate(object value)
	{
		if (value is DateTime) {
			return (DateTime)value;
		}
		return DateTime.MinValue;
	}


	internal static string GetFormatString()
	{
		return "txt";
	}


	/// <summary>
	/// Single and double quotes get a leading backslash; every other character is appended
	/// unchanged.
	/// </summary>
	internal static void AppendEscapedChar(StringBuilder builder, char value)
	{
		switch (value) {
			case '\'':
				builder.Append('\\');
				builder.Append(value);
				return;
			case '"':
				builder.Append('\\');
				builder.Append(value);
				return;
			default:
				builder.Append(value);
				return;
		}
	}


	/// <summary>
	/// values[0] must hold a string; any cast or parse exception is swallowed and reported as
	/// false. Dates before year 1900 are rejected without touching values.
	/// </summary>
	internal static bool TryNormalizeDate(object[] values, CultureInfo culture)
	{
		try
		{
			string text = (string)values[0];
			DateTime dateTime = DateTime.Parse(text, culture);
			if(dateTime.Year < 1900){
				return false;
			}
			values[0] = dateTime;
			// A pattern is chosen only when none is set: "3/4/2020 10:30" (space and colon) gets
			// short date, quoted space, short time; "March 4, 2020" gets the long date; "10:30"
			// the short time; others the short date. A space or colon at position 0 does not
			// count.
			if (values[1] == null && culture != null) {
				if (text.IndexOf(' ') > 0) {
					if (text.IndexOf(':') > 0) {
						values[1] = culture.DateTimeFormat.ShortDatePattern + "' '" + culture.DateTimeFormat.ShortTimePattern;
					} else {
						values[1] = culture.DateTimeFormat.LongDatePattern;
					}
				} else if (text.IndexOf(':') > 0) {
					values[1] = culture.DateTimeFormat.ShortTimePattern;
				} else {
					values[1] = culture.DateTimeFormat.ShortDatePattern;
				}
			}
			return true;
		}
		catch
		{
		}
		return false;
	}
}
