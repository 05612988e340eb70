/*
 * Static helpers for byte order, little-endian output, stream copying and alignment,
 * delimiter-aware string splitting, argument guards, hex and number text, and file-time
 * conversion. Many members build on others: the file and resource readers funnel into ReadAllBytes
 * and CopyStream, AlignStreamTo sits on RoundUpToMultiple and CeilingDivide, and TryParseDouble
 * only parses text that IsNumericString has accepted. The only shared state is two readonly
 * arrays, but the stream helpers move stream positions, so callers must expect the cursor to
 * change unless a method restores it.
 */
using System;

internal sealed class DataConversionHelper {
    /// <summary>
    /// The private constructor keeps the class from being instantiated, so all members are used
    /// statically.
    /// </summary>
    private DataConversionHelper() {
    }

    /// <summary>
    /// Uppercase lookup table indexed by a nibble value 0–15, so hex output from ByteToHexChars is
    /// always uppercase.
    /// </summary>
    private static readonly char[] HexChars = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
    /// <summary>
    /// Single zero-length array handed out by GetEmptyBytes; having no elements, it cannot be
    /// changed by callers who share it.
    /// </summary>
    private static readonly byte[] EmptyBytes = new byte[0];

    public static int ReverseBytes(int value) {
        // Reinterprets the bits as unsigned so the shifts in the uint overload are logical, then
        // casts back; e.g. 0x11223344 becomes 0x44332211.
        return (int)ReverseBytes((uint)value);
    }

    public static uint ReverseBytes(uint value) {
        // Each mask isolates one byte and moves it to the mirror position: the lowest byte goes up
        // 24 bits, the highest comes down 24, and the middle two swap by 8.
        return (value & 255u) << 24 | (value & 65280u) << 8 | (value & 16711680u) >> 8 | (value & 4278190080u) >> 24;
    }

    public static short ReverseBytes(short value) {
        return (short)ReverseBytes((ushort)value);
    }

    public static ushort ReverseBytes(ushort value) {
        // Swaps the two bytes; e.g. 0x1234 becomes 0x3412.
        return (ushort)((value & 255) << 8 | (value & 65280) >> 8);
    }

    /// <summary>
    /// Splits text but keeps every delimiter as its own one-character entry, in order; e.g. "a,b"
    /// with ',' gives "a", ",", "b", and ",,a" gives ",", ",", "a". Null or empty text gives an
    /// empty array.
    /// </summary>
    public static string[] SplitWithDelimiters(string text, char[] delimiters) {
        if (!HasContent(text)) {
            return new string[0];
        }

        System.Collections.ArrayList parts = new System.Collections.ArrayList();
        int position = 0;
        while (position < text.Length) {
            int index = text.IndexOfAny(delimiters, position);
            // A delimiter right at the cursor is emitted alone, so adjacent delimiters never
            // produce empty pieces between them.
            if (index == position) {
                parts.Add((object)text.Substring(position, 1));
                position++;
            }
            else {
                // No delimiter remains after the cursor, so the rest of the text becomes the last
                // piece.
                if (0 > index) {
                    parts.Add((object)text.Substring(position));
                    break;
                }

                parts.Add((object)text.Substring(position, index - position));
                parts.Add((object)text.Substring(index, 1));
                position = index + 1;
            }
        }

        // ArrayList.ToArray with typeof(string) builds a string[], so the as-cast yields the typed
        // array.
        return (object)parts.ToArray(typeof(string)) as string[];
    }

    /// <summary>
    /// Same walk as SplitWithDelimiters, but any piece or delimiter that is empty after Trim is
    /// dropped; kept pieces are not trimmed themselves. E.g. "x y" split on ' ' gives "x", "y", and
    /// "a , b" on ',' gives "a ", ",", " b".
    /// </summary>
    public static string[] SplitTrimmedWithDelimiters(string text, char[] delimiters) {
        if (!HasContent(text)) {
            return new string[0];
        }

        System.Collections.ArrayList parts = new System.Collections.ArrayList();
        int position = 0;
        while (position < text.Length) {
            int index = text.IndexOfAny(delimiters, position);
            if (index == position) {
                if (text.Substring(position, 1).Trim().Length > 0) {
                    parts.Add((object)text.Substring(position, 1));
                }

                position++;
            }
            else {
                if (0 > index) {
                    if (text.Substring(position).Trim().Length <= 0) {
                        break;
                    }

                    parts.Add((object)text.Substring(position));
                    break;
                }

                if (text.Substring(position, index - position).Trim().Length > 0) {
                    parts.Add((object)text.Substring(position, index - position));
                }

                if (text.Substring(index, 1).Trim().Length > 0) {
                    parts.Add((object)text.Substring(index, 1));
                }

                position = index + 1;
            }
        }

        return (object)parts.ToArray(typeof(string)) as string[];
    }

    /// <summary>
    /// Writes the four bytes least significant first; e.g. 0x01020304 becomes 04 03 02 01 at
    /// buffer[offset..offset+3]. The buffer must have four bytes of room from offset.
    /// </summary>
    public static void WriteInt32ToBytes(int value, byte[] buffer, int offset) {
        for (int index = 0; index < 4; index++) {
            buffer[offset + index] = (byte)value;
            value >>= 8;
        }
    }

    /// <summary>
    /// Same little-endian byte order as WriteInt32ToBytes, written one byte at a time to the stream
    /// at its current position.
    /// </summary>
    public static void WriteUInt32ToStream(uint value, System.IO.Stream stream) {
        for (int index = 0; index < 4; index++) {
            stream.WriteByte((byte)value);
            value >>= 8;
        }
    }

    /// <summary>
    /// Each char is cast to byte, keeping only its low eight bits, one byte per char; the buffer
    /// must have text.Length bytes from offset.
    /// </summary>
    public static void WriteAsciiToBytes(string text, byte[] buffer, int offset) {
        for (int index = 0; index < text.Length; index++) {
            buffer[offset + index] = (byte)text[index];
        }
    }

    public static void WriteAsciiToStream(string text, System.IO.Stream stream) {
        for (int index = 0; index < text.Length; index++) {
            stream.WriteByte((byte)text[index]);
        }
    }

    public static bool IsOddValue(long value) {
        // Tests the lowest bit, which is set for odd values, negative ones included.
        return !((value & 1L) == 0L);
    }

    /// <summary>
    /// For non-negative values the quotient is bumped when there is a remainder; e.g. 10 and 4 give
    /// 2 remainder 2, so 3. A zero divisor throws DivideByZeroException.
    /// </summary>
    public static int CeilingDivide(long value, int divisor) {
        long quotient = value / divisor;
        if (value % divisor != 0L) {
            quotient++;
        }

        return (int)quotient;
    }

    public static int RoundUpToMultiple(long value, int multiple) {
        // E.g. 10 and 4 give CeilingDivide 3, times 4 is 12; a value already a multiple, such as
        // 8, stays 8.
        return CeilingDivide(value, multiple) * multiple;
    }

    /// <summary>
    /// Moves the stream to the next multiple of alignment; e.g. position 10 with alignment 4 moves
    /// to 12. The stream must be seekable and, when it is shorter, writable.
    /// </summary>
    public static void AlignStreamTo(System.IO.Stream stream, int alignment) {
        int aligned = RoundUpToMultiple(stream.Position, alignment);
        // The length is extended first so the new position lies inside the stream rather than past
        // its end.
        if (stream.Length < aligned) {
            stream.SetLength((long)aligned);
        }

        stream.Position = (long)aligned;
    }

    /// <summary>
    /// Reads ahead and then restores the position, so the caller's cursor does not move; any bytes
    /// that Read does not fill stay zero.
    /// </summary>
    public static byte[] PeekBytes(System.IO.Stream stream, int count) {
        long position = stream.Position;
        byte[] buffer = new byte[count];
        stream.Read(buffer, 0, buffer.Length);
        stream.Position = position;
        return buffer;
    }

    /// <summary>
    /// Copies from the source's current position until Read returns 0, in 4096-byte chunks; neither
    /// stream is rewound afterwards.
    /// </summary>
    public static void CopyStream(System.IO.Stream source, System.IO.Stream destination) {
        if (source == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231350920));
        }

        if (destination == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231350925));
        }

        byte[] buffer = new byte[4096];
        while (true) {
            int read = source.Read(buffer, 0, buffer.Length);
            if (read <= 0) {
                return;
            }

            destination.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// Like CopyStream, but afterwards the source returns to where it started and the destination
    /// is set to 0, so the copy can be read at once; both streams must be seekable.
    /// </summary>
    internal static void CopyStreamAndRewind(System.IO.Stream source, System.IO.Stream destination) {
        long position = source.Position;
        byte[] buffer = new byte[4096];
        while (true) {
            int read = source.Read(buffer, 0, buffer.Length);
            if (read <= 0) {
                break;
            }

            destination.Write(buffer, 0, read);
        }

        destination.Seek(0L, System.IO.SeekOrigin.Begin);
        source.Seek(position, System.IO.SeekOrigin.Begin);
    }

    /// <summary>
    /// An existing MemoryStream is returned as the same instance with its position unchanged; any
    /// other stream is copied from its current position into a new MemoryStream rewound to 0.
    /// </summary>
    public static System.IO.MemoryStream AsMemoryStream(System.IO.Stream stream) {
        if ((object) stream is System.IO.MemoryStream) {
            return (System.IO.MemoryStream) (object) stream;
        }

        System.IO.MemoryStream memory = new System.IO.MemoryStream((int)stream.Length);
        CopyStream(stream, (System.IO.Stream)memory);
        memory.Position = 0L;
        return memory;
    }

    /// <summary>
    /// The array is sized from Length up front and wrapped by the MemoryStream, so the copied bytes
    /// land directly in the returned array. The source is rewound to 0 first and must be seekable.
    /// </summary>
    public static byte[] ReadAllBytes(System.IO.Stream stream) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231350970));
        }

        byte[] bytes = new byte[(int)stream.Length];
        System.IO.MemoryStream memory = new System.IO.MemoryStream(bytes);
        try {
            stream.Position = 0L;
            CopyStream(stream, (System.IO.Stream)memory);
            return bytes;
        }
        finally {
            ((System.IDisposable)memory).Dispose();
        }
    }

    public static void CopyFileToStream(string path, System.IO.Stream destination) {
        // The file stream is disposed by the using block, even if copying throws.
        using (System.IO.Stream source = (System.IO.Stream) System.IO.File.OpenRead(path)) {
            CopyStream(source, destination);
        }
    }

    public static byte[] ReadFileBytes(string path) {
        using (System.IO.Stream stream = (System.IO.Stream) System.IO.File.OpenRead(path)) {
            return ReadAllBytes(stream);
        }
    }

    [ConditionalWrite(true)]
    public static System.IO.Stream OpenResourceStream() {
        return PlatformUtil.OpenEmbeddedResource(StringTable.GetString2(-231350951));
    }

    [ConditionalWrite(true)]
    public static byte[] ReadResourceBytes() {
        // The resource stream is closed as soon as its bytes are read.
        using (System.IO.Stream stream = OpenResourceStream()) {
            return ReadAllBytes(stream);
        }
    }

    /// <summary>
    /// Invalid components, such as February 30, are caught and turned into DateTime.MinValue, so
    /// callers test for that value rather than catching exceptions.
    /// </summary>
    public static System.DateTime TryCreateDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond) {
        try {
            return new System.DateTime(year, month, day, hour, minute, second, millisecond);
        }
        catch (System.Exception) {
            return System.DateTime.MinValue;
        }
    }

    /// <summary>
    /// File time and DateTime both count 100-nanosecond ticks, so the conversion only adds a fixed
    /// offset: file time 0 becomes DateTime ticks 504911232000000000. Negative input throws with
    /// the caller's parameter name.
    /// </summary>
    public static System.DateTime FromWindowsFileTime(long fileTime, string paramName) {
        if (fileTime < 0L) {
            throw new System.ArgumentOutOfRangeException(paramName);
        }

        long ticks = fileTime + 504911232000000000L;
        return new System.DateTime(ticks);
    }

    public static long ToWindowsFileTime(System.DateTime date, string paramName) {
        // Inverse of FromWindowsFileTime; dates whose ticks fall below the offset would give a
        // negative file time and throw instead.
        long fileTime = date.Ticks - 504911232000000000L;
        if (fileTime < 0L) {
            throw new System.ArgumentOutOfRangeException(paramName);
        }

        return fileTime;
    }

    /// <summary>
    /// Lists each public field of the object, as returned by GetFields, between a header and a
    /// footer that both carry the title. Each field's value is passed to the format twice.
    /// </summary>
    public static string DumpFields(object target, string title) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.AppendFormat(StringTable.GetString2(-231350982), (object)title);
        System.Type type = target.GetType();
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields) {
            builder.AppendFormat(StringTable.GetString2(-231351029), (object)field.Name, field.GetValue(target), field.GetValue(target));
        }

        builder.AppendFormat(StringTable.GetString2(-231351021), (object)title);
        return builder.ToString();
    }

    public static bool HasContent(string text) {
        return text != null && text.Length > 0;
    }

    /// <summary>
    /// Keeps the first maxLength - 3 characters and passes them through a string-table format; e.g.
    /// 10 characters with maxLength 6 keep 3. Null text, short text or maxLength under 3 is
    /// returned unchanged.
    /// </summary>
    public static string TruncateWithEllipsis(string text, int maxLength) {
        if (text != null && maxLength >= 3 && text.Length > maxLength) {
            return string.Format(StringTable.GetString2(-231350815), (object)text.Substring(0, maxLength - 3));
        }

        return text;
    }

    public static string NullToEmpty(string text) {
        if (text == null) {
            return string.Empty;
        }

        return text;
    }

    /// <summary>
    /// Null and empty both fail, since HasContent rejects both.
    /// </summary>
    public static void RequireNonEmpty(string value, string paramName) {
        if (!HasContent(value)) {
            throw new System.ArgumentException(StringTable.GetString2(-231350794), paramName);
        }
    }

    public static void RequireNotNull(object value, string paramName) {
        if (value == null) {
            throw new System.ArgumentNullException(paramName);
        }
    }

    public static void RequireInRange(int value, int minimum, int maximum, string paramName) {
        if (value < minimum || value > maximum) {
            throw new System.ArgumentOutOfRangeException(paramName, string.Format(StringTable.GetString2(-231350879), (object)minimum, (object)maximum));
        }
    }

    public static void RequirePositive(int value, string paramName) {
        if (value <= 0) {
            throw new System.ArgumentOutOfRangeException(paramName, StringTable.GetString2(-231350891));
        }
    }

    public static void RequireNonNegative(int value, string paramName) {
        if (value < 0) {
            throw new System.ArgumentOutOfRangeException(paramName, StringTable.GetString2(-231351178));
        }
    }

    /// <summary>
    /// The first character must be a letter and the rest letters, digits or underscores; "a_1"
    /// passes, while "_a" and "1a" throw. Null or empty throws via RequireNonEmpty first.
    /// </summary>
    public static void RequireIdentifier(string value, string paramName) {
        RequireNonEmpty(value, paramName);
        char current = value[0];
        if (!char.IsLetter(current)) {
            throw new System.ArgumentException(StringTable.GetString2(-231351213), paramName);
        }

        for (int index = 1; index < value.Length; index++) {
            current = value[index];
            if (!char.IsLetterOrDigit(current) && '_' != current) {
                throw new System.ArgumentException(StringTable.GetString2(-231351213), paramName);
            }
        }
    }

    /// <summary>
    /// Out-of-range input is replaced by the given belowValue or aboveValue rather than by the
    /// bounds, unless throwOnOutOfRange is set. E.g. value 5, range 0–3, aboveValue 3 gives 3. NaN
    /// fails both comparisons and is returned unchanged.
    /// </summary>
    public static double ClampDouble(double value, double minimum, double belowValue, double maximum, double aboveValue, bool throwOnOutOfRange, string paramName) {
        double result;
        if (value < minimum) {
            if (throwOnOutOfRange) {
                throw new System.ArgumentOutOfRangeException(paramName);
            }

            result = belowValue;
        }
        else if (value > maximum) {
            if (throwOnOutOfRange) {
                throw new System.ArgumentOutOfRangeException(paramName);
            }

            result = aboveValue;
        }
        else {
            result = value;
        }

        return result;
    }

    public static int RoundToInt32(double value) {
        // Math.Round without a mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        return (int)System.Math.Round(value);
    }

    public static int TruncateToInt32(double value) {
        // Casting drops the fraction toward zero, so -2.7 gives -2.
        long truncated = (long)value;
        return (int)truncated;
    }

    /// <summary>
    /// Any char above 127 ends the scan with false; empty text gives true.
    /// </summary>
    public static bool IsAsciiString(string text) {
        for (int index = 0; index < text.Length; index++) {
            if (text[index] > 127) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True only for codes 128 through 255.
    /// </summary>
    public static bool IsHighLatin1Char(char value) {
        return value > 127 && value < 256;
    }

    /// <summary>
    /// With ignoreCase both strings are uppercased with the current culture before searching; an
    /// empty search string is found at index 0 and so returns true.
    /// </summary>
    public static bool ContainsText(string text, string search, bool ignoreCase) {
        if (ignoreCase) {
            text = text.ToUpper();
            search = search.ToUpper();
        }

        return text.IndexOf(search) >= 0;
    }

    /// <summary>
    /// Only the space character counts as blank, so a tab makes this false; empty text gives true.
    /// </summary>
    public static bool IsBlank(string text) {
        for (int length = text.Length, index = 0; index < length; index++) {
            if (text[index] != ' ') {
                return false;
            }
        }

        return true;
    }

    public static bool HasNonWhitespaceFrom(string text, int start) {
        return AnyCharMatches(text, start, true);
    }

    public static bool HasWhitespace(string text) {
        return HasWhitespaceFrom(text, 0);
    }

    public static bool HasWhitespaceFrom(string text, int start) {
        return AnyCharMatches(text, start, false);
    }

    /// <summary>
    /// The XOR flips the test: with nonWhitespace true it returns on the first non-whitespace char,
    /// with false on the first whitespace char. A start at or past the end returns false.
    /// </summary>
    private static bool AnyCharMatches(string text, int start, bool nonWhitespace) {
        for (int index = start; index < text.Length; index++) {
            if (nonWhitespace ^ char.IsWhiteSpace(text[index])) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compacts the input in place, moving non-empty entries to the front, so the caller's array is
    /// overwritten; a trimmed copy of that front part is returned. E.g. {"a", "", null, "b"} gives
    /// {"a", "b"}.
    /// </summary>
    public static string[] RemoveEmptyStrings(string[] items) {
        int count = 0;
        int i;
        for (i = 0; i < items.Length; i++) {
            if (HasContent(items[i])) {
                items[count++] = items[i];
            }
        }

        string[] result = new string[count];
        for (int index = 0; index < result.Length; index++) {
            result[index] = items[index];
        }

        return result;
    }

    /// <summary>
    /// Letters are offset from 'A' or 'a' and raised by 10, digits from '0'; e.g. 'F' gives 15, 'c'
    /// gives 12, '7' gives 7.
    /// </summary>
    public static int HexDigitValue(char digit) {
        if (digit > '9') {
            return (digit <= 'F' ? digit - 65 : digit - 97) + 10;
        }

        return digit - 48;
    }

    /// <summary>
    /// Accepts '0'–'9', 'A'–'F' and 'a'–'f'.
    /// </summary>
    public static bool IsHexDigit(char value) {
        if (value < '0' || value > '9') {
            if (value < 'A' || value > 'F') {
                return value >= 'a' && !(value > 'f');
            }
        }

        return true;
    }

    /// <summary>
    /// An empty string passes, since no character fails the test.
    /// </summary>
    public static bool AllDecimalDigits(string text) {
        foreach (char current in text) {
            if (!IsDecimalDigit(current)) {
                return false;
            }
        }

        return true;
    }

    public static bool AllHexDigits(string text) {
        foreach (char current in text) {
            if (!IsHexDigit(current)) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// With reverse set, the walk starts at the last byte of the range and steps down; e.g. {0x12,
    /// 0xAB} gives "12AB" forward and "AB12" reversed. Each byte adds two uppercase characters.
    /// </summary>
    public static string BytesToHexString(byte[] bytes, int offset, int count, bool reverse) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(count * 2);
        int step = reverse ? -1 : 1;
        if (reverse) {
            offset += (count - 1);
        }

        for (int index = 0; index < count; index++) {
            builder.Append(ByteToHexChars(bytes[offset]));
            offset += step;
        }

        return builder.ToString();
    }

    public static char[] ByteToHexChars(byte value) {
        char[] chars = new char[2];
        // The high nibble is shifted down to index the first digit and the low nibble gives the
        // second; e.g. 0xAB gives 'A', 'B'.
        chars[0] = HexChars[(value >> 4) & 15];
        chars[1] = HexChars[value & 15];
        return chars;
    }

    public static string BytesToHexString(byte[] bytes) {
        return BytesToHexString(bytes, 0, bytes.Length, false);
    }

    public static bool EqualsByTextRule(string first, string second) {
        return StringHelper.EqualsIgnoreCase(first, second);
    }

    /// <summary>
    /// Also matches when one size is the other with width and height swapped, so 10x20 and 20x10
    /// count as equal within the tolerance.
    /// </summary>
    public static bool SizesApproxEqual(System.Drawing.SizeF first, System.Drawing.SizeF second, double tolerance) {
        if (System.Math.Abs(first.Width - second.Width) <= tolerance && System.Math.Abs(first.Height - second.Height) <= tolerance) {
            return true;
        }

        if (System.Math.Abs(first.Width - second.Height) <= tolerance && System.Math.Abs(first.Height - second.Width) <= tolerance) {
            return true;
        }

        return false;
    }

    public static bool[] ByteToBits(byte value) {
        bool[] bits = new bool[8];
        for (int index = 0; index < bits.Length; index++) {
            // Index 0 holds the least significant bit; e.g. 0x05 sets indexes 0 and 2.
            bits[index] = (value & (1 << index)) != 0;
        }

        return bits;
    }

    public static bool IsFiniteNumber(double value) {
        // Besides NaN and infinities, the two extreme double values are also treated as not
        // finite.
        return value != double.MaxValue && value != double.MinValue && !double.IsNaN(value) && !double.IsInfinity(value);
    }

    public static double ParseInvariantDouble(string text) {
        return double.Parse(text, (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Text is parsed only after IsNumericString accepts it, then trimmed, and a comma is turned
    /// into a period when the current culture's decimal separator is a comma; e.g. "1,5" there
    /// becomes 1.5. Failure, thrown or not, gives NaN and false.
    /// </summary>
    public static bool TryParseDouble(string text, out double result) {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        // These styles leave out thousands separators and whitespace, which is why the text is
        // trimmed before parsing.
        System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent;
        try {
            if (IsNumericString(text)) {
                string normalized = text.Trim();
                if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] == ',') {
                    normalized = normalized.Replace(',', '.');
                }

                result = double.Parse(normalized, styles, (System.IFormatProvider) culture);
                return true;
            }

            result = double.NaN;
            return false;
        }
        catch (System.Exception) {
            result = double.NaN;
            return false;
        }
    }

    /// <summary>
    /// Checks text against the current culture's separators: an optional sign at the start, at most
    /// one decimal separator or '.', at most one exponent, group separators only before any decimal
    /// separator, and at least one digit overall.
    /// </summary>
    public static bool IsNumericString(string text) {
        if (text == null || text == string.Empty) {
            return false;
        }

        text = text.Trim();
        if (text.Length == 0) {
            return false;
        }

        int position;
        int separatorCount = 0;
        int groupIndex;
        int exponentCount = 0;
        char current;
        bool sawDigit = false;
        char decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
        for (position = 0; position < text.Length; position++) {
            if (text[position] < '0' || text[position] > '9') {
                // A decimal separator is allowed once and never as the whole text, so "." alone
                // fails.
                if (text[position] == decimalSeparator || text[position] == '.') {
                    separatorCount++;
                    if (separatorCount <= 1 && text.Length != 1) {
                        continue;
                    }

                    return false;
                }

                current = text[position];
                switch (current) {
                    case '+':
                    case '-': {
                        // A sign is accepted only as the first character and not on its own.
                        if (position == 0 && text.Length != 1) {
                            continue;
                        }

                        return false;
                    }

                    case 'E':
                    case 'e': {
                        // An exponent needs a digit or a signed digit after it and cannot start
                        // the text; e.g. "1e5" and "1E-5" pass, "e5" and "1e" fail.
                        if (text.Length == 1 || position == 0 || position + 1 >= text.Length) {
                            return false;
                        }

                        char next = text[position + 1];
                        if (next == '+' || next == '-') {
                            if (position + 2 >= text.Length) {
                                return false;
                            }

                            if (!char.IsDigit(text[position + 2])) {
                                return false;
                            }
                        }
                        else if (next < '0' || next > '9') {
                            return false;
                        }

                        exponentCount++;
                        if (exponentCount > 1) {
                            return false;
                        }

                        // The character after the exponent mark is skipped here, since it was
                        // checked above.
                        position++;
                        continue;
                    }

                    case ',':
                    default: {
                        if (separatorCount != 0) {
                            return false;
                        }

                        // A group separator must come before any decimal separator and be followed
                        // by exactly three digits, which are then skipped; e.g. "1,234" passes
                        // where ',' is the group separator.
                        if (text[position] == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0]) {
                            if (position + 3 >= text.Length) {
                                return false;
                            }

                            for (groupIndex = 0; groupIndex < 3; groupIndex++) {
                                if (!char.IsDigit(text[position + 1 + groupIndex])) {
                                    return false;
                                }
                            }

                            position += 3;
                            continue;
                        }

                        return false;
                    }
                }
            }

            sawDigit = true;
        }

        return sawDigit;
    }

    public static string NormalizePathSeparators(string path) {
        // Backslashes become the platform's directory separator, so on platforms that already use
        // a backslash this returns the same text.
        return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
    }

    public static System.Drawing.PointF[] RectangleCorners(System.Drawing.RectangleF rectangle) {
        // Corners run top-left, top-right, bottom-right, bottom-left, which is clockwise when y
        // grows downward.
        System.Drawing.PointF[] corners = new System.Drawing.PointF[4];
        corners[0] = new System.Drawing.PointF(rectangle.Left, rectangle.Top);
        corners[1] = new System.Drawing.PointF(rectangle.Right, rectangle.Top);
        corners[2] = new System.Drawing.PointF(rectangle.Right, rectangle.Bottom);
        corners[3] = new System.Drawing.PointF(rectangle.Left, rectangle.Bottom);
        return corners;
    }

    public static bool IsDecimalDigit(char value) {
        return value >= '0' && !(value > '9');
    }

    /// <summary>
    /// Guid.ToByteArray stores the first three groups least significant byte first; reversing them
    /// gives the byte order of the text form. E.g. 00112233-4455-6677-... gives 00 11 22 33 44 55
    /// 66 77 followed by the last eight bytes unchanged.
    /// </summary>
    public static byte[] GuidToMixedEndianBytes(System.Guid guid) {
        byte[] bytes = guid.ToByteArray();
        System.Array.Reverse((System.Array) bytes, 0, 4);
        System.Array.Reverse((System.Array) bytes, 4, 2);
        System.Array.Reverse((System.Array) bytes, 6, 2);
        return bytes;
    }

    /// <summary>
    /// Requires 36 characters split by '-' into exactly five groups, each made only of ASCII
    /// letters or digits; group lengths are not checked one by one.
    /// </summary>
    public static bool IsGuidFormat(string text) {
        if (string.IsNullOrEmpty(text) || text.Length != 36) {
            return false;
        }

        string[] groups = text.Split(new char[]{'-'});
        if (groups.Length != 5) {
            return false;
        }

        for (int groupIndex = 0; groupIndex < groups.Length; groupIndex++) {
            for (int charIndex = 0; charIndex < groups[groupIndex].Length; charIndex++) {
                char current = groups[groupIndex][charIndex];
                if (current < '0' || current > '9') {
                    if (current < 'A' || current > 'Z') {
                        if (current < 'a' || current > 'z') {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    public static string ByteToInvariantString(byte value) {
        return value.ToString((System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Int64ToInvariantString(long value) {
        return value.ToString((System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Int32ToInvariantString(int value) {
        return value.ToString((System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string DoubleToInvariantString(double value) {
        return value.ToString((System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Digits 0 through 10 each pick a format string from the string table; larger counts append
    /// that many '#' characters to the digits-0 format. All output uses the invariant culture. A
    /// negative count makes new string throw.
    /// </summary>
    public static string FormatDoubleDigits(double value, int digits) {
        switch (digits) {
            case 0: {
                return value.ToString(StringTable.GetString2(-231351044), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 1: {
                return value.ToString(StringTable.GetString2(-231351051), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 2: {
                return value.ToString(StringTable.GetString2(-231351089), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 3: {
                return value.ToString(StringTable.GetString2(-231351102), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 4: {
                return value.ToString(StringTable.GetString2(-231351082), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 5: {
                return value.ToString(StringTable.GetString2(-231351125), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 6: {
                return value.ToString(StringTable.GetString2(-231351111), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 7: {
                return value.ToString(StringTable.GetString2(-231351160), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 8: {
                return value.ToString(StringTable.GetString2(-231351144), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 9: {
                return value.ToString(StringTable.GetString2(-231460594), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            case 10: {
                return value.ToString(StringTable.GetString2(-231351447), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }

            default: {
                return value.ToString(StringTable.GetString2(-231351044) + new string('#', digits), (System.IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    internal static string LoadPrimaryText() {
        return StringTable.GetString2(-231421708);
    }

    internal static string LoadSecondaryText() {
        return StringTable.GetString2(-231351436);
    }

    public static bool CanReadBytes(System.IO.BinaryReader reader, int count) {
        // Compares the request with the bytes left after the current position; the base stream
        // must support Length and Position.
        return count <= reader.BaseStream.Length - reader.BaseStream.Position;
    }

    /// <summary>
    /// Returns the same shared zero-length array on every call instead of allocating a new one.
    /// </summary>
    public static byte[] GetEmptyBytes() {
        return EmptyBytes;
    }
}
