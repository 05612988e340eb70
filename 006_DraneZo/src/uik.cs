using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal class ValueList
{
    readonly List<uint> values = new List<uint>();
    internal ValueList()
    {
    }

    internal ValueList(Stream stream)
    {
        stream.Position = 0;
        // Reads one unsigned 32-bit value per whole 4 bytes from the start of the stream; a
        // trailing 1 to 3 bytes are ignored, so a 10-byte stream yields 2 values.
        ReadValues(stream, (int)stream.Length / 4);
    }

    internal void ReadValues(Stream input, int dateCount)
    {
        // Each value is four little-endian bytes, so the encoding given here has no effect on the
        // values read or written.
        BinaryReader br = new BinaryReader(input, Encoding.Unicode);
        for (int dateIndex = 0; dateIndex < dateCount; dateIndex++)
            values.Add(br.ReadUInt32());
    }

    internal MemoryStream ToStream()
    {
        MemoryStream resultMs = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(resultMs, Encoding.Unicode);
        // Values are written in list order, four bytes each, so the stream length is Count() times
        // 4.
        for (uint i = 0; i < values.Count; i++)
            bw.Write(this[i]);
        // The stream is returned positioned at its end; callers must rewind it before reading.
        return resultMs;
    }

    internal void Add(uint value)
    {
        values.Add(
            value
            );
    }

    internal uint this[uint index]
    {
        get
        {
            return values[(int)index];
        }
        set
        {
            values[(int)index] = value;
        }
    }

    internal int Count()
    {
        return values.Count;
    }
}

internal sealed class SpanHelper
{
    internal static ReadOnlySpan<TElement> ToReadOnlySpan<TBuffer, TElement>(in TBuffer buffer, int length) => MemoryMarshal.CreateReadOnlySpan<TElement>(in Unsafe.As<TBuffer, TElement>(ref Unsafe.AsRef(in buffer)), length);
}

internal sealed class ReportHeaderFooter : IGlyphTables
{
    ExternalReference header;
    ExternalReference footer;
    ExternalReference leftMargin;
    ExternalReference rightMargin;
    ExternalReference firstExtra;
    ExternalReference secondExtra;
    ExternalReference pageNumber;
    ExternalReference date;

    internal ExternalReference GetHeader()
    {
        return header;
    }

    internal void SetHeader(ExternalReference value)
    {
        header = value;
    }

    internal ExternalReference GetFooter()
    {
        return footer;
    }

    internal void SetFooter(ExternalReference value)
    {
        footer = value;
    }

    internal ExternalReference GetLeftMargin()
    {
        return leftMargin;
    }

    internal void SetLeftMargin(ExternalReference value)
    {
        leftMargin = value;
    }

    internal ExternalReference GetRightMargin()
    {
        return rightMargin;
    }

    internal void SetRightMargin(ExternalReference value)
    {
        rightMargin = value;
    }

    internal ExternalReference GetPageNumber()
    {
        return pageNumber;
    }

    internal void SetPageNumber(ExternalReference value)
    {
        pageNumber = value;
    }

    internal ExternalReference GetDate()
    {
        return date;
    }

    internal void SetDate(ExternalReference value)
    {
        date = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> entries = new List<ConfigNode2>();
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580697898), header));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580725851), footer));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719880), leftMargin));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719903), rightMargin));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580663229), firstExtra));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580663219), secondExtra));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580663306), pageNumber));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580663326), date));
        return entries.ToArray();
    }
}

internal sealed class PdfReport : PageBuilderBase
{
    readonly bool useAltText;

    readonly string text;

    readonly TextFont font;

    readonly ColorValue9 color;

    readonly int lineCount;

    readonly string displayText;
    EmbeddedImage2 image;
    static readonly char[] separators = new char[] { '\n', '\r' };

    internal PdfReport(CanvasElement canvas, TextBlock block)
        : base(canvas, block)
    {
        useAltText = block.GetUseAltText();
        text = block.GetText();
        font = block.GetFont();
        color = block.GetAlignment();
        lineCount = block.GetLineCount();
        displayText = block.GetDisplayText();
        BuildImage();
    }

    #region HeaderFooter members

    protected override DrawKind __nede43c3f6595a2a090072259()
    {
        return DrawKind.Center;
    }

    protected override int GetFlags()
    {
        int value = 0;
        // The alternate-text choice is kept in bit 25, and the base flags are then merged in with
        // OR.
        value |= (useAltText ? 1 : 0) << 25;
        value |= base.GetFlags();
        return value;
    }

    protected override void WriteBody(ContentWriter3 writer)
    {
        // A zero line count is left out of the dictionary entirely.
        if (lineCount != 0)
        {
            writer.WriteNamedInt(StringDecoder2.GetString(1580292864), lineCount);
        }
        if (useAltText)
        {
            // Empty text writes neither string entry in either branch.
            if (text.Length != 0)
            {
                writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580292886), text);
                writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580292904), StringDecoder2.GetString(1580292898));
            }
        }
        else
        {
            writer.WriteNamedStringValue(StringDecoder2.GetString(1580292313), fynx(font, color), false);
            if (text.Length != 0)
            {
                writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580292103), text);
            }
        }
        // This entry comes from GetHeaderText, so it holds the display text in alternate-text mode
        // and the raw text otherwise.
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580291034), GetHeaderText());
        writer.WriteRaw(StringDecoder2.GetString(1580668659));
        // The dictionary opened here must stay closed by the matching end call, with the image
        // index written between them.
        writer.WriteDictionaryStart();
        writer.WriteLine(StringDecoder2.GetString(1580290225));
        writer.WriteRaw(image.FormatIndex());
        writer.WriteDictionaryEnd();
    }

    protected override void WriteFooter(ContentWriter3 writer)
    {
        // The image's own stream is written after the body, which refers to it only by index.
        image.Write(writer);
    }

    #endregion

    #region Methods about Lines

    void BuildImage()
    {
        image = new EmbeddedImage2(context);

        // The image matches the size of the annotation rectangle, with its origin at zero.
        image.SetBounds(new RectangleF((float)(0), (float)(0),
            (float)(fyoj().Width),
            (float)(fyoj().Height)));

        image.SetContentStream(BuildContent());
    }

    MemoryStream BuildContent()
    {
        MemoryStream mtmp = new MemoryStream();
        PdfWriter2 g = new PdfWriter2(mtmp);
        fynz(g);
        fyob(g, color);

        FontBase2 fontResource = fyoc(g, font);

        // The first baseline sits one font height plus one unit below the top, so that the first
        // line fits inside the image.
        fyod(g, fyoj().Height - font.GetSize() - 1f);

        // ypos is an offset from that first baseline and only decreases, so a 12-point font puts
        // lines at 0, -12, -24 and so on.
        float ypos = 0;

        // Splitting on both '\n' and '\r' turns "\r\n" into one line and an empty entry; empty
        // entries draw nothing but still move the next line down one font size.
        string[] results = displayText.Split(separators);
        for (int index = 0; index < results.Length; index++)
        {
            // ypos never rises above zero, so this check never ends the loop; every line is drawn,
            // even those below the image's lower edge.
            if (ypos > fyoj().Height)
            {
                break;
            }
            if (UtilityHelpers.HasLength(results[index]))
            {
                fyoe(g, (float)(0), ypos);
                fyof(g, results[index], fontResource);
            }
            ypos -= font.GetSize();
        }

        // The stream is returned without being rewound.
        fyoa(g);
        return mtmp;
    }

    internal string GetHeaderText()
    {
        if (this.useAltText)
        {
            return this.displayText;
        }
        return this.text;
    }

    #endregion
}
