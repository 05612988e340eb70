/*
 * Rewrites a date or time value into the layout of a pattern made of runs of the letters m, d, y,
 * H and M mixed with literal text. SplitPattern cuts the pattern into letter runs and literal
 * runs, and a regular expression cuts the value into fields. When there are at least as many
 * fields as letter runs, FormatFields gives each run the next field and FormatPart validates and
 * formats it; a month failure is retried once after SwapMonthAndYear exchanges two fields. With
 * fewer fields, the value is sliced into fixed-width pieces instead. Failures travel between
 * methods as ArgumentException, told apart by their message text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

internal sealed partial class DateFormatter : NumberFormatterBase2
{
    /// <summary>
    /// Function formats value by pattern
    /// </summary>
    /// <param name="pattern">Pattern which will be used</param>
    /// <param name="value">Value</param>
    /// <returns>Formatted string</returns>
    internal static string ApplyTemplate(string pattern, string value)
    {
        // A null pattern or value counts as empty and yields an empty string before any regex
        // work.
        if (string.IsNullOrEmpty(pattern) || string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // The expression text is decoded at run time and applied without regard to case. Each
        // match becomes one field, so the number of matches decides between the field-by-field
        // path and the fixed-width slicing path below.
        var regex = RegexManager.CreateRegex(StringDecoder2.GetString(1581204248), RegexOptions.IgnoreCase);
        var match = regex.Matches(value);
        
        if (match.Count > 0)
        {
            // supportedBlocksCount counts only letter runs, not literal blocks. For example,
            // "dd.mm" gives the blocks "dd", "." and "mm", with a count of 2.
            var blocks = SplitPattern(pattern, out var supportedBlocksCount);
            
            // Matches beyond the count are copied but never read, because FormatFields consumes
            // exactly one field per letter run.
            if (match.Count >= supportedBlocksCount)
            {
                var fieldParts = new string[match.Count];
                for (int i = 0; i < match.Count; i++)
                {
                    fieldParts[i] = match[i].Value;
                }

                FormatFields(fieldParts, blocks, out var type, out var txt);

                // If the first pass ended with ParseStatus.InvalidMonth and SwapMonthAndYear finds
                // both positions, the two fields are exchanged in place and formatting runs once
                // more. Whatever status the second pass yields goes to the switch, so there is
                // never a third attempt.
                if (type == ParseStatus.InvalidMonth && SwapMonthAndYear(blocks, fieldParts))
                {
                    FormatFields(fieldParts, blocks, out type, out txt);
                }

                // Each failure status is turned back into an ArgumentException carrying the same
                // message text FormatPart uses for that failure.
                switch (type)
                {
                    case ParseStatus.Success:
                        return txt;
                    case ParseStatus.InvalidDay:
                        throw new ArgumentException(StringDecoder2.GetString(1581204389));
                    case ParseStatus.InvalidMonth:
                        throw new ArgumentException(StringDecoder2.GetString(1581204047));
                    case ParseStatus.Unsupported:
                        throw new ArgumentException(StringDecoder2.GetString(1581204051));
                    default:
                        return string.Empty;
                }
            }
            else
            {
                // Fixed-width path: literal blocks are copied from the pattern and consume nothing
                // from value; only letter runs advance len. For example, pattern "d/m" with value
                // "93" gives "9/3". Exceptions from FormatPart, or from Substring when value is
                // too short, propagate as they are and are not turned into statuses.
                var builder = new StringBuilder(32);

                int len = 0;
                for (int i = 0; i < blocks.Length; i++)
                {
                    var block = blocks[i];
                    if (IsPatternChar(block[0]))
                    {
                        var date = FormatPart(block, value, ref len);
                        builder.Append(date);
                    }
                    else
                    {
                        builder.Append(block);
                    }
                }

                return builder.ToString();
            }
        }

        // Reached only when the regex finds no field at all; the decoded message is followed by
        // the offending value.
        throw new ArgumentException(StringDecoder2.GetString(1581204083) + value);
    }

    /// <summary>
    /// Function swaps the month and year field parts
    /// </summary>
    /// <param name="groups">Groups info</param>
    /// <param name="fieldsParts">Field parts</param>
    /// <returns>True if swapped</returns>
    private static bool SwapMonthAndYear(string[] groups, string[] fieldsParts)
    {
        // -1 marks a position not yet found.
        sbyte monthPos = -1;
        sbyte yearPos = -1;

        sbyte groupsIndex = -1;
        // groupsIndex advances only on letter runs, so it counts positions among letter runs,
        // which is how fieldsParts is indexed. For blocks [A, "/", B, "/", C], with the searched
        // text in B, the position is 1.
        for (var i = 0; i < groups.Length; i++)
        {
            if (IsPatternChar(groups[i][0]))
            {
                groupsIndex++;
            }

            // Only the first block containing the searched text counts; the loop stops there.
            if (groups[i].Contains(StringDecoder2.GetString(1580565523)))
            {
                monthPos = groupsIndex;
                break;
            }
        }

        // Without both positions, false is returned and ApplyTemplate reports the month failure
        // from the first pass.
        if (monthPos < 0)
        {
            return false;
        }

        groupsIndex = -1;
        for (var i = 0; i < groups.Length; i++)
        {
            if (IsPatternChar(groups[i][0]))
            {
                groupsIndex++;
            }

            if (groups[i].Contains(StringDecoder2.GetString(1580711584)))
            {
                yearPos = groupsIndex;
                break;
            }
        }

        if (yearPos < 0)
        {
            return false;
        }

        // The swap changes the caller's array, which ApplyTemplate then formats again.
        string value1 = fieldsParts[monthPos];
        string value2 = fieldsParts[yearPos];
        fieldsParts[yearPos] = value1;
        fieldsParts[monthPos] = value2;

        return true;
    }

    /// <summary>
    /// Function formats field values by parsed pattern blocks
    /// </summary>
    /// <param name="args">Field values blocks</param>
    /// <param name="patterns">Parsed pattern blocks</param>
    /// <param name="type">Type</param>
    /// <param name="date">Calculated date info</param>
    private static void FormatFields(string[] args, string[] patterns, out ParseStatus type, out string date)
    {
        // The status stays Success unless a month or day message is caught below.
        type = ParseStatus.Success;
        var dateBuilder = new StringBuilder(32);
        int argsCounter = 0;

        try
        {
            for (int i = 0; i < patterns.Length; i++)
            {
                string part = patterns[i];

                if (IsPatternChar(part[0]))
                {
                    // argsCounter moves forward once per letter run. ApplyTemplate calls this only
                    // when there are at least as many fields as letter runs.
                    dateBuilder.Append(FormatPart(part, args[argsCounter++]));
                }
                else
                {
                    dateBuilder.Append(part);
                }
            }
        }
        catch (ArgumentException ae)
        {
            // The status is chosen by exact message text, so rewording the messages thrown in
            // FormatPart breaks this mapping. Any other ArgumentException, such as an hour, minute
            // or unsupported-block error, is rethrown. Exceptions that are not ArgumentException,
            // like FormatException from short.Parse, pass through untouched. After a caught
            // failure, date holds only the text built before the failing block.
            if (ae.Message == StringDecoder2.GetString(1581204047))
            {
                type = ParseStatus.InvalidMonth;
            }
            else if (ae.Message == StringDecoder2.GetString(1581204389))
            {
                type = ParseStatus.InvalidDay;
            }
            else
            {
                throw;
            }
        }

        date = dateBuilder.ToString();
    }

    /// <summary>
    /// Function maps month names for the month parts
    /// </summary>
    /// <param name="part">Checked part</param>
    /// <param name="value">Value</param>
    /// <returns>Mapped value or null</returns>
    private static string TranslateMonthName(string part, string value)
    {
        // Only two part strings have name tables, each checked with twelve comparisons. Every
        // other part gets null.
        if (part == StringDecoder2.GetString(1581203991))
        {
            // The value is lowercased before comparison, so the tables match regardless of the
            // input's case, but a key containing upper-case letters could never match.
            string lower = value.ToLower();
            if (lower == StringDecoder2.GetString(1581204009))
                return StringDecoder2.GetString(1581204211);
            if (lower == StringDecoder2.GetString(1581204021))
                return StringDecoder2.GetString(1581204101);
            if (lower == StringDecoder2.GetString(1580652083))
                return StringDecoder2.GetString(1581204127);
            if (lower == StringDecoder2.GetString(1581204175))
                return StringDecoder2.GetString(1581204113);
            if (lower == StringDecoder2.GetString(1580652505))
                return StringDecoder2.GetString(1581204139);
            if (lower == StringDecoder2.GetString(1581204003))
                return StringDecoder2.GetString(1581204157);
            if (lower == StringDecoder2.GetString(1581204161))
                return StringDecoder2.GetString(1581204151);
            if (lower == StringDecoder2.GetString(1581204187))
                return StringDecoder2.GetString(1581206857);
            if (lower == StringDecoder2.GetString(1580719140))
                return StringDecoder2.GetString(1581206851);
            if (lower == StringDecoder2.GetString(1581204205))
                return StringDecoder2.GetString(1581206869);
            if (lower == StringDecoder2.GetString(1581204199))
                return StringDecoder2.GetString(1581206895);
            if (lower == StringDecoder2.GetString(1581204217))
                return StringDecoder2.GetString(1581206881);
        }
        else if (part == StringDecoder2.GetString(1581206907))
        {
            string lower = value.ToLower();
            if (lower == StringDecoder2.GetString(1581206796))
                return StringDecoder2.GetString(1581206936);
            if (lower == StringDecoder2.GetString(1581206800))
                return StringDecoder2.GetString(1581206958);
            if (lower == StringDecoder2.GetString(1581206983))
                return StringDecoder2.GetString(1581206975);
            if (lower == StringDecoder2.GetString(1581207003))
                return StringDecoder2.GetString(1581206963);
            if (lower == StringDecoder2.GetString(1580652505))
                return StringDecoder2.GetString(1581204139);
            if (lower == StringDecoder2.GetString(1581207023))
                return StringDecoder2.GetString(1581206599);
            if (lower == StringDecoder2.GetString(1581207008))
                return StringDecoder2.GetString(1581206616);
            if (lower == StringDecoder2.GetString(1581207029))
                return StringDecoder2.GetString(1581206637);
            if (lower == StringDecoder2.GetString(1581206920))
                return StringDecoder2.GetString(1581206624);
            if (lower == StringDecoder2.GetString(1581206786))
                return StringDecoder2.GetString(1581206640);
            if (lower == StringDecoder2.GetString(1581206817))
                return StringDecoder2.GetString(1581206534);
            if (lower == StringDecoder2.GetString(1581206838))
                return StringDecoder2.GetString(1581206551);
        }

        // Null tells FormatPart the value is not a name, so FormatPart parses it as a number
        // instead.
        return null;
    }

    /// <summary>
    /// Function formats day, month, year, hour or minute
    /// </summary>
    /// <param name="part">Date part</param>
    /// <param name="value">Value</param>
    /// <returns>Parsed value</returns>
    private static string FormatPart(string part, string value)
    {
        // A translated name is returned as is, with no range check.
        string v = TranslateMonthName(part, value);
        if (!string.IsNullOrEmpty(v))
        {
            return v;
        }

        // short.Parse throws FormatException for non-numeric text and OverflowException outside
        // -32768 to 32767. FormatFields catches neither.
        short intVal = short.Parse(value);
        // "m" accepts 1 to 12 and drops leading zeros, so "07" becomes "7".
        if (part == "m")
        {
            if (intVal < 1 || intVal > 12)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204047));
            }

            return intVal.ToString();
        }
        else if (part == StringDecoder2.GetString(1580723045))
        {
            // Same 1 to 12 range as "m", but the output goes through the decoded format string
            // with the invariant culture.
            if (intVal < 1 || intVal > 12)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204047));
            }

            return string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder2.GetString(1581206731), intVal);
        }
        else if (part == StringDecoder2.GetString(1581203991))
        {
            // These two parts are the ones TranslateMonthName handles. A value that did not
            // translate is taken as a month number and rendered through a DateTime. A number
            // outside 1 to 12 makes the DateTime constructor throw ArgumentOutOfRangeException
            // instead of the month message used above.
            DateTime tmp = new DateTime(1, intVal, 1);
            return tmp.ToString(StringDecoder2.GetString(1581206750), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (part == StringDecoder2.GetString(1581206907))
        {
            DateTime tmp = new DateTime(1, intVal, 1);
            return tmp.ToString(StringDecoder2.GetString(1581206736), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (part == "d")
        {
            // Each field is checked on its own, so 31 passes here whatever month accompanies it.
            if (intVal < 1 || intVal > 31)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204389));
            }

            return intVal.ToString();
        }
        else if (part == StringDecoder2.GetString(1580441663))
        {
            if (intVal < 1 || intVal > 31)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204389));
            }

            return string.Format(StringDecoder2.GetString(1581206731), intVal);
        }
        else if (part == StringDecoder2.GetString(1581206564))
        {
            // Only the last two digits are kept: 2024 becomes 24 before formatting.
            return string.Format(StringDecoder2.GetString(1581206731), intVal % 100);
        }
        else if (part == StringDecoder2.GetString(1581206582))
        {
            // Values below 100 are moved into a century: above 50 they gain 1900, otherwise 2000.
            // For example, 51 gives 1951, 50 gives 2050 and 7 gives 2007; 100 and above pass
            // unchanged.
            if (intVal < 100)
            {
                if (intVal > 50)
                {
                    intVal += 1900;
                }
                else
                {
                    intVal += 2000;
                }
            }

            return string.Format(StringDecoder2.GetString(1581206757), intVal);
        }
        else if (part == StringDecoder2.GetString(1581206591))
        {
            // The range is inclusive at both ends, so 24 is accepted.
            if (intVal < 0 || intVal > 24)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581206776));
            }

            return string.Format(StringDecoder2.GetString(1581206731), intVal);
        }
        else if (part == StringDecoder2.GetString(1580394843))
        {
            // Minute values run from 0 to 59 inclusive.
            if (intVal < 0 || intVal > 59)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581206685));
            }

            return string.Format(StringDecoder2.GetString(1581206731), intVal);
        }

        // Any other run, for example "ddd", ends here. The message is the decoded text followed by
        // the part, so FormatFields finds no match and rethrows it.
        throw new ArgumentException(StringDecoder2.GetString(1581204051) + part);
    }


    /// <summary>
    /// Function reads day, month, year, hour or minute from the value at the given index
    /// </summary>
    /// <param name="part">Date part</param>
    /// <param name="value">Value</param>
    /// <param name="startIndex">Start index</param>
    /// <returns>Processed value</returns>
    private static string FormatPart(string part, string value, ref int startIndex)
    {
        // Each branch takes a set number of characters at startIndex, validates them where shown,
        // and advances startIndex only after validation succeeds.
        if (part == StringDecoder2.GetString(1581206564))
        {
            // The two-character and four-character branches return the raw slice without parsing
            // or range checks.
            string subSt = value.Substring(startIndex, 2);
            startIndex += 2;

            return subSt;
        }
        else if (part == StringDecoder2.GetString(1581206582))
        {
            string subSt = value.Substring(startIndex, 4);
            startIndex += 4;

            return subSt;
        }
        else if (part == "m")
        {
            // Only a lower bound is needed: one digit cannot exceed 9, and 0 raises the month
            // message.
            string subSt = value.Substring(startIndex, 1);
            short tmp = short.Parse(subSt);
            if (tmp < 1)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204047));
            }

            startIndex += 1;

            return subSt;
        }
        else if (part == StringDecoder2.GetString(1580723045))
        {
            // Two characters must parse to 1 to 12. Values below 10 are reformatted through the
            // decoded format string; others, such as "12", are returned as read.
            string subSt = value.Substring(startIndex, 2);
            short tmp = short.Parse(subSt);
            if (tmp < 1 || tmp > 12)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204047));
            }

            startIndex += 2;

            if (tmp < 10)
            {
                return string.Format(StringDecoder2.GetString(1581206731), tmp);
            }

            return subSt;
        }
        else if (part == "d")
        {
            // A single character must be at least 1; 0 raises the day message.
            string subSt = value.Substring(startIndex, 1);
            short tmp = short.Parse(subSt);
            if (tmp < 1)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204389));
            }

            startIndex += 1;

            return subSt;
        }
        else if (part == StringDecoder2.GetString(1580441663))
        {
            // Two characters must parse to 1 to 31, with the same reformatting below 10 as the
            // two-character month branch.
            string subSt = value.Substring(startIndex, 2);
            short tmp = short.Parse(subSt);
            if (tmp < 1 || tmp > 31)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581204389));
            }

            startIndex += 2;

            if (tmp < 10)
            {
                return string.Format(StringDecoder2.GetString(1581206731), tmp);
            }

            return subSt;
        }
        else if (part == StringDecoder2.GetString(1581206591))
        {
            // Two characters must parse to 0 to 24 inclusive.
            string subSt = value.Substring(startIndex, 2);
            short tmp = short.Parse(subSt);
            if (tmp < 0 || tmp > 24)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581206776));
            }

            startIndex += 2;

            if (tmp < 10)
            {
                return string.Format(StringDecoder2.GetString(1581206731), tmp);
            }

            return subSt;
        }
        else if (part == StringDecoder2.GetString(1580394843))
        {
            // Two characters must parse to 0 to 59.
            string subSt = value.Substring(startIndex, 2);
            short tmp = short.Parse(subSt);
            if (tmp < 0 || tmp > 59)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581206685));
            }

            startIndex += 2;

            if (tmp < 10)
            {
                return string.Format(StringDecoder2.GetString(1581206731), tmp);
            }

            return subSt;
        }

        // Any other run ends here with the decoded text followed by the part.
        throw new ArgumentException(StringDecoder2.GetString(1581204051) + part);
    }

    /// <summary>
    /// Function breaks the pattern into blocks
    /// </summary>
    /// <param name="pattern">Pattern which will be split</param>
    /// <param name="supportedBlocksCount">Supported blocks count</param>
    /// <returns>Pattern blocks</returns>
    private static string[] SplitPattern(string pattern, out int supportedBlocksCount)
    {
        // For example, "dd/mm yy" gives "dd", "/", "mm", " ", "yy", with supportedBlocksCount 3.
        supportedBlocksCount = 0;

        List<string> ret = new List<string>();
        int i = 0;
        while (i < pattern.Length)
        {
            string st;

            if (IsPatternChar(pattern[i]))
            {
                st = ReadPatternBlock(pattern, ref i);
                supportedBlocksCount++;
            }
            else
            {
                st = ReadLiteralBlock(pattern, ref i);
            }

            // Each reader consumes at least the character that chose it, so the loop always ends.
            if (st.Length > 0)
            {
                ret.Add(st);
            }
        }

        return ret.ToArray();
    }

    /// <summary>
    /// Function reads repeated characters of the same pattern symbol
    /// </summary>
    /// <param name="pattern">Pattern for read</param>
    /// <param name="startIndex">Start index</param>
    /// <returns>Result string</returns>
    private static string ReadPatternBlock(string pattern, ref int startIndex)
    {
        // A run stops at the first different character, so "mmd" gives "mm" and then "d" as
        // separate blocks.
        char symbol = pattern[startIndex];
        string retVal = string.Empty;

        while (startIndex < pattern.Length)
        {
            if (pattern[startIndex] == symbol)
            {
                retVal += pattern[startIndex++];
            }
            else
            {
                break;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Function reads characters to next supported symbol
    /// </summary>
    /// <param name="pattern">Pattern for read</param>
    /// <param name="length">Current position</param>
    /// <returns>Result string</returns>
    private static string ReadLiteralBlock(string pattern, ref int length)
    {
        // Collects characters up to the next pattern letter or the end; length is the current
        // position and is advanced past the literal.
        string retVal = string.Empty;

        while (length < pattern.Length)
        {
            if (!IsPatternChar(pattern[length]))
            {
                retVal += pattern[length++];
            }
            else
            {
                break;
            }
        }

        return retVal;
    }
    
    private static bool IsPatternChar(char c)
    {
      // The test is case-sensitive, so 'M' and 'm' are different letters. Every other character,
      // including digits and spaces, is literal.
      if (c == 'm' || c == 'd' || c == 'y' || c == 'H' || c == 'M') 
        return true;
      return false;
    }
}
