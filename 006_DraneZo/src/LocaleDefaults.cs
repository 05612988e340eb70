/*
 * Holds shared text defaults: the platform line terminator, one culture's date format, and a text
 * encoding looked up by name.
 */
using System;
using System.Globalization;
using System.Text;

internal static class LocaleDefaults
{
	public static readonly string LineTerminator = Environment.NewLine;
	public static readonly DateTimeFormatInfo DateFormat = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).DateTimeFormat;
	public static Encoding TextEncoding = Encoding.GetEncoding(StringTable5.Lookup(-844781688));

}
