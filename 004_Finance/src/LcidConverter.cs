/*
 * Converts between numeric language identifiers, string codes and the ContextMode enum, and sorts
 * identifiers into language groups. IsEnglishLanguage, IsEastAsianLanguage and
 * IsSamePrimaryLanguage work on the number alone. GetLanguageTag turns a number into a string from
 * StringTable2.fmp. LookupLcid goes the other way, comparing language, country and variant strings
 * against keys from the same table, and several keys are shared by both methods. GetLcid feeds a
 * CultureInfo name into LookupLcid, GetCulture builds a CultureInfo from a number, and ToLcid and
 * ToLanguageId map ContextMode values to and from identifiers. The class has no fields and every
 * method except the empty constructor is static, so calls need no particular order.
 */
#pragma warning disable 1591

using System;
using System.Globalization;
using System.Runtime.CompilerServices;

/// <summary>
/// Contains various helper methods.
/// </summary>
internal sealed class LcidConverter {
	#region 

	/// <summary>
	/// The public constructor does nothing. Every other member is static, so an instance carries no
	/// data and no method here needs one.
	/// </summary>
	public LcidConverter()
	{
	}
	#endregion 


	#region 

	/// <summary>
	/// Checks whether the language identifier denotes an English language.
	/// </summary>
	public static bool IsEnglishLanguage(int codePage)
	{
		// The test is an exact match on the whole value. It accepts the one-byte value 0x09 and
		// the full identifiers listed below, all of which have 0x09 as their low byte. Any other
		// value returns false, even one with that low byte. For example, 0x4009, which ToLcid
		// returns for ContextMode.India, is not in the list.
		switch (codePage)
		{
			// 0x09 is the only one-byte entry. Every other case masks to 0x09 under
			// IsSamePrimaryLanguage, so that method pairs each of them with this one.
			case 0x09: // EnglishStandard
			case 0x0409: // English (United States)
			case 0x0809: // English (United Kingdom)
			case 0x0C09: // English (Australia)
			case 0x1009: // English (Canada)
			case 0x1409: // English (New Zealand)
			case 0x1809: // English (Ireland)
			case 0x1C09: // English (South Africa)
			case 0x2009: // English (Jamaica)
			case 0x2409: // English (Caribbean)
			case 0x2809: // English (Belize)
			case 0x2C09: // English (Trinidad)
			case 0x3009: // English (Zimbabwe)
			case 0x3409: // English (Philippines)
					return true;
			default:
					return false;
		}
	}

	/// <summary>
	/// Checks whether the language identifier denotes a Chinese, Japanese or Korean language.
	/// </summary>
	public static bool IsEastAsianLanguage(int codePage)
	{
		// As in IsEnglishLanguage, the list mixes one-byte values (0x04, 0x11, 0x12) with full
		// identifiers, and matching is exact. An identifier whose low byte is 0x04, 0x11 or 0x12
		// but which is not listed here returns false.
		switch (codePage)
		{
			case 0x04: // Chinese (Simplified)
			case 0x11: // Japanese
			case 0x12: // Korean
			case 0x0404: // Chinese (Traditional, Taiwan)
			case 0x0411: // Japanese (Japan)
			case 0x0412: // Korean (Korea)
			case 0x0804: // Chinese (Simplified, PRC)
			case 0x0C04: // Chinese (Hong Kong SAR, PRC)
			case 0x1004: // Chinese (Singapore)
			case 0x1404: // Chinese (Macao SAR)
			case 0x7C04: // Chinese (Traditional)
				return true;
			default:
				return false;
		}
	}
	#endregion 

	/// <summary>
	/// Checks whether two language identifiers share the same primary language.
	/// </summary>
	public static bool IsSamePrimaryLanguage(short a, short b)
	{
		// Only the low eight bits of each value are compared; the high byte is ignored. Example:
		// 0x0409 and 0x0809 both mask to 0x09, so the result is true. 1027 is 0x0403, which masks
		// to 0x03, so it also matches the one-byte value 3 that LookupLcid can return for a
		// language alone.
		return ((a & 0xFF) == (b & 0xFF));
	}

	/// <summary>
	/// Gets the language tag for the given language identifier;
	/// null when unknown.
	/// </summary>
	public static string GetLanguageTag(short id)
	{
		// Matching is exact. Values with no case, such as 0, negatives, 23, 40 or 1034, fall
		// through to the null return. Cases up to 101 are one-byte values and cases from 1025 up
		// are full identifiers. Each case passes its own key to fmp.
		switch (id)
		{
			// Several one-byte cases use the same fmp key that LookupLcid compares a lowercased
			// language against. Here 1 uses 1901558205, and LookupLcid's language step returns
			// 0x0001 for that same key.
			case 1: return StringTable2.fmp(1901558205);
			case 2: return StringTable2.fmp(1901557838);
			case 3: return StringTable2.fmp(1901557861);
			case 4: return StringTable2.fmp(1901455081);
			case 5: return StringTable2.fmp(1901553637);
			case 6: return StringTable2.fmp(1901553560);
			case 7: return StringTable2.fmp(1901553115);
			case 8: return StringTable2.fmp(1901553054);
			case 9: return StringTable2.fmp(1901553479);
			case 10: return StringTable2.fmp(1901552426);
			case 11: return StringTable2.fmp(1901553323);
			// Key 1901553246 is also the language LookupLcid tests in four country branches, which
			// give 2060, 3084, 4108 and 5132, and its language step maps that key to 0x000C. All
			// of these share the low byte 0x0C with this case.
			case 12: return StringTable2.fmp(1901553246);
			case 13: return StringTable2.fmp(1901553064);
			case 14: return StringTable2.fmp(1901553010);
			case 15: return StringTable2.fmp(1901553001);
			case 16: return StringTable2.fmp(1901552904);
			case 17: return StringTable2.fmp(1901552939);
			case 18: return StringTable2.fmp(1901552769);
			case 19: return StringTable2.fmp(1901553572);
			case 20: return StringTable2.fmp(1901552597);
			case 21: return StringTable2.fmp(1901552628);
			case 22: return StringTable2.fmp(1901552619);
			case 24: return StringTable2.fmp(1901552545);
			case 25: return StringTable2.fmp(1901552468);
			case 26: return StringTable2.fmp(1901553614);
			case 27: return StringTable2.fmp(1901552384);
			case 28: return StringTable2.fmp(1901558150);
			case 29: return StringTable2.fmp(1901552172);
			case 30: return StringTable2.fmp(1901552058);
			case 31: return StringTable2.fmp(1901551953);
			case 32: return StringTable2.fmp(1901551995);
			case 33: return StringTable2.fmp(1901571084);
			case 34: return StringTable2.fmp(1901551940);
			case 35: return StringTable2.fmp(1901557851);
			case 36: return StringTable2.fmp(1901552439);
			case 37: return StringTable2.fmp(1901553386);
			case 38: return StringTable2.fmp(1901552811);
			case 39: return StringTable2.fmp(1901552734);
			case 41: return StringTable2.fmp(1901553332);
			case 42: return StringTable2.fmp(1901551931);
			case 43: return StringTable2.fmp(1901557988);
			case 44: return StringTable2.fmp(1901557915);
			case 45: return StringTable2.fmp(1901557924);
			case 47: return StringTable2.fmp(1901552757);
			case 54: return StringTable2.fmp(1901558163);
			case 55: return StringTable2.fmp(1901553188);
			case 56: return StringTable2.fmp(1901553281);
			case 57: return StringTable2.fmp(1901552991);
			case 62: return StringTable2.fmp(1901552744);
			case 63: return StringTable2.fmp(1901552885);
			case 64: return StringTable2.fmp(1901552820);
			case 65: return StringTable2.fmp(1901552185);
			case 67: return StringTable2.fmp(1901551982);
			case 68: return StringTable2.fmp(1901583391);
			case 70: return StringTable2.fmp(1901552522);
			case 71: return StringTable2.fmp(1901553077);
			case 73: return StringTable2.fmp(1901552100);
			case 74: return StringTable2.fmp(1901552007);
			case 75: return StringTable2.fmp(1901552862);
			case 78: return StringTable2.fmp(1901552651);
			case 79: return StringTable2.fmp(1901552459);
			case 80: return StringTable2.fmp(1901552702);
			case 86: return StringTable2.fmp(1901553201);
			case 87: return StringTable2.fmp(1901552872);
			case 90: return StringTable2.fmp(1901552079);
			case 101: return StringTable2.fmp(1901553551);
			case 1025: return StringTable2.fmp(1901455275);
			case 1026: return StringTable2.fmp(1901455149);
			case 1027: return StringTable2.fmp(1901455065);
			case 1028: return StringTable2.fmp(1901454976);
			case 1029: return StringTable2.fmp(1901455015);
			case 1030: return StringTable2.fmp(1901454931);
			case 1031: return StringTable2.fmp(1901454630);
			case 1032: return StringTable2.fmp(1901454582);
			case 1033: return StringTable2.fmp(1901454738);
			case 1035: return StringTable2.fmp(1901454766);
			case 1036: return StringTable2.fmp(1901454706);
			case 1037: return StringTable2.fmp(1901454574);
			case 1038: return StringTable2.fmp(1901454470);
			case 1039: return StringTable2.fmp(1901454514);
			case 1040: return StringTable2.fmp(1901454506);
			case 1041: return StringTable2.fmp(1901454402);
			case 1042: return StringTable2.fmp(1901454357);
			case 1043: return StringTable2.fmp(1901454966);
			case 1044: return StringTable2.fmp(1901454305);
			case 1045: return StringTable2.fmp(1901454233);
			case 1046: return StringTable2.fmp(1901454213);
			case 1048: return StringTable2.fmp(1901454249);
			case 1049: return StringTable2.fmp(1901454165);
			case 1050: return StringTable2.fmp(1901455035);
			case 1051: return StringTable2.fmp(1901454191);
			case 1052: return StringTable2.fmp(1901459515);
			case 1053: return StringTable2.fmp(1901453827);
			case 1054: return StringTable2.fmp(1901453790);
			case 1055: return StringTable2.fmp(1901453770);
			case 1056: return StringTable2.fmp(1901453794);
			case 1057: return StringTable2.fmp(1901454526);
			case 1058: return StringTable2.fmp(1901453814);
			case 1059: return StringTable2.fmp(1901455137);
			case 1060: return StringTable2.fmp(1901454107);
			case 1061: return StringTable2.fmp(1901454730);
			case 1062: return StringTable2.fmp(1901454349);
			case 1063: return StringTable2.fmp(1901454393);
			case 1065: return StringTable2.fmp(1901454754);
			case 1066: return StringTable2.fmp(1901453744);
			case 1067: return StringTable2.fmp(1901455207);
			case 1068: return StringTable2.fmp(1901455106);
			case 1069: return StringTable2.fmp(1901455157);
			case 1071: return StringTable2.fmp(1901454373);
			// Key 1901453756 is also the last language key in LookupLcid, which returns 0x0435.
			// That is 1077, this same case, so the pair is a full identifier on both sides rather
			// than a one-byte value.
			case 1077: return StringTable2.fmp(1901453756);
			case 1078: return StringTable2.fmp(1901459471);
			case 1079: return StringTable2.fmp(1901454606);
			case 1080: return StringTable2.fmp(1901454774);
			case 1081: return StringTable2.fmp(1901454490);
			case 1086: return StringTable2.fmp(1901454301);
			case 1087: return StringTable2.fmp(1901454458);
			case 1088: return StringTable2.fmp(1901454337);
			case 1089: return StringTable2.fmp(1901453931);
			case 1091: return StringTable2.fmp(1901453697);
			case 1092: return StringTable2.fmp(1901453862);
			case 1094: return StringTable2.fmp(1901454269);
			case 1095: return StringTable2.fmp(1901454562);
			case 1097: return StringTable2.fmp(1901453882);
			case 1098: return StringTable2.fmp(1901453778);
			case 1099: return StringTable2.fmp(1901454414);
			case 1102: return StringTable2.fmp(1901454281);
			case 1103: return StringTable2.fmp(1901454145);
			case 1104: return StringTable2.fmp(1901454325);
			case 1110: return StringTable2.fmp(1901454594);
			case 1111: return StringTable2.fmp(1901454438);
			case 1114: return StringTable2.fmp(1901453839);
			case 1125: return StringTable2.fmp(1901454943);
			case 2049: return StringTable2.fmp(1901455307);
			case 2052: return StringTable2.fmp(1901455101);
			case 2055: return StringTable2.fmp(1901454538);
			case 2057: return StringTable2.fmp(1901454822);
			case 2058: return StringTable2.fmp(1901453983);
			case 2060: return StringTable2.fmp(1901454682);
			case 2064: return StringTable2.fmp(1901454422);
			case 2067: return StringTable2.fmp(1901454922);
			case 2068: return StringTable2.fmp(1901454317);
			case 2070: return StringTable2.fmp(1901454257);
			case 2074: return StringTable2.fmp(1901454204);
			case 2077: return StringTable2.fmp(1901453847);
			case 2092: return StringTable2.fmp(1901455123);
			case 2110: return StringTable2.fmp(1901454289);
			case 2115: return StringTable2.fmp(1901453806);
			case 3073: return StringTable2.fmp(1901455327);
			case 3076: return StringTable2.fmp(1901455045);
			case 3079: return StringTable2.fmp(1901454650);
			case 3081: return StringTable2.fmp(1901454946);
			case 3082: return StringTable2.fmp(1901453895);
			case 3084: return StringTable2.fmp(1901454662);
			case 3098: return StringTable2.fmp(1901454157);
			case 4097: return StringTable2.fmp(1901455259);
			case 4100: return StringTable2.fmp(1901454996);
			case 4103: return StringTable2.fmp(1901454558);
			case 4105: return StringTable2.fmp(1901454874);
			case 4106: return StringTable2.fmp(1901454055);
			case 4108: return StringTable2.fmp(1901454614);
			case 5121: return StringTable2.fmp(1901459495);
			case 5124: return StringTable2.fmp(1901455089);
			case 5127: return StringTable2.fmp(1901454546);
			case 5129: return StringTable2.fmp(1901454806);
			case 5130: return StringTable2.fmp(1901454039);
			case 5132: return StringTable2.fmp(1901454718);
			case 6145: return StringTable2.fmp(1901455239);
			case 6153: return StringTable2.fmp(1901454898);
			case 6154: return StringTable2.fmp(1901454007);
			case 6156: return StringTable2.fmp(1901454698);
			case 7169: return StringTable2.fmp(1901455171);
			case 7177: return StringTable2.fmp(1901454798);
			case 7178: return StringTable2.fmp(1901454019);
			case 8193: return StringTable2.fmp(1901455283);
			case 8201: return StringTable2.fmp(1901454890);
			case 8202: return StringTable2.fmp(1901453951);
			case 9217: return StringTable2.fmp(1901455227);
			case 9225: return StringTable2.fmp(1901454854);
			case 9226: return StringTable2.fmp(1901454123);
			case 10241: return StringTable2.fmp(1901455191);
			case 10249: return StringTable2.fmp(1901454958);
			case 10250: return StringTable2.fmp(1901453999);
			case 11265: return StringTable2.fmp(1901455351);
			case 11273: return StringTable2.fmp(1901454842);
			case 11274: return StringTable2.fmp(1901454087);
			case 12289: return StringTable2.fmp(1901455343);
			case 12297: return StringTable2.fmp(1901454750);
			case 12298: return StringTable2.fmp(1901454031);
			case 13313: return StringTable2.fmp(1901455331);
			case 13321: return StringTable2.fmp(1901454786);
			case 13322: return StringTable2.fmp(1901454143);
			case 14337: return StringTable2.fmp(1901455183);
			case 14346: return StringTable2.fmp(1901453939);
			case 15361: return StringTable2.fmp(1901455315);
			case 15370: return StringTable2.fmp(1901453987);
			case 16385: return StringTable2.fmp(1901455295);
			case 16393: return StringTable2.fmp(1901454910);
			case 16394: return StringTable2.fmp(1901454131);
			case 17418: return StringTable2.fmp(1901454075);
			case 18442: return StringTable2.fmp(1901453971);
			case 19466: return StringTable2.fmp(1901453963);
			case 20490: return StringTable2.fmp(1901453915);
			// 31748 is 0x7C04, which IsEastAsianLanguage also lists. LookupLcid returns it for one
			// country key.
			case 31748: return StringTable2.fmp(1901454988);
		}
		// Reached for any id without a case, including 0, which ToLcid and LookupLcid return when
		// they find nothing. Callers receive null and must handle it.
		return null;
	}

	/// <summary>
	/// Gets the language identifier for the given context mode;
	/// 0 when unknown.
	/// </summary>
	public static short ToLcid(ContextMode id)
	{
		// The switch is exact on the enum value. Two modes share a result: UnitedStates and
		// LatinAmerica both give 0x0409, so ToLanguageId(ToLcid(ContextMode.LatinAmerica)) returns
		// UnitedStates. Every returned value fits in a short; the largest is 0x4009 (16393).
		switch (id)
		{
			case ContextMode.UnitedStates: return 0x0409;
			case ContextMode.Canada: return 0x1009;
			// Same identifier as UnitedStates, so this mode cannot be recovered by ToLanguageId.
			case ContextMode.LatinAmerica: return 0x0409;
			case ContextMode.Russia: return 0x0419;
			case ContextMode.Egypt: return 0x0C01;
			case ContextMode.Greece: return 0x0408;
			case ContextMode.Netherlands: return 0x0413;
			case ContextMode.Belgium: return 0x0813;
			case ContextMode.France: return 0x040C;
			case ContextMode.Spain: return 0x0C0A;
			case ContextMode.Hungary: return 0x040E;
			case ContextMode.Italy: return 0x0410;
			case ContextMode.Switzerland: return 0x0807;
			case ContextMode.Austria: return 0x0C07;
			case ContextMode.UnitedKingdom: return 0x0809;
			case ContextMode.Denmark: return 0x0406;
			case ContextMode.Sweden: return 0x041D;
			case ContextMode.Norway: return 0x0414;
			case ContextMode.Poland: return 0x0415;
			case ContextMode.Germany: return 0x0407;
			case ContextMode.Mexico: return 0x080A;
			case ContextMode.Brazil: return 0x0416;
			case ContextMode.Australia: return 0x0C09;
			case ContextMode.NewZealand: return 0x1409;
			case ContextMode.Thailand: return 0x041E;
			case ContextMode.Japan: return 0x0411;
			case ContextMode.Korea: return 0x0412;
			case ContextMode.Vietnam: return 0x042A;
			case ContextMode.China: return 0x0804;
			case ContextMode.Turkey: return 0x041F;
			case ContextMode.India: return 0x4009;
			case ContextMode.Algeria: return 0x1401;
			case ContextMode.Tunisia: return 0x1C01;
			case ContextMode.Libya: return 0x1001;
			case ContextMode.Portugal: return 0x0816;
			case ContextMode.Iceland: return 0x040F;
			case ContextMode.Finland: return 0x040B;
			case ContextMode.CzechRepublic: return 0x0405;
			case ContextMode.Taiwan: return 0x0404;
			case ContextMode.Lebanon: return 0x3001;
			case ContextMode.Jordan: return 0x2C01;
			case ContextMode.Syria: return 0x2801;
			case ContextMode.Iraq: return 0x0801;
			case ContextMode.Kuwait: return 0x3401;
			case ContextMode.SaudiArabia: return 0x0401;
			case ContextMode.UnitedArabEmirates: return 0x3801;
			case ContextMode.Israel: return 0x040D;
			case ContextMode.Qatar: return 0x4001;
			case ContextMode.Iran: return 0x0429;
		}
		// Any mode without a case yields 0. GetLanguageTag(0) then returns null and
		// ToLanguageId(0) returns the enum's zero value.
		return 0;
	}

	/// <summary>
	/// Gets the context mode for the given language identifier;
	/// the default value when unknown.
	/// </summary>
	public static ContextMode ToLanguageId(short lcid)
	{
		// This is the reverse of ToLcid for every identifier ToLcid produces. The shared 0x0409
		// comes back only as UnitedStates, and LatinAmerica has no case. Matching is exact on the
		// full value, so another identifier with the same low byte, such as 0x0809 versus 0x0409,
		// maps to its own mode or to the default.
		switch (lcid)
		{
			case 0x0409: return ContextMode.UnitedStates;
			case 0x1009: return ContextMode.Canada;
			case 0x0419: return ContextMode.Russia;
			case 0x0C01: return ContextMode.Egypt;
			case 0x0408: return ContextMode.Greece;
			case 0x0413: return ContextMode.Netherlands;
			case 0x0813: return ContextMode.Belgium;
			case 0x040C: return ContextMode.France;
			case 0x0C0A: return ContextMode.Spain;
			case 0x040E: return ContextMode.Hungary;
			case 0x0410: return ContextMode.Italy;
			case 0x0807: return ContextMode.Switzerland;
			case 0x0C07: return ContextMode.Austria;
			case 0x0809: return ContextMode.UnitedKingdom;
			case 0x0406: return ContextMode.Denmark;
			case 0x041D: return ContextMode.Sweden;
			case 0x0414: return ContextMode.Norway;
			case 0x0415: return ContextMode.Poland;
			case 0x0407: return ContextMode.Germany;
			case 0x080A: return ContextMode.Mexico;
			case 0x0416: return ContextMode.Brazil;
			case 0x0C09: return ContextMode.Australia;
			case 0x1409: return ContextMode.NewZealand;
			case 0x041E: return ContextMode.Thailand;
			case 0x0411: return ContextMode.Japan;
			case 0x0412: return ContextMode.Korea;
			case 0x042A: return ContextMode.Vietnam;
			case 0x0804: return ContextMode.China;
			case 0x041F: return ContextMode.Turkey;
			case 0x4009: return ContextMode.India;
			case 0x1401: return ContextMode.Algeria;
			case 0x1C01: return ContextMode.Tunisia;
			case 0x1001: return ContextMode.Libya;
			case 0x0816: return ContextMode.Portugal;
			case 0x040F: return ContextMode.Iceland;
			case 0x040B: return ContextMode.Finland;
			case 0x0405: return ContextMode.CzechRepublic;
			case 0x0404: return ContextMode.Taiwan;
			case 0x3001: return ContextMode.Lebanon;
			case 0x2C01: return ContextMode.Jordan;
			case 0x2801: return ContextMode.Syria;
			case 0x0801: return ContextMode.Iraq;
			case 0x3401: return ContextMode.Kuwait;
			case 0x0401: return ContextMode.SaudiArabia;
			case 0x3801: return ContextMode.UnitedArabEmirates;
			case 0x040D: return ContextMode.Israel;
			case 0x4001: return ContextMode.Qatar;
			case 0x0429: return ContextMode.Iran;
		}
		// Unmatched identifiers, including the 0 from ToLcid, return the enum's zero value. A
		// caller therefore cannot tell an unmatched input apart from a mode whose numeric value is
		// zero.
		return default(ContextMode);
	}
	#region 

	/// <summary>
	/// Builds a CultureInfo straight from the identifier. The true argument tells CultureInfo to
	/// apply the user's overrides of that culture's settings. The constructor throws for
	/// identifiers it does not support.
	/// </summary>
	public static CultureInfo GetCulture(short lcid)
	{
		// The short is widened to int with sign extension, so the mask keeps only the low 16 bits.
		// (short)0x0409 stays 1033, while a negative short such as -1 becomes 65535 instead of -1.
		return new CultureInfo(lcid & 0x0000ffff, true);
	}

	/// <summary>
	/// Maps a culture to an identifier through its name only. The name is split on hyphens and the
	/// parts go to LookupLcid in order as language, country and variant. Example: en-US calls
	/// LookupLcid(en, US, null).
	/// </summary>
	public static short GetLcid(CultureInfo culture)
	{
		// A null culture throws NullReferenceException on this access.
		string cultureName = culture.Name;
		// The invariant culture's empty name splits into one empty part. LookupLcid then gets an
		// empty language and a null country, and returns 0. In a three-part name the middle part
		// lands in the country slot, whatever it holds.
		string[] countryCodes = cultureName.Split('-');

		// The length checks pass null for missing parts, and any parts after the third are
		// dropped.
		return LookupLcid(countryCodes[0], (countryCodes.Length > 1) ? countryCodes[1] : null, (countryCodes.Length > 2) ? countryCodes[2] : null);
	}

	/// <summary>
	/// The country is tried first. The language step runs only when the country is null, empty or
	/// matches no key. Every country branch returns, some after refining by language or variant, so
	/// a country hit never reaches the language step. The result is 0 when neither step matches.
	/// </summary>
	public static short LookupLcid(string language, string country, string variant)
	{
		// Both null and an empty country skip the whole country chain and go straight to the
		// language step.
		if (country != null && !country.Equals(string.Empty))
		{
			// Uppercasing makes the input's case irrelevant. A match still needs the table string
			// to equal the uppercased value exactly, since string.Equals compares ordinally.
			country = country.ToUpper();

			// The chain is tested top to bottom and the first equal key wins. Example: when the
			// country equals this first key, 14337 is returned whatever the language and variant
			// hold.
			if (country.Equals(StringTable2.fmp(1901453735)))
				return 14337;
			else if (country.Equals(StringTable2.fmp(1901453742)))
				return 1052;
			else if (country.Equals(StringTable2.fmp(1901453657)))
				return 1067;
			else if (country.Equals(StringTable2.fmp(1901453632)))
				return 11274;
			else if (country.Equals(StringTable2.fmp(1901453643)))
				return 3079;
			else if (country.Equals(StringTable2.fmp(1901453682)))
				return 3081;
			else if (country.Equals(StringTable2.fmp(1901453693)))
			{
				// The variant refines this country. A lowercased variant equal to the 1901453668
				// string gives 2092; anything else, including null, gives 1068. Two later branches
				// test the same variant key.
				if(variant != null && variant.ToLower().Equals(StringTable2.fmp(1901453668)))
					return 2092;

				return 1068;
			}
			else if (country.Equals(StringTable2.fmp(1901453585)))
			{
				// Key 1901553246 is the one the language step maps to 0x000C. The result 2060 is
				// 0x080C, with the same low byte, so IsSamePrimaryLanguage(2060, 0x000C) is true.
				// Any other language, or null, gives 2067 (0x0813).
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901553246)))
					return 2060;

				return 2067;
			}
			else if (country.Equals(StringTable2.fmp(1901453592)))
				return 1026;
			else if (country.Equals(StringTable2.fmp(1901453571)))
				return 15361;
			else if (country.Equals(StringTable2.fmp(1901453578)))
				return 2110;
			else if (country.Equals(StringTable2.fmp(1901453621)))
				return 16394;
			else if (country.Equals(StringTable2.fmp(1901453628)))
				return 1046;
			else if (country.Equals(StringTable2.fmp(1901453607)))
				return 1059;
			else if (country.Equals(StringTable2.fmp(1901453614)))
				return 10249;
			else if (country.Equals(StringTable2.fmp(1901453529)))
			{
				// Same language key as above. 3084 is 0x0C0C. The default 4105 is 0x1009, which
				// IsEnglishLanguage accepts.
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901553246)))
					return 3084;

				return 4105;
			}
			else if (country.Equals(StringTable2.fmp(1901453504)))
				return 9225;
			else if (country.Equals(StringTable2.fmp(1901453515)))
			{
				// A null language skips both tests and returns 2055. The reassignment below
				// changes only the local copy, and this branch always returns, so the lowercased
				// value never reaches the language step.
				if (language != null)
				{
					language = language.ToLower();

					// 4108 is 0x100C, matching the low byte of 0x000C. The next key, 1901552904,
					// maps to 0x0010 in the language step, and 2064 is 0x0810.
					if (language.Equals(StringTable2.fmp(1901553246)))
						return 4108;
					else if (language.Equals(StringTable2.fmp(1901552904)))
						return 2064;
				}

				return 2055;
			}
			else if (country.Equals(StringTable2.fmp(1901453554)))
				return 4;
			else if (country.Equals(StringTable2.fmp(1901453564)))
				return 31748;
			else if (country.Equals(StringTable2.fmp(1901453542)))
				return 13322;
			else if (country.Equals(StringTable2.fmp(1901453457)))
				return 2052;
			else if (country.Equals(StringTable2.fmp(1901453464)))
				return 9226;
			else if (country.Equals(StringTable2.fmp(1901453443)))
				return 5130;
			else if (country.Equals(StringTable2.fmp(1901453450)))
				return 1029;
			else if (country.Equals(StringTable2.fmp(1901453493)))
				return 1031;
			else if (country.Equals(StringTable2.fmp(1901453500)))
				return 1030;
			else if (country.Equals(StringTable2.fmp(1901453479)))
				return 7178;
			else if (country.Equals(StringTable2.fmp(1901453486)))
				return 5121;
			else if (country.Equals(StringTable2.fmp(1901453401)))
				return 12298;
			else if (country.Equals(StringTable2.fmp(1901453376)))
				return 1061;
			else if (country.Equals(StringTable2.fmp(1901453387)))
				return 3073;
			else if (country.Equals(StringTable2.fmp(1901453426)))
			{
				// Three language refinements, each consistent with the language step's result for
				// the same key. 1027 is 0x0403 (key maps to 0x0003), 1069 is 0x042D (to 0x002D)
				// and 1110 is 0x0456 (to 0x0056). Otherwise the result is 3082 (0x0C0A).
				if (language != null)
				{
					language = language.ToLower();

					if (language.Equals(StringTable2.fmp(1901557861)))
						return 1027;
					else if (language.Equals(StringTable2.fmp(1901557924)))
						return 1069;
					else if (language.Equals(StringTable2.fmp(1901553201)))
						return 1110;
				}

				return 3082;
			}
			else if (country.Equals(StringTable2.fmp(1901573443)))
			{
				// 2077 is 0x081D, and key 1901552172 maps to 0x001D in the language step.
				// Otherwise the result is 1035 (0x040B).
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901552172)))
					return 2077;

				return 1035;
			}
			else if (country.Equals(StringTable2.fmp(1901453437)))
				return 1080;
			else if (country.Equals(StringTable2.fmp(1901453412)))
				return 1036;
			else if (country.Equals(StringTable2.fmp(1901446861)))
				return 2057;
			else if (country.Equals(StringTable2.fmp(1901453423)))
				return 1079;
			else if (country.Equals(StringTable2.fmp(1901453334)))
				return 1032;
			else if (country.Equals(StringTable2.fmp(1901453313)))
				return 4106;
			else if (country.Equals(StringTable2.fmp(1901453320)))
				return 3076;
			else if (country.Equals(StringTable2.fmp(1901453363)))
				return 18442;
			else if (country.Equals(StringTable2.fmp(1901453370)))
				return 1050;
			else if (country.Equals(StringTable2.fmp(1901453349)))
				return 1038;
			else if (country.Equals(StringTable2.fmp(1901561517)))
				return 1057;
			else if (country.Equals(StringTable2.fmp(1901453356)))
				return 6153;
			else if (country.Equals(StringTable2.fmp(1901457367)))
				return 1037;
			else if (country.Equals(StringTable2.fmp(1901457374)))
			{
				// The longest refinement: nine language keys each give a full identifier whose low
				// byte equals the language step's result for that key. For example, 1901553077
				// gives 1095 (0x0447) here and 0x0047 below. A null or unmatched language gives
				// 16393 (0x4009).
				if (language != null)
				{
					language = language.ToLower();

					if (language.Equals(StringTable2.fmp(1901553077)))
						return 1095;
					else if (language.Equals(StringTable2.fmp(1901552991)))
						return 1081;
					else if (language.Equals(StringTable2.fmp(1901552862)))
						return 1099;
					else if (language.Equals(StringTable2.fmp(1901552872)))
						return 1111;
					else if (language.Equals(StringTable2.fmp(1901552651)))
						return 1102;
					else if (language.Equals(StringTable2.fmp(1901552522)))
						return 1094;
					else if (language.Equals(StringTable2.fmp(1901552459)))
						return 1103;
					else if (language.Equals(StringTable2.fmp(1901552100)))
						return 1097;
					else if (language.Equals(StringTable2.fmp(1901552007)))
						return 1098;
				}

				return 16393;
			}
			else if (country.Equals(StringTable2.fmp(1901457353)))
				return 2049;
			else if (country.Equals(StringTable2.fmp(1901457392)))
				return 1065;
			else if (country.Equals(StringTable2.fmp(1901457403)))
				return 1039;
			else if (country.Equals(StringTable2.fmp(1901457378)))
				return 1040;
			else if (country.Equals(StringTable2.fmp(1901457389)))
				return 8201;
			else if (country.Equals(StringTable2.fmp(1901457300)))
				return 11265;
			else if (country.Equals(StringTable2.fmp(1901457311)))
				return 1041;
			else if (country.Equals(StringTable2.fmp(1901457286)))
				return 1089;
			else if (country.Equals(StringTable2.fmp(1901457329)))
				return 1088;
			else if (country.Equals(StringTable2.fmp(1901457336)))
				return 1042;
			else if (country.Equals(StringTable2.fmp(1901457315)))
				return 13313;
			else if (country.Equals(StringTable2.fmp(1901457322)))
				return 1087;
			else if (country.Equals(StringTable2.fmp(1901457237)))
				return 12289;
			else if (country.Equals(StringTable2.fmp(1901457244)))
				return 5127;
			else if (country.Equals(StringTable2.fmp(1901457223)))
				return 1063;
			else if (country.Equals(StringTable2.fmp(1901457230)))
			{
				// 5132 is 0x140C for the 0x000C language key. Otherwise the result is 4103
				// (0x1007).
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901553246)))
					return 5132;

				return 4103;
			}
			else if (country.Equals(StringTable2.fmp(1901457273)))
				return 1062;
			else if (country.Equals(StringTable2.fmp(1901457248)))
				return 4097;
			else if (country.Equals(StringTable2.fmp(1901457259)))
				return 6145;
			else if (country.Equals(StringTable2.fmp(1901457170)))
				return 6156;
			else if (country.Equals(StringTable2.fmp(1901457181)))
				return 1071;
			else if (country.Equals(StringTable2.fmp(1901457156)))
				return 1104;
			else if (country.Equals(StringTable2.fmp(1901457167)))
				return 5124;
			else if (country.Equals(StringTable2.fmp(1901457206)))
				return 1125;
			else if (country.Equals(StringTable2.fmp(1901457185)))
				return 2058;
			else if (country.Equals(StringTable2.fmp(1901457192)))
				return 1086;
			else if (country.Equals(StringTable2.fmp(1901457107)))
				return 19466;
			else if (country.Equals(StringTable2.fmp(1901457114)))
				return 1043;
			else if (country.Equals(StringTable2.fmp(1901457093)))
			{
				// Key 1901457100 is one the language step maps to the full identifier 0x0814. The
				// result here, 2068, is that same 0x0814. The default 1044 is 0x0414, which the
				// language step returns for key 1901456816.
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901457100)))
					return 2068;

				return 1044;
			}
			else if (country.Equals(StringTable2.fmp(1901457143)))
				return 5129;
			else if (country.Equals(StringTable2.fmp(1901457150)))
				return 8193;
			else if (country.Equals(StringTable2.fmp(1901457129)))
				return 6154;
			else if (country.Equals(StringTable2.fmp(1901457040)))
				return 10250;
			else if (country.Equals(StringTable2.fmp(1901457051)))
				return 13321;
			else if (country.Equals(StringTable2.fmp(1901457026)))
				return 1056;
			else if (country.Equals(StringTable2.fmp(1901457037)))
				return 1045;
			else if (country.Equals(StringTable2.fmp(1901457076)))
				return 20490;
			else if (country.Equals(StringTable2.fmp(1901457087)))
				return 2070;
			else if (country.Equals(StringTable2.fmp(1901457062)))
				return 15370;
			else if (country.Equals(StringTable2.fmp(1901456977)))
				return 16385;
			else if (country.Equals(StringTable2.fmp(1901456984)))
				return 1048;
			else if (country.Equals(StringTable2.fmp(1901456963)))
			{
				// Key 1901583391 maps to 0x0044 in the language step, and 1092 is 0x0444.
				// Otherwise the result is 1049 (0x0419).
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901583391)))
					return 1092;

				return 1049;
			}
			else if (country.Equals(StringTable2.fmp(1901456970)))
				return 1025;
			else if (country.Equals(StringTable2.fmp(1901457013)))
				return 1053;
			else if (country.Equals(StringTable2.fmp(1901457020)))
				return 4100;
			else if (country.Equals(StringTable2.fmp(1901456999)))
				return 1060;
			else if (country.Equals(StringTable2.fmp(1901457006)))
				return 1051;
			else if (country.Equals(StringTable2.fmp(1901456921)))
			{
				// This is the same variant test as the earlier variant branch. A matching variant
				// gives 3098 (0x0C1A), otherwise 2074 (0x081A). Both share the low byte 0x1A.
				if(variant != null && variant.ToLower().Equals(StringTable2.fmp(1901453668)))
					return 3098;

				return 2074;
			}
			else if (country.Equals(StringTable2.fmp(1901456896)))
				return 17418;
			else if (country.Equals(StringTable2.fmp(1901456907)))
			{
				// Key 1901558205 maps to 0x0001 in the language step, and 10241 is 0x2801.
				// Otherwise the result is 1114.
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901558205)))
					return 10241;

				return 1114;
			}
			else if (country.Equals(StringTable2.fmp(1901456946)))
				return 1054;
			else if (country.Equals(StringTable2.fmp(1901456957)))
				return 7169;
			else if (country.Equals(StringTable2.fmp(1901456932)))
				return 1055;
			else if (country.Equals(StringTable2.fmp(1901456943)))
				return 11273;
			else if (country.Equals(StringTable2.fmp(1901456854)))
				return 1028;
			else if (country.Equals(StringTable2.fmp(1901456833)))
				return 1058;
			else if (country.Equals(StringTable2.fmp(1901456840)))
				return 1033;
			else if (country.Equals(StringTable2.fmp(1901456883)))
				return 14346;
			else if (country.Equals(StringTable2.fmp(1901456890)))
			{
				// Third use of the variant key. A match gives 2115 (0x0843), otherwise 1091
				// (0x0443). Both have the low byte 0x43.
				if(variant != null && variant.ToLower().Equals(StringTable2.fmp(1901453668)))
					return 2115;

				return 1091;
			}
			else if (country.Equals(StringTable2.fmp(1901456869)))
				return 8202;
			else if (country.Equals(StringTable2.fmp(1901456876)))
				return 1066;
			else if (country.Equals(StringTable2.fmp(1901456791)))
				return 9217;
			else if (country.Equals(StringTable2.fmp(1901456798)))
			{
				// Key 1901558163 maps to 0x0036 in the language step, and 1078 is 0x0436. The
				// default 7177 is 0x1C09, which IsEnglishLanguage accepts.
				if(language != null && language.ToLower().Equals(StringTable2.fmp(1901558163)))
					return 1078;

				return 7177;
			}
			else if (country.Equals(StringTable2.fmp(1901456777)))
				return 12297;
		}

		// Reached when the country is null or empty, or when a non-empty country matched no key.
		// In the last case the language alone decides, and the country is ignored.
		if(language != null && !language.Equals(string.Empty))
		{
			// Lowercasing makes input case irrelevant, but a match still needs the table string to
			// equal the lowercased value exactly.
			language = language.ToLower();

			// Most results here are one-byte values. Five keys instead return full identifiers:
			// 0x0414, 0x0814, 0x0C1A, 0x0804 and 0x0435. A result from this step is therefore not
			// always below 0x100, and callers must not assume it is.
			if (language.Equals(StringTable2.fmp(1901558163)))
				return 0x0036;
			else if (language.Equals(StringTable2.fmp(1901558205)))
				return 0x0001;
			else if (language.Equals(StringTable2.fmp(1901557915)))
				return 0x002C;
			else if (language.Equals(StringTable2.fmp(1901557851)))
				return 0x0023;
			else if (language.Equals(StringTable2.fmp(1901557838)))
				return 0x0002;
			else if (language.Equals(StringTable2.fmp(1901557861)))
				return 0x0003;
			else if (language.Equals(StringTable2.fmp(1901553637)))
				return 0x0005;
			else if (language.Equals(StringTable2.fmp(1901553560)))
				return 0x0006;
			else if (language.Equals(StringTable2.fmp(1901553115)))
				return 0x0007;
			else if (language.Equals(StringTable2.fmp(1901553551)))
				return 0x0065;
			else if (language.Equals(StringTable2.fmp(1901553054)))
				return 0x0008;
			else if (language.Equals(StringTable2.fmp(1901553479)))
				return 0x0009;
			else if (language.Equals(StringTable2.fmp(1901552426)))
				return 0x000A;
			else if (language.Equals(StringTable2.fmp(1901553386)))
				return 0x0025;
			else if (language.Equals(StringTable2.fmp(1901557924)))
				return 0x002D;
			else if (language.Equals(StringTable2.fmp(1901553281)))
				return 0x0038;
			else if (language.Equals(StringTable2.fmp(1901553332)))
				return 0x0029;
			else if (language.Equals(StringTable2.fmp(1901553323)))
				return 0x000B;
			else if (language.Equals(StringTable2.fmp(1901553246)))
				return 0x000C;
			else if (language.Equals(StringTable2.fmp(1901553201)))
				return 0x0056;
			else if (language.Equals(StringTable2.fmp(1901553077)))
				return 0x0047;
			else if (language.Equals(StringTable2.fmp(1901553064)))
				return 0x000D;
			else if (language.Equals(StringTable2.fmp(1901552991)))
				return 0x0039;
			else if (language.Equals(StringTable2.fmp(1901553614)))
				return 0x001A;
			else if (language.Equals(StringTable2.fmp(1901553010)))
				return 0x000E;
			else if (language.Equals(StringTable2.fmp(1901557988)))
				return 0x002B;
			else if (language.Equals(StringTable2.fmp(1901571084)))
				return 0x0021;
			else if (language.Equals(StringTable2.fmp(1901553001)))
				return 0x000F;
			else if (language.Equals(StringTable2.fmp(1901552904)))
				return 0x0010;
			else if (language.Equals(StringTable2.fmp(1901552939)))
				return 0x0011;
			else if (language.Equals(StringTable2.fmp(1901553188)))
				return 0x0037;
			else if (language.Equals(StringTable2.fmp(1901552885)))
				return 0x003F;
			else if (language.Equals(StringTable2.fmp(1901552862)))
				return 0x004B;
			else if (language.Equals(StringTable2.fmp(1901552769)))
				return 0x0012;
			else if (language.Equals(StringTable2.fmp(1901552872)))
				return 0x0057;
			else if (language.Equals(StringTable2.fmp(1901552820)))
				return 0x0040;
			else if (language.Equals(StringTable2.fmp(1901552811)))
				return 0x0026;
			else if (language.Equals(StringTable2.fmp(1901552734)))
				return 0x0027;
			else if (language.Equals(StringTable2.fmp(1901552757)))
				return 0x002F;
			else if (language.Equals(StringTable2.fmp(1901552744)))
				return 0x003E;
			else if (language.Equals(StringTable2.fmp(1901552651)))
				return 0x004E;
			else if (language.Equals(StringTable2.fmp(1901552702)))
				return 0x0050;
			else if (language.Equals(StringTable2.fmp(1901552597)))
				return 0x0014;
			else if (language.Equals(StringTable2.fmp(1901456816)))
				return 0x0414;
			else if (language.Equals(StringTable2.fmp(1901553572)))
				return 0x0013;
			else if (language.Equals(StringTable2.fmp(1901457100)))
				return 0x0814;
			else if (language.Equals(StringTable2.fmp(1901552522)))
				return 0x0046;
			else if (language.Equals(StringTable2.fmp(1901552628)))
				return 0x0015;
			else if (language.Equals(StringTable2.fmp(1901552619)))
				return 0x0016;
			else if (language.Equals(StringTable2.fmp(1901552545)))
				return 0x0018;
			else if (language.Equals(StringTable2.fmp(1901552468)))
				return 0x0019;
			else if (language.Equals(StringTable2.fmp(1901552459)))
				return 0x004F;
			else if (language.Equals(StringTable2.fmp(1901552384)))
				return 0x001B;
			else if (language.Equals(StringTable2.fmp(1901552439)))
				return 0x0024;
			else if (language.Equals(StringTable2.fmp(1901558150)))
				return 0x001C;
			else if (language.Equals(StringTable2.fmp(1901456827)))
				return 0x0C1A;
			else if (language.Equals(StringTable2.fmp(1901552172)))
				return 0x001D;
			else if (language.Equals(StringTable2.fmp(1901552185)))
				return 0x0041;
			else if (language.Equals(StringTable2.fmp(1901552079)))
				return 0x005A;
			else if (language.Equals(StringTable2.fmp(1901552100)))
				return 0x0049;
			else if (language.Equals(StringTable2.fmp(1901552007)))
				return 0x004A;
			else if (language.Equals(StringTable2.fmp(1901552058)))
				return 0x001E;
			else if (language.Equals(StringTable2.fmp(1901551953)))
				return 0x001F;
			else if (language.Equals(StringTable2.fmp(1901583391)))
				return 0x0044;
			else if (language.Equals(StringTable2.fmp(1901551940)))
				return 0x0022;
			else if (language.Equals(StringTable2.fmp(1901551995)))
				return 0x0020;
			else if (language.Equals(StringTable2.fmp(1901551982)))
				return 0x0043;
			else if (language.Equals(StringTable2.fmp(1901551931)))
				return 0x002A;
			else if (language.Equals(StringTable2.fmp(1901456802)))
				return 0x0804;
			else if (language.Equals(StringTable2.fmp(1901453756)))
				return 0x0435;
		}
		// Reached when the language is null or empty, or when no key matched. 0 means no
		// identifier was found; ToLanguageId(0) returns the enum's zero value and
		// GetLanguageTag(0) returns null.
		return 0;
	}
	#endregion
}
