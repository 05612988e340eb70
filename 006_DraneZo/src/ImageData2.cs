/*
 * Turns a text string into rows of PDF417-style barcode modules. Compaction.CompressText first
 * converts the text into codewords, which are characters with values below 929. EncodeRows then
 * adds a length codeword, pad codewords and error-correction codewords from BuildErrorCorrection,
 * and lays all of them out row by row. Each ImageRow is a fixed-size byte buffer filled left to
 * right: start pattern, left row indicator, one pattern per data column, an optional right
 * indicator, then stop pattern. Every codeword pattern comes from one of three cluster tables,
 * chosen by row number modulo 3.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ImageData2
{
    /// <summary>
    /// Bytes copied at the start of every row; stopPattern closes every row the same way.
    /// </summary>
    private byte[] startPattern;

    private byte[] stopPattern;

    /// <summary>
    /// Pattern tables indexed directly by codeword value or by row-indicator value. EncodeRows uses
    /// table 0, 1 or 2 for rows whose index modulo 3 is 0, 1 or 2.
    /// </summary>
    private byte[][] clusterTable0;

    private byte[][] clusterTable1;

    private byte[][] clusterTable2;

    /// <summary>
    /// Passed unchanged, together with encoding, to Compaction.CompressText; a null encoding makes
    /// GetBytes fall back to named encodings.
    /// </summary>
    private Compaction.CompactionMode compactionMode;

    private Encoding encoding;

    /// <summary>
    /// When true, EncodeRows leaves out the right row indicator, but each ImageRow is still sized
    /// to hold it.
    /// </summary>
    private bool compact;

    private static readonly int[] errorCorrectionLevel0;

    private static readonly int[] errorCorrectionLevel1;

    private static readonly int[] errorCorrectionLevel2;

    private static readonly int[] errorCorrectionLevel3;

    private static readonly int[] errorCorrectionLevel4;

    private static readonly int[] errorCorrectionLevel5;

    private static readonly int[] errorCorrectionLevel6;

    private static readonly int[] errorCorrectionLevel7;

    private static readonly int[] errorCorrectionLevel8;

    /// <summary>
    /// Indexed by error-correction level; the length of each inner array is the number of
    /// correction codewords that EncodeRows appends.
    /// </summary>
    private int[][] errorCorrectionCoefficients;

    private int[] GetCoefficients(int level)
    {
        ImageData2 data = this;
        return data.errorCorrectionCoefficients[level];
    }

    /// <summary>
    /// Returns the correction codewords in the order they are appended. The remainder from
    /// ComputeErrorCorrection is read from its highest index down, and each nonzero value c becomes
    /// 929 - c, its negation modulo 929, while zero stays zero. For example, a remainder of {5, 0,
    /// 900} becomes 29, 0, 924.
    /// </summary>
    internal string BuildErrorCorrection(int[] coefficients, string data)
    {
        char[] codewords = ComputeErrorCorrection(coefficients, data);
        StringBuilder result = new StringBuilder(codewords.Length);
        for (int i = codewords.Length - 1; i >= 0; i--)
        {
            if (codewords[i] == 0)
            {
                result.Append((char) 0);
            }
            else
            {
                result.Append((char) (929 - codewords[i]));
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Computes the remainder of the data polynomial divided by the generator held in coefficients,
    /// modulo 929, using a shift register of coefficients.Length cells. For each data codeword, the
    /// feedback t is the codeword plus the top cell. Every other cell then takes the cell below it
    /// minus t times its coefficient, and cell 0 takes minus t times coefficients[0]. Subtraction
    /// is written as adding 929 minus the product, so every cell stays non-negative.
    /// </summary>
    private char[] ComputeErrorCorrection(int[] coefficients, string data)
    {
        char[] result = new char[coefficients.Length];
        int j;
        // An empty data string leaves every cell zero.
        foreach (char i in data.ToCharArray())
        {
            int t = (i + result[result.Length - 1])%929;
            for (j = result.Length - 1; j >= 1; j--)
            {
                result[j] = (char) ((result[j - 1] + (929 - ((t*coefficients[j])%929)))%929);
            }
            result[0] = (char) ((929 - ((t*coefficients[0])%929))%929);
        }
        return result;
    }


    /// <summary>
    /// Free codeword slots left in a columns-by-rows grid after the data, the correction codewords
    /// and the single length codeword. With 4 columns, 5 rows, 10 data and 8 correction codewords
    /// it is 20 - 8 - 10 - 1 = 1.
    /// </summary>
    private static int GetPadCount(int dataCount, int correctionCount, int columns, int rows)
    {
        int columnCount = columns;
        int rowCount = rows;
        int padCount = columnCount*rowCount - correctionCount - dataCount - 1;
        return padCount;
    }

    /// <summary>
    /// Smallest row count whose grid holds the data, the correction codewords and the length
    /// codeword; columns must be positive. Dividing and adding one overshoots by a full row when
    /// the total is an exact multiple of columns, and the check removes that row. With 4 columns
    /// and 8 correction codewords, 10 data codewords give 19/4 + 1 = 5 rows, kept because 20 &lt;
    /// 23. 11 data codewords give 20/4 + 1 = 6 rows, and 24 &gt;= 24 drops that to 5, which holds
    /// exactly 20.
    /// </summary>
    private static int GetRowCount(int dataCount, int correctionCount, int columns)
    {
        int rows = (dataCount + 1 + correctionCount)/columns + 1;
        if (columns*rows >= dataCount + 1 + correctionCount + columns)
        {
            rows -= 1;
        }

        return rows;
    }

    /// <summary>
    /// Returns the positive root of a quadratic in the column count, built from ratio, the total
    /// codeword count and height/width, truncated toward zero.
    /// </summary>
    private int GetColumnCount(float ratio, int dataCount, int correctionCount, float width, float height)
    {
        float startStop = 73.0f;
        int columns = (int) ((-(startStop*ratio - 4.0f) + Math.Sqrt(Math.Pow(startStop*ratio - 4.0f, 2) + 4.0f*(17.0f*ratio*(dataCount + 1 + correctionCount)*height/width)))/
                       (34.0f*ratio));
        return columns;
    }

    internal ImageRow[] EncodeRows(string text, float width, float height, float moduleWidth, int level)
    {
        int i, rows, columns;
        StringBuilder codewords;
        ImageRow row;
        byte[][] cluster;
        int[] coefficients = GetCoefficients(level);
        int correctionCount = coefficients.Length;
        string allCodewords;
        // The count of these compacted codewords drives both the row count and the amount of
        // padding.
        string compacted = Compaction.CompressText(text, this.compactionMode, this.encoding);
        int dataCount = compacted.Length;
        // Each data column takes 17 module widths after a fixed 73 are set aside. For width 200
        // and moduleWidth 1 this gives (200 - 73)/17 = 7 after truncation.
        columns = (int) ((width/moduleWidth - 73)/17);
        // The height can demand more rows than the data needs, at 20 module widths per row; the
        // larger grid is then filled by a larger pad count.
        rows = Math.Max(GetRowCount(dataCount, correctionCount, columns), (int) (height/(moduleWidth*20)));
        int padCount = GetPadCount(dataCount, correctionCount, columns, rows);
        codewords = new StringBuilder((compacted.Length + padCount + 1)*2);
        // The first codeword counts itself, the data and the padding, but not the correction
        // codewords.
        codewords.Append((char) (dataCount + padCount + 1));
        codewords.Append(compacted);
        for (int pad = 0; pad < padCount; pad++)
        {
            // Pad codeword 900 (0x384) fills the grid, so that rows*columns codewords exist for
            // the layout loop below.
            codewords.Append((char) (0x384));
        }

        // Correction is computed over the length codeword, the data and the padding together, and
        // is appended last.
        codewords.Append(BuildErrorCorrection(coefficients, codewords.ToString()));
        ImageRow[] result = new ImageRow[rows];
        int leftIndicator, rightIndicator, clusterNumber;
        int position = 0;
        allCodewords = codewords.ToString();
        for (i = 0; i < rows; i++)
        {
            // The buffer is (columns + 4) * 17 + 1 bytes and must fit the start pattern, two
            // indicators, every data column and the stop pattern; Append3 throws if it overflows.
            row = result[i] = new ImageRow((columns + 4)*17 + 1);
            row.Append3(startPattern);
            // Rows cycle through three clusters, and each group of three rows shares the base
            // 30*(i/3) in its indicator values.
            clusterNumber = i%3;
            switch (clusterNumber)
            {
                case 0:
                    // Each cluster pairs a different two of (rows - 1)/3, columns - 1 and level*3
                    // + (rows - 1)%3. For row 4 of a 10-row symbol, cluster 1 gives a left
                    // indicator of 30 + level*3 + 0 and a right indicator of 30 + 3.
                    leftIndicator = 30*(i/3) + (rows - 1)/3;
                    rightIndicator = 30*(i/3) + (columns - 1);
                    cluster = clusterTable0;
                    break;
                case 1:
                    leftIndicator = 30*(i/3) + level*3 + (rows - 1)%3;
                    rightIndicator = 30*(i/3) + (rows - 1)/3;
                    cluster = clusterTable1;
                    break;
                default:
                    leftIndicator = 30*(i/3) + (columns - 1);
                    rightIndicator = 30*(i/3) + level*3 + (rows - 1)%3;
                    cluster = clusterTable2;
                    break;
            }
            row.Append3(cluster[leftIndicator]);
            for (int column = 0; column < columns; column++)
            {
                // position runs through allCodewords across all rows, so the string must hold at
                // least rows*columns codewords. Each codeword value indexes the cluster table
                // directly.
                row.Append3(cluster[allCodewords[position++]]);
            }
            if (!compact)
            {
                row.Append3(cluster[rightIndicator]);
            }
            row.Append3(stopPattern);
        }

        return result;
    }

    /// <summary>
    /// Converts text into codeword characters by text, byte or numeric compaction. The static
    /// methods share only the textValues and textFlags tables.
    /// </summary>
    internal sealed class Compaction
    {
        internal enum CompactionMode
        {
            Auto = 0,
            Text = 1,
            Byte = 2,
            Numeric = 3
        }

        /// <summary>
        /// Each value is the bit that IsAlphaUpper, IsAlphaLower, IsMixed and IsPunctuation test in
        /// textFlags.
        /// </summary>
        internal enum TextSubMode
        {
            Alpha = 1,
            Lower = 2,
            Mixed = 4,
            Punctuation = 8
        }

        /// <summary>
        /// Both tables are indexed by character code. textValues gives a character's value inside
        /// its sub-mode, and textFlags gives a bit set of the sub-modes that contain it.
        /// </summary>
        private static readonly sbyte[] textValues;
        private static readonly byte[] textFlags;

        /// <summary>
        /// In Text, Byte and Numeric mode, the whole text goes through a single encoder; only
        /// numeric data is preceded by a 902 (0x386) latch. In Auto mode the text is cut into runs,
        /// starting in text mode without a latch. A run of 13 or more digits becomes numeric, a run
        /// of 5 or more text characters (or a string made only of digits) becomes text, and
        /// anything else becomes bytes. The current mode and sub-mode carry over between runs, so a
        /// latch is written only when the mode changes.
        /// </summary>
        internal static string CompressText(string text, CompactionMode mode, Encoding encoding)
        {
            int position;
            StringBuilder result = new StringBuilder();
            int length = text.Length;
            position = 0;
            TextSubMode subMode = TextSubMode.Alpha;
            byte[] bytes = null;
            switch (mode)
            {
                case CompactionMode.Text:
                    EncodeText(text, position, length, result, subMode);
                    return result.ToString();
                case CompactionMode.Byte:
                    bytes = GetBytes(text, encoding);
                    EncodeBinary(bytes, position, bytes.Length, CompactionMode.Byte, result);
                    return result.ToString();
                case CompactionMode.Numeric:
                    result.Append((char) (0x386));
                    EncodeNumeric(text, position, length, result);
                    return result.ToString();
            }
            CompactionMode current = CompactionMode.Text;
            while (position < length)
            {
                int digitCount = CountDigits(text, position);
                int textCount;
                if (digitCount >= 13)
                {
                    result.Append((char) (0x386));
                    current = CompactionMode.Numeric;
                    // Any latch resets the text sub-mode to Alpha, so a later text run starts from
                    // Alpha.
                    subMode = TextSubMode.Alpha;
                    EncodeNumeric(text, position, digitCount, result);
                    position += digitCount;
                }
                else
                {
                    textCount = CountText(text, position);
                    if (textCount >= 5 || digitCount == length)
                    {
                        if (current != CompactionMode.Text)
                        {
                            result.Append((char) (0x384));
                            current = CompactionMode.Text;
                            subMode = TextSubMode.Alpha;
                        }
                        // EncodeText returns the sub-mode it ended in, so consecutive text runs
                        // continue without a fresh latch.
                        subMode = EncodeText(text, position, textCount, result, subMode);
                        position += textCount;
                    }
                    else
                    {
                        if (bytes == null)
                        {
                            bytes = GetBytes(text, encoding);
                        }
                        // The run extends from position up to the next run of 13 or more digits. A
                        // count of 0 is raised to 1, so the loop always advances.
                        int byteCount = CountBinary(text.Substring(position), GetBytes(text.Substring(position), encoding), 0);
                        if (byteCount == 0)
                        {
                            byteCount = 1;
                        }
                        // Character positions are turned into byte offsets by encoding the prefix
                        // and the run, since one character can take more than one byte. If the
                        // 3-character prefix contains one two-byte character, byteStart is 4.
                        int byteStart = GetBytes(text.Substring(0, position), encoding).Length;
                        int runLength = GetBytes(text.Substring(position, byteCount), encoding).Length;
                        // A single byte while in text mode uses the 913 shift and leaves current
                        // as Text. Otherwise the run is latched and the mode becomes Byte.
                        if (runLength == 1 && current == CompactionMode.Text)
                        {
                            EncodeBinary(bytes, byteStart, 1, CompactionMode.Text, result);
                        }
                        else
                        {
                            EncodeBinary(bytes, byteStart, runLength, current, result);
                            current = CompactionMode.Byte;
                            subMode = TextSubMode.Alpha;
                        }
                        position += byteCount;
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Without an encoding, tries one named encoding and, if that lookup throws or yields null,
        /// a second named one. An exception from the first lookup goes to
        /// CommonHelpers.IgnoreException and is not rethrown.
        /// </summary>
        private static byte[] GetBytes(string text, Encoding encoding)
        {
            if (encoding == null)
            {
                try
                {
                    encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580469545));
                }
                catch (Exception ex)
                {
                    CommonHelpers.IgnoreException(ex);
                }
                if (encoding == null)
                {
                    encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580272168));
                }
            }
            return encoding.GetBytes(text);
        }

        /// <summary>
        /// Works in two phases: a state machine turns each character into one or more values below
        /// 30, then pairs of values are packed into codewords. A latch changes mode and uses
        /// continue to re-read the same character, without advancing index. A shift writes its
        /// marker and the character's value and keeps the mode. The first character is read before
        /// count is checked, so count must be at least 1. Returns the final sub-mode.
        /// </summary>
        private static TextSubMode EncodeText(string text, int start, int count, StringBuilder result, TextSubMode initialMode)
        {
            StringBuilder values = new StringBuilder(count);
            char ch;
            TextSubMode mode = initialMode;
            int i;
            int index = 0;
            while (true)
            {
                ch = text[start + index];
                switch (mode)
                {
                    case TextSubMode.Alpha:
                        if (IsAlphaUpper(ch))
                        {
                            values.Append((char) textValues[ch]);
                        }
                        else if (IsAlphaLower(ch))
                        {
                            // 27 latches from Alpha to Lower, and 28 latches to Mixed.
                            mode = TextSubMode.Lower;
                            values.Append((char) 27);
                            continue;
                        }
                        else if (IsMixed(ch))
                        {
                            mode = TextSubMode.Mixed;
                            values.Append((char) 28);
                            continue;
                        }
                        else
                        {
                            // 29 followed by the value encodes one character as a shift, and mode
                            // stays Alpha.
                            values.Append((char) 29).Append((char) textValues[ch]);
                        }
                        break;
                    case TextSubMode.Lower:
                        if (IsAlphaLower(ch))
                        {
                            values.Append((char) textValues[ch]);
                        }
                        else if (IsAlphaUpper(ch))
                        {
                            // Here 27 followed directly by the value is a one-character shift, and
                            // mode stays Lower.
                            values.Append((char) 27).Append((char) textValues[ch]);
                        }
                        else if (IsMixed(ch))
                        {
                            mode = TextSubMode.Mixed;
                            values.Append((char) 28);
                            continue;
                        }
                        else
                        {
                            values.Append((char) 29).Append((char) textValues[ch]);
                        }
                        break;
                    case TextSubMode.Mixed:
                        if (IsMixed(ch))
                        {
                            values.Append((char) textValues[ch]);
                        }
                        else if (IsAlphaUpper(ch))
                        {
                            mode = TextSubMode.Alpha;
                            values.Append((char) 28);
                            continue;
                        }
                        else if (IsAlphaLower(ch))
                        {
                            mode = TextSubMode.Lower;
                            values.Append((char) 27);
                            continue;
                        }
                        else if (start + index + 1 < count && IsPunctuation(text[start + index + 1]))
                        {
                            mode = TextSubMode.Punctuation;
                            values.Append((char) 25);
                            continue;
                        }
                        else
                        {
                            values.Append((char) 29).Append((char) textValues[ch]);
                        }
                        break;
                    default:
                        if (IsPunctuation(ch))
                        {
                            values.Append((char) textValues[ch]);
                        }
                        else
                        {
                            // Any non-punctuation character leaves with 29 and is re-read in
                            // Alpha, which may latch onward from there.
                            mode = TextSubMode.Alpha;
                            values.Append((char) 29);
                            continue;
                        }
                        break;
                }
                if (++index >= count)
                {
                    break;
                }
            }

            // Values are packed two per codeword as first*30 + second, and an odd count pads the
            // last one with 29. For values 1, 2, 3 the output is 32 (1*30 + 2) and 119 (3*30 +
            // 29).
            char pair = (char) 0;
            int valueCount = values.Length;
            for (i = 0; i < valueCount; i++)
            {
                if (i%2 != 0)
                {
                    pair = (char) (pair*30 + values[i]);
                    result.Append(pair);
                }
                else
                {
                    pair = values[i];
                }
            }
            if (valueCount%2 != 0)
            {
                result.Append((char) (pair*30 + 29));
            }
            return mode;
        }

        /// <summary>
        /// Writes a mode codeword: 913 (0x391) for a single byte shifted from text, 924 (0x39c)
        /// when count is a multiple of 6, and 901 (0x385) otherwise. Each full group of 6 bytes,
        /// read big-endian into a 48-bit value, becomes 5 base-900 codewords, most significant
        /// first. Five are enough because 256^6 is below 900^5. Leftover bytes are written one
        /// codeword each, so count 14 gives the 901 marker, 10 codewords for two groups, and 2
        /// single codewords.
        /// </summary>
        private static void EncodeBinary(byte[] bytes, int start, int count, CompactionMode mode, StringBuilder result)
        {
            if (count == 1 && mode == CompactionMode.Text)
            {
                result.Append((char) (0x391));
            }
            else if (count%6 == 0)
            {
                result.Append((char) (0x39c));
            }
            else
            {
                result.Append((char) (0x385));
            }

            int position = start;
            if (count >= 6)
            {
                char[] digits = new char[5];
                // start + count - position is the number of bytes of the run not yet written.
                while (start + count - position >= 6)
                {
                    long value = 0;
                    for (int j = 0; j < 6; j++)
                    {
                        value <<= 8;
                        value += bytes[position + j] & 255;
                    }

                    for (int l = 0; l < digits.Length; l++)
                    {
                        digits[l] = (char) (value%900);
                        value /= 900;
                    }
                    int m;
                    for (m = digits.Length - 1; m >= 0; m--)
                    {
                        result.Append(digits[m]);
                    }
                    position += 6;
                }
            }
            int k;
            for (k = position; k < start + count; k++)
            {
                result.Append((char) (bytes[k] & 255));
            }
        }

        /// <summary>
        /// Splits the digits into chunks of at most 44 and puts a fixed decoded string in front of
        /// each chunk. Each chunk is then parsed as a big number and written as base-900 codewords,
        /// most significant first. 80 digits become chunks of 44 and 36.
        /// </summary>
        private static void EncodeNumeric(string text, int start, int count, StringBuilder result)
        {
            int position = 0;
            StringBuilder digits = new StringBuilder(count/3 + 1);
            BindingResult value, divisor = new BindingResult(900u), zero = new BindingResult(0u);
            while (position < count)
            {
                digits.Length = 0;
                int chunk = Math.Min(44, count - position);
                value = ParseBigNumber(StringDecoder2.GetString(1580726572) + text.Substring(start + position, chunk));
                // Remainders come out least significant first and are reversed below. The do-while
                // writes at least one codeword, even when the value is zero.
                do
                {
                    BindingResult remainder = value%divisor;
                    digits.Append((char) remainder.GetHashCode());
                    value /= divisor;
                } while (!value.Equals((object) zero));
                for (int j = digits.Length - 1; j >= 0; j--)
                {
                    result.Append(digits[j]);
                }
                position += chunk;
            }
        }

        /// <summary>
        /// Accepts an optional leading '+' followed by ASCII digits, accumulating value*10 + digit.
        /// A NUL character ends parsing early, and whitespace may only trail the digits. Null
        /// throws ArgumentNullException and a leading '-' throws ArgumentException. Other
        /// characters, non-whitespace after trailing whitespace, or the absence of digits throw
        /// FormatException. "+0042 " gives 42.
        /// </summary>
        internal static BindingResult ParseBigNumber(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException();
            }
            bool hasDigits = false;
            BindingResult value = new BindingResult(0u);
            int length = text.Length;
            int index = 0;
            if (text[index] == '+')
            {
                index++;
            }
            else if (text[index] == '-')
            {
                throw new ArgumentException();
            }
            for (; index < length; index++)
            {
                char ch = text[index];
                if (ch == 0)
                {
                    break;
                }
                else if (ch >= '0' && ch <= '9')
                {
                    value = value*10 + (BindingResult) (ch - '0');
                    hasDigits = true;
                }
                else if (Char.IsWhiteSpace(ch))
                {
                    index++;
                    for (; index < length; index++)
                    {
                        if (!Char.IsWhiteSpace(text[index]))
                        {
                            throw new FormatException();
                        }
                    }
                    break;
                }
                else
                {
                    throw new FormatException();
                }
            }
            if (!hasDigits)
            {
                throw new FormatException();
            }
            return value;
        }

        /// <summary>
        /// Each test reads a single bit of textFlags, so one character can belong to several
        /// sub-modes; the order of checks in EncodeText decides which one is used.
        /// </summary>
        private static bool IsAlphaUpper(char ch)
        {
            return (textFlags[ch] & 1) == 1;
        }

        private static bool IsAlphaLower(char ch)
        {
            return (textFlags[ch] & 2) == 2;
        }

        private static bool IsMixed(char ch)
        {
            return (textFlags[ch] & 4) == 4;
        }

        private static bool IsPunctuation(char ch)
        {
            return (textFlags[ch] & 8) == 8;
        }

        /// <summary>
        /// Tab, line feed, carriage return and printable ASCII from space through tilde.
        /// </summary>
        private static bool IsText(char ch)
        {
            return ch == '\t' || ch == '\n' || ch == '\r' || (ch >= ' ' && ch <= '~');
        }

        /// <summary>
        /// Counts only ASCII decimal digits.
        /// </summary>
        private static int CountDigits(string text, int start)
        {
            // Length of the digit run beginning at start; 0 when start is at or past the end.
            int count = 0;
            int length = text.Length;
            int index = start;
            if (index < length)
            {
                char ch = text[index];
                while (ch >= '0' && ch <= '9' && index < length)
                {
                    count++;
                    index++;
                    if (index < length)
                    {
                        ch = text[index];
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Counts characters from start that text compaction can take. It stops at the first
        /// non-text character or just before a run of 13 or more digits; shorter digit runs are
        /// included. For "AB" followed by 14 digits, the inner loop stops after 13 digits at index
        /// 15, and the result is 15 - 0 - 13 = 2.
        /// </summary>
        private static int CountText(string text, int start)
        {
            int length = text.Length;
            int index;
            int digits;
            for (index = start; index < length;)
            {
                char ch = text[index];
                // Digit counting is capped at 13, which is enough to decide whether numeric
                // compaction takes over.
                for (digits = 0; (digits < 13) && (ch >= '0' && ch <= '9') && (index < length); digits++)
                {
                    index++;
                    if (index < length)
                    {
                        ch = text[index];
                    }
                }
                if (digits >= 13)
                {
                    return index - start - digits;
                }
                if (digits <= 0)
                {
                    ch = text[index];
                    if (!IsText(ch))
                    {
                        break;
                    }
                    index++;
                }
            }
            return index - start;
        }

        /// <summary>
        /// Counts characters from start until a run of 13 or more digits, where Char.IsDigit also
        /// accepts non-ASCII digits, walking the bytes alongside the characters. A byte of 63 ('?')
        /// opposite a character other than '?' throws FormatException. The byte index moves one
        /// extra step for each character at or above 256, as if such characters take two bytes.
        /// </summary>
        private static int CountBinary(string text, byte[] bytes, int start)
        {
            int length = text.Length;
            int index, byteIndex;
            for (index = start, byteIndex = index; index < length;)
            {
                char ch = text[index];
                int digits = 0;
                while (digits < 13 && Char.IsDigit(ch))
                {
                    digits++;
                    int next = index + digits;
                    if (next >= length)
                    {
                        break;
                    }
                    ch = text[next];
                }
                if (digits >= 13)
                {
                    // The digit run is excluded from the count, so a run at start gives 0.
                    return index - start;
                }
                ch = text[index];
                if (bytes[byteIndex] == 63 && ch != '?')
                {
                    throw new FormatException();
                }
                index++;
                byteIndex++;
                if (ch >= 256)
                {
                    byteIndex++;
                }
            }
            return index - start;
        }
    }

    /// <summary>
    /// Fixed-size buffer written sequentially: position is the next free index, and Append3 throws
    /// IndexOutOfRangeException once the buffer is full.
    /// </summary>
    internal sealed class ImageRow
    {
        internal readonly byte[] pixels;
        private int position;

        internal ImageRow(int size)
        {
            pixels = new byte[size];
            position = 0;
        }


        internal void Append3(byte[] data)
        {
            foreach (byte i in data)
            {
                pixels[position++] = i;
            }
        }
    }
}
