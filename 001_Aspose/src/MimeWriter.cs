/*
 * Writes parts as a multipart MIME document through a StreamWriter. The constructor builds the
 * boundary, BoundaryLine and content-type line from table strings, the current time and the
 * encoding's web name. Write then emits a header, the main part, the other parts, a final part and
 * a closing delimiter.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class MimeWriter
{
    private string boundary;

    internal string BoundaryLine;

    private string contentTypeLine;

    private StreamWriter writer;

    private List<Aspose.Cells.StreamProviderOptions> parts;

    private string boundaryDelimiter;

    [FieldFlag]
    private Encoding encoding;

    private Aspose.Cells.StreamProviderOptions mainPart;

    private Aspose.Cells.StreamProviderOptions lastPart;

    public MimeWriter(Encoding encoding)
    {
        this.encoding = encoding;
        // A null encoding falls back to UTF-8.
        if (this.encoding == null)
        {
            this.encoding = Encoding.UTF8;
        }

        System.DateTime dateTime = System.DateTime.Now;
        string text = dateTime.ToString(StringTable.xjd(-301240785));
        boundary = StringTable.xjd(-301240808) + text;
        boundaryDelimiter = StringTable.xjd(-301217553) + boundary;
        BoundaryLine = StringTable.xjd(-301240711) + text + StringTable.xjd(-301357307);
        contentTypeLine = StringTable.xjd(-301240730) + this.encoding.WebName + StringTable.xjd(-301352431);
    }

    /// <summary>
    /// Needs at least two parts: the last entry is written first as the main part and the second to
    /// last is written last, always as UTF-8; both are removed from the list held in parts.
    /// </summary>
    internal void Write(Stream stream, hfs source)
    {
        parts = source.bhkd;
        int count = parts.Count;
        mainPart = parts[count - 1];
        lastPart = parts[count - 2];
        // Removing the last index first keeps count - 2 a valid index for the second removal.
        parts.RemoveAt(count - 1);
        parts.RemoveAt(count - 2);
        writer = new StreamWriter(stream, encoding);
        WriteHeader();
        WritePart(mainPart, encoding);
        for (int i = 0; i < parts.Count; i++)
        {
            WritePart(parts[i], encoding);
        }

        WritePart(lastPart, Encoding.UTF8);
        writer.WriteLine(boundaryDelimiter + StringTable.xjd(-301217553));
        writer.Flush();
    }

    private void WriteHeader()
    {
        writer.WriteLine(StringTable.xjd(-301240387));
        writer.WriteLine(StringTable.xjd(-301240411));
        writer.WriteLine(StringTable.xjd(-301240443) + boundary + StringTable.xjd(-301352431));
        writer.WriteLine();
        writer.WriteLine(StringTable.xjd(-301240373));
        writer.WriteLine();
        writer.Flush();
    }

    /// <summary>
    /// Each part begins with the delimiter and a header naming part.chxo; the stream is rewound so
    /// it is written from its start.
    /// </summary>
    private void WritePart(Aspose.Cells.StreamProviderOptions part, Encoding partEncoding)
    {
        writer.WriteLine(boundaryDelimiter);
        writer.WriteLine(StringTable.xjd(-301241138) + BoundaryLine + part.chxo);
        part.chxq.Seek(0L, SeekOrigin.Begin);
        // Flagged parts must be MemoryStreams and chxo must have an extension, whose text after
        // the dot goes into the header; only the first Length bytes of the buffer are base64
        // encoded.
        if (part.chxs)
        {
            writer.WriteLine(StringTable.xjd(-301241291));
            writer.WriteLine(StringTable.xjd(-301241331) + Path.GetExtension(part.chxo).Substring(1));
            writer.WriteLine();
            MemoryStream memoryStream = (MemoryStream)part.chxq;
            string text = System.Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
            writer.WriteLine(text);
        }
        else
        {
            // Other parts are quoted-printable encoded in partEncoding.
            writer.WriteLine(StringTable.xjd(-301241238));
            writer.WriteLine(contentTypeLine);
            writer.WriteLine();
            QuotedPrintableCodec.EncodeToWriter(part.chxq, writer, partEncoding);
        }

        writer.WriteLine();
        writer.WriteLine();
    }
}
