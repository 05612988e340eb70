/*
 * Splits a multipart text stream into PackagePart objects with decoded content. ReadParts wraps
 * the stream in a reader, and ReadHeaders finds either a boundary parameter or one fixed header
 * value. ReadBoundaryParts walks the parts between boundary lines, and ReadPart collects each
 * part's headers and body and decodes it by transfer encoding. Parts with one fixed transfer
 * encoding and content type prefix are then cut again as raw bytes by ExtractBinaryParts. It finds
 * them in the original bytes by counting boundary matches and header lines. The lists and the
 * boundary live in fields that are never cleared, so each instance serves one read.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

internal sealed class EncodingConverter
{
    private List<PackagePart> parts;

    private StreamReader reader;

    private Encoding encoding;

    /// <summary>
    /// Text whose occurrence on a line marks a boundary parameter; the value follows it directly.
    /// </summary>
    private string boundaryKey = StringTable.xjd(-301265119);

    /// <summary>
    /// A header which, when its value equals one fixed string, makes the rest of the stream a
    /// single part with no boundary.
    /// </summary>
    private string headerKey = StringTable.xjd(-301241030);

    /// <summary>
    /// Parts to be read again as raw bytes, each carrying its position and header line count in
    /// startOffset and endOffset.
    /// </summary>
    private List<PackagePart> binaryParts;

    /// <summary>
    /// The parsed boundary value with a fixed prefix; it is matched as text in lines and, once
    /// encoded, as bytes.
    /// </summary>
    private string boundary;

    public EncodingConverter()
    {
        parts = new List<PackagePart>();
        binaryParts = new List<PackagePart>();
    }

    public List<PackagePart> ReadParts(Stream stream, Encoding sourceEncoding)
    {
        // Saved so ExtractBinaryParts can read the same bytes again from where parsing began.
        long startPosition = stream.Position;
        encoding = sourceEncoding;
        reader = new StreamReader(stream, sourceEncoding);
        try
        {
            ReadHeaders();
            if (binaryParts != null && boundary != null)
            {
                ExtractBinaryParts(startPosition, stream, sourceEncoding.GetBytes(boundary));
            }
            return parts;
        }
        finally
        {
            // Runs after the return value is taken, and even when parsing throws. Since parts is
            // the returned list, a part added here still reaches the caller. A stream over 100
            // bytes that yielded no parts is decoded whole with the encoding value that selects
            // quoted-printable in DecodeContent.
            if (parts.Count == 0 && stream != null && stream.Length > 100L)
            {
                stream.Position = 0L;
                Stream decoded = DecodeContent(stream, StringTable.xjd(-301265752), sourceEncoding);
                if (decoded != null)
                {
                    PackagePart part = new PackagePart();
                    part.contentType = StringTable.xjd(-301265145);
                    part.afgg = StringTable.xjd(-301241044);
                    part.afge = decoded;
                    parts.Add(part);
                }
            }
        }
    }

    /// <summary>
    /// A boundary line hands control to ReadBoundaryParts, which consumes the parts; scanning then
    /// resumes on later lines until the end of the stream.
    /// </summary>
    private void ReadHeaders()
    {
        while (reader.Peek() != -1)
        {
            string value;
            string line = reader.ReadLine();
            if (line.IndexOf(headerKey) != -1)
            {
                if (StringHelper.EqualsIgnoreCase(line.Substring(headerKey.Length + 1), StringTable.xjd(-301241064)))
                {
                    ReadPart(null);
                    return;
                }
            }
            else
            {
                int keyIndex = line.IndexOf(boundaryKey);
                if (keyIndex <= -1)
                {
                    continue;
                }
                // IndexOf returns -1 when there is no ';', which is below keyIndex, so the value
                // then runs to the end of the line.
                int endIndex = line.IndexOf(';', keyIndex);
                int valueStart = keyIndex + boundaryKey.Length;
                if (endIndex < keyIndex)
                {
                    endIndex = line.Length;
                }
                value = line.Substring(valueStart, endIndex - valueStart);
                // A value that starts and ends with the same fixed mark loses its first and last
                // character before the prefix is added.
                if (value.StartsWith(StringTable.xjd(-301352431)) && value.EndsWith(StringTable.xjd(-301352431)))
                {
                    value = value.Substring(1, value.Length - 2);
                }
                value = StringTable.xjd(-301217553) + value;
                boundary = value;
                ReadBoundaryParts(boundary);
            }
        }
    }

    /// <summary>
    /// The for loop hands each boundary line to ReadPart, which returns the line that ended that
    /// part, normally the next boundary. A line that does not start with the boundary ends the
    /// loop, and the outer loop reads on. A line that ends with the fixed suffix and is not the
    /// bare boundary ends the walk.
    /// </summary>
    private void ReadBoundaryParts(string partBoundary)
    {
        while (reader.Peek() != -1)
        {
            string line;
            for (line = reader.ReadLine(); line != null && line.StartsWith(partBoundary); line = ReadPart(partBoundary))
            {
                if (line.EndsWith(StringTable.xjd(-301217553)) && line != partBoundary)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Reads header lines until a body line appears, then copies body lines into a buffer until the
    /// boundary. It returns the last trimmed line read, or null when a nested boundary was handled.
    /// </summary>
    private string ReadPart(string partBoundary)
    {
        string trimmedLine;
        string location;
        StreamWriter writer = null;
        MemoryStream buffer = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        // For one encoding name, the writer uses StreamWriter's default UTF-8 encoding instead of
        // the source encoding.
        if (encoding.WebName.ToUpper() == StringTable.xjd(-301241080))
        {
            writer = new StreamWriter(buffer);
        }
        else
        {
            writer = new StreamWriter(buffer, encoding);
        }
        string contentId = null;
        location = null;
        string transferEncoding = null;
        string[] typeParts = null;
        string contentType = null;
        string line = null;
        trimmedLine = null;
        string charset = null;
        int lineCount = 0;
        bool inBody = false;
        int bodyStartLine = 0;
        while (reader.Peek() != -1)
        {
            long position = reader.BaseStream.Position;
            line = reader.ReadLine();
            trimmedLine = line.Trim();
            // Body lines, blank ones included, are written with a fixed line terminator so the
            // buffer can be decoded as text.
            if (inBody)
            {
                if (trimmedLine == null || trimmedLine == string.Empty)
                {
                    writer.Write(StringTable.xjd(-301352363));
                    continue;
                }
                if (partBoundary != null && trimmedLine.StartsWith(partBoundary))
                {
                    break;
                }
                writer.Write(line);
                writer.Write(StringTable.xjd(-301352363));
                continue;
            }
            // Counts header-phase lines, blank ones too. The count when the body starts becomes
            // endOffset, which SkipLines later uses to step over the header lines in the raw
            // bytes.
            lineCount++;
            if (trimmedLine == null || trimmedLine == string.Empty)
            {
                continue;
            }
            string lowerLine = trimmedLine.ToLower();
            // A boundary parameter inside a part means nested parts. They are read recursively
            // with the new boundary and no part is made for this block, and the null return ends
            // the caller's for loop.
            if (trimmedLine.IndexOf(boundaryKey) > -1)
            {
                string value = trimmedLine.Substring(trimmedLine.IndexOf(boundaryKey) + boundaryKey.Length);
                if (value.IndexOf(';') != -1)
                {
                    value = value.Substring(0, value.IndexOf(';'));
                }
                if (value.StartsWith(StringTable.xjd(-301352431)) && value.EndsWith(StringTable.xjd(-301352431)))
                {
                    value = value.Substring(1, value.Length - 2);
                }
                value = StringTable.xjd(-301217553) + value;
                partBoundary = value;
                ReadBoundaryParts(partBoundary);
                return null;
            }
            if (partBoundary != null && trimmedLine.StartsWith(partBoundary))
            {
                break;
            }
            if (lowerLine.StartsWith(StringTable.xjd(-301241084)))
            {
                contentId = TrimCharacters.ExtractValue(trimmedLine);
            }
            else if (lowerLine.StartsWith(StringTable.xjd(-301240979)))
            {
                location = TrimCharacters.ExtractValue(trimmedLine);
                // The first and last characters of the location can be trimmed only if a
                // transfer-encoding header came earlier in the part, so header order matters.
                if (transferEncoding != null && transferEncoding.IndexOf(StringTable.xjd(-301418880)) > -1)
                {
                    if (location.StartsWith(StringTable.xjd(-301382652)))
                    {
                        location = location.Substring(1);
                    }
                    if (location.EndsWith(StringTable.xjd(-301382549)))
                    {
                        location = location.Substring(0, location.Length - 1);
                    }
                }
            }
            else if (lowerLine.StartsWith(StringTable.xjd(-301240904)))
            {
                typeParts = trimmedLine.Split(new char[1] { ';' });
                contentType = TrimCharacters.ExtractValue(typeParts[0]);
                if (typeParts.Length > 1)
                {
                    string parameter = typeParts[1];
                    int keyIndex = parameter.IndexOf(StringTable.xjd(-301240915));
                    if (keyIndex != -1)
                    {
                        int valueStart = keyIndex + 8;
                        charset = parameter.Substring(valueStart).Trim(TrimCharacters.Delimiters);
                    }
                }
            }
            else if (lowerLine.StartsWith(StringTable.xjd(-301240996)))
            {
                transferEncoding = TrimCharacters.ExtractValue(trimmedLine);
            }
            else if (lineCount > 3 && (transferEncoding == null || transferEncoding.IndexOf(StringTable.xjd(-301418880)) <= -1 || (line.IndexOf(':') == -1 && line.IndexOf('.') == -1)))
            {
                writer.Write(line);
                writer.Write(StringTable.xjd(-301352363));
                inBody = true;
                bodyStartLine = lineCount;
            }
        }
        writer.Flush();
        buffer.Position = 0L;
        Stream content = DecodeContent(buffer, transferEncoding, encoding);
        if (content != null)
        {
            PackagePart part = new PackagePart();
            part.contentType = contentType;
            // Named by the content id when there is one, else by a fixed prefix plus the location.
            part.partName = ((contentId == null) ? (StringTable.xjd(-301243716) + location) : contentId);
            part.afgg = charset;
            part.afge = content;
            if (transferEncoding == StringTable.xjd(-301243735) && contentType != null && contentType.StartsWith(StringTable.xjd(-301265033)))
            {
                binaryParts.Add(part);
            }
            // endOffset is the header-phase line count at the body's first line and startOffset is
            // the part's position in parts; ExtractBinaryParts reads both.
            part.endOffset = bodyStartLine;
            part.startOffset = parts.Count;
            parts.Add(part);
        }
        return trimmedLine;
    }

    private void ExtractBinaryParts(long startPosition, Stream stream, byte[] boundaryBytes)
    {
        if (binaryParts.Count == 0 || !stream.CanRead)
        {
            return;
        }
        stream.Seek(startPosition, SeekOrigin.Begin);
        byte[] data = StreamUtilities.ReadStreamBytes(stream, false);
        int lastIndex = -1;
        int offset = 0;
        while (binaryParts.Count != 0)
        {
            PackagePart part = binaryParts[0];
            binaryParts.RemoveAt(0);
            // Searches from the current offset for the boundary match that opens this part. Counts
            // are relative to the previous binary part, so a first binary part at position 2 needs
            // the third match.
            offset = FindBoundary(data, boundaryBytes, offset, part.startOffset - lastIndex);
            lastIndex = part.startOffset;
            if (offset < 0)
            {
                break;
            }
            offset = SkipLines(data, offset, part.endOffset);
            if (offset < 0)
            {
                break;
            }
            int end = FindBoundary(data, boundaryBytes, offset, 1);
            int next = end;
            if (next < 0)
            {
                break;
            }
            // Steps back from the closing boundary over CR and LF bytes so the trailing line break
            // is not copied; with bytes X Y CR LF before the boundary, content ends at Y.
            do
            {
                end--;
            }
            while (data[end] == 13 || data[end] == 10);
            byte[] content = new byte[end - offset + 1];
            Buffer.BlockCopy(data, offset, content, 0, content.Length);
            if (part.afge != null)
            {
                part.afge.Close();
            }
            // The text-decoded stream is closed and replaced by the raw bytes.
            part.afge = new MemoryStream(content);
            offset = next;
        }
    }

    /// <summary>
    /// LF or CR LF each count as one line, and a lone CR does not. Returns the index just past the
    /// count-th line break, or -1 if the data ends first.
    /// </summary>
    private int SkipLines(byte[] data, int offset, int count)
    {
        while (offset < data.Length)
        {
            byte b = data[offset];
            switch (b)
            {
                case 10:
                    count--;
                    break;
                case 13:
                    if (offset + 1 < data.Length && data[offset + 1] == 10)
                    {
                        offset++;
                        count--;
                    }
                    break;
            }
            if (count == 0)
            {
                return offset + 1;
            }
            offset++;
        }
        return -1;
    }

    /// <summary>
    /// Byte-by-byte search that returns the start of the occurrence-th match counted from offset,
    /// so 1 means the next match. Matches may overlap, and -1 means not found.
    /// </summary>
    private int FindBoundary(byte[] data, byte[] pattern, int offset, int occurrence)
    {
        while (offset < data.Length)
        {
            if (data[offset] == pattern[0])
            {
                bool matched = true;
                for (int k = 0; k < pattern.Length; k++)
                {
                    if (offset + k >= data.Length || data[offset + k] != pattern[k])
                    {
                        matched = false;
                        break;
                    }
                }
                if (matched)
                {
                    occurrence--;
                    if (occurrence == 0)
                    {
                        return offset;
                    }
                }
            }
            offset++;
        }
        return -1;
    }

    private Stream DecodeContent(Stream source, string transferEncoding, Encoding sourceEncoding)
    {
        Stream result = null;
        if (transferEncoding != null)
        {
            string lowerEncoding = transferEncoding.ToLower();
            // One fixed encoding value means no decoding and falls through to a plain copy; null
            // or unknown encodings do the same.
            if (!(lowerEncoding == StringTable.xjd(-301243740)))
            {
                if (lowerEncoding == StringTable.xjd(-301265752))
                {
                    result = QuotedPrintableCodec.DecodeStream(source, sourceEncoding);
                }
                else if (lowerEncoding == StringTable.xjd(-301418880))
                {
                    // Base64 text that fails to decode is reported, and the part falls back to the
                    // plain copy.
                    string text = new StreamReader(source, sourceEncoding).ReadToEnd();
                    if (!string.IsNullOrEmpty(text))
                    {
                        try
                        {
                            result = new MemoryStream(Convert.FromBase64String(text));
                        }
                        catch (Exception ex)
                        {
                            ExceptionFormatter.ReportException(ex);
                        }
                    }
                }
            }
        }
        if (result == null)
        {
            result = new MemoryStream(StreamUtilities.ReadStreamBytes(source, false));
        }
        return result;
    }
}
