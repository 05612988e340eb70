/*
 * Holds one culture-independent NumberFormatInfo built from fixed looked-up separators and
 * symbols. Numbers, booleans, dates and time spans are turned into text with that format or with
 * the invariant culture.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Globalization;
using System.Collections.Concurrent;
using System.Linq;

internal static class InvariantFormatting {
	/// <summary>
	/// Number and currency forms share the same decimal and group separators, and groups are three
	/// digits long; 99 decimal digits is the largest value NumberFormatInfo accepts.
	/// </summary>
	public static readonly NumberFormatInfo Format = new NumberFormatInfo() { CurrencyDecimalSeparator = StringTable5.Lookup(-844757322), CurrencyGroupSeparator = StringTable5.Lookup(-844751033), CurrencyGroupSizes = new int[1] { 3 }, CurrencySymbol = string.Empty, CurrencyDecimalDigits = 99, NumberDecimalSeparator = StringTable5.Lookup(-844757322), NumberGroupSeparator = StringTable5.Lookup(-844751033), NumberGroupSizes = new int[1] { 3 }, NumberDecimalDigits = 99, NaNSymbol = StringTable5.Lookup(-843744505), PositiveInfinitySymbol = StringTable5.Lookup(-845121090), NegativeInfinitySymbol = StringTable5.Lookup(-843744500) };

	public static string ToInvariantString(object a) {
		return Convert.ToString(a, Format);
	}

	public static string ToInvariantString(double a) {
		return a.ToString(StringTable5.Lookup(-844882027), Format);
	}

	public static string ToInvariantString(float a) {
		return a.ToString(StringTable5.Lookup(-844882027), Format);
	}

	/// <summary>
	/// Any value other than a boxed true gets the second text, including values that are not bool
	/// at all; a null argument throws.
	/// </summary>
	public static string ToBoolText(object a) {
		if (a.Equals(true)) {
			return StringTable5.Lookup(-844711448);
		}

		return StringTable5.Lookup(-844729282);
	}

	public static string DateToString(object a) {
		return ((DateTime)a).ToString(StringTable5.Lookup(-844728643), CultureInfo.InvariantCulture);
	}

	public static string TimeSpanToString(object a) {
		return ((TimeSpan)a).ToString();
	}
}
