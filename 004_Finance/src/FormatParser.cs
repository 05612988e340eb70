/*
 * Turns a spreadsheet-style format string into a formatter object (IObjectBinder) in a single
 * left-to-right scan. While scanning, it copies a rewritten form of the current section into a
 * buffer and classifies it through instance fields (section, isTemp, decimalLength, hasFraction,
 * hasCondition). CreateFormatter reads those same fields to pick a formatter class, so it must run
 * before InitFields clears them. Semicolons split the input into up to four sections, each built
 * or fetched from the workbook's named cache by its raw text. With two or more sections, the
 * pieces are rearranged with their threshold conditions and wrapped in a ConditionalFunction.
 */
using System;
using System.Text;

internal sealed class FormatParser
{
    /// <summary>
    /// Compared with ColorParser.GetIndex() after a bracket token; either value makes the section
    /// DateTime and makes CreateFormatter return a LocalizedDateFormatter no matter what else the
    /// section holds.
    /// </summary>
    private const short SystemTimeIndex = -3072;
    private const short SystemLongDateIndex = -2048;
    /// <summary>
    /// Primary-language codes checked against formatType through
    /// LcidConverter.IsSamePrimaryLanguage; they switch on the letter substitutions for 'T', 'J'
    /// and 'G'.
    /// </summary>
    private const short GermanLanguage = 7;
    private const short ItalianLanguage = 16;

    /// <summary>
    /// The workbook supplies the named cache, the default template and the LCID; the LCID is read
    /// once here and applies to every later Parse call.
    /// </summary>
    internal FormatParser(FormatSettings workbook)
    {
        this.workbook = workbook;
        this.formatType = workbook.GetLcid();
    }
    /// <summary>
    /// Restores the per-section classification state to its constructor values. It is called after
    /// each ';' so that each section is classified on its own. The first section of a call starts
    /// from whatever state the fields already hold.
    /// </summary>
    private void InitFields()
    {
        section = CellFormatCategory.None;
        isTemp = true;
        hasCondition = false;
        hasFraction = false;
        decimalLength = -1;
        formatPositive = null;
        formatNegative = null;
    }

    /// <summary>
    /// bContainer decides whether newly built formatters, and the combined conditional one, are
    /// added to the workbook's named cache. Each case below either breaks to the shared
    /// append-and-advance at the bottom of the loop or moves i itself and continues.
    /// </summary>
    internal IObjectBinder Parse(String format, bool bContainer)
    {
        char[] charArr = format.ToCharArray();
        StringBuilder formatElemBuf;

        IObjectBinder formatZero = null;
        // One slot per section, at most four. A condition slot stays null when its section had no
        // bracketed comparison, and the post-processing below relies on that.
        IObjectBinder[] formatArray = new IObjectBinder[4];
        ThresholdCondition[] formatConditionArr = new ThresholdCondition[4];
        int iCount = 0;

        // Collects color and bracket information for the current section and carries the section's
        // raw text as its color name; a fresh instance replaces it after each ';'.
        ColorParser tempParser = ParserInstance();

        formatElemBuf = new StringBuilder(charArr.Length);
        int i = 0;
        // end is a scratch counter reused by several cases; position is the index in charArr where
        // the current section's raw text begins.
        int end = 0, position = 0;

        while (i < charArr.Length)
        {
            char c = charArr[i];
            switch (c)
            {
                // In a Number section a further placeholder clears isTemp, and in a Fraction
                // section it marks a denominator. In an unclassified section it starts a Number
                // section and, while isTemp holds, consumes the whole run of '#', '0', '.' and ','
                // here.
                case '#':
                case '0':
                    if (section == CellFormatCategory.Number)
                    {
                        isTemp = false;
                    }
                    else if (section == CellFormatCategory.Fraction)
                    {
                        hasFraction = true;
                    }
                    else if (section == CellFormatCategory.None)
                    {
                        section = CellFormatCategory.Number;
                        if (isTemp == true)
                        {
                            // start stays true only if no '0' comes before the decimal point, and
                            // lastLocation stays true only if no '0' follows it. afterPoint
                            // records that a '0' appeared in the integer part or a '#' in the
                            // fractional part, so a later '#' before the point or '0' after it
                            // clears isTemp.
                            bool atStart = (i == 0);
                            bool start = true;
                            bool lastLocation = true;
                            bool afterPoint = false;

                            if (charArr[i] == '0')
                            {
                                if (decimalLength > -1)
                                {
                                    lastLocation = false;
                                }
                                else
                                {
                                    start = false;
                                    afterPoint = true;
                                }
                            }
                            else if (decimalLength > -1)
                            {
                                afterPoint = true;
                            }

                            formatElemBuf.Append(charArr[i]);
                            ++i;

                            bool scanning = true;
                            while (scanning && i < charArr.Length)
                            {
                                char ch = charArr[i];

                                switch (ch)
                                {
                                    case '#':
                                        {
                                            if (decimalLength > -1)
                                            {
                                                afterPoint = true;
                                            }
                                            else if (afterPoint == true)
                                            {
                                                isTemp = false;
                                            }
                                            formatElemBuf.Append(charArr[i]);
                                            ++i;
                                        }
                                        break;
                                    case '0':
                                        {
                                            if (decimalLength > -1)
                                            {
                                                lastLocation = false;
                                                if (afterPoint == true)
                                                {
                                                    isTemp = false;
                                                }
                                            }
                                            else
                                            {
                                                afterPoint = true;
                                                start = false;
                                            }
                                            formatElemBuf.Append(charArr[i]);
                                            ++i;
                                        }
                                        break;
                                    case '.':
                                        // A second decimal point in the same run clears isTemp;
                                        // the first records its offset in the rewritten buffer,
                                        // which CreateFormatter later uses as an index into that
                                        // same text.
                                        if (decimalLength > -1)
                                        {
                                            isTemp = false;
                                        }
                                        else
                                        {
                                            decimalLength = formatElemBuf.Length;
                                            afterPoint = false;
                                        }
                                        formatElemBuf.Append(charArr[i]);
                                        ++i;
                                        break;
                                    case ',':
                                        formatElemBuf.Append(charArr[i]);
                                        ++i;
                                        break;
                                    default:
                                        scanning = false;
                                        break;
                                }
                            }

                            // Clears isTemp when the integer part has no '0', or when a point is
                            // present with no '0' after it, unless this run spans the whole format
                            // string. For example, "#,##0.00" keeps isTemp, while "#.##" followed
                            // by " kg" clears it.
                            if (isTemp
                                && (start || (decimalLength > -1 && lastLocation))
                                && !(atStart && i >= charArr.Length))
                            {
                                isTemp = false;
                            }
                            // The run's characters were already appended, so skip the shared
                            // append.
                            continue;
                        }
                    }
                    break;
                case '.':
                    // A point outside a placeholder run is still recorded. The first one sets
                    // decimalLength to the current buffer length, and any later one clears isTemp.
                    if (decimalLength > -1)
                    {
                        isTemp = false;
                    }
                    else
                    {
                        decimalLength = formatElemBuf.Length;
                    }
                    break;
                case '%':
                    isTemp = false;
                    break;
                case 'G':
                case 'g':
                    // Matches the word "General" in any letter case; the bounds check covers the
                    // six characters after 'G'. The word itself is never copied into the buffer.
                    if ((i + 6) < charArr.Length)
                    {
                        if ((charArr[i + 1] == 'e' || charArr[i + 1] == 'E'))
                        {
                            if (charArr[i + 2] == 'n' || charArr[i + 2] == 'N')
                            {
                                if (charArr[i + 3] == 'e' || charArr[i + 3] == 'E')
                                {
                                    if (charArr[i + 4] == 'r' || charArr[i + 4] == 'R')
                                    {
                                        if (charArr[i + 5] == 'a' || charArr[i + 5] == 'A')
                                        {
                                            if (charArr[i + 6] == 'l' || charArr[i + 6] == 'L')
                                            {
                                                // Only the first "General" in a section counts. Text
                                                // before it becomes formatPositive, and the section
                                                // is reclassified from scratch for the text after
                                                // it. Later occurrences are skipped silently.
                                                if (hasCondition == false)
                                                {
                                                    if (formatElemBuf.Length > 0)
                                                    {
                                                        formatPositive = CreateFormatter(formatElemBuf.ToString(), tempParser);
                                                        formatElemBuf.Length = 0;
                                                    }
                                                    section = CellFormatCategory.None;
                                                    hasCondition = true;
                                                }
                                                i += 7;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A 'G' that does not begin "General" is written as 'd' under the
                    // ItalianLanguage primary language and copied as-is otherwise.
                    if (LcidConverter.IsSamePrimaryLanguage(ItalianLanguage, formatType))
                    {
                        formatElemBuf.Append('d');
                        ++i;
                        continue;
                    }
                    break;

                case 'T':
                    // Under the GermanLanguage primary language, 'T' is written as 'd' and 'J' as
                    // 'y', both marking a date; in other languages they fall through as literal
                    // characters.
                    if (LcidConverter.IsSamePrimaryLanguage(GermanLanguage, formatType))
                    {
                        section = CellFormatCategory.DateTime;
                        formatElemBuf.Append('d');
                        ++i;
                        continue;
                    }
                    break;

                case 'J':
                    if (LcidConverter.IsSamePrimaryLanguage(GermanLanguage, formatType))
                    {
                        section = CellFormatCategory.DateTime;
                        formatElemBuf.Append('y');
                        ++i;
                        continue;
                    }
                    break;

                case 'D':
                case 'd':
                case 'H':
                case 'h':
                case 'Y':
                case 'y':
                    // These letters only claim an unclassified section, so an 'h' inside a Number
                    // section leaves it numeric.
                    if (section == CellFormatCategory.None)
                    {
                        section = CellFormatCategory.DateTime;
                    }
                    break;

                case 'm':
                case 'M':
                    if (section == CellFormatCategory.None)
                    {
                        section = CellFormatCategory.DateTime;
                    }
                    formatElemBuf.Append(charArr[i]);
                    ++i;
                    // Once isTemp is false, the rest of an 'm' run is copied one character per
                    // iteration. Otherwise the whole run is consumed here, and a run of exactly
                    // five clears isTemp ("mmmmm", end == 5).
                    if (isTemp == false)
                    {
                        continue;
                    }
                    end = 1;
                    while (i < charArr.Length)
                    {
                        char ch = charArr[i];
                        if (ch != 'm' && ch != 'M')
                        {
                            break;
                        }

                        formatElemBuf.Append(charArr[i]);
                        ++i;
                        ++end;
                    }
                    if (end == 5)
                    {
                        isTemp = false;
                    }
                    continue;
                case 's':
                case 'S':
                    if (section == CellFormatCategory.None)
                    {
                        section = CellFormatCategory.DateTime;
                    }
                    // Copies a run of 's', 'S' and spaces. A '.' ends the run after copying any
                    // zeros that follow it, and each such zero clears isTemp, as in "ss.00".
                    formatElemBuf.Append(c);
                    ++i;
                    bool inSeconds = true;
                    while (inSeconds && i < charArr.Length)
                    {
                        char ch = charArr[i];
                        switch (ch)
                        {
                            case ' ':
                            case 'S':
                            case 's':
                                formatElemBuf.Append(charArr[i]);
                                ++i;
                                break;
                            case '.':
                                formatElemBuf.Append(charArr[i]);
                                ++i;
                                while (i < charArr.Length && charArr[i] == '0')
                                {
                                    isTemp = false;
                                    ++i;
                                    formatElemBuf.Append('0');
                                }
                                inSeconds = false;
                                break;
                            default:
                                inSeconds = false;
                                break;
                        }
                    }
                    continue;
                case '\\':
                case '"':
                    // CopyToken copies the escaped character or the quoted literal into the buffer
                    // and returns the index after it. Its content is never classified, so digits
                    // inside quotes do not change the section.
                    i = FormatterBase.CopyToken(charArr, i, charArr.Length, formatElemBuf);
                    continue;
                case ';':
                    // The section's raw text, without the ';', becomes the cache key, so two
                    // sections with identical raw text share one cached formatter.
                    tempParser.SetColorName(new String(charArr, position, i - position));

                    IObjectBinder entry = (IObjectBinder)this.workbook.GetNamedCache()[tempParser.GetColorName()];
                    if (entry != null)
                    {
                        formatZero = entry;
                    }
                    else
                    {
                        // The formatter is built from the rewritten buffer, not the raw text, and
                        // is cached only when bContainer is set.
                        formatZero = CreateFormatter(formatElemBuf.ToString(), tempParser);
                        if (bContainer == true)
                        {
                            this.workbook.GetNamedCache().Add(tempParser.GetColorName(), formatZero);
                        }
                    }
                    formatElemBuf.Length = 0;
                    tempParser = ParserInstance();
                    InitFields();
                    formatArray[iCount] = formatZero;
                    ++iCount;
                    // After the fourth section is stored the scan ends, so any text after a fourth
                    // ';' is ignored. The end-of-input block below is then skipped because iCount
                    // equals 4.
                    if (iCount >= formatArray.Length)
                    {
                        i = charArr.Length;
                    }
                    else
                    {
                        ++i;
                        position = i;
                    }
                    continue;
                case 'A':
                case 'a':
                    formatElemBuf.Append(charArr[i]);
                    ++i;
                    // An 'a' at the very end of the input is appended a second time before the
                    // loop exits.
                    if (i >= charArr.Length)
                    {
                        formatElemBuf.Append(charArr[i - 1]);
                        continue;
                    }
                    switch (charArr[i])
                    {
                        case 'A':
                        case 'a':
                            formatElemBuf.Append(charArr[i]);
                            ++i;
                            // A run of two a's changes nothing. Three give "aaa", and four or more
                            // drop the extra a's and append a string from StringTable2 instead.
                            // Three or more make the section DateTime and clear isTemp.
                            end = 0;
                            while (i < charArr.Length)
                            {
                                char ch = charArr[i];
                                if (ch != 'A' && ch != 'a')
                                {
                                    break;
                                }
                                ++i;
                                ++end;
                            }
                            if (end <= 0)
                            {
                                continue;
                            }
                            section = CellFormatCategory.DateTime;
                            isTemp = false;
                            if (end > 1)
                            {
                                formatElemBuf.Append(StringTable2.GetString(1901459460));
                            }
                            else
                            {
                                formatElemBuf.Append('a');
                            }
                            continue;
                        case 'M':
                        case 'm':
                            // Accepts "am/pm" in any letter case and copies the four characters
                            // after the 'a'. If they do not match, the 'm' is left for the 'm'
                            // case on the next iteration.
                            if ((i + 3) >= charArr.Length ||
                                    charArr[i + 1] != '/' ||
                                    (charArr[i + 2] != 'P' && charArr[i + 2] != 'p') ||
                                    (charArr[i + 3] != 'M' && charArr[i + 3] != 'm'))
                            {
                                continue;
                            }
                            section = CellFormatCategory.DateTime;
                            isTemp = false;
                            formatElemBuf.Append(charArr, i, 4);
                            i += 4;
                            continue;
                        case '/':
                            // After "a/", a following 'p' or 'P' completes "a/p" and marks the
                            // section DateTime; any other character is left for the next
                            // iteration.
                            formatElemBuf.Append('/');
                            ++i;
                            if (i >= charArr.Length)
                            {
                                continue;
                            }
                            if (charArr[i] != 'P' && charArr[i] != 'p')
                            {
                                continue;
                            }
                            section = CellFormatCategory.DateTime;
                            isTemp = false;
                            formatElemBuf.Append(charArr[i]);
                            ++i;
                            continue;
                        default:
                            continue;
                    }

                case 'E':
                case 'e':
                    // Inside a Number section, 'E' switches it to Scientific and is copied. After
                    // a decimal point it is copied as a literal. Otherwise the whole run of E's is
                    // replaced by a single string from StringTable2, and the section becomes
                    // DateTime.
                    if (section == CellFormatCategory.Number)
                    {
                        section = CellFormatCategory.Scientific;
                        break;
                    }
                    if (decimalLength >= 0)
                    {
                        break;
                    }
                    section = CellFormatCategory.DateTime;
                    formatElemBuf.Append(StringTable2.GetString(1901460784));
                    ++i;
                    while (i < charArr.Length && (charArr[i] == 'E' || charArr[i] == 'e'))
                    {
                        ++i;
                    }
                    continue;

                case '@':
                    section = CellFormatCategory.Text;
                    break;
                case '?':
                    // A '?' placeholder starts a Number section with isTemp already cleared, so
                    // such sections never reach ScientificFormatter through the Number path.
                    if (section == CellFormatCategory.None)
                    {
                        section = CellFormatCategory.Number;
                        isTemp = false;
                    }
                    break;
                case '/':
                    // A slash after number placeholders turns the section into a fraction.
                    // Elsewhere a slash marks DateTime only when the two characters before it
                    // match AmMarker and the two after it match PmMarker.
                    if (section == CellFormatCategory.Number)
                    {
                        section = CellFormatCategory.Fraction;
                    }
                    else if (i > 1 && (i + 2) < charArr.Length
                        && charArr[i - 2] == OfficeConstants.AmMarker[0]
                        && charArr[i - 1] == OfficeConstants.AmMarker[1]
                        && charArr[i + 1] == OfficeConstants.PmMarker[0]
                        && charArr[i + 2] == OfficeConstants.PmMarker[1])
                    {
                        section = CellFormatCategory.DateTime;
                        isTemp = false;
                    }
                    break;
                case '_':
                case '*':
                    // Clears isTemp and copies the marker; the character after it is copied by the
                    // shared append below unless the input has ended.
                    isTemp = false;
                    formatElemBuf.Append(charArr[i]);
                    ++i;
                    if (i >= charArr.Length)
                    {
                        continue;
                    }
                    break;
                case '[':
                    ++i;
                    if (i >= charArr.Length)
                    {
                        continue;
                    }

                    // A bracket opening with '=', '<' or '>' is a threshold condition whose text
                    // is not copied into the buffer. Elapsed-time letters copy the '[' and the
                    // letter and leave the rest for later iterations. Anything else goes to the
                    // color parser.
                    ComparisonOperator ct = ComparisonOperator.None;
                    switch (charArr[i])
                    {
                        case '=':
                            ct = ComparisonOperator.Equal;
                            ++i;
                            break;
                        case '<':
                            ++i;
                            if (i < charArr.Length)
                            {
                                switch (charArr[i])
                                {
                                    case '=':
                                        ct = ComparisonOperator.LessOrEqual;
                                        ++i;
                                        break;
                                    case '>':
                                        ct = ComparisonOperator.NotEqual;
                                        ++i;
                                        break;
                                    default:
                                        ct = ComparisonOperator.LessThan;
                                        break;
                                }
                            }
                            break;
                        case '>':
                            ++i;
                            if (i < charArr.Length)
                            {
                                if (charArr[i] == '=')
                                {
                                    ct = ComparisonOperator.GreaterOrEqual;
                                    ++i;
                                }
                                else
                                {
                                    ct = ComparisonOperator.GreaterThan;
                                }
                            }
                            break;
                        case 'H':
                        case 'M':
                        case 'S':
                        case 'h':
                        case 'm':
                        case 's':
                            section = CellFormatCategory.DateTime;
                            isTemp = false;
                            formatElemBuf.Append('[');
                            formatElemBuf.Append(charArr[i]);
                            ++i;
                            continue;
                        default:
                            // ParseColorToken consumes the bracket, may write into the buffer, and
                            // returns the index after it. A resulting index equal to either system
                            // constant forces DateTime.
                            i = tempParser.ParseColorToken(charArr, i, charArr.Length, formatElemBuf, false);
                            short colorIndex = tempParser.GetIndex();
                            if (colorIndex == SystemTimeIndex || colorIndex == SystemLongDateIndex)
                            {
                                section = CellFormatCategory.DateTime;
                            }
                            continue;
                    }

                    // Scans to ']' and parses the text between the operator and the bracket. If
                    // the text is not a number or no ']' exists, the threshold stays 0; for
                    // example, "[>=100]" yields GreaterOrEqual with 100.
                    end = i;

                    double doub = 0;
                    while (i < charArr.Length)
                    {
                        if (charArr[i] == ']')
                        {
                            try
                            {
                                doub = Double.Parse(new string(charArr, end, i - end).Trim());
                            }
                            catch { }
                            ++i;
                            break;
                        }
                        ++i;
                    }

                    // The condition belongs to the section being scanned; a second comparison in
                    // the same section overwrites the first.
                    formatConditionArr[iCount] = new ThresholdCondition(ct, doub);
                    continue;
                default:
                    if (!hasFraction && section == CellFormatCategory.Fraction && (charArr[i] >= '0' && charArr[i] <= '9'))
                    {
                        hasFraction = true;
                    }
                    break;
            }

            formatElemBuf.Append(charArr[i]);
            ++i;
        }

        // Builds the last section, or the whole format when no ';' was seen, in which case the
        // cache key is the full string. A trailing ';' yields an empty final section.
        if (iCount < formatArray.Length)
        {
            tempParser.SetColorName(iCount == 0 ? format : new String(charArr, position, i - position));

            IObjectBinder idx = (IObjectBinder)this.workbook.GetNamedCache()[tempParser.GetColorName()];
            if (idx != null)
            {
                formatZero = idx;
            }
            else
            {
                formatZero = CreateFormatter(formatElemBuf.ToString(), tempParser);
                if (bContainer == true)
                {
                    this.workbook.GetNamedCache().Add(tempParser.GetColorName(), formatZero);
                }
            }
            formatArray[iCount] = formatZero;
            ++iCount;

        }

        // With one section its formatter is returned directly. With more, the sections without a
        // condition are counted, and zeroIndex ends at the last of them.
        if (iCount > 1)
        {
            int zeroIndex = -1;
            int conditionCount = 0;
            for (i = 0; i < iCount; ++i)
            {
                if (formatConditionArr[i] == null)
                {
                    zeroIndex = i;
                    ++conditionCount;
                }
            }
            formatZero = null;
            // Every section carries its own condition, so the arrays are trimmed to the sections
            // present and there is no fallback formatter.
            if (conditionCount == 0)
            {
                if (iCount < formatArray.Length)
                {
                    IObjectBinder[] tempArr = new IObjectBinder[iCount];
                    ThresholdCondition[] tempConditionArr = new ThresholdCondition[iCount];
                    Array.Copy(formatArray, 0, tempArr, 0, iCount);
                    Array.Copy(formatConditionArr, 0, tempConditionArr, 0, iCount);
                    formatArray = tempArr;
                    formatConditionArr = tempConditionArr;

                }
            }
            else if (conditionCount == 1)
            {
                // The one unconditioned section becomes the fallback passed to ConditionalFunction
                // and is removed from both arrays. For example, with three sections and zeroIndex
                // 2, only the first two are kept.
                formatZero = formatArray[zeroIndex];
                IObjectBinder[] tempArr = new IObjectBinder[iCount - 1];
                ThresholdCondition[] tempConditionArr = new ThresholdCondition[iCount - 1];
                if (zeroIndex > 0)
                {
                    Array.Copy(formatArray, 0, tempArr, 0, zeroIndex);
                    Array.Copy(formatConditionArr, 0, tempConditionArr, 0, zeroIndex);
                }
                if (zeroIndex < iCount - 1)
                {
                    Array.Copy(formatArray, zeroIndex + 1, tempArr, zeroIndex, iCount - zeroIndex - 1);
                    Array.Copy(formatConditionArr, zeroIndex + 1, tempConditionArr, zeroIndex, iCount - zeroIndex - 1);
                }
                formatArray = tempArr;
                formatConditionArr = tempConditionArr;
            }
            else
            {
                /*
                 * More than One has Condition
                 */
                switch (iCount)
                {
                    // Two or more unconditioned sections discard any explicit conditions in favor
                    // of sign tests: with two sections, the first applies to values >= 0 and the
                    // second to values < 0.
                    case 2:
                        {
                            IObjectBinder[] tempArr = new IObjectBinder[2];
                            tempArr[0] = formatArray[0];
                            tempArr[1] = formatArray[1];
                            formatArray = tempArr;

                            formatConditionArr = new ThresholdCondition[2];
                            formatConditionArr[0] = new ThresholdCondition(ComparisonOperator.GreaterOrEqual, 0);
                            formatConditionArr[1] = new ThresholdCondition(ComparisonOperator.LessThan, 0);

                        }
                        break;
                    case 3:
                        {
                            // A third section that is Text and not single-segment becomes the
                            // fallback, and the first two get the two-way sign tests. Otherwise
                            // the three sections map to > 0, < 0 and == 0.
                            if (formatArray[2].GetSourceName() == CellFormatCategory.Text && !((FormatPattern)formatArray[2]).IsSingleSegment())
                            {
                                formatZero = formatArray[2];

                                IObjectBinder[] tempArr = new IObjectBinder[2];
                                tempArr[0] = formatArray[0];
                                tempArr[1] = formatArray[1];
                                formatArray = tempArr;

                                formatConditionArr = new ThresholdCondition[2];
                                formatConditionArr[0] = new ThresholdCondition(ComparisonOperator.GreaterOrEqual, 0);
                                formatConditionArr[1] = new ThresholdCondition(ComparisonOperator.LessThan, 0);

                            }
                            else
                            {
                                // formatArray is still the original four-slot array in this
                                // branch, so it is trimmed to the three sections.
                                if (formatArray.Length > 3)
                                {
                                    IObjectBinder[] bufArr = new IObjectBinder[3];
                                    bufArr[0] = formatArray[0];
                                    bufArr[1] = formatArray[1];
                                    bufArr[2] = formatArray[2];
                                    formatArray = bufArr;
                                }

                                formatConditionArr = new ThresholdCondition[3];
                                formatConditionArr[0] = new ThresholdCondition(ComparisonOperator.GreaterThan, 0);
                                formatConditionArr[1] = new ThresholdCondition(ComparisonOperator.LessThan, 0);
                                formatConditionArr[2] = new ThresholdCondition(ComparisonOperator.Equal, 0);
                            }
                        }
                        break;
                    case 4:
                        {
                            // With four sections, the fourth becomes the fallback and the first
                            // three map to > 0, < 0 and == 0.
                            formatZero = formatArray[3];
                            formatConditionArr = new ThresholdCondition[3];
                            formatConditionArr[0] = new ThresholdCondition(ComparisonOperator.GreaterThan, 0);
                            formatConditionArr[1] = new ThresholdCondition(ComparisonOperator.LessThan, 0);
                            formatConditionArr[2] = new ThresholdCondition(ComparisonOperator.Equal, 0);

                            IObjectBinder[] tempArr = new IObjectBinder[3];
                            tempArr[0] = formatArray[0];
                            tempArr[1] = formatArray[1];
                            tempArr[2] = formatArray[2];
                            formatArray = tempArr;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The combined formatter gets its own parser whose name is the full format string;
            // that string is also its cache key.
            tempParser = ParserInstance();
            tempParser.SetColorName(format);
            formatZero = new ConditionalFunction(tempParser, formatArray, formatConditionArr, formatZero);
            if (bContainer == true)
            {
                this.workbook.GetNamedCache().Add(format, formatZero);
            }
        }
        return formatZero;
    }

    /// <summary>
    /// Each parser is bound to the workbook before use, so color and bracket parsing can resolve
    /// against it.
    /// </summary>
    private ColorParser ParserInstance()
    {
        ColorParser instance = new ColorParser();
        instance.SetHost(this.workbook);
        return instance;
    }

    /// <summary>
    /// Picks the formatter class from the fields filled in while scanning the current section, so
    /// the result depends on being called before InitFields or the General handling resets them.
    /// </summary>
    private FormatterBase CreateFormatter(string format, ColorParser parser)
    {
        short flags;
        flags = parser.GetIndex();
        // A bracket token that yielded either system index overrides every other classification.
        if ((flags == SystemTimeIndex) || (flags == SystemLongDateIndex))
        {
            return new LocalizedDateFormatter(parser, format, false);
        }

        // After "General": nonempty trailing text clears the flag and is built recursively into
        // formatNegative. An empty remainder with no leading text and Color.Empty gives the
        // workbook's default template; otherwise a ConditionalNode joins the parts around the
        // word.
        if (hasCondition == true)
        {
            if (format.Length > 0)
            {

                hasCondition = false;
                formatNegative = CreateFormatter(format, parser);
            }
            else if (formatPositive == null
                && object.Equals(System.Drawing.Color.Empty, parser.GetColor()))
            {
                return this.workbook.GetDefaultTemplate();
            }
            return new ConditionalNode(parser, formatPositive, formatNegative);
        }

        // A decimal point with no digit placeholders still counts as a number, as in "." alone.
        if (decimalLength > -1 && section == CellFormatCategory.None)
        {
            section = CellFormatCategory.Number;
        }

        switch (section)
        {
            case CellFormatCategory.Number:
                if ((isTemp == true) && decimalLength > -1)
                {
                    // The first two checks keep the neighbor lookups in range. With isTemp still
                    // set, "0.00" (point at 1, both neighbors '0') goes to ScientificFormatter,
                    // while "0. " clears isTemp because the character after the point is a space.
                    if ((decimalLength == 0) ||
                        (decimalLength == format.Length - 1))
                    {
                        isTemp = false;
                    }
                    else if (IsZeroOrSymbolChar(format[decimalLength - 1]) == false)
                    {
                        isTemp = false;
                    }
                    else if (IsZeroOrSymbolChar(format[decimalLength + 1]) == false)
                    {
                        isTemp = false;
                    }
                }

                if (isTemp == true)
                {
                    return new ScientificFormatter(parser, format);
                }
                else
                {
                    return new DelimitedFieldParser(parser, format);
                }

            case CellFormatCategory.DateTime:
                 // With isTemp still set, every 'h' is rewritten as 'H' before the text reaches
                 // LocalizedDateFormatter.
                 if (isTemp == true)
                 {
                     return new LocalizedDateFormatter(parser, format.Replace('h', 'H'), true);
                 }
                 else
                 {
                     return new DatePatternFormatter(parser, format);
                 }

            case CellFormatCategory.Fraction:
                // A denominator placeholder or digit after the slash makes a real fraction.
                // Without one, the section is treated as a number, with no decimal-neighbor check.
                if (hasFraction == true)
                {
                    return new FractionFormat(parser, format);
                }
                else
                {
                    if (isTemp == true)
                    {
                        return new ScientificFormatter(parser, format);
                    }
                    else
                    {
                        return new DelimitedFieldParser(parser, format);
                    }
                }

            case CellFormatCategory.Scientific:
                return new ScientificFormatter2(parser, format);

            // Text sections, and sections with no recognized category, fall through to
            // FormatPattern.
            default:

                return new FormatPattern(parser, format);
        }
    }

    private bool IsZeroOrSymbolChar(char c)
    {
        return (c == '0' || c == '#');
    }

    #region Spec All

    private FormatSettings workbook;
    /// <summary>
    /// The workbook LCID captured at construction; it gates the German and Italian letter
    /// substitutions.
    /// </summary>
    private short formatType;
    /// <summary>
    /// The formatters built for the text before and after "General" in the current section; they
    /// stay null until that word is seen.
    /// </summary>
    private FormatterBase formatPositive = null, formatNegative = null;
    private CellFormatCategory section = CellFormatCategory.None;
    /// <summary>
    /// Set true for each new section and cleared by many constructs above; it chooses between the
    /// paired formatter classes in CreateFormatter.
    /// </summary>
    private bool isTemp = true;
    private bool hasCondition = false;
    private bool hasFraction = false;
    /// <summary>
    /// -1 means no decimal point in the current section; otherwise it is the point's offset in the
    /// rewritten buffer.
    /// </summary>
    private int decimalLength = -1;
    #endregion
}
