/*
 * Scans an in-memory byte buffer of object-structured text for keywords, for "number generation"
 * pairs read backwards, and for the end of each object's body. SkipToNextObject finds the next
 * "obj" keyword that follows whitespace and reads the pair before it. FindStreamEnd then locates
 * the following "endobj". When the object's dictionary has a /Filter entry, it jumps over the
 * stream data using /Length. Otherwise it scans for "endstream" and skips parenthesised strings. A
 * /Length given as an "n g R" reference is resolved through the shared objectOffsets map, whose
 * absolute offsets become buffer indices by subtracting baseOffset.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class ContentStreamReader
{
    /// <summary>
    /// Every search and parse in this class indexes this array directly.
    /// </summary>
    protected byte[] contentBytes;
    /// <summary>
    /// Exclusive upper bound for most forward scans; the public constructor sets it to the array
    /// length.
    /// </summary>
    protected int contentLength;
    /// <summary>
    /// Absolute offset of contentBytes[0], which TryGetLengthFromObject subtracts from map offsets.
    /// The shown constructors never set it, so it is 0 unless a caller assigns it.
    /// </summary>
    public long baseOffset;
    /// <summary>
    /// Exclusive bound on the buffer indices that TryGetLengthFromObject accepts for a resolved
    /// object range.
    /// </summary>
    protected long limitOffset;
    protected long totalLength;
    /// <summary>
    /// Maps an object reference to a pair of absolute offsets. TryGetLengthFromObject reads First
    /// as the start of the object's bytes and Second as their end.
    /// </summary>
    protected readonly Dictionary<ObjectReference, Pair5<long>> objectOffsets;

    /// <summary>
    /// Stores only the offset map and leaves the buffer fields unset.
    /// </summary>
    protected ContentStreamReader(Dictionary<ObjectReference, Pair5<long>> offsets)
    {
        objectOffsets = offsets;
    }

    /// <summary>
    /// Keeps a reference to the caller's array rather than a copy, and makes the whole array
    /// searchable.
    /// </summary>
    public ContentStreamReader(byte[] content, Dictionary<ObjectReference, Pair5<long>> offsets)
        : this(offsets)
    {
        contentBytes = content;
        contentLength = content.Length;
        totalLength = content.Length;
        limitOffset = content.Length;
    }

    public byte this[int index]
    {
        get { return contentBytes[index]; }
    }

    /// <summary>
    /// Returns the first index where the keyword's byte pattern occurs, or -1. Candidate starts run
    /// from start up to, but not including, end minus the pattern length. Each candidate is
    /// rejected on its first byte before the rest of the pattern is compared.
    /// </summary>
    public int IndexOfSequence(int start, int end, Keyword keyword)
    {
        byte[] pattern = CodeTables3.GetTable(keyword);
        byte first = pattern[0];
        for (int limit = end - pattern.Length; start < limit; start++)
        {
            if (contentBytes[start] != first)
                continue;

            bool matched = true;
            for (int i = 1; i < pattern.Length; i++)
            {
                if (contentBytes[start + i] != pattern[i])
                {
                    matched = false;
                    break;
                }
            }
            if (matched)
                return start;
        }
        return -1;
    }

    /// <summary>
    /// Searches backwards from contentLength - 1 - pattern length down to 0 and returns the highest
    /// matching start, or -1.
    /// </summary>
    public int LastIndexOfSequence(Keyword keyword)
    {
        byte[] pattern = CodeTables3.GetTable(keyword);
        for (int position = contentLength - 1 - pattern.Length; position > -1; position--)
        {
            bool matched = true;
            for (int i = 0; i < pattern.Length; i++)
            {
                if (contentBytes[position + i] != pattern[i])
                {
                    matched = false;
                    break;
                }
            }
            if (matched)
                return position;
        }
        return -1;
    }

    /// <summary>
    /// Finds the next "obj" with a delimiter byte on both sides and returns the index of its 'o'.
    /// The scan starts two bytes in so that the look-back to 'o' and 'b' stays inside the range
    /// being checked. For example, in "12 0 obj\n" scanned from 0, the 'j' is at 7, and the method
    /// returns 5 when bytes 4 and 8 count as delimiters.
    /// </summary>
    public int FindObjKeyword(int position)
    {
        position += 2;
        for (; position < contentLength; position++)
        {
            if (contentBytes[position] == 'j'
                && contentBytes[position - 1] == 'b'
                && contentBytes[position - 2] == 'o'
                && position - 3 > -1
                && position + 1 < contentLength
                && ByteTextHelpers.IsDelimiter(contentBytes[position + 1])
                && ByteTextHelpers.IsDelimiter(contentBytes[position - 3]))
            {
                return position - 2;
            }
        }
        return -1;
    }

    /// <summary>
    /// Works like FindObjKeyword but for "endobj": it starts five bytes in, needs delimiters at
    /// position-6 and position+1, and returns the index of the 'e'.
    /// </summary>
    public int FindEndObjKeyword(int position)
    {
        position += 5;
        for (; position < contentLength; position++)
        {
            if (contentBytes[position] == 'j'
                && contentBytes[position - 1] == 'b'
                && contentBytes[position - 3] == 'd'
                && contentBytes[position - 4] == 'n'
                && contentBytes[position - 2] == 'o'
                && contentBytes[position - 5] == 'e'
                && position - 6 > -1
                && position + 1 < contentLength
                && ByteTextHelpers.IsDelimiter(contentBytes[position + 1])
                && ByteTextHelpers.IsDelimiter(contentBytes[position - 6]))
            {
                return position - 5;
            }
        }
        return -1;
    }

    public bool IsCommentStart(int position)
    {
        return false;
    }

    /// <summary>
    /// Parses "number generation" right to left, ending at position. Trailing spaces are skipped
    /// first, and exactly one space must separate the two numbers. For example, "7 12 0" with
    /// position on the last '0' gives generation 0, then number 12; reading stops at the space
    /// before 7. It returns false, with Empty, when either digit run or the separating space is
    /// missing.
    /// </summary>
    public bool TryReadObjectReference(int position, out ObjectReference reference)
    {
        while (contentBytes[position] == ' ')
            position--;

        if (!ByteTextHelpers.IsAsciiDigit(contentBytes[position]))
        {
            reference = ObjectReference.Empty;
            return false;
        }

        int generation = 0;
        int multiplier = 1;
        // Digits arrive right to left, so the multiplier grows by ten each step: "34" is read as
        // 4*1 + 3*10.
        for (; ByteTextHelpers.IsAsciiDigit(contentBytes[position]); position--)
        {
            generation += (contentBytes[position] - '0') * multiplier;
            multiplier *= 10;
        }

        // Only a literal space is accepted here, so a tab or newline between the numbers makes
        // this fast path fail.
        if (contentBytes[position] != ' ')
        {
            reference = ObjectReference.Empty;
            return false;
        }

        position--;
        if (!ByteTextHelpers.IsAsciiDigit(contentBytes[position]))
        {
            reference = ObjectReference.Empty;
            return false;
        }

        int number = 0;
        multiplier = 1;
        // The position > -1 guard lets an object number that starts at buffer index 0 be read.
        for (; position > -1 && ByteTextHelpers.IsAsciiDigit(contentBytes[position]); position--)
        {
            number += (contentBytes[position] - '0') * multiplier;
            multiplier *= 10;
        }

        reference = IsCommentStart(position) ? ObjectReference.Empty : new ObjectReference(number, generation);
        return true;
    }

    /// <summary>
    /// Tries the single-space parse first. On failure it repeats the backwards parse, allowing any
    /// whitespace before and between the numbers and stepping over comment lines through
    /// FindCommentMarker. Failure is reported only by setting reference to Empty.
    /// </summary>
    public void ReadObjectReferenceBackwards(int position, out ObjectReference reference)
    {
        if (TryReadObjectReference(position, out reference))
            return;

        int offset = position;
        while (ByteTextHelpers.IsWhitespace(contentBytes[offset]))
            offset--;

        // Each comment found is skipped back to its marker, and the whitespace before it is then
        // passed over too.
        while (IsCommentStart(offset))
        {
            offset = FindCommentMarker(offset);
            do
            {
                offset--;
            }
            while (ByteTextHelpers.IsWhitespace(contentBytes[offset]));
        }

        if (!ByteTextHelpers.IsAsciiDigit(contentBytes[offset]))
        {
            reference = ObjectReference.Empty;
            return;
        }

        int generation = 0;
        int multiplier = 1;
        for (; ByteTextHelpers.IsAsciiDigit(contentBytes[offset]); offset--)
        {
            generation += (contentBytes[offset] - '0') * multiplier;
            multiplier *= 10;
        }

        while (ByteTextHelpers.IsWhitespace(contentBytes[offset]))
            offset--;

        while (IsCommentStart(offset))
        {
            offset = FindCommentMarker(offset);
            do
            {
                offset--;
            }
            while (ByteTextHelpers.IsWhitespace(contentBytes[offset]));
        }

        if (!ByteTextHelpers.IsAsciiDigit(contentBytes[offset]))
        {
            reference = ObjectReference.Empty;
            return;
        }

        int number = 0;
        multiplier = 1;
        for (; offset > -1 && ByteTextHelpers.IsAsciiDigit(contentBytes[offset]); offset--)
        {
            number += (contentBytes[offset] - '0') * multiplier;
            multiplier *= 10;
        }

        reference = new ObjectReference(number, generation);
    }

    /// <summary>
    /// Copies the bytes in [start, end) and decodes them as ASCII, which turns bytes above 127 into
    /// '?'. If end is below start the count is negative, and allocating the array throws
    /// OverflowException.
    /// </summary>
    public string GetAsciiString(int start, int end)
    {
        int count = end - start;
        byte[] buffer = new byte[count];
        int source = start;
        for (int i = 0; i < count; i++)
        {
            buffer[i] = contentBytes[source];
            source++;
        }
        return Encoding.ASCII.GetString(buffer);
    }

    /// <summary>
    /// Skips whitespace, then returns the bytes up to the next delimiter or the end of the buffer,
    /// or an empty string if only whitespace remains. The do-while advances before it tests, so the
    /// first non-whitespace byte is always included even when it is itself a delimiter.
    /// </summary>
    public string ReadTokenString(int position)
    {
        while (position < contentLength && ByteTextHelpers.IsWhitespace(contentBytes[position]))
            position++;

        if (position >= contentLength)
            return string.Empty;

        int start = position;
        do
        {
            position++;
        }
        while (position < contentLength && !ByteTextHelpers.IsDelimiter(contentBytes[position]));

        return GetAsciiString(start, position);
    }

    /// <summary>
    /// Returns the index of the next "obj" at or after position that directly follows whitespace
    /// and has a readable "number generation" pair before it; reference receives that pair. A
    /// candidate that fails either check is stepped over by Table0Length bytes and the search
    /// resumes. When nothing qualifies, the method returns -1 and sets reference to Empty.
    /// </summary>
    public int SkipToNextObject(int position, out ObjectReference reference)
    {
        int offset = position;
        while (true)
        {
            while (offset < contentBytes.Length)
            {
                offset = FindObjKeyword(offset);
                if (offset == -1)
                {
                    reference = ObjectReference.Empty;
                    return -1;
                }
                if (ByteTextHelpers.IsWhitespace(contentBytes[offset - 1]))
                    break;
                offset += CodeTables3.Table0Length;
            }

            // offset - 1 is the whitespace byte, which the backward reader skips before reading
            // the generation.
            ReadObjectReferenceBackwards(offset - 1, out reference);
            if (reference.first == ObjectReference.Empty.first && reference.second == ObjectReference.Empty.second)
            {
                // The search resumes only if bytes remain after stepping past this candidate;
                // otherwise it gives up.
                if (offset + CodeTables3.Table0Length < contentBytes.Length)
                {
                    offset += CodeTables3.Table0Length;
                    continue;
                }
                reference = ObjectReference.Empty;
                return -1;
            }
            break;
        }

        if (IsCommentStart(offset))
        {
            do
            {
                offset++;
            }
            while (contentBytes[offset] != '\n');

            offset = SkipToNextObject(offset, out reference);
            if (offset == -1)
            {
                reference = ObjectReference.Empty;
                return -1;
            }
        }
        return offset;
    }

    /// <summary>
    /// Parses "number generation R" forwards. It first skips every non-digit byte, so a prefix such
    /// as spaces is passed over. end receives the index where parsing stopped, which is the 'R' on
    /// success. " 15 0 R" yields (15, 0). " 120&gt;&gt;" fails because no second digit run follows
    /// 120.
    /// </summary>
    public bool TryParseReference(int position, out ObjectReference reference, out int end)
    {
        int offset = position;
        while (offset < contentLength && !ByteTextHelpers.IsAsciiDigit(contentBytes[offset]))
            offset++;

        int number = 0;
        for (; offset < contentLength && ByteTextHelpers.IsAsciiDigit(contentBytes[offset]); offset++)
        {
            number *= 10;
            number += contentBytes[offset] - '0';
        }

        while (offset < contentLength && ByteTextHelpers.IsWhitespace(contentBytes[offset]))
            offset++;

        if (offset >= contentLength || !ByteTextHelpers.IsAsciiDigit(contentBytes[offset]))
        {
            reference = ObjectReference.Empty;
            end = offset;
            return false;
        }

        int generation = 0;
        for (; offset < contentLength && ByteTextHelpers.IsAsciiDigit(contentBytes[offset]); offset++)
        {
            generation *= 10;
            generation += contentBytes[offset] - '0';
        }

        while (offset < contentLength && ByteTextHelpers.IsWhitespace(contentBytes[offset]))
            offset++;

        if (offset >= contentLength || contentBytes[offset] != 'R')
        {
            reference = ObjectReference.Empty;
            end = offset;
            return false;
        }

        reference = new ObjectReference(number, generation);
        end = offset;
        return true;
    }

    /// <summary>
    /// Returns the index of the "endobj" that closes the object, or -1. ReadStreamDictionary begins
    /// one byte after position. When it returns false, offset is left wherever that dictionary scan
    /// stopped.
    /// </summary>
    public int FindStreamEnd(int position)
    {
        int offset = position;
        string filter;
        int length;
        if (ReadStreamDictionary(ref offset, out filter, out length))
        {
            // The /Length count is measured from the index where the stream keyword match begins.
            offset = IndexOfSequence(offset, contentBytes.Length, Keyword.Stream);
            if (offset < 0)
                return -1;
            // Rejects a negative length or one that would run past the buffer before jumping
            // ahead.
            if (length < 0 || length > contentLength - offset)
                return -1;
            offset += length;
            return FindEndObjKeyword(offset);
        }

        while (offset < contentLength && ByteTextHelpers.IsWhitespace(contentBytes[offset]))
            offset++;

        // Reached with no /Filter found. If the literal "stream" follows, the code scans for
        // "endstream" rather than trusting /Length.
        if (offset + 5 < contentLength
            && contentBytes[offset] == 's'
            && contentBytes[offset + 1] == 't'
            && contentBytes[offset + 2] == 'r'
            && contentBytes[offset + 3] == 'e'
            && contentBytes[offset + 4] == 'a'
            && contentBytes[offset + 5] == 'm')
        {
            offset += CodeTables3.Table6Length;
            for (; offset < contentBytes.Length; offset++)
            {
                if (offset + 8 < contentLength
                    && contentBytes[offset] == 'e'
                    && contentBytes[offset + 1] == 'n'
                    && contentBytes[offset + 2] == 'd'
                    && contentBytes[offset + 3] == 's'
                    && contentBytes[offset + 4] == 't'
                    && contentBytes[offset + 5] == 'r'
                    && contentBytes[offset + 6] == 'e'
                    && contentBytes[offset + 7] == 'a'
                    && contentBytes[offset + 8] == 'm')
                {
                    return FindEndObjKeyword(offset + CodeTables3.Table8Length);
                }

                // An unescaped '(' opens a string, which is scanned to its matching ')' with a
                // depth count, so an "endstream" inside a string is not matched. For "(a(b)c)" the
                // depth goes 1, 2, 1, 0. After the break, the outer loop's increment moves past
                // the closing ')'.
                if (contentBytes[offset] == '(' && contentBytes[offset - 1] != '\\')
                {
                    int depth = 1;
                    offset++;
                    for (; offset < contentLength; offset++)
                    {
                        if (contentBytes[offset] == '(' && contentBytes[offset - 1] != '\\')
                        {
                            depth++;
                        }
                        else if (contentBytes[offset] == ')' && contentBytes[offset - 1] != '\\')
                        {
                            depth--;
                            if (depth == 0)
                                break;
                        }
                    }
                }
            }
            // "stream" was present but no "endstream" followed it.
            return -1;
        }

        offset = FindEndObjKeyword(offset);
        if (offset == -1)
            return -1;

        if (IsCommentStart(offset))
        {
            do
            {
                offset++;
            }
            while (contentBytes[offset] != '\n');

            offset = FindEndObjKeyword(offset);
            if (offset == -1)
                return -1;
        }
        return offset;
    }

    /// <summary>
    /// Walks back to the previous '\n', then forward to the first '%' on that line, stopping at
    /// position if there is none, and returns that index.
    /// </summary>
    private int FindCommentMarker(int position)
    {
        int offset = position;
        do
        {
            offset--;
        }
        while (contentBytes[offset] != '\n');

        do
        {
            offset++;
        }
        while (contentBytes[offset] != '%' && offset < position);

        return offset;
    }

    /// <summary>
    /// Reads the "&lt;&lt;...&gt;&gt;" dictionary that begins after any whitespace following
    /// position, tracking nesting depth. Every /Filter, at any depth, overwrites filter with the
    /// token after it. /Length takes either a resolved reference or a direct integer. Returns true
    /// only when a non-empty filter was seen; after a full scan, position sits just past the
    /// closing "&gt;&gt;".
    /// </summary>
    private bool ReadStreamDictionary(ref int position, out string filter, out int length)
    {
        filter = string.Empty;
        length = 0;

        do
        {
            position++;
        }
        while (position < contentLength && ByteTextHelpers.IsWhitespace(contentBytes[position]));

        // There is no dictionary here, so the method returns false with position on the first
        // non-whitespace byte.
        if (position + 1 >= contentLength || contentBytes[position] != '<' || contentBytes[position + 1] != '<')
            return !string.IsNullOrEmpty(filter);

        int depth = 1;
        position += 2;
        while (position < contentBytes.Length)
        {
            if (position + 1 < contentLength && contentBytes[position] == '<' && contentBytes[position + 1] == '<')
            {
                depth++;
                // The explicit increment plus the loop's increment consume both bytes of the
                // two-byte marker.
                position++;
            }
            else if (position + 1 < contentLength && contentBytes[position] == '>' && contentBytes[position + 1] == '>')
            {
                depth--;
                if (depth == 0)
                {
                    position += 2;
                    break;
                }
                position++;
            }
            else if (contentBytes[position] == '/')
            {
                if (position + 6 < contentLength
                    && contentBytes[position + 1] == 'F'
                    && contentBytes[position + 2] == 'i'
                    && contentBytes[position + 3] == 'l'
                    && contentBytes[position + 4] == 't'
                    && contentBytes[position + 5] == 'e'
                    && contentBytes[position + 6] == 'r')
                {
                    position += 7;
                    filter = ReadTokenString(position);
                }
                else if (position + 6 < contentLength
                    && contentBytes[position + 1] == 'L'
                    && contentBytes[position + 2] == 'e'
                    && contentBytes[position + 3] == 'n'
                    && contentBytes[position + 4] == 'g'
                    && contentBytes[position + 5] == 't'
                    && contentBytes[position + 6] == 'h'
                    && (position + 7 >= contentLength || ByteTextHelpers.IsDelimiter(contentBytes[position + 7])))
                {
                    position += 7;
                    ObjectReference lengthReference;
                    int referenceEnd;
                    // An "n g R" value is looked up in objectOffsets. An unknown reference, or an
                    // object without a leading integer, ends the whole scan with false.
                    if (TryParseReference(position, out lengthReference, out referenceEnd))
                    {
                        if (!objectOffsets.ContainsKey(lengthReference))
                            return false;
                        if (!TryGetLengthFromObject(objectOffsets[lengthReference], out length))
                            return false;
                    }
                    else
                    {
                        string token = ReadTokenString(position);
                        // Convert.ToInt32 throws FormatException for a token that is not an
                        // integer, including an empty one.
                        length = Convert.ToInt32(token);
                    }
                }
            }
            position++;
        }
        return !string.IsNullOrEmpty(filter);
    }

    /// <summary>
    /// Turns an absolute range into buffer indices and reads the first run of digits after leading
    /// whitespace. For example, with range (1000, 1010) and baseOffset 900, the bytes between 100
    /// and 110 are examined; " 42 " gives 42. It returns false when the range falls outside
    /// limitOffset or no digit follows the whitespace.
    /// </summary>
    protected bool TryGetLengthFromObject(Pair5<long> range, out int length)
    {
        int start = (int)(range.First - baseOffset);
        int end = (int)(range.Second - baseOffset);
        if (start < 0 || start >= limitOffset || end > limitOffset)
        {
            length = 0;
            return false;
        }

        byte[] slice = ByteTextHelpers.CopySlice(contentBytes, start, end);
        int index = 0;
        while (index < slice.Length && ByteTextHelpers.IsWhitespace(slice[index]))
            index++;

        if (index < slice.Length && ByteTextHelpers.IsAsciiDigit(slice[index]))
        {
            int digitsStart = index;
            do
            {
                index++;
            }
            while (index < slice.Length && ByteTextHelpers.IsAsciiDigit(slice[index]));

            length = Convert.ToInt32(ByteTextHelpers.DecodeAscii(slice, digitsStart, index));
            return true;
        }

        length = 0;
        return false;
    }
}
