/*
 * Static helpers for character escaping and hex parsing. EscapeChar maps one character to a
 * replacement: a fixed set of printable characters to StringTable strings, control and surrogate
 * characters (and optionally line breaks) to a numeric form from ValueFormatter, and everything
 * else to null. GetEntityCode goes the other way, looking a string up in a lazily built table
 * keyed by the same StringTable entries and returning a code point or -1. IsHexDigit and
 * HexDigitValue accept the same 22 characters, and ToDecimalString formats integers independently
 * of culture.
 */
using System;
using System.Collections.Generic;

internal sealed class EntityCodec
{
	public EntityCodec()
	{
	}
	/// <summary>
	/// Invariant culture keeps culture-specific symbols out of the output, so -42 becomes "-42" on
	/// any machine.
	/// </summary>
	public static string ToDecimalString(int value)
	{
		return value.ToString((IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
	}
	/// <summary>
	/// Accepts exactly 0-9, A-F and a-f; any other character, including full-width digits, returns
	/// false.
	/// </summary>
	public static bool IsHexDigit(char c)
	{
		switch (c)
		{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
			case 'A':
			case 'B':
			case 'C':
			case 'D':
			case 'E':
			case 'F':
			case 'a':
			case 'b':
			case 'c':
			case 'd':
			case 'e':
			case 'f':
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Returns 0 to 15, or -1 for every character IsHexDigit rejects, so callers can test and
	/// convert in one call.
	/// </summary>
	public static int HexDigitValue(char c)
	{
		char digit = c;
		int value;
		switch (digit)
		{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
			{
				// Digits map by offset from '0': '7' is 55, and 55 - 48 = 7.
				value = c - '0';
				break;
			}

			case 'A':
			case 'B':
			case 'C':
			case 'D':
			case 'E':
			case 'F':
			case 'a':
			case 'b':
			case 'c':
			case 'd':
			case 'e':
			case 'f':
			{
				// OR-ing with 0x20 folds uppercase onto lowercase so both cases share one formula:
				// 'B' (0x42) becomes 0x62, and 0x62 - 0x61 + 10 = 11.
				value = (c | '\x20') - 'a' + 10;
				break;
			}

			default:
			{
				// Any other character yields -1, never an exception.
				value = -1;
				break;
			}
		}

		return value;
	}
	/// <summary>
	/// escaped must have at least one element; it is set to true only when the numeric form is
	/// returned and is otherwise left as it was. A null result means this method gives no
	/// replacement for the character.
	/// </summary>
	public static string EscapeChar(char c, bool[] escaped, bool escapeNewLines)
	{
		// Works on one UTF-16 code unit, so a supplementary character arrives as two surrogate
		// halves, each handled on its own.
		int code = (int)c;
		string result;
		// Only characters from 32 to U+D7FF are checked against the named set; in this range
		// anything not listed returns null at once and never reaches the numeric branch.
		if (code >= 32 && code <= '\uD7FF')
		{
			switch (code)
			{
				// Each listed character returns a StringTable string; the same 101 key numbers are
				// the keys of the table GetEntityCode builds.
				case '"': return StringTable.GetString2(-231431388);
				case '&': return StringTable.GetString2(-231438978);
				case '\'': return StringTable.GetString2(-231469901);
				case '<': return StringTable.GetString2(-231431409);
				case '>': return StringTable.GetString2(-231431422);
				case '\u00A0': return StringTable.GetString2(-231470009);
				// From U+00A1 on, case order follows code order and matches table indexes 6 to 100
				// in GetEntityCode.
				case '\u00A1': return StringTable.GetString2(-231303892);
				case '\u00A2': return StringTable.GetString2(-231303902);
				case '\u00A3': return StringTable.GetString2(-231303881);
				case '\u00A4': return StringTable.GetString2(-231303931);
				case '\u00A5': return StringTable.GetString2(-231303916);
				case '\u00A6': return StringTable.GetString2(-231303704);
				case '\u00A7': return StringTable.GetString2(-231303681);
				case '\u00A8': return StringTable.GetString2(-231303732);
				case '\u00A9': return StringTable.GetString2(-231303744);
				case '\u00AA': return StringTable.GetString2(-231303723);
				case '\u00AB': return StringTable.GetString2(-231303766);
				case '\u00AC': return StringTable.GetString2(-231303752);
				case '\u00AD': return StringTable.GetString2(-231303796);
				case '\u00AE': return StringTable.GetString2(-231303808);
				case '\u00AF': return StringTable.GetString2(-231303788);
				case '\u00B0': return StringTable.GetString2(-231304087);
				case '\u00B1': return StringTable.GetString2(-231304067);
				case '\u00B2': return StringTable.GetString2(-231304116);
				case '\u00B3': return StringTable.GetString2(-231304127);
				case '\u00B4': return StringTable.GetString2(-231304106);
				case '\u00B5': return StringTable.GetString2(-231304156);
				case '\u00B6': return StringTable.GetString2(-231304134);
				case '\u00B7': return StringTable.GetString2(-231304177);
				case '\u00B8': return StringTable.GetString2(-231304162);
				case '\u00B9': return StringTable.GetString2(-231303956);
				case '\u00BA': return StringTable.GetString2(-231303967);
				case '\u00BB': return StringTable.GetString2(-231303946);
				case '\u00BC': return StringTable.GetString2(-231303996);
				case '\u00BD': return StringTable.GetString2(-231303973);
				case '\u00BE': return StringTable.GetString2(-231304022);
				case '\u00BF': return StringTable.GetString2(-231304007);
				case '\u00C0': return StringTable.GetString2(-231304056);
				case '\u00C1': return StringTable.GetString2(-231304033);
				case '\u00C2': return StringTable.GetString2(-231304338);
				case '\u00C3': return StringTable.GetString2(-231304324);
				case '\u00C4': return StringTable.GetString2(-231304333);
				case '\u00C5': return StringTable.GetString2(-231304384);
				case '\u00C6': return StringTable.GetString2(-231304362);
				case '\u00C7': return StringTable.GetString2(-231304412);
				case '\u00C8': return StringTable.GetString2(-231304389);
				case '\u00C9': return StringTable.GetString2(-231304438);
				case '\u00CA': return StringTable.GetString2(-231304423);
				case '\u00CB': return StringTable.GetString2(-231304209);
				case '\u00CC': return StringTable.GetString2(-231304196);
				case '\u00CD': return StringTable.GetString2(-231304205);
				case '\u00CE': return StringTable.GetString2(-231304254);
				case '\u00CF': return StringTable.GetString2(-231304240);
				case '\u00D0': return StringTable.GetString2(-231304283);
				case '\u00D1': return StringTable.GetString2(-231304263);
				case '\u00D2': return StringTable.GetString2(-231304312);
				case '\u00D3': return StringTable.GetString2(-231304289);
				case '\u00D4': return StringTable.GetString2(-231304594);
				case '\u00D5': return StringTable.GetString2(-231304580);
				case '\u00D6': return StringTable.GetString2(-231304589);
				case '\u00D7': return StringTable.GetString2(-231304640);
				case '\u00D8': return StringTable.GetString2(-231304618);
				case '\u00D9': return StringTable.GetString2(-231304667);
				case '\u00DA': return StringTable.GetString2(-231304652);
				case '\u00DB': return StringTable.GetString2(-231304693);
				case '\u00DC': return StringTable.GetString2(-231304679);
				case '\u00DD': return StringTable.GetString2(-231304466);
				case '\u00DE': return StringTable.GetString2(-231304451);
				case '\u00DF': return StringTable.GetString2(-231304461);
				case '\u00E0': return StringTable.GetString2(-231304511);
				case '\u00E1': return StringTable.GetString2(-231304496);
				case '\u00E2': return StringTable.GetString2(-231304537);
				case '\u00E3': return StringTable.GetString2(-231304523);
				case '\u00E4': return StringTable.GetString2(-231304572);
				case '\u00E5': return StringTable.GetString2(-231304551);
				case '\u00E6': return StringTable.GetString2(-231304849);
				case '\u00E7': return StringTable.GetString2(-231304835);
				case '\u00E8': return StringTable.GetString2(-231304884);
				case '\u00E9': return StringTable.GetString2(-231304893);
				case '\u00EA': return StringTable.GetString2(-231304878);
				case '\u00EB': return StringTable.GetString2(-231304928);
				case '\u00EC': return StringTable.GetString2(-231304907);
				case '\u00ED': return StringTable.GetString2(-231304956);
				case '\u00EE': return StringTable.GetString2(-231304933);
				case '\u00EF': return StringTable.GetString2(-231304727);
				case '\u00F0': return StringTable.GetString2(-231304706);
				case '\u00F1': return StringTable.GetString2(-231304718);
				case '\u00F2': return StringTable.GetString2(-231304767);
				case '\u00F3': return StringTable.GetString2(-231304752);
				case '\u00F4': return StringTable.GetString2(-231304793);
				case '\u00F5': return StringTable.GetString2(-231304779);
				case '\u00F6': return StringTable.GetString2(-231304828);
				case '\u00F7': return StringTable.GetString2(-231304807);
				case '\u00F8': return StringTable.GetString2(-231305112);
				case '\u00F9': return StringTable.GetString2(-231305089);
				case '\u00FA': return StringTable.GetString2(-231305138);
				case '\u00FB': return StringTable.GetString2(-231305123);
				case '\u00FC': return StringTable.GetString2(-231305133);
				case '\u00FD': return StringTable.GetString2(-231305184);
				case '\u00FE': return StringTable.GetString2(-231305161);
				case '\u00FF': return StringTable.GetString2(-231305211);
				// Printable characters without a named form, such as 'A' or a space, return null
				// and leave escaped untouched.
				default: return null;
			}
		}

		// Characters from U+E000 to U+FFFD also return null; what falls through is below 32,
		// U+D800 to U+DFFF, U+FFFE and U+FFFF.
		if ((code >= 57344 && code <= '\uFFFD') || (code > 65536 && code <= 1114111))
		{
			return null;
		}

		// Line feed and carriage return give null unless escapeNewLines is set; a tab and other
		// controls below 32 are always formatted.
		if (!escapeNewLines)
		{
			char ch = c;
			// Only these two line breaks are special; U+0085 and U+2028 lie in the first range and
			// return null there.
			if (ch == '\n' || ch == '\r')
			{
				return null;
			}
		}

		// Example: a tab (9) reaches here and is formatted from the integer 9; with escapeNewLines
		// true, a line feed (10) is formatted the same way.
		result = ValueFormatter.FormatIntStyleFive(code);
		// Tells the caller a numeric form was produced; only index 0 is written.
		escaped[0] = true;
		return result;
	}
	/// <summary>
	/// Returns the code point for a known string, or -1 for null or an unknown string. Matching
	/// uses the dictionary's default comparer, so it is ordinal and case-sensitive.
	/// </summary>
	public static int GetEntityCode(string name)
	{
		string key;
		if ((key = name) != null)
		{
			// Built on the first call with a non-null name and cached in LookupTables.abmi for
			// later calls; a null name returns before it is built.
			if (LookupTables.abmi == null)
			{
				// Capacity 101 matches the entries added below, indexes 0 to 100, so the
				// dictionary does not grow while it fills.
				Dictionary<string, int> table = new Dictionary<string, int>(101);
				// Index 0 holds the key EscapeChar returns for the double quote, 1 for the
				// apostrophe, 2 for the ampersand, 3 and 4 for the angle brackets.
				table.Add(StringTable.GetString2(-231431388), 0);
				table.Add(StringTable.GetString2(-231469901), 1);
				table.Add(StringTable.GetString2(-231438978), 2);
				table.Add(StringTable.GetString2(-231431409), 3);
				table.Add(StringTable.GetString2(-231431422), 4);
				table.Add(StringTable.GetString2(-231470009), 5);
				// From here index n holds the key EscapeChar returns for U+00A1 + (n - 6), in the
				// same order as its cases.
				table.Add(StringTable.GetString2(-231303892), 6);
				table.Add(StringTable.GetString2(-231303902), 7);
				table.Add(StringTable.GetString2(-231303881), 8);
				table.Add(StringTable.GetString2(-231303931), 9);
				table.Add(StringTable.GetString2(-231303916), 10);
				table.Add(StringTable.GetString2(-231303704), 11);
				table.Add(StringTable.GetString2(-231303681), 12);
				table.Add(StringTable.GetString2(-231303732), 13);
				table.Add(StringTable.GetString2(-231303744), 14);
				table.Add(StringTable.GetString2(-231303723), 15);
				table.Add(StringTable.GetString2(-231303766), 16);
				table.Add(StringTable.GetString2(-231303752), 17);
				table.Add(StringTable.GetString2(-231303796), 18);
				table.Add(StringTable.GetString2(-231303808), 19);
				table.Add(StringTable.GetString2(-231303788), 20);
				table.Add(StringTable.GetString2(-231304087), 21);
				table.Add(StringTable.GetString2(-231304067), 22);
				table.Add(StringTable.GetString2(-231304116), 23);
				table.Add(StringTable.GetString2(-231304127), 24);
				table.Add(StringTable.GetString2(-231304106), 25);
				table.Add(StringTable.GetString2(-231304156), 26);
				table.Add(StringTable.GetString2(-231304134), 27);
				table.Add(StringTable.GetString2(-231304177), 28);
				table.Add(StringTable.GetString2(-231304162), 29);
				table.Add(StringTable.GetString2(-231303956), 30);
				table.Add(StringTable.GetString2(-231303967), 31);
				table.Add(StringTable.GetString2(-231303946), 32);
				table.Add(StringTable.GetString2(-231303996), 33);
				table.Add(StringTable.GetString2(-231303973), 34);
				table.Add(StringTable.GetString2(-231304022), 35);
				table.Add(StringTable.GetString2(-231304007), 36);
				table.Add(StringTable.GetString2(-231304056), 37);
				table.Add(StringTable.GetString2(-231304033), 38);
				table.Add(StringTable.GetString2(-231304338), 39);
				table.Add(StringTable.GetString2(-231304324), 40);
				table.Add(StringTable.GetString2(-231304333), 41);
				table.Add(StringTable.GetString2(-231304384), 42);
				table.Add(StringTable.GetString2(-231304362), 43);
				table.Add(StringTable.GetString2(-231304412), 44);
				table.Add(StringTable.GetString2(-231304389), 45);
				table.Add(StringTable.GetString2(-231304438), 46);
				table.Add(StringTable.GetString2(-231304423), 47);
				table.Add(StringTable.GetString2(-231304209), 48);
				table.Add(StringTable.GetString2(-231304196), 49);
				table.Add(StringTable.GetString2(-231304205), 50);
				table.Add(StringTable.GetString2(-231304254), 51);
				table.Add(StringTable.GetString2(-231304240), 52);
				table.Add(StringTable.GetString2(-231304283), 53);
				table.Add(StringTable.GetString2(-231304263), 54);
				table.Add(StringTable.GetString2(-231304312), 55);
				table.Add(StringTable.GetString2(-231304289), 56);
				table.Add(StringTable.GetString2(-231304594), 57);
				table.Add(StringTable.GetString2(-231304580), 58);
				table.Add(StringTable.GetString2(-231304589), 59);
				table.Add(StringTable.GetString2(-231304640), 60);
				table.Add(StringTable.GetString2(-231304618), 61);
				table.Add(StringTable.GetString2(-231304667), 62);
				table.Add(StringTable.GetString2(-231304652), 63);
				table.Add(StringTable.GetString2(-231304693), 64);
				table.Add(StringTable.GetString2(-231304679), 65);
				table.Add(StringTable.GetString2(-231304466), 66);
				table.Add(StringTable.GetString2(-231304451), 67);
				table.Add(StringTable.GetString2(-231304461), 68);
				table.Add(StringTable.GetString2(-231304511), 69);
				table.Add(StringTable.GetString2(-231304496), 70);
				table.Add(StringTable.GetString2(-231304537), 71);
				table.Add(StringTable.GetString2(-231304523), 72);
				table.Add(StringTable.GetString2(-231304572), 73);
				table.Add(StringTable.GetString2(-231304551), 74);
				table.Add(StringTable.GetString2(-231304849), 75);
				table.Add(StringTable.GetString2(-231304835), 76);
				table.Add(StringTable.GetString2(-231304884), 77);
				table.Add(StringTable.GetString2(-231304893), 78);
				table.Add(StringTable.GetString2(-231304878), 79);
				table.Add(StringTable.GetString2(-231304928), 80);
				table.Add(StringTable.GetString2(-231304907), 81);
				table.Add(StringTable.GetString2(-231304956), 82);
				table.Add(StringTable.GetString2(-231304933), 83);
				table.Add(StringTable.GetString2(-231304727), 84);
				table.Add(StringTable.GetString2(-231304706), 85);
				table.Add(StringTable.GetString2(-231304718), 86);
				table.Add(StringTable.GetString2(-231304767), 87);
				table.Add(StringTable.GetString2(-231304752), 88);
				table.Add(StringTable.GetString2(-231304793), 89);
				table.Add(StringTable.GetString2(-231304779), 90);
				table.Add(StringTable.GetString2(-231304828), 91);
				table.Add(StringTable.GetString2(-231304807), 92);
				table.Add(StringTable.GetString2(-231305112), 93);
				table.Add(StringTable.GetString2(-231305089), 94);
				table.Add(StringTable.GetString2(-231305138), 95);
				table.Add(StringTable.GetString2(-231305123), 96);
				table.Add(StringTable.GetString2(-231305133), 97);
				table.Add(StringTable.GetString2(-231305184), 98);
				table.Add(StringTable.GetString2(-231305161), 99);
				table.Add(StringTable.GetString2(-231305211), 100);
				// Assigned only after every entry is added, so later calls see the full table.
				LookupTables.abmi = table;
			}

			// Receives the position stored with the matching key, not a code point.
			int index;
			// TryGetValue avoids an exception for unknown strings; a miss falls through to the -1
			// return.
			if (LookupTables.abmi.TryGetValue(key, out index))
			{
				// Indexes 0 to 4 give 34, 39, 38, 60 and 62; from index 6 on the result is index +
				// 155, so index 6 gives 161.
				switch (index)
				{
					case 0: return 34;
					case 1: return 39;
					case 2: return 38;
					case 3: return 60;
					case 4: return 62;
					case 5: return 32;
					case 6: return 161;
					case 7: return 162;
					case 8: return 163;
					case 9: return 164;
					case 10: return 165;
					case 11: return 166;
					case 12: return 167;
					case 13: return 168;
					case 14: return 169;
					case 15: return 170;
					case 16: return 171;
					case 17: return 172;
					case 18: return 173;
					case 19: return 174;
					case 20: return 175;
					case 21: return 176;
					case 22: return 177;
					case 23: return 178;
					case 24: return 179;
					case 25: return 180;
					case 26: return 181;
					case 27: return 182;
					case 28: return 183;
					case 29: return 184;
					case 30: return 185;
					case 31: return 186;
					case 32: return 187;
					case 33: return 188;
					case 34: return 189;
					case 35: return 190;
					case 36: return 191;
					case 37: return 192;
					case 38: return 193;
					case 39: return 194;
					case 40: return 195;
					case 41: return 196;
					case 42: return 197;
					case 43: return 198;
					case 44: return 199;
					case 45: return 200;
					case 46: return 201;
					case 47: return 202;
					case 48: return 203;
					case 49: return 204;
					case 50: return 205;
					case 51: return 206;
					case 52: return 207;
					case 53: return 208;
					case 54: return 209;
					case 55: return 210;
					case 56: return 211;
					case 57: return 212;
					case 58: return 213;
					case 59: return 214;
					case 60: return 215;
					case 61: return 216;
					case 62: return 217;
					case 63: return 218;
					case 64: return 219;
					case 65: return 220;
					case 66: return 221;
					case 67: return 222;
					case 68: return 223;
					case 69: return 224;
					case 70: return 225;
					case 71: return 226;
					case 72: return 227;
					case 73: return 228;
					case 74: return 229;
					case 75: return 230;
					case 76: return 231;
					case 77: return 232;
					case 78: return 233;
					case 79: return 234;
					case 80: return 235;
					case 81: return 236;
					case 82: return 237;
					case 83: return 238;
					case 84: return 239;
					case 85: return 240;
					case 86: return 241;
					case 87: return 242;
					case 88: return 243;
					case 89: return 244;
					case 90: return 245;
					case 91: return 246;
					case 92: return 247;
					case 93: return 248;
					case 94: return 249;
					case 95: return 250;
					case 96: return 251;
					case 97: return 252;
					case 98: return 253;
					case 99: return 254;
					// Index 100, the last key, gives 255, the top of the Latin-1 range.
					case 100: return 255;
				}
			}
		}

		// Reached for a null name or a string not in the table.
		return -1;
	}
	/// <summary>
	/// Returns its argument unchanged, including null.
	/// </summary>
	public static string Identity(string value)
	{
		return value;
	}
}
