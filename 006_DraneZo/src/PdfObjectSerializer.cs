/*
 * Serializes PDF primitive values to an IByteWriter and parses them back from an IStreamReader2.
 * The values are booleans, names, numbers, strings, null, comments, indirect references and
 * streams, and the Task-based write methods mirror the synchronous ones step for step. Each write
 * method captures the writer position before emitting bytes, writes the token, then records the
 * kind just written in the writer context for separator decisions such as RequiresSeparator.
 * Arrays, dictionaries, indirect objects and streams push a token node onto the context when
 * opened and pop it in a finally block when closed, so Begin and End calls must be paired and
 * properly nested. Readers match fixed tokens and then advance by fixed counts, and private
 * helpers handle '#' name escapes, octal string escapes and number formatting.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;

internal sealed partial class PdfObjectSerializer : ConverterBase
{
    /// <summary>
    /// Shared instance. The methods shown keep their per-call state in their arguments and in the
    /// writer or reader context, not in fields.
    /// </summary>
    internal static readonly PdfObjectSerializer Instance = new PdfObjectSerializer();

    /// <summary>
    /// Writes one of two fixed tokens chosen by value and returns the writer offset where the token
    /// starts, as every Write and Begin method here does.
    /// </summary>
    public long WriteBoolean(IByteWriter writer, bool value)
    {
        long position = writer.Position();
        string text;
        if (value)
        {
            text = StringDecoder2.GetString(1580669102);
        }
        else
        {
            text = StringDecoder2.GetString(1580717535);
        }
        writer.Write(text);
        // The recorded kind is what later separator decisions look at. Begin methods reset it to
        // None, and End methods record the container kind.
        writer.Context().SetLastKind(PdfObjectKind.Boolean);
        return position;
    }

    /// <summary>
    /// The text is placed between a fixed opening string and a fixed closing string as given, with
    /// no escaping of its own characters.
    /// </summary>
    public long WriteComment(IByteWriter writer, string text)
    {
        long position = writer.Position();
        writer.Write(StringDecoder2.GetString(1580711229) + text + StringDecoder2.GetString(1580706464));
        writer.Context().SetLastKind(PdfObjectKind.Comment);
        return position;
    }

    public long WriteName(IByteWriter writer, string name)
    {
        long position = writer.Position();
        // EncodeName supplies the leading slash and any '#' hex escapes, so callers pass the bare
        // name.
        writer.Write(EncodeName(name));
        writer.Context().SetLastKind(PdfObjectKind.Name);
        return position;
    }

    public long WriteNull(IByteWriter writer)
    {
        long position = writer.Position();
        writer.Write(StringDecoder2.GetString(1580709356));
        writer.Context().SetLastKind(PdfObjectKind.Null);
        return position;
    }

    public long WriteNumber(IByteWriter writer, double value)
    {
        long position = writer.Position();
        // FormatDouble picks the text form, including fixed outputs for some ranges and a
        // precision choice based on how close the value is to ten decimal places.
        string text = FormatDouble(value);
        writer.Write(text);
        writer.Context().SetLastKind(PdfObjectKind.Number);
        return position;
    }

    public long WriteNumber(IByteWriter writer, long value)
    {
        long position = writer.Position();
        // Zero needs its own branch because FormatInteger's digit loop runs only while value > 0,
        // so for 0 it would return 20 and nothing would be written.
        if (value == 0L)
        {
            writer.Write((byte)48);
        }
        else
        {
            // Twenty slots hold the 19 digits of the largest long. FormatInteger fills them from
            // the end and returns the first used index, so for 305 it returns 17 and three bytes
            // are written.
            byte[] digits = new byte[20];
            int start = FormatInteger(value, writer, digits);
            writer.Write(digits, start, 20 - start);
        }
        writer.Context().SetLastKind(PdfObjectKind.Number);
        return position;
    }

    /// <summary>
    /// The string bytes come from EncodeString, which also receives the security handler and object
    /// and generation numbers and reports through needsPrefix whether a prefix must follow the
    /// opening parenthesis.
    /// </summary>
    public long WriteStringValue(IByteWriter writer, string text, bool useHex, bool isUnicode, ISecurityHandler securityHandler, int? objectNumber, int? generation)
    {
        bool needsPrefix;
        byte[] bytes = EncodeString(text, useHex, isUnicode, securityHandler, objectNumber, generation, out needsPrefix);
        long position = writer.Position();

        // An empty encoding writes a fixed token instead of an empty pair of delimiters.
        if (bytes.Length != 0)
        {
            if (useHex)
            {
                // In hex mode the encoded bytes are written alone, with no parentheses added here.
                writer.Write(bytes);
            }
            else
            {
                writer.Write('(');
                if (needsPrefix)
                {
                    // The prefix sits inside the parentheses, before the encoded bytes.
                    writer.Write(StringDecoder2.GetString(1581113382));
                }
                writer.Write(bytes);
                writer.Write(')');
            }
        }
        else
        {
            writer.Write(StringDecoder2.GetString(1580244065));
        }
        writer.Context().SetLastKind(PdfObjectKind.String);
        return position;
    }

    public long WriteEscapedString(IByteWriter writer, string text)
    {
        long position = writer.Position();
        // EscapeString returns octal-escaped text, re-encoded as big-endian UTF-16 with a leading
        // prefix when any character is above 255. No parentheses are added here.
        writer.Write(EscapeString(text));
        writer.Context().SetLastKind(PdfObjectKind.String);
        return position;
    }

    /// <summary>
    /// Emits object number, one space, generation and the reference marker, so object 12 generation
    /// 0 becomes the two digit runs 12 and 0 followed by PdfUtility.ReferenceMarker.
    /// </summary>
    public long WriteIndirectReference(IByteWriter writer, int objectNumber, int generation)
    {
        long position = writer.Position();
        WriteNumber(writer, (long)objectNumber);
        writer.Write(' ');
        WriteNumber(writer, (long)generation);
        writer.Write(PdfUtility.ReferenceMarker);
        // A reference is recorded with the Object kind, the same kind EndObject records.
        writer.Context().SetLastKind(PdfObjectKind.Object);
        return position;
    }

    /// <summary>
    /// Copies the whole source stream between fixed opening and closing strings inside its own
    /// Stream node on the context stack. The source must support Length and Seek.
    /// </summary>
    public void WriteStream(IByteWriter writer, Stream stream)
    {
        try
        {
            IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Stream);
            writer.Context().PushNode(node);
            writer.Write(StringDecoder2.GetString(1581113351));
            // The buffer is capped at 4096 bytes. A 100-byte stream gets a 100-byte buffer, and a
            // 10000-byte stream is copied in chunks of 4096, 4096 and 1808. An empty stream gets a
            // zero-length buffer, the first Read returns 0 and only the two fixed strings are
            // written.
            byte[] buffer = new byte[Math.Min(stream.Length, 4096L)];
            // Rewinding makes the output independent of where the caller left the stream position.
            stream.Seek(0L, SeekOrigin.Begin);
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                writer.Write(buffer, 0, read);
            }
            writer.Write(StringDecoder2.GetString(1581113364));
        }
        finally
        {
            // Runs even when writing throws, so the kind and the node stack are still updated. The
            // depth check keeps PopNode from running on an empty stack.
            writer.Context().SetLastKind(PdfObjectKind.Stream);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    public long BeginArray(IByteWriter writer)
    {
        // The node is pushed before the position is captured, and the matching pop happens in
        // EndArray, or EndArrayAsync in the async path.
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Array);
        writer.Context().PushNode(node);
        long position = writer.Position();
        writer.Write('[');
        // None after an opener means RequiresSeparator returns false for the first element,
        // because of its next or previous checks.
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    public void EndArray(IByteWriter writer)
    {
        try
        {
            // Writes the single closing byte that matches the '[' written by BeginArray.
            writer.Write((byte)93);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Array);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    public long BeginDictionary(IByteWriter writer)
    {
        // Pairs with EndDictionary, which writes the fixed closing string and pops this node.
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Dictionary);
        writer.Context().PushNode(node);
        long position = writer.Position();
        writer.Write(StringDecoder2.GetString(1580250660));
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    public void EndDictionary(IByteWriter writer)
    {
        try
        {
            writer.Write(StringDecoder2.GetString(1580290562));
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Dictionary);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    public long BeginObject(IByteWriter writer, int objectNumber, int generation)
    {
        long position = writer.Position();
        // The numbers are written before the Object node is pushed, and the marker comes after it.
        // The node is popped again by EndObject.
        WriteNumber(writer, (long)objectNumber);
        writer.Write(' ');
        WriteNumber(writer, (long)generation);
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Object);
        writer.Context().PushNode(node);
        writer.Write(PdfUtility.ObjectStartMarker);
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    public void EndObject(IByteWriter writer)
    {
        try
        {
            // The end marker is written inside try, so the node pop in finally still happens when
            // the write fails.
            writer.Write(PdfUtility.ObjectEndMarker);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Object);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Async counterpart of WriteBoolean with the same tokens, return value and kind.
    /// ConfigureAwait(false) lets the continuation skip the caller's synchronization context.
    /// </summary>
    public async Task<long> WriteBooleanAsync(IByteWriter writer, bool value)
    {
        long position = writer.Position();
        string text;
        if (value)
        {
            text = StringDecoder2.GetString(1580669102);
        }
        else
        {
            text = StringDecoder2.GetString(1580717535);
        }
        await writer.WriteAsync(text).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Boolean);
        return position;
    }

    public async Task<long> WriteCommentAsync(IByteWriter writer, string text)
    {
        long position = writer.Position();
        await writer.WriteAsync(string.Concat(StringDecoder2.GetString(1580711229), text, StringDecoder2.GetString(1580706464))).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Comment);
        return position;
    }

    public async Task<long> WriteNameAsync(IByteWriter writer, string name)
    {
        long position = writer.Position();
        await writer.WriteAsync(EncodeName(name)).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Name);
        return position;
    }

    public async Task<long> WriteNullAsync(IByteWriter writer)
    {
        long position = writer.Position();
        await writer.WriteAsync(StringDecoder2.GetString(1580709356)).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Null);
        return position;
    }

    public async Task<long> WriteNumberAsync(IByteWriter writer, double value)
    {
        long position = writer.Position();
        string text = FormatDouble(value);
        await writer.WriteAsync(text).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Number);
        return position;
    }

    /// <summary>
    /// Same zero special case and 20-slot digit buffer as the synchronous WriteNumber.
    /// FormatInteger still writes any sign byte synchronously before the digits are awaited.
    /// </summary>
    public async Task<long> WriteNumberAsync(IByteWriter writer, long value)
    {
        long position = writer.Position();
        if (value == 0L)
        {
            await writer.WriteAsync((byte)48).ConfigureAwait(false);
        }
        else
        {
            byte[] digits = new byte[20];
            int start = FormatInteger(value, writer, digits);
            await writer.WriteAsync(digits, start, 20 - start).ConfigureAwait(false);
        }
        writer.Context().SetLastKind(PdfObjectKind.Number);
        return position;
    }

    /// <summary>
    /// Mirrors WriteStringValue, including the empty-bytes token and the prefix placed inside the
    /// parentheses.
    /// </summary>
    public async Task<long> WriteStringValueAsync(IByteWriter writer, string text, bool useHex, bool isUnicode, ISecurityHandler securityHandler, int? objectNumber, int? generation)
    {
        bool needsPrefix;
        byte[] bytes = EncodeString(text, useHex, isUnicode, securityHandler, objectNumber, generation, out needsPrefix);
        long position = writer.Position();

        if (bytes.Length != 0)
        {
            if (useHex)
            {
                await writer.WriteAsync(bytes).ConfigureAwait(false);
            }
            else
            {
                await writer.WriteAsync('(').ConfigureAwait(false);
                if (needsPrefix)
                {
                    await writer.WriteAsync(StringDecoder2.GetString(1581113382)).ConfigureAwait(false);
                }
                await writer.WriteAsync(bytes).ConfigureAwait(false);
                await writer.WriteAsync(')').ConfigureAwait(false);
            }
        }
        else
        {
            await writer.WriteAsync(StringDecoder2.GetString(1580244065)).ConfigureAwait(false);
        }
        writer.Context().SetLastKind(PdfObjectKind.String);
        return position;
    }

    public async Task<long> WriteEscapedStringAsync(IByteWriter writer, string text)
    {
        long position = writer.Position();
        await writer.WriteAsync(EscapeString(text)).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.String);
        return position;
    }

    /// <summary>
    /// Uses the same opening string as comments but a different closing string, and ReadHeader
    /// accepts either closing. It has no synchronous counterpart in this class.
    /// </summary>
    public async Task<long> WriteHeaderAsync(IByteWriter writer, string text)
    {
        long position = writer.Position();
        await writer.WriteAsync(string.Concat(StringDecoder2.GetString(1580711229), text, StringDecoder2.GetString(1580706482))).ConfigureAwait(false);
        // A fixed byte sequence follows the header line and is written as raw bytes, with no text
        // conversion.
        await writer.WriteAsync(new byte[] { 37, 200, 200, 200, 200, 200, 200, 200, 13 }).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Header);
        return position;
    }

    public async Task<long> WriteIndirectReferenceAsync(IByteWriter writer, int objectNumber, int generation)
    {
        long position = writer.Position();
        await WriteNumberAsync(writer, (long)objectNumber).ConfigureAwait(false);
        await writer.WriteAsync(' ').ConfigureAwait(false);
        await WriteNumberAsync(writer, (long)generation).ConfigureAwait(false);
        await writer.WriteAsync(PdfUtility.ReferenceMarker).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.Object);
        return position;
    }

    /// <summary>
    /// Same structure as WriteStream, with asynchronous reads and writes. The kind update and node
    /// pop stay synchronous in finally.
    /// </summary>
    public async Task WriteStreamAsync(IByteWriter writer, Stream stream)
    {
        try
        {
            IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Stream);
            writer.Context().PushNode(node);
            await writer.WriteAsync(StringDecoder2.GetString(1581113351)).ConfigureAwait(false);
            byte[] buffer = new byte[Math.Min(stream.Length, 4096L)];
            stream.Seek(0L, SeekOrigin.Begin);
            int read;
            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
            {
                await writer.WriteAsync(buffer, 0, read).ConfigureAwait(false);
            }
            await writer.WriteAsync(StringDecoder2.GetString(1581113364)).ConfigureAwait(false);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Stream);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    public async Task<long> BeginArrayAsync(IByteWriter writer)
    {
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Array);
        writer.Context().PushNode(node);
        long position = writer.Position();
        await writer.WriteAsync('[').ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    /// <summary>
    /// Mirrors EndArray. The kind and pop happen after the awaited write, or after its failure.
    /// </summary>
    public async Task EndArrayAsync(IByteWriter writer)
    {
        try
        {
            await writer.WriteAsync((byte)93).ConfigureAwait(false);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Array);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    public async Task<long> BeginDictionaryAsync(IByteWriter writer)
    {
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Dictionary);
        writer.Context().PushNode(node);
        long position = writer.Position();
        await writer.WriteAsync(StringDecoder2.GetString(1580250660)).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    public async Task EndDictionaryAsync(IByteWriter writer)
    {
        try
        {
            await writer.WriteAsync(StringDecoder2.GetString(1580290562)).ConfigureAwait(false);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Dictionary);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Same order as BeginObject: numbers first, then the node push, then the start marker.
    /// </summary>
    public async Task<long> BeginObjectAsync(IByteWriter writer, int objectNumber, int generation)
    {
        long position = writer.Position();
        await WriteNumberAsync(writer, (long)objectNumber).ConfigureAwait(false);
        await writer.WriteAsync(' ').ConfigureAwait(false);
        await WriteNumberAsync(writer, (long)generation).ConfigureAwait(false);
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Object);
        writer.Context().PushNode(node);
        await writer.WriteAsync(PdfUtility.ObjectStartMarker).ConfigureAwait(false);
        writer.Context().SetLastKind(PdfObjectKind.None);
        return position;
    }

    public async Task EndObjectAsync(IByteWriter writer)
    {
        try
        {
            await writer.WriteAsync(PdfUtility.ObjectEndMarker).ConfigureAwait(false);
        }
        finally
        {
            writer.Context().SetLastKind(PdfObjectKind.Object);
            if (writer.Context().NodeDepth() > 0)
            {
                writer.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Compares the upcoming text with each fixed token in turn and consumes the match, moving 4
    /// characters for the first and 5 for the second.
    /// </summary>
    public bool ReadBoolean(IStreamReader2 reader)
    {
        if (reader.MatchesNext(StringDecoder2.GetString(1580669102), false))
        {
            reader.Seek(4L, SeekOrigin.Current);
            return true;
        }
        if (reader.MatchesNext(StringDecoder2.GetString(1580717535), false))
        {
            reader.Seek(5L, SeekOrigin.Current);
            return false;
        }
        // Anything else throws a ConversionException2 without a message, and the reader is not
        // moved by this method.
        throw new ConversionException2();
    }

    public string ReadHeader(IStreamReader2 reader)
    {
        // Passes the opening string shared by WriteCommentAsync and WriteHeaderAsync, and both of
        // their closing strings, to reader.Replace, which produces the result.
        return reader.Replace(new string[] { StringDecoder2.GetString(1580711229) }, new string[] { StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580706482) }, false);
    }

    public string ReadName(IStreamReader2 reader)
    {
        // The slash is consumed here. A mismatch throws before any name characters are read.
        if (reader.ReadChar() != '/')
        {
            throw new ConversionException2(StringDecoder2.GetString(1581113401));
        }
        // ReadNameChars collects raw characters up to the terminator, and DecodeName then resolves
        // '#' hex escapes.
        return DecodeName(ReadNameChars(reader));
    }

    public void ReadNull(IStreamReader2 reader)
    {
        // The reader is advanced 4 characters only after the fixed token matches. On mismatch it
        // throws and leaves the position alone.
        if (!reader.MatchesNext(StringDecoder2.GetString(1580709356), false))
        {
            throw new ConversionException2();
        }
        reader.Seek(4L, SeekOrigin.Current);
    }

    /// <summary>
    /// Checks two fixed tokens first, the first giving 0 and the second giving null. Otherwise it
    /// skips leading whitespace and NUL and accumulates sign, digits and a decimal point by hand,
    /// with no culture-dependent parsing.
    /// </summary>
    public double? ReadNumber(IStreamReader2 reader)
    {
        if (reader.MatchesNext(StringDecoder2.GetString(1581152204), false))
        {
            // The match consumes 8 characters. The next check passes true instead of false to
            // MatchesNext and consumes 3.
            reader.Seek(8L, SeekOrigin.Current);
            return 0d;
        }
        if (reader.MatchesNext(StringDecoder2.GetString(1581152221), true))
        {
            reader.Seek(3L, SeekOrigin.Current);
            return null;
        }
        double number = 0d;
        bool isFraction = false;
        bool isNegative = false;
        double divisor = 1d;
        try
        {
            char c;
            // Leading whitespace and NUL characters are discarded before the first significant
            // character.
            do
            {
                c = reader.ReadChar();
            }
            while (char.IsWhiteSpace(c) || c == '\0');
            while (true)
            {
                if (c >= '0' && c <= '9')
                {
                    // Digits accumulate as an integer and the divisor counts fractional digits.
                    // For "-12.50" the value reaches 1250 with divisor 100, and the sign is
                    // applied below to give -12.5. A '-' or '+' anywhere in the run changes the
                    // sign.
                    number = number * 10d + c - 48;
                    if (isFraction)
                    {
                        divisor *= 10d;
                    }
                }
                else if (c == '.')
                {
                    isFraction = true;
                }
                else if (c == '-')
                {
                    isNegative = true;
                }
                else if (c == '+')
                {
                    isNegative = false;
                }
                else if (!IsNonBreakingSpace(c))
                {
                    // The terminating character is pushed back so the next reader starts on it.
                    reader.Seek(-1L, SeekOrigin.Current);
                    break;
                }
                c = reader.ReadChar();
            }
        }
        catch (EndOfStreamException)
        {
            if (Math.Abs(number) < 1e-08)
            {
                return 0d;
            }
        }
        if (isNegative)
        {
            number = -number;
        }
        if (isFraction)
        {
            number /= divisor;
        }
        // The result passes through CommonHelpers.ZeroIfInfinite before being returned.
        return CommonHelpers.ZeroIfInfinite(number);
    }

    public string ReadRawToken(IStreamReader2 reader)
    {
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Scans forward to either of two fixed markers, then returns the rest of that line and
    /// consumes its line ending.
    /// </summary>
    public string ReadComment(IStreamReader2 reader)
    {
        byte[] marker = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580231395));
        byte[] alternateMarker = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581113546));
        int length = marker.Length;
        while (!reader.EndOfStream())
        {
            // Peeks marker-length bytes so the marker itself is not consumed. Non-matching bytes
            // are dropped one at a time.
            byte[] ahead = reader.PeekBytes(length);
            if (PdfUtility.BytesEqualPrefix(ahead, marker, length) || PdfUtility.BytesEqualPrefix(ahead, alternateMarker, length))
            {
                break;
            }
            reader.ReadRawByte();
        }
        byte last = 0;
        StringBuilder builder = new StringBuilder();
        // The collected text starts at the marker's first byte. Reading stops at CR or LF, and
        // that byte is consumed.
        while (!reader.EndOfStream())
        {
            last = reader.ReadRawByte();
            if (last == 13 || last == 10)
            {
                break;
            }
            builder.Append((char)last);
        }
        // A second line-ending byte is consumed only when it differs from the first, so CRLF or
        // LFCR count as one ending while CRCR leaves the second CR for the next reader.
        byte next = reader.PeekByte();
        if (next == 13 || next == 10)
        {
            if (last != next)
            {
                reader.ReadRawByte();
            }
        }
        if (builder.Length <= 0)
        {
            return string.Empty;
        }
        // Drops the first collected character, which is the first byte of the matched marker.
        return builder.Remove(0, 1).ToString();
    }

    /// <summary>
    /// Reads object and generation numbers, then requires the next character to be 'R'.
    /// </summary>
    public bool TryReadReference(IStreamReader2 reader, out int objectNumber, out int generation)
    {
        ReadObjectNumbers(reader, out objectNumber, out generation);
        reader.Reset();
        if (reader.ReadChar() != 'R')
        {
            // On failure the 'R' test character is pushed back, but the two numbers stay consumed
            // and the out values keep them.
            reader.Seek(-1L, SeekOrigin.Current);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps the raw bytes after the stream keyword in a PdfRawStream over the reader's base
    /// stream, trusting the given length unless the closing token is not found where expected.
    /// </summary>
    public PdfRawStream ReadStream(IStreamReader2 reader, long length)
    {
        try
        {
            IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Stream);
            reader.Context().PushNode(node);
            reader.Reset();
            // Moves 6 characters past the position that Reset restores, then marks the first data
            // byte as start.
            reader.Seek(6L, SeekOrigin.Current);
            reader.Mark();
            long start = reader.Position();
            PdfRawStream stream = new PdfRawStream(reader.BaseStream(), length);
            reader.Reset();
            // When the fixed closing token does not follow the declared length, the data is
            // rescanned from start byte by byte and the length is set to the distance actually
            // found.
            if (!reader.MatchesNext(StringDecoder2.GetString(1580250200), false))
            {
                reader.Seek(start, SeekOrigin.Begin);
                while (!reader.MatchesNext(StringDecoder2.GetString(1580250200), false) && !reader.EndOfStream())
                {
                    reader.ReadRawByte();
                }
                // For example, if the token is found 120 bytes after start, the stream length
                // becomes 120 whatever length was passed in.
                stream.SetLength(reader.Position() - start);
            }
            // Skips the 9 characters at the closing token so the reader ends just past it.
            reader.Seek(9L, SeekOrigin.Current);
            return stream;
        }
        finally
        {
            // Unlike the write methods, the reading side only pops the node here and sets no kind.
            if (reader.Context().NodeDepth() > 0)
            {
                reader.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// The node is pushed before the bracket is checked. The opening character is consumed only
    /// after PeekChar confirms it.
    /// </summary>
    public void ReadArrayStart(IStreamReader2 reader)
    {
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Array);
        reader.Context().PushNode(node);
        reader.Reset();
        if (reader.PeekChar() != '[')
        {
            throw new ConversionException2();
        }
        reader.ReadChar();
    }

    /// <summary>
    /// Consumes one character and pops the current context node, which serves as the closing step
    /// for ReadArrayStart. Any failure is rethrown as ConversionException2 with the original
    /// message and inner exception.
    /// </summary>
    public void SkipCharacter(IStreamReader2 reader)
    {
        try
        {
            reader.ReadChar();
        }
        catch (Exception exception)
        {
            throw new ConversionException2(exception.Message, exception);
        }
        finally
        {
            if (reader.Context().NodeDepth() > 0)
            {
                reader.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Skips two characters for the opener without checking them, and calls Reset before and after
    /// the skip.
    /// </summary>
    public void ReadDictionaryStart(IStreamReader2 reader)
    {
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Dictionary);
        reader.Context().PushNode(node);
        reader.Reset();
        reader.Seek(2L, SeekOrigin.Current);
        reader.Reset();
    }

    /// <summary>
    /// Skips two characters for the closer. Any exception is rewrapped, and the node is popped in
    /// finally.
    /// </summary>
    public void ReadDictionaryEnd(IStreamReader2 reader)
    {
        try
        {
            reader.Seek(2L, SeekOrigin.Current);
        }
        catch (Exception exception)
        {
            throw new ConversionException2(exception.Message, exception);
        }
        finally
        {
            if (reader.Context().NodeDepth() > 0)
            {
                reader.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Reads the two numbers, pushes the Object node, then verifies the fixed start token. On
    /// mismatch it throws with a message, and the pushed node remains.
    /// </summary>
    public void ReadObjectStart(IStreamReader2 reader, out int objectNumber, out int generation)
    {
        ReadObjectNumbers(reader, out objectNumber, out generation);
        IMetadataNode node = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Object);
        reader.Context().PushNode(node);
        reader.Reset();
        if (!reader.MatchesNext(StringDecoder2.GetString(1580704257), false))
        {
            throw new ConversionException2(StringDecoder2.GetString(1581152215));
        }
        reader.Seek(3L, SeekOrigin.Current);
        reader.Reset();
    }

    public void ReadObjectEnd(IStreamReader2 reader)
    {
        try
        {
            // Skips six characters for the end token without verifying them.
            reader.Seek(6L, SeekOrigin.Current);
        }
        catch (Exception exception)
        {
            throw new ConversionException2(exception.Message, exception);
        }
        finally
        {
            if (reader.Context().NodeDepth() > 0)
            {
                reader.Context().PopNode();
            }
        }
    }

    /// <summary>
    /// Parses a delimited PDF string into decoded characters and a raw form. decodedText changes
    /// only on success, and isHex is set as soon as the delimiters are recognized.
    /// </summary>
    public void UnescapePdfString(string text, ref string decodedText, out string rawText, ref bool isHex)
    {
        // The text must be non-empty, since text[0] is read first. Text not wrapped in <> or ()
        // sets rawText to empty and leaves decodedText unchanged.
        if (text[0] == '<' && text[text.Length - 1] == '>')
        {
            isHex = true;
        }
        else if (text[0] == '(' && text[text.Length - 1] == ')')
        {
            isHex = false;
        }
        else
        {
            rawText = string.Empty;
            return;
        }
        int length = text.Length;
        StringBuilder decoded = new StringBuilder();
        StringBuilder raw = new StringBuilder(length);
        if (isHex)
        {
            Span<char> pair = stackalloc char[2];
            int count = 0;
            raw.Append(text[0]);
            // Whitespace between hex digits is skipped, and each two digits become one character.
            // For "<4142>" decoded is "AB".
            for (int i = 1; i < length - 1; i++)
            {
                if (!PdfUtility.IsWhitespace(text[i]))
                {
                    pair[count++] = text[i];
                    raw.Append(text[i]);
                    if (count == 2)
                    {
                        try
                        {
                            decoded.Append(PdfUtility.HexPairToChar(pair[0], pair[1]));
                        }
                        catch (Exception)
                        {
                            // A pair that PdfUtility.HexPairToChar rejects abandons the whole
                            // parse, with rawText empty and decodedText untouched.
                            rawText = string.Empty;
                            return;
                        }
                        count = 0;
                    }
                    else if (count == 1 && i == length - 2)
                    {
                        decoded.Append(PdfUtility.HexPairToChar(pair[0], '0'));
                        count = 0;
                    }
                }
            }
            raw.Append(text[length - 1]);
        }
        else
        {
            isHex = false;
            decoded.Clear();
            raw.Clear();
            // The raw form of a literal string is its inner text unchanged. Only decoded resolves
            // escapes.
            raw.Append(text, 1, length - 2);
            for (int i = 1; i < length - 1; i++)
            {
                if (text[i] == '\\')
                {
                    // A backslash followed by up to three digits is an octal escape. For "\101"
                    // the digits "101" go to PdfUtility.ParseOctal and i moves past them. The
                    // bounds check keeps the lookahead inside the closing delimiter.
                    if (length - i - 2 > 0 && char.IsDigit(text[i + 1]))
                    {
                        string octal;
                        if (char.IsDigit(text[i + 2]))
                        {
                            if (char.IsDigit(text[i + 3]))
                            {
                                octal = new string(new char[] { text[i + 1], text[i + 2], text[i + 3] });
                                i += 3;
                            }
                            else
                            {
                                octal = new string(new char[] { text[i + 1], text[i + 2] });
                                i += 2;
                            }
                        }
                        else
                        {
                            octal = text[i + 1].ToString();
                            i++;
                        }
                        try
                        {
                            decoded.Append((char)PdfUtility.ParseOctal(octal));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Any other escaped character is mapped by PdfUtility.UnescapeChar, and
                        // the backslash itself is not kept.
                        char unescaped = PdfUtility.UnescapeChar(text[++i]);
                        decoded.Append(unescaped);
                    }
                }
                else
                {
                    decoded.Append(text[i]);
                }
            }
        }
        // Hex raw text is upper-cased and includes both angle brackets, while literal raw text has
        // no parentheses.
        rawText = isHex ? raw.ToString().ToUpperInvariant() : raw.ToString();
        decodedText = decoded.ToString();
    }

    /// <summary>
    /// Decides whether a separator must come between two items. There is none after a closing
    /// array, closing dictionary or string, and none before a closer (None). Otherwise one is
    /// needed before booleans, nulls, numbers and names, and before objects only when the depth is
    /// greater than 0.
    /// </summary>
    public bool RequiresSeparator(PdfObjectKind previous, PdfObjectKind next, int depth)
    {
        if (previous == PdfObjectKind.Array || previous == PdfObjectKind.Dictionary)
        {
            return false;
        }
        if (previous == PdfObjectKind.String || next == PdfObjectKind.None)
        {
            return false;
        }
        // For previous Number and next Name at depth 0, the first two checks fall through and the
        // inner test returns true. For next Object, depth 0 leads to false and depth 1 leads to
        // true.
        if (next != PdfObjectKind.Object || depth <= 0)
        {
            if (next != PdfObjectKind.Boolean && next != PdfObjectKind.Null && next != PdfObjectKind.Number)
            {
                return next == PdfObjectKind.Name;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a name beginning with '/'. Characters that PathReference.IsSafeChar accepts and that
    /// are ASCII are kept as they are, and all others are escaped with '#' hex pairs.
    /// </summary>
    private static char[] EncodeName(string name)
    {
        List<char> list = new List<char>(name.Length + 1) { '/' };
        for (int i = 0; i < name.Length; i++)
        {
            char c = name[i];
            if (PathReference.IsSafeChar(c) && c <= '\u007f')
            {
                list.Add(c);
                continue;
            }
            if (c > 255)
            {
                // Characters above 255 are written as their UTF-8 bytes, each escaped with two
                // hex digits.
                int count = char.IsHighSurrogate(c) && i + 1 < name.Length && char.IsLowSurrogate(name[i + 1]) ? 2 : 1;
                // A surrogate pair is encoded together as one code point. A lone surrogate is
                // encoded by itself through Encoding.UTF8.
                foreach (byte b in Encoding.UTF8.GetBytes(name.ToCharArray(i, count)))
                {
                    list.Add('#');
                    list.AddRange(PdfUtility.FormatHexChars(b, 2));
                }
                // Skips the low surrogate already consumed, since the loop adds one more.
                i += count - 1;
                continue;
            }
            // Characters from 128 to 255 and unsafe ASCII characters become a single '#' followed
            // by the two hex characters from PdfUtility.FormatHexChars of the code.
            list.Add('#');
            list.AddRange(PdfUtility.FormatHexChars(c, 2));
        }
        return list.ToArray();
    }

    /// <summary>
    /// Collects name characters after the slash until a terminator and returns them undecoded.
    /// DecodeName resolves the '#' escapes afterwards.
    /// </summary>
    private static List<char> ReadNameChars(IStreamReader2 reader)
    {
        bool done = false;
        List<char> list = new List<char>();
        try
        {
            while (!done)
            {
                byte current = reader.ReadRawByte();
                char c = (char)current;
                // A byte above '~' is paired with the byte after it and decoded as UTF-8, in the
                // order read. When the following byte is '/', the name ends there.
                // Whitespace, NUL or a delimiter also ends the name, and the terminating byte is
                // pushed back.
                if (!PdfUtility.NeedsNameEscape(c) || c == '\\' || c == '#')
                {
                    bool decided = false;
                    if (c > '~')
                    {
                        byte next = reader.ReadRawByte();
                        // When the second byte is 92, the pair is not decoded and the first
                        // character is judged by the whitespace test below. That second byte stays
                        // consumed.
                        if (next != 92)
                        {
                            if (next == 47)
                            {
                                list.Add(c);
                                done = true;
                            }
                            else
                            {
                                c = Encoding.UTF8.GetString(new byte[] { current, next })[0];
                            }
                            decided = true;
                        }
                    }
                    if (!decided)
                    {
                        done = char.IsWhiteSpace(c) || c == '\0';
                    }
                }
                else
                {
                    done = true;
                }
                if (!done)
                {
                    list.Add(c);
                }
                else
                {
                    reader.Seek(-1L, SeekOrigin.Current);
                }
            }
        }
        catch (EndOfStreamException)
        {
        }
        return list;
    }

    /// <summary>
    /// True only when both index and index + 1 are within the list and both are hex digits.
    /// </summary>
    private static bool HasHexPair(IList<char> chars, int index)
    {
        if (index + 1 < chars.Count && PdfUtility.IsHexDigit(chars[index]))
        {
            return PdfUtility.IsHexDigit(chars[index + 1]);
        }
        return false;
    }

    private static string DecodeName(List<char> chars)
    {
        int num = 0;
        int count = chars.Count;

        // Any leading slashes are dropped before decoding.
        while (num < count && chars[num] == '/')
        {
            num++;
        }
        StringBuilder stringBuilder = new StringBuilder(count - num);
        while (num < count)
        {
            char c = chars[num];
            // A '#' counts as an escape only when two hex digits follow, so "A#4" keeps '#' and
            // '4' literally while "#41" becomes one character.
            if (c == '#' && HasHexPair(chars, num + 1))
            {
                char value = ReadHexChar(chars, count, ref num);
                stringBuilder.Append(value);
            }
            else
            {
                stringBuilder.Append(c);
                num++;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Starts with index on the '#', steps past it and reads up to two hex digits. For "#41" this
    /// gives 4, then (4 &lt;&lt; 4) + 1 = 65, and index ends just after the '1'.
    /// </summary>
    private static char ReadHexChar(IList<char> chars, int count, ref int index)
    {
        int num = 0;
        int num2 = 0;
        index++;
        while (num2 < 2 && index < count)
        {
            char c = chars[index];
            if (!PdfUtility.IsHexDigit(c))
            {
                break;
            }
            num2++;
            index++;
            int num3;
            if (c >= 'A' && c <= 'F')
            {
                num3 = c - 65 + 10;
            }
            else if (c >= 'a' && c <= 'f')
            {
                num3 = c - 97 + 10;
            }
            else
            {
                num3 = c - 48;
            }
            num = (num << 4) + num3;
        }
        return (char)num;
    }

    /// <summary>
    /// Fills digits from the right end. 305 gives 5 at slot 19, 0 at 18 and 3 at 17, and returns
    /// 17.
    /// </summary>
    private int FormatInteger(long value, IByteWriter writer, byte[] digits)
    {
        if (value < 0)
        {
            // The sign byte goes straight to the writer before the caller writes the digits, which
            // keeps the output in order.
            writer.Write((byte)45);
            value = -value;
        }
        int num = 20;
        while (value > 0)
        {
            long num2 = value / 10;
            digits[--num] = (byte)(48 + (value - num2 * 10));
            value = num2;
        }
        return num;
    }

    private string FormatDouble(double value)
    {
        if (CommonHelpers.IsPositive(value))
        {
            return StringDecoder2.GetString(1580706923);
        }
        if (CommonHelpers.IsGreaterThanOne(value))
        {
            return StringDecoder2.GetString(1580726572);
        }
        if (CommonHelpers.IsLessThanNegativeOne(value))
        {
            return StringDecoder2.GetString(1580698622);
        }
        // Values that are within 0.1 of a whole number after scaling by 1e10 use the first format,
        // others the second. 0.25 scales exactly and uses the first, while 1/3 leaves about 0.33
        // and uses the second.
        string result = string.Empty;
        if (Math.Abs(Math.Round(value * 10000000000.0) - value * 10000000000.0) < 0.1)
        {
            result = value.ToString(StringDecoder2.GetString(1581154653), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }
        else
        {
            result = value.ToString(StringDecoder2.GetString(1581113566), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }
        return result;
    }

    /// <summary>
    /// Used by ReadNumber to skip U+00A0 inside a number instead of ending it.
    /// </summary>
    private bool IsNonBreakingSpace(char value)
    {
        return value == '\u00a0';
    }

    /// <summary>
    /// Returns null for null input. Otherwise characters below space or above 0x7F become a
    /// backslash plus PdfUtility.ToOctalString of the character, and the rest are copied.
    /// </summary>
    private static string EscapeString(string text)
    {
        if (text == null)
        {
            return null;
        }
        StringBuilder stringBuilder = null;
        char[] array = text.ToCharArray();
        char[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            // One character above 255 switches the whole text to big-endian UTF-16 bytes, one char
            // per byte, behind a fixed prefix that is appended unescaped.
            if (array2[i] > 'ÿ')
            {
                byte[] bytes = Encoding.BigEndianUnicode.GetBytes(text);
                array = Array.ConvertAll(bytes, b => (char)b);
                stringBuilder = new StringBuilder(array.Length + 2);
                stringBuilder.Append(StringDecoder2.GetString(1581113568));
                break;
            }
        }
        if (stringBuilder == null)
        {
            stringBuilder = new StringBuilder(array.Length);
        }
        char c = '\0';
        string text3 = null;
        char[] array3 = array;
        for (int j = 0; j < array3.Length; j++)
        {
            char c2 = array3[j];
            if (c2 < ' ' || c2 > '\u007f')
            {
                // The last octal string is reused when the same character repeats, so a run such
                // as three 0xE9 characters calls ToOctalString once.
                string text2 = ((text3 == null || c != c2) ? PdfUtility.ToOctalString(c2) : text3);
                text3 = text2;
                c = c2;
                stringBuilder.Append('\\').Append(text2);
            }
            else
            {
                stringBuilder.Append(c2);
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Uses the same re-encoding and octal escaping as EscapeString. When keepControlChars is true,
    /// characters below space and above 0x7F are copied as they are instead. Null input returns
    /// true with a null result.
    /// </summary>
    private static bool TryEscapeString(string text, bool keepControlChars, out string escaped)
    {
        escaped = null;
        if (text == null)
        {
            return true;
        }
        StringBuilder stringBuilder = null;
        char[] array = text.ToCharArray();
        char[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            if (array2[i] > 'ÿ')
            {
                byte[] bytes = Encoding.BigEndianUnicode.GetBytes(text);
                array = Array.ConvertAll(bytes, b => (char)b);
                stringBuilder = new StringBuilder(array.Length + 2);
                stringBuilder.Append(StringDecoder2.GetString(1581113568));
                break;
            }
        }
        if (stringBuilder == null)
        {
            stringBuilder = new StringBuilder(array.Length);
        }
        bool num = false;
        char[] array3 = array;
        for (int j = 0; j < array3.Length; j++)
        {
            if (array3[j] > '\u01ff')
            {
                num = true;
                break;
            }
        }
        if (num)
        {
            return false;
        }
        char c = '\0';
        string text3 = null;
        char[] array4 = array;
        for (int k = 0; k < array4.Length; k++)
        {
            char c2 = array4[k];
            if (!keepControlChars)
            {
                if (c2 < ' ' || c2 > '\u007f')
                {
                    string text2 = ((text3 == null || c != c2) ? PdfUtility.ToOctalString(c2) : text3);
                    text3 = text2;
                    c = c2;
                    stringBuilder.Append('\\').Append(text2);
                    continue;
                }
            }
            // Characters that PdfUtility.IsHexAlphabetChar accepts get a backslash before them,
            // whether or not control characters are kept.
            if (PdfUtility.IsHexAlphabetChar(c2))
            {
                stringBuilder.Append('\\');
            }
            stringBuilder.Append(c2);
        }
        escaped = stringBuilder.ToString();
        return true;
    }

    /// <summary>
    /// Encodes each character as hex digits from PdfUtility.WriteHexDigits between two fixed
    /// delimiter bytes. Null or empty input returns just the two delimiters.
    /// </summary>
    private static byte[] EncodeHex(string text)
    {
        if (text == null || text.Length == 0)
        {
            return new byte[2] { 60, 62 };
        }
        int defaultCount = 2;
        int count = 2;
        CharQuad digits = default(CharQuad);
        // Reserves four digits per character plus both delimiters. count is reset to 2 before each
        // character because WriteHexDigits may change it.
        byte[] array = new byte[text.Length * 4 + 2];
        array[0] = 60;
        int num = 1;
        for (int i = 0; i < text.Length; i++)
        {
            PdfUtility.WriteHexDigits((int)text[i], ref count, ref digits);
            for (int j = 0; j < count; j++)
            {
                array[num++] = (byte)digits[j];
            }
            count = defaultCount;
        }
        array[num] = 62;
        // A shorter output is copied into an exact-size array. For "AB" at two digits each, num
        // ends at 5, the closing byte goes to slot 5 and six bytes are returned from the ten
        // reserved.
        if (num == array.Length - 1)
        {
            return array;
        }
        byte[] array2 = new byte[num += 1];
        Array.Copy(array, array2, num);
        return array2;
    }

    /// <summary>
    /// Both numbers are truncated to int. A null from either ReadNumber call makes .Value throw
    /// InvalidOperationException.
    /// </summary>
    private void ReadObjectNumbers(IStreamReader2 reader, out int objectNumber, out int generation)
    {
        objectNumber = (int)ReadNumber(reader).Value;
        generation = (int)ReadNumber(reader).Value;
    }
}
