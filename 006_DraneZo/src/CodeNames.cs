/*
 * Converts between PixelFormatInfo.PixelFormat2 values and text names, each name fetched from
 * StringDecoder2.GetString by a numeric key. ToName maps a member to its name and throws for
 * values outside Value0 to Value18. TryParseName and TryParseNameIgnoreCase map a string back to a
 * member. They switch on the string's length, then for most lengths on one character, and only
 * then do a full string comparison. Both parsers signal failure only through their return value,
 * because the out value is then Value0, the same value a successful match on Value0's name gives.
 * The ignore-case parser lowercases its input first and, for several members, compares against
 * different keys than TryParseName.
 */
using System;

static class CodeNames
{
	/// <summary>
	/// For Value0 through Value17 this uses the same keys that TryParseName compares against, so
	/// the two methods agree on those names.
	/// </summary>
	public static string ToName(PixelFormatInfo.PixelFormat2 a)
	{
		switch (a)
		{
		case PixelFormatInfo.PixelFormat2.Value0:
			return StringDecoder2.GetString(1580273738);
		case PixelFormatInfo.PixelFormat2.Value1:
			return StringDecoder2.GetString(1580300899);
		case PixelFormatInfo.PixelFormat2.Value2:
			return StringDecoder2.GetString(1580722396);
		case PixelFormatInfo.PixelFormat2.Value3:
			return StringDecoder2.GetString(1580679174);
		case PixelFormatInfo.PixelFormat2.Value4:
			return StringDecoder2.GetString(1580722214);
		case PixelFormatInfo.PixelFormat2.Value5:
			return StringDecoder2.GetString(1580300919);
		case PixelFormatInfo.PixelFormat2.Value6:
			return StringDecoder2.GetString(1580411725);
		case PixelFormatInfo.PixelFormat2.Value7:
			return StringDecoder2.GetString(1580300801);
		case PixelFormatInfo.PixelFormat2.Value8:
			return StringDecoder2.GetString(1580300819);
		case PixelFormatInfo.PixelFormat2.Value9:
			return StringDecoder2.GetString(1580300832);
		case PixelFormatInfo.PixelFormat2.Value10:
			return StringDecoder2.GetString(1580274463);
		case PixelFormatInfo.PixelFormat2.Value11:
			return StringDecoder2.GetString(1580301004);
		case PixelFormatInfo.PixelFormat2.Value12:
			return StringDecoder2.GetString(1580274477);
		case PixelFormatInfo.PixelFormat2.Value13:
			return StringDecoder2.GetString(1580301017);
		case PixelFormatInfo.PixelFormat2.Value14:
			return StringDecoder2.GetString(1580274216);
		case PixelFormatInfo.PixelFormat2.Value15:
			return StringDecoder2.GetString(1580301031);
		case PixelFormatInfo.PixelFormat2.Value16:
			return StringDecoder2.GetString(1580301047);
		case PixelFormatInfo.PixelFormat2.Value17:
			return StringDecoder2.GetString(1580699529);
		case PixelFormatInfo.PixelFormat2.Value18:
			// Value18 has no name here, so callers get null rather than a string, even though
			// TryParseName accepts a separate key for Value18.
			return null;
		// Reached only by values that match no member, for example an integer cast to PixelFormat2
		// that lies outside Value0 to Value18.
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	/// <summary>
	/// Returns true and sets b only when a exactly matches one member's decoded name, with case
	/// counting. Null, an unlisted length or a failed comparison all end at the shared fallback
	/// below.
	/// </summary>
	public static bool TryParseName(string a, out PixelFormatInfo.PixelFormat2 b)
	{
		if (a != null) {
			// The length is checked first, so a string of an unlisted length is rejected without
			// decoding any name. Lengths with several candidates branch again on one character.
			switch (a.Length) {
				case 6:
					// The probed character only picks which candidate to compare. The full
					// equality test still decides, so a six-character string with a matching third
					// character but other text still fails.
					switch (a[2]) {
						case 'n':
							if (a == StringDecoder2.GetString(1580273738)) {
								b = PixelFormatInfo.PixelFormat2.Value0;
								return true;
							}
							break;
						case 'u':
							if (a == StringDecoder2.GetString(1580722396)) {
								b = PixelFormatInfo.PixelFormat2.Value2;
								return true;
							}
							break;
						case 't':
							if (a == StringDecoder2.GetString(1580722214)) {
								b = PixelFormatInfo.PixelFormat2.Value4;
								return true;
							}
							break;
					}
					break;
				case 5:
					switch (a[0]) {
						case 'w':
							if (a == StringDecoder2.GetString(1580300899)) {
								b = PixelFormatInfo.PixelFormat2.Value1;
								return true;
							}
							break;
						case 't':
							if (a == StringDecoder2.GetString(1580679174)) {
								b = PixelFormatInfo.PixelFormat2.Value3;
								return true;
							}
							break;
					}
					break;
				case 11:
					switch (a[1]) {
						case 'o':
							if (a == StringDecoder2.GetString(1580300919)) {
								b = PixelFormatInfo.PixelFormat2.Value5;
								return true;
							}
							break;
						case 'a':
							if (a == StringDecoder2.GetString(1580300801)) {
								b = PixelFormatInfo.PixelFormat2.Value7;
								return true;
							}
							break;
					}
					break;
				case 4:
					switch (a[0]) {
						case 'w':
							if (a == StringDecoder2.GetString(1580274216)) {
								b = PixelFormatInfo.PixelFormat2.Value14;
								return true;
							}
							break;
						case 'n':
							if (a == StringDecoder2.GetString(1580699529)) {
								b = PixelFormatInfo.PixelFormat2.Value17;
								return true;
							}
							break;
						case 'd':
							if (a == StringDecoder2.GetString(1580411725)) {
								b = PixelFormatInfo.PixelFormat2.Value6;
								return true;
							}
							break;
					}
					break;
				case 10:
					switch (a[0]) {
						case 'w':
							if (a == StringDecoder2.GetString(1580301047)) {
								b = PixelFormatInfo.PixelFormat2.Value16;
								return true;
							}
							break;
						case 'n':
							if (a == StringDecoder2.GetString(1580666726)) {
								b = PixelFormatInfo.PixelFormat2.Value18;
								return true;
							}
							break;
						case 'd':
							if (a == StringDecoder2.GetString(1580274477)) {
								b = PixelFormatInfo.PixelFormat2.Value12;
								return true;
							}
							break;
					}
					break;
				// Lengths with a single candidate skip the character probe and go straight to the
				// full comparison.
				case 8:
					if (a == StringDecoder2.GetString(1580300819)) {
						b = PixelFormatInfo.PixelFormat2.Value8;
						return true;
					}
					break;
				case 13:
					if (a == StringDecoder2.GetString(1580300832)) {
						b = PixelFormatInfo.PixelFormat2.Value9;
						return true;
					}
					break;
				case 7:
					if (a == StringDecoder2.GetString(1580274463)) {
						b = PixelFormatInfo.PixelFormat2.Value10;
						return true;
					}
					break;
				case 12:
					if (a == StringDecoder2.GetString(1580301004)) {
						b = PixelFormatInfo.PixelFormat2.Value11;
						return true;
					}
					break;
				case 15:
					if (a == StringDecoder2.GetString(1580301017)) {
						b = PixelFormatInfo.PixelFormat2.Value13;
						return true;
					}
					break;
				case 9:
					if (a == StringDecoder2.GetString(1580301031)) {
						b = PixelFormatInfo.PixelFormat2.Value15;
						return true;
					}
					break;
			}
		}
		// Every non-match lands here. For example, a three-character input has no length case and
		// returns false with b set to Value0. C# requires b to be assigned on this path.
		b = PixelFormatInfo.PixelFormat2.Value0;
		return false;
	}

	/// <summary>
	/// Uses the same dispatch as TryParseName but on a lowercased copy of a. Input that differs
	/// from a name only in letter case can therefore match, provided the decoded name is itself
	/// lowercase.
	/// </summary>
	public static bool TryParseNameIgnoreCase(string a, out PixelFormatInfo.PixelFormat2 b)
	{
		// ToLower applies the current culture's casing rules, so the lowercased text, and with it
		// whether a name matches, can depend on that culture.
		string text = a.ToLower();
		if (text != null) {
			switch (text.Length) {
				case 6:
					switch (text[2]) {
						case 'n':
							if (text == StringDecoder2.GetString(1580273738)) {
								b = PixelFormatInfo.PixelFormat2.Value0;
								return true;
							}
							break;
						case 'u':
							if (text == StringDecoder2.GetString(1580722396)) {
								b = PixelFormatInfo.PixelFormat2.Value2;
								return true;
							}
							break;
						case 't':
							if (text == StringDecoder2.GetString(1580722214)) {
								b = PixelFormatInfo.PixelFormat2.Value4;
								return true;
							}
							break;
					}
					break;
				case 5:
					switch (text[0]) {
						case 'w':
							if (text == StringDecoder2.GetString(1580300899)) {
								b = PixelFormatInfo.PixelFormat2.Value1;
								return true;
							}
							break;
						case 't':
							if (text == StringDecoder2.GetString(1580679174)) {
								b = PixelFormatInfo.PixelFormat2.Value3;
								return true;
							}
							break;
					}
					break;
				case 11:
					switch (text[1]) {
						case 'o':
							if (text == StringDecoder2.GetString(1580300934)) {
								b = PixelFormatInfo.PixelFormat2.Value5;
								return true;
							}
							break;
						case 'a':
							if (text == StringDecoder2.GetString(1580300944)) {
								b = PixelFormatInfo.PixelFormat2.Value7;
								return true;
							}
							break;
					}
					break;
				case 4:
					switch (text[0]) {
						case 'w':
							if (text == StringDecoder2.GetString(1580274216)) {
								b = PixelFormatInfo.PixelFormat2.Value14;
								return true;
							}
							break;
						case 'n':
							if (text == StringDecoder2.GetString(1580699529)) {
								b = PixelFormatInfo.PixelFormat2.Value17;
								return true;
							}
							break;
						case 'd':
							if (text == StringDecoder2.GetString(1580411725)) {
								b = PixelFormatInfo.PixelFormat2.Value6;
								return true;
							}
							break;
					}
					break;
				case 10:
					switch (text[0]) {
						case 'w':
							if (text == StringDecoder2.GetString(1580287336)) {
								b = PixelFormatInfo.PixelFormat2.Value16;
								return true;
							}
							break;
						case 'n':
							if (text == StringDecoder2.GetString(1580666726)) {
								b = PixelFormatInfo.PixelFormat2.Value18;
								return true;
							}
							break;
						case 'd':
							if (text == StringDecoder2.GetString(1580295789)) {
								b = PixelFormatInfo.PixelFormat2.Value12;
								return true;
							}
							break;
					}
					break;
				case 8:
					if (text == StringDecoder2.GetString(1580300962)) {
						b = PixelFormatInfo.PixelFormat2.Value8;
						return true;
					}
					break;
				case 13:
					if (text == StringDecoder2.GetString(1580300979)) {
						b = PixelFormatInfo.PixelFormat2.Value9;
						return true;
					}
					break;
				case 7:
					if (text == StringDecoder2.GetString(1580296123)) {
						b = PixelFormatInfo.PixelFormat2.Value10;
						return true;
					}
					break;
				case 12:
					if (text == StringDecoder2.GetString(1580287327)) {
						b = PixelFormatInfo.PixelFormat2.Value11;
						return true;
					}
					break;
				case 15:
					if (text == StringDecoder2.GetString(1580287355)) {
						b = PixelFormatInfo.PixelFormat2.Value13;
						return true;
					}
					break;
				case 9:
					if (text == StringDecoder2.GetString(1580287233)) {
						b = PixelFormatInfo.PixelFormat2.Value15;
						return true;
					}
					break;
			}
		}
		// The failure path matches TryParseName: it returns false with b set to Value0.
		b = PixelFormatInfo.PixelFormat2.Value0;
		return false;
	}
}
