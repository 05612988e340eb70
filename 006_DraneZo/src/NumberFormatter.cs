/*
 * Formats a field value with a numeric picture pattern. TryFormatText calls FormatNumber, which
 * first splits the value into sign, integer digits and fraction digits. It then tokenizes the
 * pattern and splits the tokens at the first non-literal '.' or 'V' marker. The integer tokens are
 * filled right to left and the fraction tokens left to right into one builder. If no sign token
 * wrote the sign, a minus sign is put in front. When any step fails, the original text is returned
 * unformatted.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed class NumberFormatter : TextElement3
{
    /// <summary>
    /// Created in Load only when the parent container is a ReportItem; otherwise it stays null.
    /// </summary>
    private TextBlock textBlock;

    internal override void Load(XmlContext context, System.Xml.XmlNode node)
    {
        ReportItem item = this.GetParentContainer() as ReportItem;
        if (item != null)
        {
            this.textBlock = new TextBlock(System.Drawing.PointF.Empty, string.Empty, System.Drawing.Size.Empty, true);
            // Visible unless the item's display mode is ReadOnly or NonInteractive.
            this.textBlock.SetVisible2(item.GetDisplayMode() != EnumNameParser.DocumentPermission.ReadOnly && item.GetDisplayMode() != EnumNameParser.DocumentPermission.NonInteractive);
        }

        base.Load(context, node);
    }

    internal override ConfigNode ParentNode()
    {
        return new NumberFormatter();
    }

    internal static string GetKeyName()
    {
        return StringDecoder2.GetString(1581079406);
    }

    internal override string GetCode()
    {
        return GetKeyName();
    }

    internal override string[] GetChildNames()
    {
        return new string[]
        {
            DrawingElement2.GetTypeName(),
            VersionReader.GetDisplayName(),
            CharacterTable.GetName(),
            MeasurementProvider.GetTitle()
        };
    }

    /// <summary>
    /// Evaluates a numeric picture against a numeric field result.
    /// Returns false when the picture cannot be applied.
    /// </summary>
    private bool FormatNumber(string value, PatternTemplate template, StringBuilder output)
    {
        // A null or empty value, a missing template or an empty pattern fails at once, and
        // TryFormatText then returns the text unchanged.
        if (string.IsNullOrEmpty(value) || template == null || string.IsNullOrEmpty(template.GetPattern()))
        {
            return false;
        }

        bool isNegative = false;
        string integerDigits;
        string fractionDigits;

        if (!TrySplitNumber(value, out isNegative, out integerDigits, out fractionDigits))
        {
            return false;
        }

        List<PatternTemplate.FormatToken> tokens = template.Tokenize();
        // && binds tighter than ||, so each symbol test is paired with its own non-literal check.
        // A literal '.' or 'V' is never a marker.
        int markerIndex = tokens.FindIndex(delegate (PatternTemplate.FormatToken token)
        {
            return !token.IsLiteral && token.Symbol == '.' || !token.IsLiteral && token.Symbol == 'V';
        });

        // The marker token itself belongs to neither list. For example, tokens 9 , 9 9 9 . 9 9
        // split into integer tokens 9 , 9 9 9 and fraction tokens 9 9. Without a marker, every
        // token is an integer token.
        List<PatternTemplate.FormatToken> integerTokens = markerIndex < 0
            ? tokens
            : tokens.GetRange(0, markerIndex);
        List<PatternTemplate.FormatToken> fractionTokens = markerIndex < 0
            ? new List<PatternTemplate.FormatToken>()
            : tokens.GetRange(markerIndex + 1, tokens.Count - markerIndex - 1);

        // The invariant culture fixes the separators as "-", "," and "." whatever the thread
        // culture is.
        CultureInfo numberCultureInfo = CultureInfo.InvariantCulture;
        string negativeSign = numberCultureInfo.NumberFormat.NegativeSign;
        string numberGroupSeparator = numberCultureInfo.NumberFormat.NumberGroupSeparator;
        string numberDecimalSeparator = numberCultureInfo.NumberFormat.NumberDecimalSeparator;

        // Cleared first because the builder is written from the start and later prefixed at index
        // 0.
        output.Length = 0;
        bool signWritten = false;

        if (!FormatIntegerPart(integerTokens, integerDigits, isNegative, numberGroupSeparator, output, ref signWritten))
        {
            return false;
        }

        if (markerIndex >= 0)
        {
            if (NeedsDecimalSeparator(tokens[markerIndex], fractionDigits, fractionTokens))
            {
                output.Append(numberDecimalSeparator);
            }

            if (!FormatFractionPart(fractionTokens, fractionDigits, isNegative, numberGroupSeparator, output, ref signWritten))
            {
                return false;
            }
        }

        // The sign goes before the whole output, literals included. For example, "-12" with
        // pattern 99 gives "12", and then "-12".
        if (!signWritten && isNegative)
        {
            output.Insert(0, negativeSign);
        }

        return true;
    }

    /// <summary>
    /// 'V' always asks for a separator. A '.' marker asks for one when there are fraction digits,
    /// or when the first fraction token is a non-literal '9' or 'Z'. So "5" with 9.99 gets a
    /// separator, while "5" with 9.zz does not.
    /// </summary>
    private static bool NeedsDecimalSeparator(PatternTemplate.FormatToken marker, string fractionDigits, List<PatternTemplate.FormatToken> fractionTokens)
    {
        if (marker.Symbol == 'V')
        {
            return true;
        }

        if (fractionDigits.Length > 0)
        {
            return true;
        }

        if (fractionTokens.Count > 0 && !fractionTokens[0].IsLiteral)
        {
            return fractionTokens[0].Symbol == '9' || fractionTokens[0].Symbol == 'Z';
        }

        return false;
    }

    private static bool TrySplitNumber(string text, out bool isNegative, out string integerDigits, out string fractionDigits)
    {
        isNegative = false;
        integerDigits = null;
        fractionDigits = null;

        string value = text;
        // Only a single leading '-' is taken as a sign. A leading '+', spaces or an exponent later
        // fail the digit checks.
        if (value.Length > 0 && value[0] == '-')
        {
            isNegative = true;
            value = value.Substring(1);
        }

        // A lone "-" leaves nothing and is rejected.
        if (value.Length == 0)
        {
            return false;
        }

        // Splits at the first '.'. A second '.' in the fraction part rejects the value, so "1.2.3"
        // fails. "1." is accepted with empty fraction digits.
        int index = value.IndexOf('.');
        if (index < 0)
        {
            integerDigits = value;
            fractionDigits = string.Empty;
        }
        else
        {
            integerDigits = value.Substring(0, index);
            fractionDigits = value.Substring(index + 1);

            if (fractionDigits.IndexOf('.') >= 0)
            {
                return false;
            }
        }

        // An empty integer part, as in ".5" or "-.5", is replaced before the digit check.
        if (integerDigits.Length == 0)
        {
            integerDigits = StringDecoder2.GetString(1580706923);
        }

        // char.IsDigit accepts any Unicode decimal digit, not only ASCII '0' to '9'.
        foreach (char ch in integerDigits)
        {
            if (!char.IsDigit(ch))
            {
                return false;
            }
        }

        foreach (char ch in fractionDigits)
        {
            if (!char.IsDigit(ch))
            {
                return false;
            }
        }

        return true;
    }

    private static bool FormatIntegerPart(List<PatternTemplate.FormatToken> tokens, string digits, bool isNegative, string groupSeparator, StringBuilder output, ref bool signWritten)
    {
        // Leading zeros are dropped, so "007" becomes "7". An all-zero value such as "000" leaves
        // an empty string and sets isZero.
        string value = digits.TrimStart('0');
        bool isZero = value.Length == 0;
        if (isZero)
        {
            value = StringDecoder2.GetString(1580706923);
        }

        // Digits and tokens are both walked from the right, so the last digit meets the last
        // token. Parts are collected in reverse and flipped at the end. For example, "1234" with
        // 9,999 gives 4, 3, 2, then ',' while '1' remains, then 1, which yields "1,234".
        int digitIndex = value.Length - 1;
        int tokenIndex = tokens.Count - 1;
        List<string> parts = new List<string>(tokens.Count);

        while (tokenIndex >= 0)
        {
            PatternTemplate.FormatToken token = tokens[tokenIndex];

            if (token.IsLiteral)
            {
                parts.Add(token.Text);
                tokenIndex--;
                continue;
            }

            switch (token.Symbol)
            {
                case '9':
                    parts.Add(digitIndex >= 0 ? value.Substring(digitIndex, 1) : StringDecoder2.GetString(1580706923));
                    digitIndex--;
                    break;
                case 'Z':
                    // When the value is zero, 'Z' writes a fill string in place of the digit. It
                    // also writes that fill once the digits run out.
                    if (digitIndex >= 0)
                    {
                        parts.Add(isZero ? StringDecoder2.GetString(1580706615) : value.Substring(digitIndex, 1));
                    }
                    else
                    {
                        parts.Add(StringDecoder2.GetString(1580706615));
                    }
                    digitIndex--;
                    break;
                // 'z' writes nothing once the digits run out or the value is zero, so the output
                // gets shorter instead of being padded.
                case 'z':
                    if (digitIndex >= 0 && !isZero)
                    {
                        parts.Add(value.Substring(digitIndex, 1));
                    }
                    digitIndex--;
                    break;
                case ',':
                    // The separator is written only while digits remain to its left. So "12" with
                    // 9,999 drops the ','.
                    if (digitIndex >= 0)
                    {
                        parts.Add(groupSeparator);
                    }
                    break;
                // Because the walk runs right to left, ')' is met before '('. Only '(' marks the
                // sign as written.
                case '(':
                    parts.Add(isNegative ? StringDecoder2.GetString(1580704169) : StringDecoder2.GetString(1580706615));
                    signWritten = true;
                    break;
                case ')':
                    parts.Add(isNegative ? StringDecoder2.GetString(1580704161) : StringDecoder2.GetString(1580706615));
                    break;
                case 's':
                    if (isNegative)
                    {
                        parts.Add(StringDecoder2.GetString(1580698598));
                        signWritten = true;
                    }
                    break;
                case 'S':
                    if (isNegative)
                    {
                        parts.Add(StringDecoder2.GetString(1580698598));
                        signWritten = true;
                        break;
                    }
                    parts.Add(StringDecoder2.GetString(1580706615));
                    break;
                case '%':
                    parts.Add(StringDecoder2.GetString(1580711229));
                    break;
                case '$':
                    parts.Add(StringDecoder2.GetString(1580711834));
                    break;
                case 'E':
                    parts.Add(StringDecoder2.GetString(1580922199));
                    break;
                case 'R':
                    // A non-literal 'C' just before 'R' is handled as one CR pair. The extra
                    // tokenIndex decrement skips the 'C'. A lone 'R' writes a fixed string.
                    if (tokenIndex - 1 >= 0 && !tokens[tokenIndex - 1].IsLiteral && tokens[tokenIndex - 1].Symbol == 'C')
                    {
                        parts.Add(isNegative ? StringDecoder2.GetString(1581196378) : StringDecoder2.GetString(1580665401));
                        signWritten = true;
                        tokenIndex--;
                        break;
                    }
                    parts.Add(StringDecoder2.GetString(1580666656));
                    break;
                case 'B':
                    // A non-literal 'D' just before 'B' forms one DB pair, handled the same way as
                    // CR.
                    if (tokenIndex - 1 >= 0 && !tokens[tokenIndex - 1].IsLiteral && tokens[tokenIndex - 1].Symbol == 'D')
                    {
                        parts.Add(isNegative ? StringDecoder2.GetString(1581182548) : StringDecoder2.GetString(1580665401));
                        signWritten = true;
                        tokenIndex--;
                        break;
                    }
                    parts.Add(StringDecoder2.GetString(1580727562));
                    break;
                case 'r':
                    if (tokenIndex - 1 >= 0 && !tokens[tokenIndex - 1].IsLiteral && tokens[tokenIndex - 1].Symbol == 'c')
                    {
                        // The lowercase cr pair writes text only for negatives. It still marks the
                        // sign as written, so a positive value gets no prefix either.
                        if (isNegative)
                        {
                            parts.Add(StringDecoder2.GetString(1581196378));
                        }
                        signWritten = true;
                        tokenIndex--;
                        break;
                    }
                    parts.Add(StringDecoder2.GetString(1580717644));
                    break;
                case 'b':
                    // The lowercase db pair follows the same pattern as cr: text only when
                    // negative, but the sign counts as written in both cases.
                    if (tokenIndex - 1 >= 0 && !tokens[tokenIndex - 1].IsLiteral && tokens[tokenIndex - 1].Symbol == 'd')
                    {
                        if (isNegative)
                        {
                            parts.Add(StringDecoder2.GetString(1581182557));
                        }
                        signWritten = true;
                        tokenIndex--;
                        break;
                    }
                    parts.Add(StringDecoder2.GetString(1580711592));
                    break;
                default:
                    parts.Add(token.Symbol.ToString());
                    break;
            }

            tokenIndex--;
        }

        parts.Reverse();
        foreach (string part in parts)
        {
            output.Append(part);
        }

        // Fails when digits remain after every token is used, meaning the value does not fit the
        // pattern. For example, "123" with 99 uses '3' and '2', leaves digitIndex at 0, and
        // returns false, so the original text is kept. A zero value always passes.
        return isZero || digitIndex < 0;
    }

    private static bool FormatFractionPart(List<PatternTemplate.FormatToken> tokens, string digits, bool isNegative, string groupSeparator, StringBuilder output, ref bool signWritten)
    {
        int index = 0;
        int length = digits.Length;

        for (int i = 0; i < tokens.Count; i++)
        {
            PatternTemplate.FormatToken token = tokens[i];

            if (token.IsLiteral)
            {
                output.Append(token.Text);
                continue;
            }

            switch (token.Symbol)
            {
                case '9':
                    // '9' and 'Z' pad with '0' once the fraction digits run out. For example, ".5"
                    // with fraction tokens 9 9 gives "50".
                    output.Append(index < length ? digits[index] : '0');
                    index++;
                    break;
                case 'Z':
                    output.Append(index < length ? digits[index] : '0');
                    index++;
                    break;
                case '8':
                    // A run of '8' tokens writes all remaining fraction digits once. The run is
                    // then stepped past, and i-- makes up for the loop's own i++ so the token
                    // after the run is not skipped.
                    while (i < tokens.Count && !tokens[i].IsLiteral && tokens[i].Symbol == '8')
                    {
                        i++;
                    }

                    for (; index < length; index++)
                    {
                        output.Append(digits[index]);
                    }
                    i--;
                    break;
                case 'z':
                    // 'z' writes a digit only when one remains and never pads.
                    if (index < length)
                    {
                        output.Append(digits[index]);
                        index++;
                    }
                    break;
                case ',':
                    // Unlike the integer part, the fraction part always writes the group
                    // separator.
                    output.Append(groupSeparator);
                    break;
                case '(':
                    output.Append(isNegative ? '(' : ' ');
                    break;
                case ')':
                    output.Append(isNegative ? ')' : ' ');
                    break;
                case 's':
                    if (isNegative)
                    {
                        output.Append('-');
                        signWritten = true;
                    }
                    break;
                case 'S':
                    if (isNegative)
                    {
                        output.Append('-');
                        signWritten = true;
                    }
                    else
                    {
                        output.Append(' ');
                    }
                    break;
                case '$':
                    output.Append('$');
                    break;
                case '%':
                    output.Append('%');
                    break;
                case 'E':
                    output.Append(StringDecoder2.GetString(1580922199));
                    break;
                case 'C':
                    // The fraction walk goes left to right, so pairs are found by looking ahead to
                    // the next token, which i++ then skips. This mirrors the look-behind in
                    // FormatIntegerPart.
                    if (i + 1 < tokens.Count && !tokens[i + 1].IsLiteral && tokens[i + 1].Symbol == 'R')
                    {
                        output.Append(isNegative ? StringDecoder2.GetString(1581196378) : StringDecoder2.GetString(1580665401));
                        signWritten = true;
                        i++;
                        break;
                    }
                    output.Append('C');
                    break;
                case 'D':
                    if (i + 1 < tokens.Count && !tokens[i + 1].IsLiteral && tokens[i + 1].Symbol == 'B')
                    {
                        output.Append(isNegative ? StringDecoder2.GetString(1581182548) : StringDecoder2.GetString(1580665401));
                        signWritten = true;
                        i++;
                        break;
                    }
                    output.Append('D');
                    break;
                case 'c':
                    if (i + 1 < tokens.Count && !tokens[i + 1].IsLiteral && tokens[i + 1].Symbol == 'r')
                    {
                        if (isNegative)
                        {
                            output.Append(StringDecoder2.GetString(1581196378));
                        }
                        signWritten = true;
                        i++;
                        break;
                    }
                    output.Append('c');
                    break;
                case 'd':
                    if (i + 1 < tokens.Count && !tokens[i + 1].IsLiteral && tokens[i + 1].Symbol == 'b')
                    {
                        if (isNegative)
                        {
                            output.Append(StringDecoder2.GetString(1581182557));
                        }
                        signWritten = true;
                        i++;
                        break;
                    }
                    output.Append('d');
                    break;
                default:
                    output.Append(token.Symbol);
                    break;
            }
        }

        // Fraction digits beyond the pattern are dropped without rounding. This method has no
        // failing path.
        return true;
    }

    protected override PatternTemplate FindMatchingItem(ChoiceFieldBase field)
    {
        List<PatternTemplate> list = field.FindOptions(delegate (PatternTemplate item)
        {
            // Reads as (key matches and label is empty or a control name) or the option has no
            // key. The first option found wins, and null is returned when none matches.
            return item.MatchesKey(StringDecoder2.GetString(1580719122)) && (string.IsNullOrEmpty(item.GetLabel()) || IsControlName(item.GetLabel())) || !item.HasKey();
        });

        if (list == null || list.Count <= 0)
        {
            return null;
        }

        return list[0];
    }

    protected override bool TryFormatText(string text, PatternTemplate template, out string result)
    {
        StringBuilder sb = new StringBuilder();
        if (this.FormatNumber(text, template, sb))
        {
            result = sb.ToString();
            return true;
        }

        // On failure the caller gets the input text back, so a value that cannot be formatted is
        // shown as it is.
        result = text;
        return false;
    }

    private static bool IsControlName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Compared ignoring case: one name must match exactly, and two others are accepted as
        // prefixes.
        if (name.Equals(StringDecoder2.GetString(1580670590), System.StringComparison.OrdinalIgnoreCase) || name.StartsWith(StringDecoder2.GetString(1580922217), System.StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return name.StartsWith(StringDecoder2.GetString(1580922211), System.StringComparison.OrdinalIgnoreCase);
    }
}
