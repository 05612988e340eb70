/*
 * Holds three separate helpers. The first derives two amounts from a page layout by subtracting
 * its margins. The second is a binary record that reads and writes a header, a short, a section
 * and a trailer in a fixed order. The third wraps an exception in a missing-dependency exception
 * with a multi-line message.
 */
using System;
using System.IO;
using System.Text;

internal sealed class TrimmedBounds
{
    private Amount minCorner;

    private Amount maxCorner;

    public TrimmedBounds(Amount width, Amount height)
    {
        SetMinCorner(width);
        SetMaxCorner(height);
    }

    /// <summary>
    /// Starts from the two page size values and subtracts each margin for which cagx is false. The
    /// first two margins reduce width and the other two reduce height. For example, a width of 600
    /// with margins of 50 and 30 gives 520. Both results are converted to TagKind.Option15 before
    /// being wrapped, and width becomes minCorner.
    /// </summary>
    public static TrimmedBounds FromPageBox(PageLayout2 pageLayout)
    {
        Amount width = pageLayout.GetPageSize().ccuy();
        Amount height = pageLayout.GetPageSize().ccuw();
        if (!pageLayout.GetMargins().eoej().cagx())
        {
            width -= pageLayout.GetMargins().eoej().cagu();
        }
        if (!pageLayout.GetMargins().eoef().cagx())
        {
            width -= pageLayout.GetMargins().eoef().cagu();
        }
        if (!pageLayout.GetMargins().eoed().cagx())
        {
            height -= pageLayout.GetMargins().eoed().cagu();
        }
        if (!pageLayout.GetMargins().eoeh().cagx())
        {
            height -= pageLayout.GetMargins().eoeh().cagu();
        }
        return new TrimmedBounds(Measurement.CreateHzmSeventh(width.ConvertTo(TagKind.Option15)), Measurement.CreateHzmSeventh(height.ConvertTo(TagKind.Option15)));
    }

    internal Amount GetMinCorner()
    {
        return minCorner;
    }

    private void SetMinCorner(Amount value)
    {
        minCorner = value;
    }

    internal Amount GetMaxCorner()
    {
        return maxCorner;
    }

    private void SetMaxCorner(Amount value)
    {
        maxCorner = value;
    }
}
internal sealed class PdfElementData : BinaryRecord10
{
    private BinaryHeaderRecord header = new BinaryHeaderRecord();

    private RecordSection content = new RecordSection();

    /// <summary>
    /// The 16-bit value sits between the header and the content in the binary layout.
    /// </summary>
    private short flags;

    private PairedRecord trailer = new PairedRecord();

    public RecordSection GetContent()
    {
        return content;
    }

    public void SetContent(RecordSection value)
    {
        content = value;
    }

    internal BinaryHeaderRecord GetHeader()
    {
        return header;
    }

    internal void SetHeader(BinaryHeaderRecord value)
    {
        header = value;
    }

    internal short GetFlags()
    {
        return flags;
    }

    internal void SetFlags(short value)
    {
        flags = value;
    }

    /// <summary>
    /// The header must be read first, because its page size sets how many items the content section
    /// reads. The read order must stay the mirror of WriteContent.
    /// </summary>
    protected override void ReadContent(BinaryReader aBinaryReader)
    {
        GetHeader().ReadFrom(aBinaryReader);
        SetFlags(aBinaryReader.ReadInt16());
        content.SetItemCount(GetHeader().GetPageSize());
        content.ReadFrom(aBinaryReader);
        trailer.ReadFrom(aBinaryReader);
    }

    /// <summary>
    /// Writes in the same order that ReadContent consumes: header, flags, content, trailer.
    /// </summary>
    protected override void WriteContent(BinaryWriter aBinaryWriter)
    {
        GetHeader().__nc8fb41e595cffe61f801d7f9(aBinaryWriter);
        aBinaryWriter.Write(flags);
        content.__nc8fb41e595cffe61f801d7f9(aBinaryWriter);
        trailer.__nc8fb41e595cffe61f801d7f9(aBinaryWriter);
    }
}
internal static class DependencyExceptionFactory
{
    /// <summary>
    /// Rejects a null inner exception. It then builds the message from a first line and four more
    /// appended lines, two of which format the same inserted string. It returns the exception
    /// rather than throwing it.
    /// </summary>
    internal static DraneZo.MissingOptionalDependencyException BuildMissingDependencyException(Exception innerException)
    {
        if (innerException == null)
        {
            throw new ArgumentNullException(StringDecoder2.DecodeString(1581191792));
        }
        StringBuilder message = new StringBuilder(StringDecoder2.DecodeString(1581191685));
        message.AppendLine();
        message.AppendLine(StringDecoder2.DecodeString(1581191923));
        message.AppendLine(string.Format(StringDecoder2.DecodeString(1581194502), (object)StringDecoder2.DecodeString(1581194702)));
        message.AppendLine(string.Format(StringDecoder2.DecodeString(1581194735), (object)StringDecoder2.DecodeString(1581194702)));
        message.AppendLine(string.Format(StringDecoder2.DecodeString(1581194671), (object)StringDecoder2.DecodeString(1581194322)));
        return new DraneZo.MissingOptionalDependencyException(message.ToString(), innerException);
    }
}
