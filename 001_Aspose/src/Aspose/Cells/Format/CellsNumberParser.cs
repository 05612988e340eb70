/*
 * Turns number text such as "1,234.50", "(12)", "95%", "1 1/2" or "1.25E3" into a double, and
 * builds two things alongside it: a number-format pattern that describes how the text was written,
 * and a normalized plain-digit string. ParseObject resets the shared buffers and passes the
 * characters to Parse. Parse first strips a leading sign, parenthesis or currency symbol, then
 * trailing spaces, ')' and one trailing currency or percent symbol. It then walks the remaining
 * core through integer, group, fraction, decimal and exponent stages. BuildE finishes exponent
 * notation with help from GetBaseE, and InsertDecimalForPercent shifts the plain digits for
 * percentages. Results stay in one ParsedNumberInfo, which GetParsedInfo and GetFormat read after
 * a parse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.Internal.Porting;
using System.Linq;

namespace Aspose.Cells.Format
{
    /// <summary>
    /// Parse numbers for Excel General format and Excel formats continuous with '#' and '0'.
    /// </summary>
    internal class CellsNumberParser : ICustomParser
    {
        private LocaleNumberFormatConstants _localeNFConsts;
        /// <summary>
        /// Supplies AllowParenthese, which decides whether a leading '(' is accepted at all, and
        /// optionally a token inspector that replaces the default one.
        /// </summary>
        private ParseOptions _parseOptions;
        /// <summary>
        /// Recognizes locale tokens at a position; each Check method returns how many characters
        /// matched, and the parser treats any result of zero or less as no match.
        /// </summary>
        private IParseTokenInspector _inspector;

        /// <summary>
        /// The format pattern built during the scan: prefix characters come first, then codes such
        /// as '0', '#', ',', '.', '?', '/' and 'E+', then the copied suffix; BuildE empties it on
        /// several exponent failures.
        /// </summary>
        private StringBuilder _formatBuffer = new StringBuilder(50);
        /// <summary>
        /// Normalized digits of the value: integer digits past the fifteenth are written as '0',
        /// and fractional digits past that count are skipped; BuildE may add an exponent, and
        /// fractions replace the text with the double's text.
        /// </summary>
        private StringBuilder _plainBuffer = new StringBuilder(50);

        /// <summary>
        /// Result holder reused by every call on this instance; each parse resets it first, and a
        /// successful parse stores the plain string, the value and, when codes were built, the
        /// format.
        /// </summary>
        private ParsedNumberInfo _parsedInfo = new ParsedNumberInfo();

        /// <summary>
        /// Uses the inspector from the options when one is set; otherwise it builds a
        /// CellsParseTokenInspector from the same options and locale constants.
        /// </summary>
        internal CellsNumberParser(ParseOptions parseOptions, LocaleNumberFormatConstants constLocale)
        {
            _localeNFConsts = constLocale;
            _parseOptions = parseOptions;
            _inspector = parseOptions.ParseTokenInspector;

            if (_inspector == null)
            {
                _inspector = new CellsParseTokenInspector(parseOptions, constLocale);
            }
        }

        /// <summary>
        /// Parse a string into value object according to General format or Excel formats
        /// continuous with '#' and '0'.
        /// timeDate range is not processed.
        /// </summary>
        /// <returns>return null if the string is not a number.</returns>
        public object ParseObject(string value)
        {
            // Parse, BuildE and the helpers all share these three buffers, so they are cleared
            // before every parse, including one that then returns null.
            _formatBuffer.Length = 0;
            _plainBuffer.Length = 0;
            _parsedInfo.Reset();

            // Null or empty text yields null, after the reset, so the previous result does not
            // survive.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            char[] cs = value.ToCharArray();
            return Parse(cs, 0, cs.Length);
        }

        /// <summary>
        /// Works like the string overload but on a slice whose end is exclusive; a null or empty
        /// array yields null, and start and end are passed on without checks.
        /// </summary>
        public object ParseObject(char[] cs, int start, int end)
        {
            _formatBuffer.Length = 0;
            _plainBuffer.Length = 0;
            _parsedInfo.Reset();

            if (cs == null || cs.Length < 1)
            {
                return null;
            }

            return Parse(cs, start, end);
        }

        /// <summary>
        /// Returns the value as a boxed double, or null when the characters are not an accepted
        /// number. Example: "(12)" with parentheses allowed gives -12, the plain string "-12" and
        /// the format "0;(0)", traced through the prefix, suffix, tail and parentheses steps below.
        /// </summary>
        private object Parse(char[] cs, int pos, int end)
        {
            //
            // 1.    [-][currency symbol|%][-]digits[. digits][E[-|+]power][currency symbol|%|+]
            // 2.    [currency symbol|%][-][+]digits[. digits][E[-|+]power]
            // 3.    [-][+][currency symbol|%]digits[. digits][E[-|+]power]
            // 4.    [-][+]digits[. digits][currency symbol|%][E[-|+]power]
            // 5.    [(][+|-][currency symbol|%]digits[. digits][E[-|+]power][currency symbol|%|+][)]
            // 6.    [(]currency symbol|%][+|-]digits[. digits][E[-|+]power][)]
            // 7.    [(][+|-]digits[. digits][E[-|+]power][currency symbol|%][)]
            //

            // Ignore all leading '-' and '+'
            char c;
            int n;
            bool bNegative = false;
            bool bParentheses = false;
            // Set by '-', '+' or '(', so only one of those three may appear before the digits; a
            // second one returns null.
            bool bPlus = false;

            // The prefix scan consumes signs, spaces, '(' and at most one currency symbol. It
            // stops at the first digit or at any other character, and the later stages judge that
            // character.
            while (pos < end)
            {
                switch (cs[pos])
                {
                    case '-':
                        if (bPlus)
                        {
                            return null; //must be error
                        }
                        bNegative = true;
                        bPlus = true;
                        pos++;
                        continue;

                    case '+':
                        if (bPlus)
                        {
                            return null;
                        }
                        bPlus = true;
                        pos++;
                        continue;

                    case ' ':
                        // Spaces in the prefix are kept in the format, so the pattern reproduces
                        // the layout of the text.
                        _formatBuffer.Append(' ');
                        pos++;
                        continue;

                    case '(':
                        // The parenthesis must come before any sign, and it is refused when the
                        // options disallow parentheses.
                        if (bPlus || !_parseOptions.AllowParenthese)
                        {
                            return null;
                        }

                        // The parenthesis marks the value as negative; the suffix scan later
                        // strips the closing one.
                        bParentheses = true;
                        bPlus = true;
                        _formatBuffer.Append('(');
                        pos++;
                        continue;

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
                        break;

                    default:
                        // Only one currency symbol is taken; a symbol that reaches the end of the
                        // array leaves no digits, so the text returns null.
                        if (_parsedInfo.Currency == null)
                        {
                            n = _inspector.CheckCurrencySymbol(cs, pos, false);
                            if (n > 0)
                            {
                                if (pos + n >= cs.Length)
                                {
                                    return null;
                                }

                                // The symbol is recorded and also copied into the format, so the
                                // pattern keeps it at the front.
                                _parsedInfo.SetCurrency(new string(cs, pos, n));
                                _formatBuffer.Append(cs, pos, n);
                                pos += n;
                                continue;
                            }
                        }

                        break;
                }
                // Reached for a digit or for an unrecognized character; either one ends the prefix
                // scan.
                break;
            }

            bool bPercent = false;
            // Index just past the trailing percent symbol, or -1 when there is none; it later
            // decides the division by 100 and where the suffix copy resumes.
            int percentPos = -1;

            //
            // Find the end of formatting characters while reserving the end parenthese.
            while (end > pos)
            {
                // The suffix scan moves end left over spaces, ')' and one currency or percent
                // symbol, so only the numeric core lies between pos and end; the tail code later
                // copies the stripped characters into the format.
                c = cs[end - 1];

                if (c == ' ')
                {
                    end--;
                    continue;
                }

                // A closing parenthesis is accepted only when an opening one was seen in the
                // prefix.
                if (c == ')')
                {
                    // If no left parenthese: error
                    if (bParentheses && !bPercent)
                    {
                        end--;
                        continue;
                    }
                    else
                    {
                        return null;
                    }
                }

                // already processed anyways
                if (percentPos > -1 || _parsedInfo.Currency != null)
                {
                    // Only one trailing symbol is stripped, and none when a currency already came
                    // from the prefix; a second symbol stays in the core for the main scan to
                    // judge.
                    break;
                }

                n = _inspector.CheckCurrencySymbol(cs, end - 1, true);
                if (n > 0)
                {
                    // The currency check runs before the percent check; a symbol that would leave
                    // an empty core returns null.
                    end -= n;
                    if (end <= pos)
                    {
                        return null;
                    }

                    // A suffix currency is only recorded here; its characters reach the format
                    // through the tail copy.
                    _parsedInfo.SetCurrency(new string(cs, end, n));
                    continue;
                }

                n = _inspector.CheckPercentSymbol(cs, end - 1, true);
                if (n > 0)
                {
                    // Example: for "95%", percentPos is 3 and end drops to 2, which leaves "95" as
                    // the core.
                    percentPos = end;
                    end -= n;
                    if (end <= pos)
                    {
                        return null;
                    }

                    _parsedInfo.SetPercent(new string(cs, end, n));
                    continue;
                }
                break;
            }

            //
            // Process the format string and
            // collect the digits
            //
            if (pos >= end)
            {
                // The text held nothing but symbols, signs or spaces, so it is not a number.
                return null;
            }

            // Remember the format string's start
            int nFmtIndex = _formatBuffer.Length;

            // A leading '0' switches the format to explicit '0' codes for the integer digits. The
            // leading zeros themselves are consumed here and enter neither the plain string nor
            // the digit count.
            bool bBuildFormatFromFirst = (cs[pos] == '0');

            // pos moves past the first '0' even when that empties the core. So "0" skips the main
            // scan, and the tail code finishes it with plain "0", value 0 and no format.
            if (bBuildFormatFromFirst && (pos = pos + 1) < end)
            {
                // Example: for "007", this step writes "00"; the main scan then adds one '0' for
                // the 7, giving format "000" and value 7.
                _formatBuffer.Append('0');
                while (cs[pos] == '0')
                {
                    _formatBuffer.Append('0');

                    pos++;
                    if (pos == end)
                    {
                        break;
                    }
                }
            }

            // The accumulated result; the integer part and the fractional part are added in
            // separate stages.
            double nPreValue = 0;
            // Stays true while a trailing percent has not been applied; whichever stage divides by
            // 100 clears it.
            bool bNeedDivPercent = (percentPos > -1);

            // Count of kept significant digits, capped at 15; zeros after the first kept digit
            // count too.
            int nDecimalDigits = 0;

            //
            // Find the digits and format characters,
            // We are trying to parse the case that the low significance
            // will not be parsed and formmated.
            //
            if (pos < end)
            {
                // The integer digits as a long. Digits past the fifteenth are not added; each one
                // raises expTemp, which counts the extra powers of ten.
                long nTemp = 0;
                int expTemp = 0;
                int decimalPos = -1;
                // Index of the last group separator, or -1. The next separator, decimal separator
                // or other character must sit exactly four characters after it, which means three
                // digits in between.
                int nGroupPos = -1;

                //
                // Handle fraction separator
                //
                int nGroupPos2 = -1;
                // nGroupPos2 holds the numerator and nFractionPos the denominator of a "whole
                // numerator/denominator" form; each stays -1 until its part starts.
                int nFractionPos = -1;

                for (; ; )
                {
                    c = cs[pos];

                    if (c >= '0' && c <= '9')
                    {
                        //
                        // parse digit
                        //

                        // denominator of fraction
                        if (nFractionPos > -1)
                        {
                            // Each denominator digit becomes a '?' code; a negative result means
                            // the int overflowed.
                            _formatBuffer.Append('?');

                            nFractionPos = nFractionPos * 10 + (c - '0');
                            if (nFractionPos < 0)
                            {
                                return null; // overflow
                            }
                        }
                        else if (nGroupPos2 > -1)
                        {
                            _formatBuffer.Append('?');

                            // Numerator digits accumulate here and also become '?' codes.
                            nGroupPos2 = nGroupPos2 * 10 + (c - '0');
                            if (nGroupPos2 < 0)
                            {
                                return null; // overflow 
                            }
                        }
                        else
                        {
                            // Example: for an 18-digit integer, the first 15 digits go into nTemp
                            // and the last three make expTemp 3. The value is then nTemp * 10^3,
                            // and the plain string ends in three '0' characters.
                            if (nDecimalDigits < 15)
                            {
                                /// Note: '0' is also considered as a part of the plain value, which
                                ///      keeps parsed result always is the same with Excel.
                                _plainBuffer.Append(c);

                                nTemp = nTemp * 10 + (c - '0');
                                nDecimalDigits++;
                            }
                            else
                            {
                                _plainBuffer.Append('0');
                                expTemp++;
                            }

                            // With a leading zero, each integer digit gets a '0' code until a
                            // group separator appears; after that, the group codes stand for the
                            // later digits.
                            if (bBuildFormatFromFirst && nGroupPos < 0)
                            {
                                _formatBuffer.Append('0');
                            }

                        }
                    }
                    else
                    {
                        //
                        // parse <denominator> of fraction in case of <whole_number> <numerator>/<denominator>
                        //
                        if (nFractionPos > -1)
                        {
                            // Only digits may follow the '/'.
                            return null;
                        }

                        // Only '/' may follow a numerator that a space started.
                        if (nGroupPos2 > -1)
                        {
                            if (c != '/')
                            {
                                return null; // invalid characters must be fractional.
                            }

                            pos++;
                            if (pos >= end)
                            {
                                return null; // '/' is the last char.
                            }

                            nFractionPos = 0;

                            continue;
                        }

                        // Try "decimal_separator"
                        n = _inspector.CheckNumberDecimalSeparator(cs, pos);
                        // A decimal separator ends the integer stage, and the loop is left with
                        // pos just after it.
                        if (n > 0)
                        {
                            if (nGroupPos > -1)
                            {
                                // Example: in "1,234.5", the group is at index 1 and the decimal
                                // separator at index 5, a gap of 4; "1,23.5" returns null.
                                if (pos - nGroupPos != 4)
                                {
                                    return null; // bad ","
                                }

                                // The decimal separator closes the group, so no later three-digit
                                // check applies to it.
                                nGroupPos = -1;
                                // Ignore ","
                            }

                            pos += n;

                            // Once 15 digits were kept, no '.' code is added. Otherwise '.' or
                            // "#." is written only in the cases that the condition below picks, so
                            // a plain "1.5" leaves the format empty.
                            if (nDecimalDigits < 15)
                            {
                                //
                                // Handle short format
                                // now, only processing digits between decimal_separator.
                                if (_formatBuffer.Length > nFmtIndex)
                                {
                                    // has integer format.
                                    _formatBuffer.Append('.');
                                }
                                else if (!((nFmtIndex <= 0) && (end >= cs.Length) && pos != end) ||
                                    (!bBuildFormatFromFirst && nDecimalDigits < 1))
                                {
                                    _formatBuffer.Append("#.");
                                }
                            }

                            // A percent is applied at the decimal point by scaling the integer
                            // part by 10^(expTemp-2). Example: "12.5%" gives 0.12 here, the
                            // fraction stage adds 0.005, the plain string becomes "0.125" and the
                            // format "#.#%".
                            if (bNeedDivPercent)
                            {
                                InsertDecimalForPercent();
                                bNeedDivPercent = false;

                                if (expTemp == 2)
                                {
                                    nPreValue = nTemp;
                                }
                                else
                                {
                                    nPreValue = nTemp * Math.Pow(10, expTemp - 2);
                                }
                            }
                            else if (nDecimalDigits < 1)
                            {
                                // With no integer digits counted, as in ".5" or "0.5", the plain
                                // string starts with "0.".
                                _plainBuffer.Append("0.");
                            }
                            else if (nDecimalDigits < 15)
                            {
                                nPreValue = nTemp;

                                _plainBuffer.Append('.');
                            }
                            else if (expTemp > 0)
                            {
                                // Integer digits past fifteen were dropped, so their count
                                // restores the magnitude.
                                nPreValue = nTemp * Math.Pow(10, expTemp);
                            }
                            else
                            {
                                nPreValue = nTemp;
                            }

                            break;
                        }

                        //
                        // No zero appear, if no decimal separator, return null
                        //
                        if (nDecimalDigits < 1)
                        {
                            // Without a counted digit or a leading zero, the only character the
                            // core may start with is the decimal separator.
                            if (!bBuildFormatFromFirst)
                            {
                                return null;
                            }
                        }
                        else
                        {

                            // Try "number_grouping_separator"
                            n = _inspector.CheckNumberGroupSeparator(cs, pos);
                            // A group separator is accepted only after a digit, and every group
                            // after it must be three digits long.
                            if (n > 0)
                            {
                                if (nGroupPos < 0)
                                {
                                    if (!bBuildFormatFromFirst)
                                    {
                                        if (_formatBuffer.Length < 1 || _formatBuffer[_formatBuffer.Length - 1] != '#')
                                        {
                                            _formatBuffer.Append('#');
                                        }
                                    }

                                    // The first separator writes the group code once: ",###", with
                                    // a '#' before it when needed, or ",000" in leading-zero mode.
                                    // Example: "1,234" gives "#,###".
                                    _formatBuffer.Append(bBuildFormatFromFirst ? ",000" : ",###");
                                }
                                else if (pos - nGroupPos == 4)
                                {
                                    // A repeated separator adds another ",000" only in
                                    // leading-zero mode, which keeps one '0' per digit.
                                    if (bBuildFormatFromFirst)
                                    {
                                        _formatBuffer.Append(",000");
                                    }
                                }
                                else
                                {
                                    // not a good group
                                    if (c == ' ' && n == 1)
                                    {
                                        // A space that is a group separator but breaks the
                                        // three-digit rule is read as the gap before a numerator;
                                        // at least three characters, as in "n/d", must follow it.
                                        if (pos + 3 >= end)
                                        {
                                            return null;
                                        }

                                        nGroupPos2 = 0;
                                        pos++;
                                        continue;
                                    }
                                    else
                                    {
                                        return null;
                                    }
                                }

                                // Later checks measure the digits after this separator as pos -
                                // nGroupPos.
                                nGroupPos = pos;
                                pos += n;

                                if (pos >= end)
                                {
                                    // Ending on a separator still sets the value, but the
                                    // short-group check after the loop rejects it, so "12," with
                                    // ',' as group separator returns null.
                                    nPreValue = expTemp <= 0 ? nTemp : nTemp * Math.Pow(10, expTemp);

                                    break;
                                }
                                continue;
                            }

                            ///////////////////////////////////////////////////////////
                            // Parse fraction
                            if (c == ' ')
                            {
                                // A space that is not a group separator starts the numerator of a
                                // form like "1 1/2", which needs at least "n/d" after the space.
                                if (pos + 3 >= end)
                                {
                                    return null;
                                }
                                nGroupPos2 = 0;
                                pos++;
                                continue;
                            }
                            else if (c == '/')
                            {
                                // Handles a '/' after a space that was taken as a group separator.
                                // The at most eight digits after that space were added to nTemp as
                                // integer digits, so they are split off here as the numerator.
                                if (nGroupPos > -1 && cs[nGroupPos] == ' ' && pos - nGroupPos < 10)
                                {
                                    //
                                    // numerator
                                    // Parse fraction's numerator with <whole_number> <numerator>
                                    // note:no ' ' is allowed between '/'.
                                    //
                                    int numeratorLength = pos - nGroupPos - 1;
                                    // Example: "1 23/4" with a space group separator arrives with
                                    // nTemp 123 and a numerator length of 2. The mask 100 gives
                                    // numerator 23 and leaves nTemp 1; the denominator 4 then
                                    // makes the value 6.75.
                                    long mask = (long)Math.Pow(10, numeratorLength);
                                    if (expTemp < 1)
                                    {
                                        nGroupPos2 = (int)(nTemp % mask);
                                    }
                                    else
                                    {
                                        // When digits overflowed into expTemp, the numerator is
                                        // read from the text instead of from nTemp.
                                        nGroupPos2 = int.Parse(new string(cs, nGroupPos + 1, numeratorLength));
                                    }

                                    // move nTemp with whole_number part.
                                    if (expTemp < numeratorLength)
                                    {
                                        nTemp = nTemp / (long)Math.Pow(10, numeratorLength - expTemp);
                                        expTemp = 0;
                                    }
                                    else
                                    {
                                        expTemp -= numeratorLength;
                                    }


                                    // denominator
                                    nFractionPos = 0;

                                    // Drops the four characters of the group code written for that
                                    // space, then tidies the rest. A lone '#', or a trailing '#'
                                    // not after '#' or '0', is removed; a trailing '0' gets a
                                    // space before the numerator's '?' codes.
                                    _formatBuffer.Remove(_formatBuffer.Length - 4, 4);
                                    if (_formatBuffer.Length == 1) {
                                        if (_formatBuffer[0] == '#') {
                                            _formatBuffer.Length--;
                                        }
                                        else if (_formatBuffer[0] == '0' ) {
                                            _formatBuffer.Append(' ');
                                        }

                                    }
                                    else if (_formatBuffer.Length > 1) {

                                        c = _formatBuffer[_formatBuffer.Length - 1];
                                        
                                        if (c == '#') {

                                            c = _formatBuffer[_formatBuffer.Length - 2];

                                            if (c != '#' && c != '0') {
                                                _formatBuffer.Length--;
                                            }

                                        }
                                        else if(c == '0')
                                        {
                                            _formatBuffer.Append(' ');
                                        }
                                    }

                                    _formatBuffer.Append('?', numeratorLength);
                                    _formatBuffer.Append('/');

                                    pos++;
                                    continue;
                                }
                            }


                            //
                            // Reset nGroup position
                            //
                            if (nGroupPos > -1)
                            {
                                // Any other character must also close a valid three-digit group.
                                if (pos - nGroupPos != 4)
                                {
                                    return null;
                                }
                                nGroupPos = -1;
                            }

                            // Error characters
                            if (!((c | 0x020) == 'e'))
                            {
                                // (c | 0x20) folds 'E' to 'e', so only an exponent marker gets
                                // past this point.
                                return null;
                            }

                            // Fixed for UK with '('£')'
                            if (_formatBuffer.Length == nFmtIndex)
                            {
                                _formatBuffer.Append("#");
                            }

                            //
                            // Parse "E[-|+]power"
                            //
                            nPreValue = BuildE(cs, pos, end,
                                expTemp > 0 ?
                                    nTemp * Math.Pow(10, expTemp) : nTemp,
                                bNeedDivPercent);
                            // BuildE sets IsE only when it read a complete exponent; otherwise the
                            // text is rejected.
                            if (!_parsedInfo.IsE)
                            {
                                return null;
                            }

                            bNeedDivPercent = false;

                            // The exponent consumes the rest of the core.
                            pos = end;
                            break;
                        }

                        // Leading zeros followed by anything but digits or a decimal separator,
                        // such as "0E5", are rejected.
                        return null;
                    }

                    pos++;
                    if (pos >= end)
                    {
                        // At the end of the core, the integer value is set unless a numerator is
                        // still waiting for its '/'.
                        if (nGroupPos2 < 0)
                        {
                            nPreValue = expTemp > 0 ?
                                nTemp * Math.Pow(10, expTemp) : nTemp;

                        }
                        break;
                    }
                }

                // Example: "1 1/2" leaves nTemp 1, numerator 1 and denominator 2, which gives 1.5;
                // the plain string is then replaced by the double's text.
                if (nFractionPos > 0)
                {
                    // fraction, can't be end
                    if (pos < end)
                    {
                        return null;
                    }

                    nPreValue = nTemp * Math.Pow(10, expTemp) + ((double)nGroupPos2 / nFractionPos);
                    _plainBuffer.Length = 0;
                    _plainBuffer.Append(nPreValue);
                }
                else if (nGroupPos2 > -1 || (nGroupPos > -1 && pos - nGroupPos < 4))
                {
                    // "."
                    return null;
                }

                else if (pos >= end)
                {
                    // A core with no counted digit, no leading zero and no exponent is not a
                    // number.
                    if (!bBuildFormatFromFirst && !_parsedInfo.IsE && nDecimalDigits < 1)
                    {
                        return null;
                    }
                }
                else
                {
                    //
                    // Process appended characters
                    //
                    nTemp = 0;
                    // Fractional stage: nTemp now holds the fraction's digits, and expTemp counts
                    // how many positions they span.
                    expTemp = 0;

                    for (; ; )
                    {
                        c = cs[pos];

                        if (c >= '0' && c <= '9')
                        {
                            // Digits after the fifteenth significant one are skipped entirely:
                            // they are neither stored nor counted in expTemp.
                            if (nDecimalDigits < 15)
                            {
                                _plainBuffer.Append(c);

                                if (nTemp > 0)
                                {
                                    nTemp = nTemp * 10 + (c - '0');
                                    nDecimalDigits++;
                                }
                                else
                                {
                                    // Leading fractional zeros keep nTemp at 0 and are not counted
                                    // until a nonzero digit or an earlier digit exists, but
                                    // expTemp still counts their positions.
                                    nTemp = (c - '0');

                                    if (nTemp > 0 || nDecimalDigits > 0)
                                    {
                                        nDecimalDigits++;
                                    }
                                }

                                // 
                                // nDecimalDigits may > 0 while nTemp == 0.
                                // for example: 1.0002
                                expTemp++;
                            }
                        }
                        else
                        {
                            // A non-digit in the fraction must be an exponent marker, and it needs
                            // a fractional digit, a counted digit or a leading zero before it.
                            if ((!bBuildFormatFromFirst && expTemp < 1 && nDecimalDigits < 1)
                                || (c | 0x020) != 'e')
                            {
                                return null;
                            }

                            // Fixed for UK with '('£')'
                            if (_formatBuffer.Length == nFmtIndex)
                            {
                                _formatBuffer.Append("#.");
                            }

                            // Adds the fraction; when a percent was already applied at the decimal
                            // point, the divisor gets two more powers of ten. Example: "1.25E3"
                            // adds 25 / 10^2 to 1, and BuildE then returns 1250 with format
                            // "#.##E+0".
                            nPreValue += nTemp / Math.Pow(10, bNeedDivPercent || percentPos <= -1 ? expTemp : expTemp + 2);

                            // Writes one code per fractional digit: '0' codes when the digit
                            // before the marker is '0', otherwise '#' codes.
                            _formatBuffer.Append(cs[pos - 1] == '0' ? '0' : '#', expTemp);

                            //
                            // Parse "E[-|+]power"
                            //
                            nPreValue = BuildE(cs, pos, end, nPreValue, bNeedDivPercent);
                            if (!_parsedInfo.IsE)
                            {
                                return null;
                            }

                            pos = end;
                            bNeedDivPercent = false;
                            break;
                        }

                        pos++;

                        if (pos >= end)
                        {
                            if (!_parsedInfo.IsE)
                            {
                                // Example: "1.50" ends here with nTemp 50 and expTemp 2, which
                                // adds 0.5. The trailing '0' makes the format "#.00", while "1.5"
                                // adds no '#' codes because the buffer is still empty.
                                nPreValue += nTemp / Math.Pow(10, bNeedDivPercent || percentPos <= -1 ? expTemp : expTemp + 2);

                                if (cs[pos - 1] == '0')
                                {
                                    if (_formatBuffer.Length == nFmtIndex)
                                    {
                                        _formatBuffer.Append("#.");
                                    }

                                    _formatBuffer.Append('0', expTemp);
                                }
                                else if (_formatBuffer.Length > 0)
                                {
                                    if (_formatBuffer.Length == nFmtIndex)
                                    {
                                        _formatBuffer.Append("#.");
                                    }
                                    _formatBuffer.Append('#', expTemp);
                                }
                            }
                            break;
                        }
                    }
                }

            }

            //
            // Process tail
            //
            if (end < cs.Length)
            {
                // When a suffix is present, a number with no format code of its own gets '0', so
                // "95%" ends as "0%".
                if (_formatBuffer.Length == nFmtIndex)
                {
                    _formatBuffer.Append('0');
                }

                pos = end;
                end = cs.Length;

                if (percentPos > -1)
                {
                    // With an exponent, the first copy stops where the percent symbol starts, and
                    // the block below resumes copying just after it.
                    if (_parsedInfo.IsE)
                    {
                        // 95 %E+3 ?
                        end = percentPos - _parsedInfo.Percent.Length;
                    }
                    else if (bNeedDivPercent)
                    {
                        // 95.1%
                        nPreValue /= 100;

                        // Integer-only percent: the value and the plain string are both divided by
                        // 100 here, so "95%" gives 0.95 and "0.95".
                        bNeedDivPercent = false;
                        InsertDecimalForPercent();
                    }
                }

                for (; pos < end; pos++)
                {
                    _formatBuffer.Append(cs[pos]);
                }

                if (end < cs.Length)
                {
                    if (percentPos < cs.Length)
                    {
                        pos = percentPos;
                        end = cs.Length;

                        for (; pos < end; pos++)
                        {
                            _formatBuffer.Append(cs[pos]);
                        }
                    }
                }
            }

            // A format is recorded only when some code was produced; a bare "1.5" stores no
            // format.
            if (_formatBuffer.Length > 0)
            {
                if (_formatBuffer.Length == nFmtIndex)
                {
                    _formatBuffer.Append('0');
                }

                _parsedInfo.SetFormat(_formatBuffer.ToString());

                // Builds a two-section pattern: the first section has the parentheses removed, and
                // the original follows ';' as the negative section.
                if (bParentheses)
                {
                    // Add ";[Red](<fmt>)" and the current format to the format
                    _formatBuffer.Replace("(", "");
                    _formatBuffer.Replace(")", "");

                    _formatBuffer.Append(";");
                    _formatBuffer.Append(_parsedInfo.Format);

                    _parsedInfo.SetFormat(_formatBuffer.ToString());
                }
            }

            //
            // Build plain value string to avoid some
            // caculator cases.
            //
            if (bBuildFormatFromFirst && nDecimalDigits < 1)
            {
                // With leading zeros and no counted digits, the value is 0; a '0' is appended and
                // no sign is added.
                _plainBuffer.Append("0");
            }
            else if (bNegative | bParentheses)
            {
                // A '-' sign or parentheses both negate the value and prefix the plain string with
                // '-'.
                _plainBuffer.Insert(0, '-');

                nPreValue = -nPreValue;
            }

            _parsedInfo.SetPlainValueString(_plainBuffer.ToString());

            _parsedInfo.SetValue(nPreValue);
            return nPreValue;
        }

        /// <summary>
        /// Exposes the shared result object, whose contents change on the next parse.
        /// </summary>
        internal ParsedNumberInfo GetParsedInfo()
        {
            return this._parsedInfo;
        }

        /// <summary>
        /// <para>
        /// format: [digits][.digits][E[+|-]power][other characters]
        /// </para>
        /// <para>
        /// [format]  -1234.567E+89
        /// [parsed]  -1.23456E+92
        /// </para>
        /// </summary>
        private double BuildE(char[] cs, int pos, int end, double val, bool divPercent)
        {
            // Reads the exponent after the 'e' at pos and returns val scaled by it. IsE is set
            // only when the rest of the core is a valid exponent within the bound; otherwise val
            // comes back unchanged and the caller rejects the text. On success it appends the
            // exponent codes and rewrites the plain string into d.dddEn form.
            pos++; // skip 'e'
            if (pos == end)
            {
                return val;
            }

            _formatBuffer.Append("E+"); // Append exp. format

            bool bMinus = false;
            bool bFormated;

            // An exponent whose first digit, after any sign, is '0' gets one '0' code per digit;
            // any other exponent gets a single '0' after the loop.
            switch (cs[pos])
            {
                case '-':
                    pos++;
                    if (pos == end)
                    {
                        return val;
                    }

                    bMinus = true;
                    bFormated = cs[pos] == '0';
                    break;

                case '+':
                    pos++;

                    // 95%E+
                    if (pos == end)
                    {
                        // A bare "E+" clears the format and returns without IsE.
                        _formatBuffer.Length = 0;
                        return val;
                    }

                    bFormated = cs[pos] == '0';
                    break;

                case '0':
                    bFormated = true;

                    break;

                default:
                    bFormated = false;

                    break;
            }

            bool bZero;
            int error_bound;

            // The limit on the exponent's value depends on its sign, on whether the base is zero,
            // and on the percent state.
            if (val == 0)
            {
                // IF 100%E+3, BASE = 305
                bZero = true;
                error_bound = bMinus ?
                    (_parsedInfo.Percent != null ? 305 : 307) :
                    (_parsedInfo.Percent != null ? 311 : 309);
            }
            else
            {
                // NOTE: 0.78999999E-305 -> 0.789999990E-305
                bZero = false;
                error_bound = bMinus ?
                    ((divPercent) ? 307 : 309) : ((divPercent) ? 309 : 307);
            }

            int temp = 0;
            int maxE = -1;
            int baseE = 0;

            //
            // Process power of e
            //
            while (pos < end)
            {
                if (cs[pos] >= '0' && cs[pos] <= '9')
                {
                    if (bFormated)
                    {
                        _formatBuffer.Append('0');
                    }

                    temp = temp * 10 + (cs[pos] - '0');

                    /// compute the possibility of error
                    /// error >= 15-e
                    /// -15 +e >= error
                    if (maxE < 0)
                    {
                        // The limit is fixed at the first digit. For a nonzero base it is shifted
                        // by baseE, the decimal magnitude of the base, so a larger base allows a
                        // smaller positive exponent.
                        if (bZero)
                        {
                            maxE = error_bound;
                        }
                        else
                        {
                            baseE = GetBaseE();
                            // negative possiblity
                            maxE = bMinus ?
                                error_bound + baseE : error_bound - baseE;
                        }
                    }

                    // An exponent that is too large, or any non-digit, clears the format and
                    // returns val without IsE.
                    if (temp > maxE)
                    {
                        _formatBuffer.Length = 0;
                        return val;
                    }

                    pos++;
                }
                else
                {
                    _formatBuffer.Length = 0;
                    return val;
                }
            }

            _parsedInfo.SetIsE(true);

            if (!bFormated)
            {
                _formatBuffer.Append("0");
            }

            // A zero base keeps its plain digits and only gains a '0'; the exponent does not
            // change the value.
            if (bZero)
            {
                _plainBuffer.Append('0');
            }
            else
            {
                if (bMinus)
                {
                    temp = -temp;
                }

                // A pending percent becomes two fewer powers of ten.
                if (divPercent)
                {
                    temp -= 2;
                }

                //
                // perform special process for 1.0E0, .0123E-89
                //
                if (baseE > 0)
                {
                    // Example: plain "1234.5" with exponent 2 has baseE 3. The loop moves the
                    // digits right over the '.', and the '.' goes after the first digit, giving
                    // "1.2345E5" and the value 1234.5 / 10^3 * 10^5 = 123450.
                    bool eFound = false;

                    // 9009.987654321 * 10^3
                    for (int i = _plainBuffer.Length - 1; i > 1; i--)
                    {
                        if (eFound)
                        {
                            _plainBuffer[i + 1] = _plainBuffer[i];
                        }
                        else if (_plainBuffer[i] == '.')
                        {
                            eFound = true;
                        }
                    }

                    if (eFound)
                    {
                        _plainBuffer[2] = _plainBuffer[1]; _plainBuffer[1] = '.';
                    }
                    else
                    {
                        _plainBuffer.Insert(1, '.');
                    }

                    // Append exp.
                    temp += baseE;
                    _plainBuffer.Append('E');
                    _plainBuffer.Append(PalFormatter.IntToStr(temp));

                    return val / Math.Pow(10, baseE) * Math.Pow(10, temp);
                }
                else if (baseE < 0)
                {
                    // remove '0' at the begin
                    int noZero = 0;

                    // Example: plain "0.0012" with exponent 3 has baseE -3. The four leading '0'
                    // and '.' characters are counted and three are removed; the first digit then
                    // moves ahead of a new '.', giving "1.2E0" and value 1.2.
                    while (_plainBuffer[noZero] == '0'
                           || _plainBuffer[noZero] == '.')
                    {
                        noZero++;
                    }

                    _plainBuffer.Remove(0, noZero - 1);

                    _plainBuffer[0] = _plainBuffer[1]; _plainBuffer[1] = '.';

                    // Append exp.
                    temp += baseE;
                    _plainBuffer.Append('E');
                    _plainBuffer.Append(PalFormatter.IntToStr(temp));

                    return val / Math.Pow(10, baseE) * Math.Pow(10, temp);
                }

                // A base with one integer digit is already normalized, so only the exponent is
                // appended: "1.5E2" gives plain "1.5E2" and 150.
                _plainBuffer.Append('E');
                _plainBuffer.Append(PalFormatter.IntToStr(temp));

                return val * Math.Pow(10, temp);
            }

            return val;
        }

        /// <summary>
        /// base [-]0.[0*]digit(s)E
        /// 
        ///      [-]d.digit(s)E
        /// </summary>
        private int GetBaseE()
        {
            // Returns the decimal exponent of the first significant digit in the plain string, so
            // that the value equals d.ddd times 10 to that power. Examples: "1234.5" gives 3, "12"
            // gives 1, and "0.0012" gives -3.
            int max = _plainBuffer.Length;

            if (_plainBuffer[0] == '0')
            {
                int nonZero;

                /// base E must be start as "0.0*"
                if (_plainBuffer[1] == '.')
                {
                    nonZero = 2;
                }
                else
                {
                    //
                    // Avoid "0....0.00...01234E..."
                    //        "0....0.0123456789123"
                    //
                    nonZero = 1;

                    // non zero digit
                    bool firstNonZeroDigit = true;
                    // For a plain string that starts with '0' not followed by '.', the digits from
                    // the first nonzero one up to the '.' or the end are counted, minus one;
                    // "0012" gives 1.
                    int firstNonZeroPos = 0;

                    for (; nonZero < max; nonZero++)
                    {
                        if (firstNonZeroDigit)
                        {
                            if (_plainBuffer[nonZero] != '0')
                            {
                                if (_plainBuffer[nonZero] == '.')
                                {
                                    break;
                                }
                                else
                                {
                                    firstNonZeroPos = nonZero;
                                    firstNonZeroDigit = false;
                                }
                            }
                        }
                        else
                        {
                            if (_plainBuffer[nonZero] == '.')
                            {
                                return nonZero - firstNonZeroPos - 1;
                            }
                        }
                    }

                    if (!firstNonZeroDigit)
                    {
                        return nonZero - firstNonZeroPos - 1;
                    }
                }

                // Counts zeros after "0." up to the first nonzero digit, and the result is one
                // minus that index; in "0.0012" the index is 4, so the result is -3.
                for (; nonZero < max; nonZero++)
                {
                    if (_plainBuffer[nonZero] != '0')
                    {
                        break;
                    }
                }

                return 1 - nonZero;
            }
            else
            {
                // [1-9][.digits(s)]
                for (int cur = 1; cur < max; cur++)
                {
                    // The '.' position minus one is the number of integer digits after the first.
                    if (_plainBuffer[cur] == '.')
                    {
                        return cur - 1;
                    }
                }

                // [1-9] decimal separator not found.
                return max - 1;
            }
        }

        /// <summary>
        /// Move the decimal separator or insert the decimal separator
        /// </summary>
        private void InsertDecimalForPercent()
        {
            // Divides the digit text by 100 by placing '.' two positions from the right and
            // padding with zeros: "5" becomes "0.05", "12" becomes "0.12", "1234" becomes "12.34",
            // and an empty buffer becomes "0.00".
            switch (_plainBuffer.Length)
            {
                case 0:

                    _plainBuffer.Append("0.00");
                    break;

                case 1:

                    _plainBuffer.Insert(0, "0.0");
                    break;

                case 2:

                    _plainBuffer.Insert(0, "0.");
                    break;

                default:

                    _plainBuffer.Insert(_plainBuffer.Length - 2, '.');
                    break;
            }
        }

        /// <summary>
        /// Returns the format that the most recent parse stored in the shared result.
        /// </summary>
        public string GetFormat()
        {
            return _parsedInfo.Format;
        }
    }

}
