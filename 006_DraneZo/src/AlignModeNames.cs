/*
 * Converts between the six AlignMode values and their text names, all fetched through
 * StringDecoder2.GetString rather than written as literals. ToName goes from value to name. The
 * two TryParse methods go the other way and follow the usual Try pattern: they return true with
 * the matched mode, or false with the mode set to Auto.
 */
using System;

internal static class AlignModeNames {
	public static string ToName(AlignMode mode) {
		switch(mode) {
		case AlignMode.Auto: {
			return StringDecoder2.GetString(1580714667);
		}
		case AlignMode.Start: {
			return StringDecoder2.GetString(1580288709);
		}
		case AlignMode.Center: {
			return StringDecoder2.GetString(1580288735);
		}
		case AlignMode.End: {
			return StringDecoder2.GetString(1580288749);
		}
		case AlignMode.Justify: {
			return StringDecoder2.GetString(1580288739);
		}
		case AlignMode.Stretch: {
			return StringDecoder2.GetString(1580288758);
		}
		// Any value outside the six named members, such as an integer cast to AlignMode, ends here
		// with an ArgumentException.
		default: {
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
		}
	}
	public static bool TryParseMode(string name, out AlignMode mode) {
		// Comparison uses string ==, so it is ordinal and case-sensitive, and a null name matches
		// nothing and falls through to the false result.
		if(name == StringDecoder2.GetString(1580714667)) {
			mode = AlignMode.Auto;
			return true;
		}
		if(name == StringDecoder2.GetString(1580288709)) {
			mode = AlignMode.Start;
			return true;
		}
		if(name == StringDecoder2.GetString(1580288735)) {
			mode = AlignMode.Center;
			return true;
		}
		if(name == StringDecoder2.GetString(1580288749)) {
			mode = AlignMode.End;
			return true;
		}
		if(name == StringDecoder2.GetString(1580288739)) {
			mode = AlignMode.Justify;
			return true;
		}
		if(name == StringDecoder2.GetString(1580288758)) {
			mode = AlignMode.Stretch;
			return true;
		}
		mode = AlignMode.Auto;
		return false;
	}
	public static bool TryParseModeIgnoreCase(string name, out AlignMode mode) {
		// Lowercases the input with the current culture and compares it against a separate set of
		// decoded strings; a null name throws NullReferenceException here, unlike TryParseMode.
		string lower = name.ToLower();
		if(lower == StringDecoder2.GetString(1580671978)) {
			mode = AlignMode.Auto;
			return true;
		}
		if(lower == StringDecoder2.GetString(1580694045)) {
			mode = AlignMode.Start;
			return true;
		}
		if(lower == StringDecoder2.GetString(1580288640)) {
			mode = AlignMode.Center;
			return true;
		}
		if(lower == StringDecoder2.GetString(1580288662)) {
			mode = AlignMode.End;
			return true;
		}
		if(lower == StringDecoder2.GetString(1580698672)) {
			mode = AlignMode.Justify;
			return true;
		}
		if(lower == StringDecoder2.GetString(1580288676)) {
			mode = AlignMode.Stretch;
			return true;
		}
		mode = AlignMode.Auto;
		return false;
	}
}
