/*
 * Converts text autonumber schemes, font underline styles, visibility and tab alignment between
 * enum values and their string forms. Every string comes from StringTable by an integer key and is
 * never written inline. Each Parse method compares its input, in a fixed order, against keyed
 * strings using the ordinal, case-sensitive string == operator. It returns the enum for the first
 * match, or a default chosen per method when nothing matches. Each Format method switches on the
 * enum and returns a keyed string, so values round-trip wherever Parse and Format use the same
 * key. The methods are static and share no state, so they can be called in any order.
 */
using System;

internal sealed partial class EnumStringConverter
{
	/// <summary>
	/// Maps a scheme string to its TextAutonumberScheme through a chain of equality tests, one per
	/// listed scheme. The keys match, one for one, those returned by FormatAutonumberScheme, so
	/// each listed scheme survives Format followed by Parse. For example, ArabicPeriod formats to
	/// the string under key -301189013, and parsing that string reaches the ArabicPeriod branch.
	/// </summary>
	internal static Aspose.Cells.Drawing.Texts.TextAutonumberScheme ParseAutonumberScheme(string c)
	{
		// Comparison is with string ==, which is ordinal and accepts a null c without throwing. A
		// string that differs only in letter case from a keyed one does not match and falls
		// through to later tests.
		if (c == StringTable.GetString(-301188191))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenBoth;
		}
		if (c == StringTable.GetString(-301188352))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenR;
		}
		if (c == StringTable.GetString(-301188236))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcPeriod;
		}
		if (c == StringTable.GetString(-301188214))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenBoth;
		}
		if (c == StringTable.GetString(-301188264))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenR;
		}
		if (c == StringTable.GetString(-301188276))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcPeriod;
		}
		if (c == StringTable.GetString(-301189076))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Arabic1Minus;
		}
		if (c == StringTable.GetString(-301189103))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Arabic2Minus;
		}
		if (c == StringTable.GetString(-301188697))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicDbPeriod;
		}
		if (c == StringTable.GetString(-301188944))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicDbPlain;
		}
		if (c == StringTable.GetString(-301188661))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenBoth;
		}
		if (c == StringTable.GetString(-301189114))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenR;
		}
		if (c == StringTable.GetString(-301189013))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPeriod;
		}
		if (c == StringTable.GetString(-301188749))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPlain;
		}
		if (c == StringTable.GetString(-301188109))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumDbPlain;
		}
		if (c == StringTable.GetString(-301188795))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumWdBlackPlain;
		}
		if (c == StringTable.GetString(-301187423))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumWdWhitePlain;
		}
		if (c == StringTable.GetString(-301189032))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChsPeriod;
		}
		if (c == StringTable.GetString(-301188767))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChsPlain;
		}
		if (c == StringTable.GetString(-301189043))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChtPeriod;
		}
		if (c == StringTable.GetString(-301188777))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChtPlain;
		}
		if (c == StringTable.GetString(-301187443))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnChsDbPeriod;
		}
		if (c == StringTable.GetString(-301188803))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnKorPeriod;
		}
		if (c == StringTable.GetString(-301188726))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnKorPlain;
		}
		if (c == StringTable.GetString(-301188686))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Hebrew2Minus;
		}
		if (c == StringTable.GetString(-301187339))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiAlpha1Period;
		}
		if (c == StringTable.GetString(-301188124))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiAlphaPeriod;
		}
		if (c == StringTable.GetString(-301188611))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiNumParenR;
		}
		if (c == StringTable.GetString(-301188640))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiNumPeriod;
		}
		if (c == StringTable.GetString(-301188147))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenBoth;
		}
		if (c == StringTable.GetString(-301188956))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenR;
		}
		if (c == StringTable.GetString(-301188984))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcPeriod;
		}
		if (c == StringTable.GetString(-301188298))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenBoth;
		}
		if (c == StringTable.GetString(-301188868))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenR;
		}
		if (c == StringTable.GetString(-301188896))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcPeriod;
		}
		if (c == StringTable.GetString(-301187363))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaParenBoth;
		}
		if (c == StringTable.GetString(-301188825))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaParenR;
		}
		if (c == StringTable.GetString(-301188855))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaPeriod;
		}
		if (c == StringTable.GetString(-301188321))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumParenBoth;
		}
		if (c == StringTable.GetString(-301188908))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumParenR;
		}
		if (c == StringTable.GetString(-301189064))
		{
			return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumPeriod;
		}
		// Any input that matched none of the keyed strings, including a differently cased one,
		// ends here as None and is not rejected. Callers therefore cannot tell an absent scheme
		// from an unrecognised one.
		return Aspose.Cells.Drawing.Texts.TextAutonumberScheme.None;
	}

	/// <summary>
	/// Inverse of ParseAutonumberScheme, built on the same keys in the same order. Adding a scheme
	/// means adding the same key both here and in the parse chain, or the value will not
	/// round-trip.
	/// </summary>
	internal static string FormatAutonumberScheme(Aspose.Cells.Drawing.Texts.TextAutonumberScheme c)
	{
		switch (c)
		{
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenBoth:
			return StringTable.GetString(-301188191);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenR:
			return StringTable.GetString(-301188352);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcPeriod:
			return StringTable.GetString(-301188236);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenBoth:
			return StringTable.GetString(-301188214);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenR:
			return StringTable.GetString(-301188264);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcPeriod:
			return StringTable.GetString(-301188276);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Arabic1Minus:
			return StringTable.GetString(-301189076);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Arabic2Minus:
			return StringTable.GetString(-301189103);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicDbPeriod:
			return StringTable.GetString(-301188697);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicDbPlain:
			return StringTable.GetString(-301188944);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenBoth:
			return StringTable.GetString(-301188661);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenR:
			return StringTable.GetString(-301189114);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPeriod:
			return StringTable.GetString(-301189013);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPlain:
			return StringTable.GetString(-301188749);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumDbPlain:
			return StringTable.GetString(-301188109);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumWdBlackPlain:
			return StringTable.GetString(-301188795);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.CircleNumWdWhitePlain:
			return StringTable.GetString(-301187423);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChsPeriod:
			return StringTable.GetString(-301189032);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChsPlain:
			return StringTable.GetString(-301188767);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChtPeriod:
			return StringTable.GetString(-301189043);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1ChtPlain:
			return StringTable.GetString(-301188777);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnChsDbPeriod:
			return StringTable.GetString(-301187443);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnKorPeriod:
			return StringTable.GetString(-301188803);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Ea1JpnKorPlain:
			return StringTable.GetString(-301188726);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.Hebrew2Minus:
			return StringTable.GetString(-301188686);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiAlpha1Period:
			return StringTable.GetString(-301187339);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiAlphaPeriod:
			return StringTable.GetString(-301188124);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiNumParenR:
			return StringTable.GetString(-301188611);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.HindiNumPeriod:
			return StringTable.GetString(-301188640);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenBoth:
			return StringTable.GetString(-301188147);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenR:
			return StringTable.GetString(-301188956);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcPeriod:
			return StringTable.GetString(-301188984);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenBoth:
			return StringTable.GetString(-301188298);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenR:
			return StringTable.GetString(-301188868);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcPeriod:
			return StringTable.GetString(-301188896);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaParenBoth:
			return StringTable.GetString(-301187363);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaParenR:
			return StringTable.GetString(-301188825);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiAlphaPeriod:
			return StringTable.GetString(-301188855);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumParenBoth:
			return StringTable.GetString(-301188321);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumParenR:
			return StringTable.GetString(-301188908);
		case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ThaiNumPeriod:
			return StringTable.GetString(-301189064);
		// None, and any value without a case, yields null rather than a string or an exception.
		// ParseAutonumberScheme also returns None when it matches nothing, so None and unknown
		// values both come back as None after a round trip.
		default:
			return null;
		}
	}

	/// <summary>
	/// Maps an underline string to FontUnderlineType, falling back to Single when nothing matches.
	/// This chain has no branch for Accounting or DoubleAccounting, so those values can never come
	/// out of it.
	/// </summary>
	internal static Aspose.Cells.FontUnderlineType ParseFontUnderline(string c)
	{
		// The None key here is the same one FormatFontUnderline returns for None. So None written
		// by that method and read back here stays None.
		if (c == StringTable.GetString(-301365065))
		{
			return Aspose.Cells.FontUnderlineType.None;
		}
		// The Double and Single tests use keys -301191912 and -301191914. FormatFontUnderline
		// returns -301365089 and -301365076 for those two values instead. Whether its output
		// matches here depends on the table contents, whereas ParseFontUnderlineName tests exactly
		// those format keys.
		if (c == StringTable.GetString(-301191912))
		{
			return Aspose.Cells.FontUnderlineType.Double;
		}
		if (c == StringTable.GetString(-301191914))
		{
			return Aspose.Cells.FontUnderlineType.Single;
		}
		if (c == StringTable.GetString(-301188451))
		{
			return Aspose.Cells.FontUnderlineType.Heavy;
		}
		if (c == StringTable.GetString(-301360905))
		{
			return Aspose.Cells.FontUnderlineType.Dotted;
		}
		if (c == StringTable.GetString(-301188471))
		{
			return Aspose.Cells.FontUnderlineType.DottedHeavy;
		}
		if (c == StringTable.GetString(-301306572))
		{
			return Aspose.Cells.FontUnderlineType.Dash;
		}
		if (c == StringTable.GetString(-301188353))
		{
			return Aspose.Cells.FontUnderlineType.DashedHeavy;
		}
		if (c == StringTable.GetString(-301188369))
		{
			return Aspose.Cells.FontUnderlineType.DashLong;
		}
		if (c == StringTable.GetString(-301188392))
		{
			return Aspose.Cells.FontUnderlineType.DashLongHeavy;
		}
		if (c == StringTable.GetString(-301188404))
		{
			return Aspose.Cells.FontUnderlineType.DotDash;
		}
		if (c == StringTable.GetString(-301188546))
		{
			return Aspose.Cells.FontUnderlineType.DashDotHeavy;
		}
		if (c == StringTable.GetString(-301188573))
		{
			return Aspose.Cells.FontUnderlineType.DotDotDash;
		}
		if (c == StringTable.GetString(-301188590))
		{
			return Aspose.Cells.FontUnderlineType.DashDotDotHeavy;
		}
		if (c == StringTable.GetString(-301188604))
		{
			return Aspose.Cells.FontUnderlineType.Wave;
		}
		if (c == StringTable.GetString(-301188495))
		{
			return Aspose.Cells.FontUnderlineType.WavyHeavy;
		}
		if (c == StringTable.GetString(-301188511))
		{
			return Aspose.Cells.FontUnderlineType.WavyDouble;
		}
		if (c == StringTable.GetString(-301188525))
		{
			return Aspose.Cells.FontUnderlineType.Words;
		}
		// Unmatched input, empty strings included, becomes Single and not None. So text with no
		// recognised style still reads as underlined.
		return Aspose.Cells.FontUnderlineType.Single;
	}

	/// <summary>
	/// Turns a FontUnderlineType into its string, using the same keys ParseFontUnderlineName tests,
	/// so that method is the one guaranteed to invert it. Heavy through Words share their keys with
	/// ParseFontUnderline as well. For example, Heavy returns key -301188451, and both parse
	/// methods map that string back to Heavy.
	/// </summary>
	internal static string FormatFontUnderline(Aspose.Cells.FontUnderlineType c)
	{
		switch (c)
		{
		// Single and Double use keys that ParseFontUnderline does not test; ParseFontUnderlineName
		// does test them.
		case Aspose.Cells.FontUnderlineType.Single:
			return StringTable.GetString(-301365076);
		// Accounting and DoubleAccounting can be formatted here but are recognised only by
		// ParseFontUnderlineName, not by ParseFontUnderline.
		case Aspose.Cells.FontUnderlineType.Accounting:
			return StringTable.GetString(-301360294);
		case Aspose.Cells.FontUnderlineType.Double:
			return StringTable.GetString(-301365089);
		case Aspose.Cells.FontUnderlineType.DoubleAccounting:
			return StringTable.GetString(-301360317);
		case Aspose.Cells.FontUnderlineType.None:
			return StringTable.GetString(-301365065);
		case Aspose.Cells.FontUnderlineType.Heavy:
			return StringTable.GetString(-301188451);
		case Aspose.Cells.FontUnderlineType.Dotted:
			return StringTable.GetString(-301360905);
		case Aspose.Cells.FontUnderlineType.DottedHeavy:
			return StringTable.GetString(-301188471);
		case Aspose.Cells.FontUnderlineType.Dash:
			return StringTable.GetString(-301306572);
		case Aspose.Cells.FontUnderlineType.DashedHeavy:
			return StringTable.GetString(-301188353);
		case Aspose.Cells.FontUnderlineType.DashLong:
			return StringTable.GetString(-301188369);
		case Aspose.Cells.FontUnderlineType.DashLongHeavy:
			return StringTable.GetString(-301188392);
		case Aspose.Cells.FontUnderlineType.DotDash:
			return StringTable.GetString(-301188404);
		case Aspose.Cells.FontUnderlineType.DashDotHeavy:
			return StringTable.GetString(-301188546);
		case Aspose.Cells.FontUnderlineType.DotDotDash:
			return StringTable.GetString(-301188573);
		case Aspose.Cells.FontUnderlineType.DashDotDotHeavy:
			return StringTable.GetString(-301188590);
		case Aspose.Cells.FontUnderlineType.Wave:
			return StringTable.GetString(-301188604);
		case Aspose.Cells.FontUnderlineType.WavyHeavy:
			return StringTable.GetString(-301188495);
		case Aspose.Cells.FontUnderlineType.WavyDouble:
			return StringTable.GetString(-301188511);
		case Aspose.Cells.FontUnderlineType.Words:
			return StringTable.GetString(-301188525);
		// Unlike the other Format methods in this file, an unlisted value throws a CellsException
		// of type InvalidData instead of returning null or a default. Callers that pass values
		// from outside the listed set must be ready to catch it.
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301188529));
		}
	}

	/// <summary>
	/// The broader of the two underline parsers. It accepts every string FormatFontUnderline can
	/// produce, Accounting and DoubleAccounting included, plus extra spellings for None. Unmatched
	/// input, as in ParseFontUnderline, falls back to Single.
	/// </summary>
	internal static Aspose.Cells.FontUnderlineType ParseFontUnderlineName(string c)
	{
		// The Single, Accounting, Double and DoubleAccounting keys come first, in the same order
		// as the first cases of FormatFontUnderline. The first match wins, so this order decides
		// the result only if two keys hold equal strings.
		if (c == StringTable.GetString(-301365076))
		{
			return Aspose.Cells.FontUnderlineType.Single;
		}
		if (c == StringTable.GetString(-301360294))
		{
			return Aspose.Cells.FontUnderlineType.Accounting;
		}
		if (c == StringTable.GetString(-301365089))
		{
			return Aspose.Cells.FontUnderlineType.Double;
		}
		if (c == StringTable.GetString(-301360317))
		{
			return Aspose.Cells.FontUnderlineType.DoubleAccounting;
		}
		// Three different keyed strings all map to None. Reading is many-to-one here, while
		// FormatFontUnderline always writes None using the first key. So a None read from either
		// of the other two spellings is written back in that first form.
		if (c == StringTable.GetString(-301365065) || c == StringTable.GetString(-301353503) || c == StringTable.GetString(-301355666))
		{
			return Aspose.Cells.FontUnderlineType.None;
		}
		if (c == StringTable.GetString(-301188451))
		{
			return Aspose.Cells.FontUnderlineType.Heavy;
		}
		if (c == StringTable.GetString(-301360905))
		{
			return Aspose.Cells.FontUnderlineType.Dotted;
		}
		if (c == StringTable.GetString(-301188471))
		{
			return Aspose.Cells.FontUnderlineType.DottedHeavy;
		}
		if (c == StringTable.GetString(-301306572))
		{
			return Aspose.Cells.FontUnderlineType.Dash;
		}
		if (c == StringTable.GetString(-301188353))
		{
			return Aspose.Cells.FontUnderlineType.DashedHeavy;
		}
		if (c == StringTable.GetString(-301188369))
		{
			return Aspose.Cells.FontUnderlineType.DashLong;
		}
		if (c == StringTable.GetString(-301188392))
		{
			return Aspose.Cells.FontUnderlineType.DashLongHeavy;
		}
		if (c == StringTable.GetString(-301188404))
		{
			return Aspose.Cells.FontUnderlineType.DotDash;
		}
		if (c == StringTable.GetString(-301188546))
		{
			return Aspose.Cells.FontUnderlineType.DashDotHeavy;
		}
		if (c == StringTable.GetString(-301188573))
		{
			return Aspose.Cells.FontUnderlineType.DotDotDash;
		}
		if (c == StringTable.GetString(-301188590))
		{
			return Aspose.Cells.FontUnderlineType.DashDotDotHeavy;
		}
		if (c == StringTable.GetString(-301188604))
		{
			return Aspose.Cells.FontUnderlineType.Wave;
		}
		if (c == StringTable.GetString(-301188495))
		{
			return Aspose.Cells.FontUnderlineType.WavyHeavy;
		}
		if (c == StringTable.GetString(-301188511))
		{
			return Aspose.Cells.FontUnderlineType.WavyDouble;
		}
		if (c == StringTable.GetString(-301188525))
		{
			return Aspose.Cells.FontUnderlineType.Words;
		}
		// Unmatched or null input yields Single, the same fallback as ParseFontUnderline. A caller
		// wanting "no underline" must supply one of the three None strings exactly, letter case
		// included.
		return Aspose.Cells.FontUnderlineType.Single;
	}

	/// <summary>
	/// Has no Format counterpart here. Only the two keyed strings select a non-default value, and
	/// every other input is treated as Visible.
	/// </summary>
	internal static Aspose.Cells.VisibilityType ParseVisibility(string c)
	{
		if (c == StringTable.GetString(-301208464))
		{
			return Aspose.Cells.VisibilityType.Hidden;
		}
		if (c == StringTable.GetString(-301123101))
		{
			return Aspose.Cells.VisibilityType.VeryHidden;
		}
		// Visible is the fallback for anything else, so an unrecognised or misspelled value makes
		// the item visible rather than failing.
		return Aspose.Cells.VisibilityType.Visible;
	}

	/// <summary>
	/// The four tests use the same keys as FormatTabAlignment, so each of Center, Decimal, Left and
	/// Right survives Format followed by Parse.
	/// </summary>
	internal static Aspose.Cells.Drawing.Texts.TextTabAlignmentType ParseTabAlignment(string c)
	{
		if (c == StringTable.GetString(-301432547))
		{
			return Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Center;
		}
		if (c == StringTable.GetString(-301187388))
		{
			return Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Decimal;
		}
		if (c == StringTable.GetString(-301432565))
		{
			return Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Left;
		}
		if (c == StringTable.GetString(-301432573))
		{
			return Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Right;
		}
		// The fallback is Center, the same value as the first branch, so an unmatched string
		// cannot be told apart from an explicit Center.
		return Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Center;
	}

	/// <summary>
	/// Inverse of ParseTabAlignment, using the same four keys.
	/// </summary>
	internal static string FormatTabAlignment(Aspose.Cells.Drawing.Texts.TextTabAlignmentType c)
	{
		switch (c)
		{
		case Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Center:
			return StringTable.GetString(-301432547);
		case Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Decimal:
			return StringTable.GetString(-301187388);
		case Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Left:
			return StringTable.GetString(-301432565);
		case Aspose.Cells.Drawing.Texts.TextTabAlignmentType.Right:
			return StringTable.GetString(-301432573);
		// An unlisted value is written as Center's string, key -301432547, rather than null or an
		// exception. It is read back as Center, so such a value round-trips to Center and not to
		// itself.
		default:
			return StringTable.GetString(-301432547);
		}
	}
}
