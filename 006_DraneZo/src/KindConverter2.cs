/*
 * Converts StyleKind values to fixed looked-up texts and back. One parser needs an exact match and
 * the other lowercases its input first; both report failure by returning false with Primary.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal static class KindConverter2 {
	public static string KindToText(StyleKind a) {
		switch (a) {
			case StyleKind.Primary:
				return StringTable5.Lookup(-844729480);
			case StyleKind.Secondary:
				return StringTable5.Lookup(-844729486);
			case StyleKind.Tertiary:
				return StringTable5.Lookup(-844736165);
			// Unspecified yields null here, while the parsers recognise Unspecified through a
			// different looked-up text from the three kinds above.
			case StyleKind.Unspecified:
				return null;
			// Any other enum value throws ArgumentException.
			default:
				throw new ArgumentException(StringTable5.Lookup(-845015779));
		}
	}

	public static bool TryParseKind(string a, out StyleKind b) {
		if (a == StringTable5.Lookup(-844729480)) {
			b = StyleKind.Primary;
			return true;
		}

		if (a == StringTable5.Lookup(-844729486)) {
			b = StyleKind.Secondary;
			return true;
		}

		if (a == StringTable5.Lookup(-844736165)) {
			b = StyleKind.Tertiary;
			return true;
		}

		if (a == StringTable5.Lookup(-844714411)) {
			b = StyleKind.Unspecified;
			return true;
		}

		// Failure still assigns Primary, so callers must check the return value before using the
		// output.
		b = StyleKind.Primary;
		return false;
	}

	public static bool TryParseKindIgnoreCase(string a, out StyleKind b) {
		// ToLower uses the current culture, and a null input throws before any comparison is made.
		string text = a.ToLower();
		if (text == StringTable5.Lookup(-844729480)) {
			b = StyleKind.Primary;
			return true;
		}

		if (text == StringTable5.Lookup(-844729486)) {
			b = StyleKind.Secondary;
			return true;
		}

		if (text == StringTable5.Lookup(-844736165)) {
			b = StyleKind.Tertiary;
			return true;
		}

		if (text == StringTable5.Lookup(-844714411)) {
			b = StyleKind.Unspecified;
			return true;
		}

		b = StyleKind.Primary;
		return false;
	}
}
