/*
 * Writes and reads PDF object syntax on byte streams. Each writer records the stream position,
 * emits the token, reports the finished token's PdfObjectType to the stream's reader, and returns
 * the start position. Containers (arrays, dictionaries, indirect objects, stream bodies) are
 * opened by a method that pushes a state from PdfObjectFactory onto the reader and closed by a
 * partner that pops it in a finally block, so the reader's state stack stays balanced even when
 * writing throws. The reading methods follow the same push-then-pop pairing around container
 * bodies and use GetScale as the shared number parser. Private helpers do the name, string, octal
 * and hex encoding and decoding.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Implements "Object syntax" I/O operations for PDF.
/// </summary>
internal sealed partial class ObjectCodec : IDocumentOperations
{
    /// <summary>
    /// Shared instance, so callers need not construct the codec.
    /// </summary>
    internal static readonly ObjectCodec Instance = new ObjectCodec();

    /// <summary>
    /// Writes one of two fixed table strings depending on value, then marks a Boolean token as
    /// complete; the returned position is where the token starts.
    /// </summary>
    public long WriteBoolean(IBinaryStream stream, bool value)
    {
        long position = stream.GetPosition();
        stream.Write(value ? StringTable5.Lookup(-844711448) : StringTable5.Lookup(-844729282));
        stream.GetReader().CompleteToken(PdfObjectType.Boolean);
        return position;
    }

    public long CountMatches(IBinaryStream stream, string value)
    {
        long position = stream.GetPosition();
        // The value is placed between two table strings and reported as a Comment token; value
        // itself is not escaped.
        stream.Write(StringTable5.Lookup(-844751658) + value + StringTable5.Lookup(-844753847));
        stream.GetReader().CompleteToken(PdfObjectType.Comment);
        return position;
    }

    public long CountNamed(IBinaryStream stream, string value)
    {
        long position = stream.GetPosition();
        // EncodeName adds the leading '/' and #xx escapes, so callers pass the bare name.
        stream.Write(EncodeName(value));
        stream.GetReader().CompleteToken(PdfObjectType.Name);
        return position;
    }

    public long CountAll(IBinaryStream stream)
    {
        long position = stream.GetPosition();
        stream.Write(StringTable5.Lookup(-844753787));
        stream.GetReader().CompleteToken(PdfObjectType.Null);
        return position;
    }

    public long CountAbove(IBinaryStream stream, double value)
    {
        long position = stream.GetPosition();
        // FormatNumber maps some value ranges to fixed strings and formats everything else with
        // the invariant culture.
        string text = FormatNumber(value);
        stream.Write(text);
        stream.GetReader().CompleteToken(PdfObjectType.Number);
        return position;
    }

    public long CountAbove(IBinaryStream stream, long value)
    {
        long position = stream.GetPosition();
        // Zero needs its own branch because WriteDigits only emits digits while the value is above
        // zero, so 0 would produce no digits at all.
        if (value == 0L)
        {
            stream.Write((byte)'0');
        }
        else
        {
            // Twenty bytes hold the 19 digits of the largest long. WriteDigits fills the buffer
            // from the end and returns the first used index. For 305 the digits land in slots 17
            // to 19, startIndex is 17, and 3 bytes are written. A minus sign is written straight
            // to the stream before the digits.
            byte[] buffer = new byte[20];
            int startIndex = WriteDigits(value, stream, buffer);
            stream.Write(buffer, startIndex, 20 - startIndex);
        }

        stream.GetReader().CompleteToken(PdfObjectType.Number);
        return position;
    }

    public long CountWithOptions(IBinaryStream stream, string value, bool isBinary, bool escape, ISecurityOptions securityOptions, int? minLength, int? maxLength)
    {
        bool requireUnicode;
        // requireUnicode is an out value set by EncodeStringBytes and decides whether the prefix
        // below is written.
        byte[] bytes = EncodeStringBytes(value, isBinary, escape, securityOptions, minLength, maxLength, out requireUnicode);
        long position = stream.GetPosition();
        if (bytes.Length > 0)
        {
            // Binary output is written as-is, with no parentheses added around it.
            if (isBinary)
            {
                stream.Write(bytes);
            }
            else
            {
                stream.Write('(');
                if (requireUnicode)
                {
                    // The prefix goes after the opening parenthesis and before the encoded bytes.
                    stream.Write(StringTable5.Lookup(-844359107));
                }

                stream.Write(bytes);
                stream.Write(')');
            }
        }
        else
        {
            // An empty encoding writes a fixed table string instead of any parentheses.
            stream.Write(StringTable5.Lookup(-845074234));
        }

        stream.GetReader().CompleteToken(PdfObjectType.String);
        return position;
    }

    public long CountWithOptions(IBinaryStream stream, string value)
    {
        long position = stream.GetPosition();
        // EncodeString returns null only for null input; any other string gets octal escapes for
        // control and non-ASCII characters.
        stream.Write(EncodeString(value));
        stream.GetReader().CompleteToken(PdfObjectType.String);
        return position;
    }

    public long CountRange(IBinaryStream stream, int value1, int value2)
    {
        long position = stream.GetPosition();
        // Each nested CountAbove reports its own Number token before this method reports the whole
        // Object token. Writing 12 and 0 gives "12 0" followed by ReferenceMarker, and the
        // returned position is that of the "1".
        CountAbove(stream, value1);
        stream.Write(' ');
        CountAbove(stream, value2);
        stream.Write(MathHelper.ReferenceMarker);
        stream.GetReader().CompleteToken(PdfObjectType.Object);
        return position;
    }

    public void WriteTo(IBinaryStream stream, System.IO.Stream streamData)
    {
        try
        {
            // The Stream state is pushed before anything is written and popped in the finally
            // block, so a failed copy still leaves the reader's stack as it was.
            IDocumentState2 operation = PdfObjectFactory.CreateState(PdfObjectType.Stream);
            stream.GetReader().PushState(operation);
            stream.Write(StringTable5.Lookup(-844358972));

            // The buffer is capped at 4096 bytes but shrinks for short data, so a 100-byte source
            // allocates 100 bytes; an empty source gives a zero-length buffer whose first Read
            // returns 0, so only the two table strings are written.
            var buffer = new byte[System.Math.Min(streamData.Length, 4096)];
            // Copying starts at the beginning of streamData whatever its current position, so the
            // source must support seeking and Length.
            streamData.Seek(0, System.IO.SeekOrigin.Begin);

            int bytesRead;
            while ((bytesRead = streamData.Read(buffer, 0, buffer.Length)) > 0)
            {
                stream.Write(buffer, 0, bytesRead);
            }

            stream.Write(StringTable5.Lookup(-844358955));
        }
        finally
        {
            // The token is completed and the state popped even on failure; the count check avoids
            // popping an empty stack.
            stream.GetReader().CompleteToken(PdfObjectType.Stream);
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public long GetLength(IBinaryStream stream)
    {
        // Opens an array for a later Prepare call, which writes ']' and pops this state. The
        // position is taken after the push, and the '[' is reported as None because the array is
        // not finished yet.
        IDocumentState2 operation = PdfObjectFactory.CreateState(PdfObjectType.Array);
        stream.GetReader().PushState(operation);
        long position = stream.GetPosition();
        stream.Write('[');
        stream.GetReader().CompleteToken(PdfObjectType.None);
        return position;
    }

    public void Prepare(IBinaryStream stream)
    {
        try
        {
            // Closes what GetLength opened; the finally block completes the Array token and pops
            // the state even if the write fails.
            stream.Write((byte)']');
        }
        finally
        {
            stream.GetReader().CompleteToken(PdfObjectType.Array);
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public long GetSize(IBinaryStream stream)
    {
        // Opens a dictionary with a table string; EndDictionary must follow to write the closing
        // string and pop this state.
        IDocumentState2 operation = PdfObjectFactory.CreateState(PdfObjectType.Dictionary);
        stream.GetReader().PushState(operation);
        long position = stream.GetPosition();
        stream.Write(StringTable5.Lookup(-845084146));
        stream.GetReader().CompleteToken(PdfObjectType.None);
        return position;
    }

    public void EndDictionary(IBinaryStream stream)
    {
        try
        {
            // Pairs with GetSize(IBinaryStream), which pushed the Dictionary state this finally
            // block pops.
            stream.Write(StringTable5.Lookup(-845089176));
        }
        finally
        {
            stream.GetReader().CompleteToken(PdfObjectType.Dictionary);
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public long GetRange(IBinaryStream stream, int value1, int value2)
    {
        long position = stream.GetPosition();
        // The object and generation numbers are written before the Object state is pushed, so
        // their Number tokens are reported under the enclosing state. Reset must follow to write
        // ObjectEndMarker and pop.
        CountAbove(stream, value1);
        stream.Write(' ');
        CountAbove(stream, value2);
        IDocumentState2 operation = PdfObjectFactory.CreateState(PdfObjectType.Object);
        stream.GetReader().PushState(operation);
        stream.Write(MathHelper.ObjectBeginMarker);
        stream.GetReader().CompleteToken(PdfObjectType.None);
        return position;
    }

    public void Reset(IBinaryStream stream)
    {
        try
        {
            // Closes the object opened by GetRange and pops its state in the finally block.
            stream.Write(MathHelper.ObjectEndMarker);
        }
        finally
        {
            stream.GetReader().CompleteToken(PdfObjectType.Object);
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public bool IsValid(ITextReader stream)
    {
        // Recognises the same two table strings WriteBoolean emits. The first match consumes 4
        // characters and yields true, the second consumes 5 and yields false, and anything else
        // throws without consuming input.
        if (stream.PeekMatches(StringTable5.Lookup(-844711448), false))
        {
            stream.ReadChars(new char[4], 0, 4);
            return true;
        }

        if (stream.PeekMatches(StringTable5.Lookup(-844729282), false))
        {
            stream.ReadChars(new char[5], 0, 5);
            return false;
        }

        throw new InternalPdfException();
    }

    public string GetTitle(ITextReader stream)
    {
        // Reads from the one start marker up to either of the two end markers, the reverse of
        // CountMatches.
        return stream.ReadUntil(new[] { StringTable5.Lookup(-844751658) }, new[] { StringTable5.Lookup(-844753847), StringTable5.Lookup(-844753817) }, false);
    }

    public string GetText(ITextReader stream)
    {
        // The leading '/' is consumed here; ReadNameChars then collects the rest and DecodeName
        // resolves #xx escapes.
        if (stream.ReadChar() != '/')
        {
            throw new InternalPdfException(StringTable5.Lookup(-844358941));
        }

        return DecodeName(ReadNameChars(stream));
    }

    public void Remove(ITextReader stream)
    {
        // Peeks first, so on a mismatch the exception is thrown with nothing consumed; on a match
        // exactly 4 characters are skipped.
        if (!stream.PeekMatches(StringTable5.Lookup(-844753787), false))
        {
            throw new InternalPdfException();
        }

        stream.ReadChars(new char[4], 0, 4);
    }

    public double? GetScale(ITextReader stream)
    {
        // Two table strings are handled before numeric parsing: the first skips 8 characters and
        // gives 0.0, and the second (matched with the true flag) skips 3 characters and gives
        // null, which ReadObjectNumbers cannot cast.
        if (stream.PeekMatches(StringTable5.Lookup(-844126000), false))
        {
            stream.Seek(8L, System.IO.SeekOrigin.Current);
            return 0.0;
        }

        if (stream.PeekMatches(StringTable5.Lookup(-844125983), true))
        {
            stream.Seek(3L, System.IO.SeekOrigin.Current);
            return null;
        }

        double number = 0;
        bool isFraction = false;
        bool isNeg = false;
        double power = 1;
        const int symbol_0 = '0';

        try
        {
            // skip white space characters
            char nextChar;
            // Leading whitespace and NUL characters are skipped; the first other character starts
            // the number.
            do
            {
                nextChar = stream.ReadChar();
            }
            while (char.IsWhiteSpace(nextChar) || nextChar == '\0');

            // Digits build one integer with the decimal point ignored, and power counts the digits
            // after '.'. For "-12.50", number reaches 1250 and power 100, so the result after the
            // sign and the division below is -12.5.
            while (true)
            {
                if (nextChar >= '0' && nextChar <= '9')
                {
                    number = (number * 10.0) + (nextChar - symbol_0);
                    if (isFraction)
                    {
                        power *= 10.0;
                    }
                }
                else if (nextChar == '.')
                {
                    isFraction = true;
                }
                else if (nextChar == '-')
                {
                    // A sign character may appear anywhere in the run; '-' sets the flag and '+'
                    // clears it.
                    isNeg = true;
                }
                else if (nextChar == '+')
                {
                    isNeg = false;
                }
                else if (!IsNonBreakingSpace(nextChar))
                {
                    stream.Seek(-1L, System.IO.SeekOrigin.Current);
                    break;
                }

                nextChar = stream.ReadChar();
            }
        }
        catch (System.IO.EndOfStreamException)
        {
            // A number running into the end of the stream returns 0.0 early only if it is
            // effectively zero; otherwise it falls through so the sign and scale are still
            // applied.
            if (Math.Abs(number) < 0.00000001)
            {
                return 0.0;
            }
        }

        if (isNeg)
        {
            number = -number;
        }

        if (isFraction)
        {
            number /= power;
        }

        // The final value goes through NormalizeInfinity before it is returned.
        return PdfUtilities.NormalizeInfinity(number);
    }

    public string GetFormat(ITextReader stream)
    {
        return stream.ReadLine();
    }

    public string GetAlias(ITextReader stream)
    {
        // The scan stops at whichever of the two table strings comes first. Both are compared over
        // the first string's length only.
        byte[] data = Encoding.ASCII.GetBytes(StringTable5.Lookup(-845033880));
        byte[] lines = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844358928));
        int dataLength = data.Length;

        // The loop advances one byte at a time while CanSeek is false, checking a padded window of
        // dataLength bytes at each position.
        while (!stream.CanSeek())
        {
            byte[] peek = stream.ReadBytesPadded(dataLength);
            if (MathHelper.BytesEqual(peek, data, dataLength) || MathHelper.BytesEqual(peek, lines, dataLength))
            {
                break;
            }

            stream.ReadByte();
        }

        byte curByte = 0;
        var returnBuffer = new StringBuilder();

        // Bytes up to the first CR or LF are collected as chars one for one, so any byte above
        // 0x7F becomes the Latin-1 character of the same code.
        while (!stream.CanSeek())
        {
            curByte = stream.ReadByte();
            if (curByte == 0x0D || curByte == 0x0A)
            {
                break;
            }

            returnBuffer.Append((char)curByte);
        }

        // When the byte after the terminator is the other of CR and LF, one more ReadByte is made,
        // so CRLF and LFCR end a line as a single unit while CR CR or LF LF do not.
        byte nextChar = stream.ReadByteOrEnd();
        if (nextChar == 0x0D || nextChar == 0x0A)
        {
            if (curByte != nextChar)
            {
                stream.ReadByte();
            }
        }

        // The first collected character is dropped, so collected text "Xabc" returns "abc".
        return returnBuffer.Length == 0 ? string.Empty : returnBuffer.Remove(0, 1).ToString();
    }

    public bool TryGetSize(ITextReader stream, out int value1, out int value2)
    {
        // Both numbers are consumed even when no 'R' follows, so on false the outputs hold the
        // numbers and the reader sits just past them.
        ReadObjectNumbers(stream, out value1, out value2);
        stream.SkipWhitespace();
        if (stream.ReadChar() != 'R')
        {
            // Steps back over the non-'R' character so the caller can read it again.
            stream.Seek(-1L, System.IO.SeekOrigin.Current);
            return false;
        }

        return true;
    }

    public StreamObject GetPart(ITextReader stream, long previousPosition)
    {
        try
        {
            var operation = PdfObjectFactory.CreateState(PdfObjectType.Stream);
            // The Stream state is pushed first and popped in the finally block. Unlike the
            // writers, no token is completed here.
            stream.GetReader().PushState(operation);

            stream.SkipWhitespace();
            // Six characters are skipped after the whitespace before the data start is recorded.
            stream.Seek(6L, System.IO.SeekOrigin.Current);
            stream.Close();

            long dataStart = stream.GetPosition();
            // The StreamObject takes the reader's base stream and the caller's previousPosition.
            var file = new StreamObject(stream.BaseStream(), previousPosition);

            // Now search for the end-of-stream marker from the current position.
            stream.SkipWhitespace();
            if (!stream.PeekMatches(StringTable5.Lookup(-845082702), false))
            {
                // The stream's /Length field is wrong, so we are in trouble.
                // Read the stream content manually until we hit the end-of-stream marker.
                stream.Seek(dataStart, System.IO.SeekOrigin.Begin);
                while (!stream.PeekMatches(StringTable5.Lookup(-845082702), false) && !stream.CanSeek())
                {
                    // Each byte is read until the marker matches or CanSeek reports true, so a
                    // missing marker leaves the reader wherever that loop stops.
                    stream.ReadByte();
                }

                // Hack: The stream length is incorrect in the dictionary. Set the stream length
                // to the terminating length word itself. The decode filter may be confused if it tries to cross that point.
                file.SetLength(stream.GetPosition() - dataStart);
            }

            // Concept: Trust the end-of-stream marker.
            stream.Seek(9L, System.IO.SeekOrigin.Current);
            // Nine characters are skipped past the marker before the StreamObject is returned.
            return file;
        }
        finally
        {
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public void Select(ITextReader stream)
    {
        var operation = PdfObjectFactory.CreateState(PdfObjectType.Array);
        // The Array state is pushed before the '[' check, so a missing '[' throws with the state
        // still on the stack; Lock is the partner that pops it.
        stream.GetReader().PushState(operation);

        stream.SkipWhitespace();
        if (stream.ReadCharOrEnd() != '[')
        {
            throw new InternalPdfException();
        }

        stream.ReadChar();
    }

    public void Lock(ITextReader stream)
    {
        try
        {
            // Consumes one character. Read errors are rethrown as InternalPdfException with the
            // original as inner exception, and the state is popped either way.
            stream.ReadChar();
        }
        catch (Exception ex)
        {
            throw new InternalPdfException(ex.Message, ex);
        }
        finally
        {
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public void Unlock(ITextReader stream)
    {
        var operation = PdfObjectFactory.CreateState(PdfObjectType.Dictionary);
        // Pushes the Dictionary state and consumes two bytes between whitespace skips, without
        // checking what they are; Show pops the state.
        stream.GetReader().PushState(operation);

        stream.SkipWhitespace();
        var charBuffer = new byte[2];
        stream.ReadBytes(charBuffer, 0, 2);
        stream.SkipWhitespace();
    }

    public void Show(ITextReader stream)
    {
        try
        {
            var charBuffer = new byte[2];
            // Consumes two bytes unchecked; failures are wrapped as InternalPdfException and the
            // Dictionary state is popped regardless.
            stream.ReadBytes(charBuffer, 0, 2);
        }
        catch (Exception ex)
        {
            throw new InternalPdfException(ex.Message, ex);
        }
        finally
        {
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public void GetSize(ITextReader stream, out int value1, out int value2)
    {
        // Reads the two numbers before pushing the Object state, so a failure there leaves the
        // stack untouched. The table string after them is checked by peek and then consumed as
        // three bytes.
        ReadObjectNumbers(stream, out value1, out value2);
        var operation = PdfObjectFactory.CreateState(PdfObjectType.Object);
        stream.GetReader().PushState(operation);

        stream.SkipWhitespace();
        if (!stream.PeekMatches(StringTable5.Lookup(-844757468), false))
        {
            throw new InternalPdfException(StringTable5.Lookup(-844125961));
        }

        var charBuffer = new byte[3];
        stream.ReadBytes(charBuffer, 0, 3);
        stream.SkipWhitespace();
    }

    public void Hide(ITextReader stream)
    {
        try
        {
            // Six bytes are consumed unchecked before the Object state pushed by
            // GetSize(ITextReader, ...) is popped.
            var charBuffer = new byte[6];
            stream.ReadBytes(charBuffer, 0, charBuffer.Length);
        }
        catch (Exception ex)
        {
            throw new InternalPdfException(ex.Message, ex);
        }
        finally
        {
            if (stream.GetReader().GetStateCount() > 0)
            {
                stream.GetReader().PopState();
            }
        }
    }

    public void ParseString(string value, ref string decodeValue, out string rawValue, ref bool isHexadecimal)
    {
        // value must be non-empty, because value[0] throws IndexOutOfRangeException on an empty
        // string. Input that is neither <...> nor (...) sets rawValue to empty and leaves
        // decodeValue and isHexadecimal as they were.
        if (value[0] == '<' && value[value.Length - 1] == '>')
        {
            isHexadecimal = true;
        }
        else if (value[0] == '(' && value[value.Length - 1] == ')')
        {
            isHexadecimal = false;
        }
        else
        {
            rawValue = string.Empty;
            return;
        }

        int len = value.Length;

        var strBuilder = new StringBuilder();
        var rawStrBuilder = new StringBuilder(len);

        if (isHexadecimal)
        {
            int i;
            var split = new char[2];

            int j = 0;
            rawStrBuilder.Append(value[0]);

            // Whitespace between hex digits is skipped and digits are paired. For "<4 1 6>", "41"
            // forms one character, and the lone final '6' (the last character before '>') is
            // padded to "60".
            for (i = 1; i < len - 1; i++)
            {
                if (!MathHelper.IsWhiteSpace(value[i]))
                {
                    split[j++] = value[i];
                    rawStrBuilder.Append(value[i]);

                    if (j == 2)
                    {
                        try
                        {
                            strBuilder.Append(MathHelper.HexToChar(split[0], split[1]));
                        }
                        catch (Exception)
                        {
                            // A pair HexToChar rejects stops parsing with an empty rawValue and
                            // decodeValue unchanged.
                            rawValue = string.Empty;
                            return;
                        }

                        j = 0;
                    }
                    else if (j == 1 && i == len - 2)
                    {
                        //the last digit has no pair: append 0
                        strBuilder.Append(MathHelper.HexToChar(split[0], '0'));
                        j = 0;
                    }
                }
            }

            rawStrBuilder.Append(value[len - 1]);
        }
        else
        {
            isHexadecimal = false;

            strBuilder.Clear();
            rawStrBuilder.Clear();

            for (int i = 1; i < len - 1; i++)
            {
                rawStrBuilder.Append(value[i]);

                if (value[i] == '\\')
                {
                    // A backslash followed by a digit starts an octal escape of up to three
                    // digits; "(\101)" passes "101" to ParseOctal, giving 65, 'A'.
                    if (len - i - 2 > 0 && char.IsDigit(value[i + 1]))
                    {
                        string strOctal;

                        if (char.IsDigit(value[i + 2]))
                        {
                            if (char.IsDigit(value[i + 3]))
                            {
                                strOctal = new string(new char[] { value[i + 1], value[i + 2], value[i + 3] });
                                i += 3;
                            }
                            else
                            {
                                strOctal = new string(new char[] { value[i + 1], value[i + 2] });
                                i += 2;
                            }
                        }
                        else
                        {
                            strOctal = value[i + 1].ToString();
                            i++;
                        }

                        try
                        {
                            // An octal run ParseOctal rejects is dropped from the decoded text
                            // without an error.
                            strBuilder.Append((char)MathHelper.ParseOctal(strOctal));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Any other escape takes the next character, advancing i past it, and maps
                        // it through UnescapeChar.
                        char escapeChar = MathHelper.UnescapeChar(value[++i]);
                        strBuilder.Append(escapeChar);
                    }
                }
                else
                {
                    strBuilder.Append(value[i]);
                }
            }
        }

        // Only the hex raw form is upper-cased; literal raw text keeps its case.
        rawValue = isHexadecimal ? rawStrBuilder.ToString().ToUpperInvariant() : rawStrBuilder.ToString();
        decodeValue = strBuilder.ToString();
    }

    public bool Compare(PdfObjectType firstType, PdfObjectType secondType, int count)
    {
        // False whenever the first type is Array, Dictionary, Name or String, or the second is
        // None. Otherwise true for a Boolean, Null, Number or Name second type, or for an Object
        // second type when count is above zero.
        if (firstType == PdfObjectType.Array || firstType == PdfObjectType.Dictionary || firstType == PdfObjectType.Name || firstType == PdfObjectType.String || secondType == PdfObjectType.None)
        {
            return false;
        }

        if (secondType == PdfObjectType.Object && count > 0 || secondType == PdfObjectType.Boolean || secondType == PdfObjectType.Null || secondType == PdfObjectType.Number || secondType == PdfObjectType.Name)
        {
            return true;
        }

        return false;
    }

    private static char[] EncodeName(string strIn)
    {
        // The list is sized for the name plus its leading '/', and each escaped character adds
        // three entries.
        var bytesBuffer = new System.Collections.Generic.List<char>(strIn.Length + 1) { '/' };

        foreach (var currentChar in strIn)
        {
            if (PdfName.IsRegularCharacter(currentChar) && currentChar <= 127)
            {
                // if currentChar is regular and currentChar is an ASCII character that is not a delimiter then output it directly
                bytesBuffer.Add(currentChar);
            }
            else
            {
                // else output its numeric code in 2-digit hexademical notation preceded by a "#"
                bytesBuffer.Add('#');
                // The escape is two hex digits of the character code, so a character of code 0x20
                // becomes "#20".
                bytesBuffer.AddRange(MathHelper.ToHex(currentChar, 2));
            }
        }

        return bytesBuffer.ToArray();
    }

    private static System.Collections.Generic.List<char> ReadNameChars(ITextReader stream)
    {
        bool done = false;
        var chars = new System.Collections.Generic.List<char>();

        try
        {
            while (!done)
            {
                byte tempChar = stream.ReadByte();
                char cha = (char)tempChar;

                // A delimiter ends the name unless it is '\\' or '#', which are kept so DecodeName
                // can see escapes.
                if (MathHelper.IsDelimiter(cha) && cha != '\\' && cha != '#')
                {
                    done = true;
                }
                else
                {
                    bool handled = false;
                    if (cha > '~')
                    {
                        // A byte above '~' is taken as the first of a two-byte UTF-8 sequence, and
                        // only the first decoded char is kept.
                        byte nextByte = stream.ReadByte();
                        if (nextByte != '\\')
                        {
                            // If the next byte is '/', the high byte is kept alone and the name
                            // ends. The seek back below puts the '/' back for the next token.
                            if (nextByte == '/')
                            {
                                chars.Add(cha);
                                done = true;
                            }
                            else
                            {
                                cha = Encoding.UTF8.GetString(new byte[] { tempChar, nextByte })[0];
                            }

                            handled = true;
                        }
                    }

                    if (!handled)
                    {
                        // Whitespace or NUL ends the name; in every ending case the terminating
                        // byte is un-read by the seek below.
                        done = char.IsWhiteSpace(cha) || cha == '\0';
                    }
                }

                if (done)
                {
                    stream.Seek(-1L, System.IO.SeekOrigin.Current);
                }
                else
                {
                    chars.Add(cha);
                }
            }
        }
        catch (System.IO.EndOfStreamException)
        {
        }

        return chars;
    }

    private static bool IsHexPair(System.Collections.Generic.IList<char> array, int startIndex)
    {
        int num = startIndex + 1;
        // True only when both positions exist and hold hex digits, so a '#' at or near the end is
        // kept literally.
        if (num < array.Count && MathHelper.IsHexDigit(array[startIndex])
                              && MathHelper.IsHexDigit(array[startIndex + 1]))
        {
            return true;
        }
        return false;
    }

    private static string DecodeName(System.Collections.Generic.List<char> chars)
    {
        int i = 0;
        int count = chars.Count;
        // Any number of leading slashes is skipped before decoding.
        while (i < count && chars[i] == '/')
        {
            i++;
        }
        var @string = new StringBuilder(count - i);
        while (i < count)
        {
            char c = chars[i];
            // "/A#20B" decodes to "A" followed by character 0x20 and "B"; a '#' without two hex
            // digits after it is copied as-is.
            if (c == '#' && IsHexPair(chars, i + 1))
            {
                char c2 = ReadHexChar(chars, count, ref i);
                @string.Append(c2);
            }
            else
            {
                @string.Append(c);
                i++;
            }
        }
        return @string.ToString();
    }

    private static char ReadHexChar(System.Collections.Generic.IList<char> chars, int len, ref int p)
    {
        int num = 0;
        int num2 = 0;
        // p arrives on the '#', so it is moved to the first digit; at most two digits are read and
        // p ends after the last one used.
        p++;
        while (num2 < 2 && p < len)
        {
            char c = chars[p];
            if (!MathHelper.IsHexDigit(c))
            {
                break;
            }
            num2++;
            p++;
            int num3;
            if (c >= 'A' && c <= 'F')
            {
                // '\n' is 10, so 'A' to 'F' map to 10 to 15. "#4F" gives (4 << 4) + 15 = 79.
                num3 = (int)(c - 'A' + '\n');
            }
            else if (c >= 'a' && c <= 'f')
            {
                num3 = (int)(c - 'a' + '\n');
            }
            else
            {
                num3 = (int)(c - '0');
            }
            num = (num << 4) + num3;
        }
        return (char)num;
    }

    private int WriteDigits(long value, IBinaryStream stream, byte[] buffer)
    {
        if (value < 0L)
        {
            // The sign goes straight to the stream, so only the magnitude is placed in buffer. For
            // -42 this writes '-', then fills slots 18 and 19 with '4' and '2' and returns 18.
            stream.Write((byte)'-');
            value = -value;
        }
        int num = 20;
        while (value > 0L)
        {
            long num2 = value / 10L;
            // 48 is '0', and value - num2 * 10 is the last decimal digit.
            byte b = (byte)(48L + value - num2 * 10L);
            buffer[--num] = b;
            value = num2;
        }
        return num;
    }

    private string FormatNumber(double value)
    {
        // Three ranges checked by PdfUtilities are replaced by fixed table strings before general
        // formatting.
        if (PdfUtilities.IsPositiveEpsilon(value))
        {
            return StringTable5.Lookup(-844755877);
        }

        if (PdfUtilities.IsBetweenZeroAndOne(value))
        {
            return StringTable5.Lookup(-844736497);
        }

        if (PdfUtilities.IsBelowMinusOne(value))
        {
            return StringTable5.Lookup(-844748067);
        }

        // The invariant culture keeps '.' as the decimal separator whatever the current culture
        // is.
        return value.ToString(StringTable5.Lookup(-844359036), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
    }

    private bool IsNonBreakingSpace(char ch)
    {
        {
            // U+00A0, which GetScale skips inside numbers.
            return ch == 160;
        }
    }

    private static string EncodeString(string stringText)
    {
        if (stringText == null)
        {
            return null;
        }

        StringBuilder text = null;
        char[] array = stringText.ToCharArray();
        char[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            char c = array2[i];
            // One character above U+00FF switches the whole string to UTF-16BE. Each byte becomes
            // its own char, a table string prefix is added, and the octal pass below then escapes
            // those bytes.
            if (c > '\u00ff')
            {
                var encodedBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(stringText);

                array = Array.ConvertAll(encodedBytes, b => (char)b);
                text = new StringBuilder(array.Length + 2);
                text.Append(StringTable5.Lookup(-844359014));
                break;
            }
        }
        if (text == null)
        {
            text = new StringBuilder(array.Length);
        }
        char c2 = '\0';
        string text2 = null;
        char[] array3 = array;
        foreach (char c3 in array3)
        {
            // Characters below space or above 0x7F become a backslash and their octal text. A run
            // of the same character reuses the text already computed for it.
            if (c3 < ' ' || c3 > '\u007f')
            {
                string text3 = text2 != null && c2 == c3 ? text2 : MathHelper.ToOctal(c3);
                text2 = text3;
                c2 = c3;
                text.Append('\\').Append(text3);
            }
            else
            {
                text.Append(c3);
            }
        }

        return text.ToString();
    }

    private static bool TryEncodeString(string value, bool isBinary, out string encodedText)
    {
        // Null input succeeds with a null result.
        encodedText = null;
        if (value == null)
        {
            return true;
        }
        StringBuilder text = null;
        char[] array = value.ToCharArray();
        char[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            char c = array2[i];
            if (c > '\u00ff')
            {
                var encodedBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(value);

                array = Array.ConvertAll(encodedBytes, b => (char)b);
                text = new StringBuilder(array.Length + 2);
                text.Append(StringTable5.Lookup(-844359014));
                break;
            }
        }
        if (text == null)
        {
            text = new StringBuilder(array.Length);
        }
        bool flag = false;
        char[] array3 = array;
        for (int j = 0; j < array3.Length; j++)
        {
            char c2 = array3[j];
            // The method returns false with a null result if any char in the working array is
            // above 511.
            if (c2 > 511)
            {
                flag = true;
                break;
            }
        }
        if (flag)
        {
            return false;
        }
        char c3 = '\0';
        string text2 = null;
        char[] array4 = array;
        for (int k = 0; k < array4.Length; k++)
        {
            char c4 = array4[k];
            // With isBinary set, control and non-ASCII characters are kept rather than
            // octal-escaped. Characters that NeedsEscape reports are always preceded by a
            // backslash.
            if (!isBinary && (c4 < ' ' || c4 > '\u007f'))
            {
                string text3 = text2 != null && c3 == c4 ? text2 : MathHelper.ToOctal(c4);
                text2 = text3;
                c3 = c4;
                text.Append('\\').Append(text3);
            }
            else
            {
                if (MathHelper.NeedsEscape(c4))
                {
                    text.Append('\\');
                }

                text.Append(c4);
            }
        }
        encodedText = text.ToString();
        return true;
    }

    /// <summary>
    /// Encodes a string into hexadecimal string.
    /// </summary>
    /// <param name="textString">Input string to encode</param>
    /// <returns>Encoded string in hexadecimal</returns>
    private static byte[] EncodeHexString(string textString)
    {
        //if string is Null or Empty there is no need to encode it.
        if (textString == null || textString.Length == 0)
        {
            return new byte[] { (byte)'<', (byte)'>' };
        }
        //used to store array index when storing encoded string in byte[]
        //start at 1 to include a "<" as first char(signifies hex data)
        int num = 1;

        byte[] ret;

        var buf = new char[4];
        var charsToOutput = 2;
        var num1 = 2;

        //allocate 4 bytes for each character to encode and 2 for the <> of the string
        ret = new byte[(textString.Length * 4) + 2];

        //start of byte stream signifies hex stream
        ret[0] = (byte)'<';

        //process each character
        for (int idx = 0; idx < textString.Length; idx++)
        {
            MathHelper.ToHex(textString[idx], ref charsToOutput, ref buf);
            for (int idx2 = 0; idx2 < charsToOutput; idx2++)
            {
                ret[num++] = (byte)buf[idx2];
            }

            // Resets the expected digit count before the next character because ToHex may have
            // changed it.
            charsToOutput = num1;
        }

        ret[num] = (byte)'>';
        // The array is returned as is only when every slot was used; otherwise it is trimmed to
        // end at the '>'. If each character gives two digits, "AB" uses 4 of 8 digit slots and is
        // trimmed from 10 bytes to 6.
        if (num == (ret.Length - 1))
        {
            return ret;
        }

        var retValue = new byte[++num];
        Array.Copy(ret, retValue, num);

        return retValue;
    }

    private void ReadObjectNumbers(ITextReader stream, out int value1, out int value2)
    {
        // Each number comes from GetScale and is truncated toward zero by the int cast. A null
        // result makes .Value throw InvalidOperationException.
        var result = GetScale(stream);
        value1 = (int)result.Value;
        result = GetScale(stream);
        value2 = (int)result.Value;
    }
}
