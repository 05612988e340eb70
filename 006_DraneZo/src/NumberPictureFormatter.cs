/// <summary>
/// Formats a numeric string against a picture pattern. FormatValue takes the first '|' segment of
/// the settings pattern, trims it and strips up to two fixed prefixes. TryFormatPicture then lays
/// out the integer part by walking the picture and the digits right to left from the point,
/// inserting at the front of the output, and appends the fraction left to right. Any failure, such
/// as a non-digit in a digit slot or more integer digits than the picture holds, makes FormatValue
/// return the input unchanged. LoadXmlNode sets up linkNode before the base load.
/// </summary>
internal sealed class NumberPictureFormatter : FormatterBase {
    private ILinkNode linkNode;
    internal override void LoadXmlNode(XmlReaderContext reader, System.Xml.XmlNode node) {
        ddy field;
        // linkNode is replaced only when eoct() is a ddy; otherwise it keeps whatever value it
        // had.
        if (eoct() is ddy candidate) {
            field = candidate;
        } else {
            field = null;
        }
        if (field != null) {
            linkNode = new ILinkNode(System.Drawing.PointF.Empty, string.Empty, System.Drawing.Size.Empty, true);
            // The flag is true unless the field's access is ReadOnly or NonInteractive.
            linkNode.dyyg(field.bduk() != FormEnumParsers.DocumentAccess.ReadOnly && !(field.bduk() == FormEnumParsers.DocumentAccess.NonInteractive));
        }
        base.LoadXmlNode(reader, node);
    }
    internal override IResolver5 CreateInstance() {
        return new NumberPictureFormatter();
    }
    internal static string GetTypeLabel() {
        return StringTable2.GetString2(-1500112945);
    }
    internal override string GetDisplayLabel() {
        return GetTypeLabel();
    }
    internal override string[] GetDependencyNames() {
        return new string[4]
        {
            StandardFormats.cnjv(),
            DateFormats.gvkg(),
            TimeFormats.bfvx(),
            CultureFormats.fcoo()
        };
    }
    /// <summary>
    /// Returns true with the formatted text in output. Returns false for empty input or format, for
    /// a non-digit where a digit slot needs one, or for leftover integer digits. Output is not
    /// cleared first. Example: picture "zz9.99" with "-3.5" gives "-3.50".
    /// </summary>
    private bool TryFormatPicture(string input, string format, System.Text.StringBuilder output) {
        if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(format)) {
            return false;
        }
        // pointIndex splits the picture: characters before it are read right to left for the
        // integer part, and characters after it left to right for the fraction. With no '.',
        // pointIndex is the picture length and the whole picture is integer part.
        int pointIndex = format.IndexOf('.');
        if (pointIndex == -1) {
            pointIndex = format.Length;
        }
        string picture = format;
        System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
        int pos = 0;
        int digitPos = 0;
        string pattern = picture;
        int patternLength = picture.Length;
        bool suppressed = false;
        // The sign is removed before zeros are trimmed, so "-007" becomes "7". An input that is
        // all zeros, or that starts at the point, gets a fixed prefix before number[0] is read.
        string number = input;
        bool isNegative = false;
        if (number[0] == '-') {
            isNegative = true;
            number = number.Remove(0, 1);
        }
        number = number.TrimStart('0');
        if (string.IsNullOrEmpty(number) || number[0] == '.') {
            number = StringTable2.GetString2(-1499666689) + number;
        }
        int exponent = 0;
        CountFractionDigits(ref picture, pointIndex, ref suppressed);
        // Invariant culture is used throughout, so the group separator is always ',' and the
        // decimal separator is always '.'.
        string numberGroupSeparator = invariantCulture.NumberFormat.NumberGroupSeparator;
        bool signWritten = false;
        string digits = number;
        int numberLength = number.Length;
        int numberPointIndex = number.IndexOf('.');
        if (numberPointIndex == -1) {
            numberPointIndex = numberLength;
        }
        // Both cursors start just left of their points and move left together.
        pos = pointIndex - 1;
        digitPos = numberPointIndex - 1;
        while (pos >= 0) {
            switch (pattern[pos]) {
                // A 9 always emits a character: the next digit, or '0' once the digits run out.
                case '9':
                    if (digitPos >= 0) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        output.Insert(0, digits[digitPos]);
                        digitPos--;
                    } else {
                        output.Insert(0, '0');
                    }

                    pos--;
                    break;
                // A z emits nothing once digits run out. Leading zeros were trimmed, so digits[0]
                // can be '0' only through the prefix added above. In that case z drops each digit
                // and Z writes a space instead.
                case 'z':
                    if (digitPos >= 0) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        if (digits[0] != '0') {
                            output.Insert(0, digits[digitPos]);
                        }
                        digitPos--;
                    }

                    pos--;
                    break;
                case 'Z':
                    if (digitPos >= 0) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        output.Insert(0, (digits[0] != '0') ? digits[digitPos] : ' ');
                        digitPos--;
                    } else {
                        output.Insert(0, ' ');
                    }

                    pos--;
                    break;
                // An S always takes one column, '-' or a space, while an s writes only for
                // negatives. Both set signWritten only for negative values.
                case 'S':
                    if (isNegative) {
                        output.Insert(0, '-');
                        signWritten = true;
                    } else {
                        output.Insert(0, ' ');
                    }

                    pos--;
                    break;
                case 's':
                    if (isNegative) {
                        output.Insert(0, '-');
                        signWritten = true;
                    }

                    pos--;
                    break;
                case 'E':
                    output.Insert(0, string.Format(StringTable2.GetString2(-1500404276), exponent));
                    pos--;
                    break;
                case '$':
                    output.Insert(0, '$');
                    pos--;
                    break;
                // "cr" is matched from its last letter while walking backward. The pair is
                // consumed as one symbol and counts as the sign even for positive values. A lone r
                // is copied literally.
                case 'r':
                    if (pos - 1 >= 0 && pattern[pos - 1] == 'c') {
                        if (isNegative) {
                            output.Insert(0, StringTable2.GetString2(-1500211851));
                        }

                        pos -= 2;
                        signWritten = true;
                    } else {
                        output.Insert(0, pattern[pos]);
                        pos--;
                    }

                    break;
                // CR, db and DB follow the same pattern. The uppercase forms always emit one of
                // two table strings, while the lowercase forms emit text only for negatives.
                case 'R':
                    if (pos - 1 >= 0 && pattern[pos - 1] == 'C') {
                        output.Insert(0, isNegative ? StringTable2.GetString2(-1500211851) : StringTable2.GetString2(-1499709267));
                        pos -= 2;
                        signWritten = true;
                    } else {
                        output.Insert(0, pattern[pos]);
                        pos--;
                    }

                    break;
                case 'b':
                    if (pos - 1 >= 0 && pattern[pos - 1] == 'd') {
                        if (isNegative) {
                            output.Insert(0, StringTable2.GetString2(-1500140689));
                        }

                        pos -= 2;
                        signWritten = true;
                    } else {
                        output.Insert(0, pattern[pos]);
                        pos--;
                    }

                    break;
                case 'B':
                    if (pos - 1 >= 0 && pattern[pos - 1] == 'D') {
                        output.Insert(0, isNegative ? StringTable2.GetString2(-1500140698) : StringTable2.GetString2(-1499709267));
                        pos -= 2;
                        signWritten = true;
                    } else {
                        output.Insert(0, pattern[pos]);
                        pos--;
                    }

                    break;
                case '%':
                    output.Insert(0, '%');
                    pos--;
                    break;
                // A group separator is written only while digits remain to its left. So "9,999"
                // gives "0012" for 12 but "1,234" for 1234.
                case ',':
                    if (digitPos >= 0) {
                        output.Insert(0, numberGroupSeparator);
                    }

                    pos--;
                    break;
                // Parentheses use table strings chosen by sign, and only '(' counts as the sign.
                case '(':
                    output.Insert(0, isNegative ? StringTable2.GetString2(-1499665818) : StringTable2.GetString2(-1499668061));
                    signWritten = true;
                    pos--;
                    break;
                case ')':
                    output.Insert(0, isNegative ? StringTable2.GetString2(-1499665890) : StringTable2.GetString2(-1499668061));
                    pos--;
                    break;
                case '\'':
                    // ReadQuotedBackward starts at the closing quote and leaves pos on the opening
                    // quote, so the extra decrement steps past it.
                    output.Insert(0, ReadQuotedBackward(pattern, ref pos));
                    pos--;
                    break;
                // On the integer side, any other picture character is copied literally.
                default:
                    output.Insert(0, pattern[pos]);
                    pos--;
                    break;
            }
        }

        // Leftover digits mean the picture is too narrow. Output is then rebuilt as the whole
        // number with a separator every three digits counted from the point, and false is
        // returned. Example: 1234567 with "999" gives offset 7 % 3 = 1, separators before indices
        // 1 and 4, and "1,234,567".
        if (digitPos >= 0) {
            int groupOffset = numberPointIndex % 3;
            // Length must be zeroed before Capacity, because StringBuilder throws
            // ArgumentOutOfRangeException when Capacity is set below Length.
            output.Length = 0;
            output.Capacity = 0;
            int i;
            for (i = 0; i < numberPointIndex; i++) {
                if (i % 3 == groupOffset && i != 0) {
                    output.Append(numberGroupSeparator);
                }

                output.Append(number[i]);
            }

            if (numberPointIndex < numberLength) {
                output.Append(invariantCulture.NumberFormat.NumberDecimalSeparator);
                mad.dgzt(output, number, numberLength - numberPointIndex - 1);
            }

            if (isNegative) {
                output.Insert(0, '-');
            }

            return false;
        }

        // With no point in the picture, the input's fraction is dropped rather than rounded:
        // "12.5" with "999" gives "012".
        if (pointIndex == picture.Length) {
            if (!signWritten & isNegative) {
                output.Insert(0, '-');
            }

            return true;
        }

        string numberDecimalSeparator = invariantCulture.NumberFormat.NumberDecimalSeparator;
        if (pattern[pointIndex] == 'V') {
            output.Append(numberDecimalSeparator);
        } else if (pattern[pointIndex] == '.') {
            // The separator appears when the input has a fraction or the next picture character is
            // 9 or Z. So "99.zz" with "12" gives "12" with no point.
            if (numberPointIndex < numberLength) {
                output.Append(numberDecimalSeparator);
            } else if (pointIndex + 1 < patternLength && (pattern[pointIndex + 1] == '9' || pattern[pointIndex + 1] == 'Z')) {
                output.Append(numberDecimalSeparator);
            }
        }

        pos = pointIndex + 1;
        // digitPos skips the input's point. When the input has no point, digitPos starts past the
        // end, so every fraction slot sees no digits.
        digitPos = numberPointIndex + 1;
        while (pos < patternLength) {
            switch (pattern[pos]) {
                case '\'':
                    output.Append(ReadQuotedForward(pattern, ref pos, patternLength));
                    pos++;
                    continue;
                // Fraction digits beyond the picture are cut off without rounding.
                case '9':
                    if (digitPos < numberLength) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        output.Append(digits[digitPos]);
                        digitPos++;
                    } else {
                        output.Append('0');
                    }

                    pos++;
                    continue;
                case 'z':
                    if (digitPos < numberLength) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        output.Append(digits[digitPos]);
                        digitPos++;
                    }

                    pos++;
                    continue;
                // Unlike on the integer side, Z pads the fraction with '0', not a space.
                case 'Z':
                    if (digitPos < numberLength) {
                        if (!char.IsDigit(digits[digitPos])) {
                            return false;
                        }
                        output.Append(digits[digitPos]);
                        digitPos++;
                    } else {
                        output.Append('0');
                    }

                    pos++;
                    continue;
                case 'E':
                    output.AppendFormat(StringTable2.GetString2(-1500404276), exponent);
                    pos++;
                    continue;
                case '$':
                    output.Append('$');
                    pos++;
                    continue;
                // Here pair symbols are matched from their first letter, and a lone letter is
                // skipped rather than copied.
                case 'c':
                    if (pos + 1 >= patternLength || pattern[pos + 1] != 'r') {
                        pos++;
                        continue;
                    }
                    if (isNegative) {
                        output.Append(StringTable2.GetString2(-1500211851));
                        signWritten = true;
                    }

                    pos += 2;
                    continue;
                case 'C':
                    if (pos + 1 >= patternLength || pattern[pos + 1] != 'R') {
                        pos++;
                        continue;
                    }
                    output.Append(isNegative ? StringTable2.GetString2(-1500211851) : StringTable2.GetString2(-1499709267));
                    signWritten = true;
                    pos += 2;
                    continue;
                case 'd':
                    if (pos + 1 >= patternLength || pattern[pos + 1] != 'b') {
                        pos++;
                        continue;
                    }
                    if (isNegative) {
                        output.Append(StringTable2.GetString2(-1500140689));
                        signWritten = true;
                    }

                    pos += 2;
                    continue;
                case 'D':
                    if (pos + 1 >= patternLength || pattern[pos + 1] != 'B') {
                        pos++;
                        continue;
                    }
                    output.Append(isNegative ? StringTable2.GetString2(-1500140698) : StringTable2.GetString2(-1499709267));
                    signWritten = true;
                    pos += 2;
                    continue;
                case '%':
                    output.Append('%');
                    pos++;
                    continue;
                // A run of 8s counts as one slot that copies every remaining digit, stopping at
                // the first non-digit.
                case '8':
                    while (pos < patternLength && pattern[pos] == '8') {
                        pos++;
                    }

                    for (; digitPos < numberLength && char.IsDigit(digits[digitPos]); digitPos++) {
                        output.Append(digits[digitPos]);
                    }

                    continue;
                // Unlike on the integer side, the separator is written whether or not digits
                // remain.
                case ',':
                    output.Append(numberGroupSeparator);
                    pos++;
                    continue;
                // Here the parentheses are literal characters or spaces, not the table strings.
                case '(':
                    output.Append(isNegative ? '(' : ' ');
                    signWritten = true;
                    pos++;
                    continue;
                case ')':
                    output.Append(isNegative ? ')' : ' ');
                    pos++;
                    continue;
                // Unrecognised characters on the fraction side are dropped.
                default:
                    pos++;
                    continue;
            }
        }

        // The '-' is added only when no sign symbol was written. A positive value that met cr, db,
        // CR, DB or ( also has signWritten set, but that has no effect because isNegative is
        // false.
        if (!signWritten & isNegative) {
            output.Insert(0, '-');
        }

        return true;
    }

    /// <summary>
    /// Counts the 9, z and Z slots after the point and leaves suppressed reflecting whether the
    /// last such slot is z or Z; picture itself is not changed.
    /// </summary>
    private static int CountFractionDigits(ref string picture, int pointIndex, ref bool suppressed) {
        if (pointIndex < 0) {
            return 0;
        }

        int length = picture.Length;
        int count = 0;
        for (pointIndex++; pointIndex < length; pointIndex++) {
            char c = picture[pointIndex];
            if (c == '9' || c == 'z' || c == 'Z') {
                count++;
                suppressed = c != '9';
            }
        }

        return count;
    }

    /// <summary>
    /// Reads a quoted literal starting at the opening quote and leaves index on the closing quote,
    /// or at length when there is none. A doubled quote yields one quote character.
    /// </summary>
    private static string ReadQuotedForward(string pattern, ref int index, int length) {
        if (pattern[index] != '\'') {
            return string.Empty;
        }

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        index++;
        int quoteCount = 1;
        while (index < length) {
            if (pattern[index] == '\'') {
                quoteCount++;
                if (index + 1 < length && (pattern[index + 1] == '\'' || quoteCount % 2 != 0)) {
                    quoteCount++;
                    index++;
                } else {
                    break;
                }
            }

            if (pattern[index] == '\\' && index + 1 < length && pattern[index + 1] == 'u') {
                int code = 0;
                index += 2;
                int count = 0;
                while (index < length && count++ < 4) {
                    char c = pattern[index++];
                    if (c >= '0' && c <= '9') {
                        code = code * 16 + c - 48;
                    } else if (c >= 'a' && c <= 'f') {
                        code = code * 16 + c - 97 + 10;
                    } else if (c >= 'A' && c <= 'F') {
                        code = code * 16 + c - 65 + 10;
                    }
                }

                if (code != 0) {
                    stringBuilder.Append((char)code);
                }

                continue;
            }

            stringBuilder.Append(pattern[index++]);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Mirrors ReadQuotedForward: it starts at the closing quote, builds the text by inserting at
    /// the front, and leaves index on the opening quote.
    /// </summary>
    private static string ReadQuotedBackward(string pattern, ref int index) {
        if (pattern[index] != '\'') {
            return string.Empty;
        }

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        index--;
        int quoteCount = 1;
        while (index >= 0) {
            if (pattern[index] == '\'') {
                quoteCount++;
                if (index - 1 < 0 || (pattern[index - 1] != '\'' && quoteCount % 2 == 0)) {
                    break;
                }

                quoteCount++;
                index--;
            }

            // Walking backward, the u and its hex digits are already at the front of the builder
            // when the backslash is met. They are decoded from builder positions 1 to 4 and
            // replaced by the resulting character, and the backslash itself is dropped.
            if (pattern[index] == '\\' && pattern[index + 1] == 'u') {
                index--;
                int code = 0;
                int length = stringBuilder.Length;
                int i;
                for (i = 1; i < length && i < 5; i++) {
                    char c = stringBuilder[i];
                    if (c >= '0' && c <= '9') {
                        code = code * 16 + c - 48;
                    } else if (c >= 'a' && c <= 'f') {
                        code = code * 16 + c - 97 + 10;
                    } else if (c >= 'A' && c <= 'F') {
                        code = code * 16 + c - 65 + 10;
                    }
                }

                if (code != 0) {
                    stringBuilder.Remove(0, i);
                    stringBuilder.Insert(0, (char)code);
                }

                continue;
            }

            stringBuilder.Insert(0, pattern[index--]);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// An empty value gives an empty string; with no pattern in the settings, the value is returned
    /// as is.
    /// </summary>
    internal override string FormatValue(string value, FormatSettings settings) {
        if (string.IsNullOrEmpty(value)) {
            return string.Empty;
        }

        if (settings != null && !string.IsNullOrEmpty(settings.evjt())) {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Only the text before the first '|' is used.
            string text = settings.evjt().Split('|')[0].Trim();
            text = text.TrimEnd('}');
            // The two prefix checks run in order, so a pattern can lose both: first four
            // characters, then eight.
            if (text.StartsWith(StringTable2.GetString2(-1500404232))) {
                text = text.Substring(4);
            }

            if (text.StartsWith(StringTable2.GetString2(-1500404235))) {
                text = text.Substring(8);
            }

            // A fresh builder per call keeps partial output from a failed attempt out of the
            // result; when formatting fails, the unformatted value is returned.
            if (TryFormatPicture(value, text, stringBuilder)) {
                return stringBuilder.ToString();
            }
        }

        return value;
    }
}
