/*
 * Text block record for page content output. It writes its text either as foreign content or as
 * measured text with a font reference, and builds a user path whose content stream places each
 * line inside the block's bounds. The constructor copies every text property from the node before
 * InitializeUserPath runs, because building the content stream reads text, measurer and color.
 * WriteBody refers to the user path by its index key, and WriteTail writes the path itself.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class TextBlockRecord : ShapeRecordBase

{
    private readonly bool isForeign;
    private readonly string rawText;
    private readonly TextMeasurer measurer;
    private readonly ArgbColor color;
    private readonly int hiddenFlags;
    private readonly string text;
    private aoi userPath;
    private static readonly char[] lineBreaks = new char[]{'\n', '\r'};
    internal TextBlockRecord(PageContentWriter writer, kg node)
        : base(writer, node)
    {
        isForeign = node.fud();
        rawText = node.fuf();
        measurer = node.fuh();
        color = node.fuj();
        hiddenFlags = node.fue();
        text = node.fug();
        InitializeUserPath();
    }


    protected override ais GetStyle()
    {
        return ais.Tx;
    }

    protected override int ComputeFlags()
    {
        int flags = 0;
        // Foreign text sets bit 25 (0x02000000) on top of the base flags.
        flags |= (isForeign ? 1 : 0) << 25;
        return flags | base.ComputeFlags();
    }

    protected override void WriteBody(StringTableWriter output)
    {
        // Hidden flags are written only when nonzero.
        if (hiddenFlags != 0)
        {
            output.mos(StringTable.GetString2(-231352865), hiddenFlags);
        }

        if (isForeign)
        {
            if (rawText != string.Empty)
            {
                output.mot(StringTable.GetString2(-231352915), rawText);
                output.mot(StringTable.GetString2(-231352921), StringTable.GetString2(-231352903));
            }
        }
        else
        {
            // Non-foreign text writes a reference built from the measurer and color.
            output.mos(CurveToTag, FormatReference(measurer, color), false);
            if (rawText != string.Empty)
            {
                output.mot(ShapeOpenTag, rawText);
            }
        }

        // GetText supplies rawText for non-foreign blocks and text for foreign ones.
        output.mot(StringTable.GetString2(-231352890), GetText());
        output.mos(ShapeCloseTag);
        output.mow();
        output.mot(LineToTag);
        output.mos(userPath.GetIndexKey());
        output.mox();
    }

    protected override void WriteTail(StringTableWriter output)
    {
        userPath.Write(output);
    }

    private void InitializeUserPath()
    {
        userPath = new aoi(sheet);
        userPath.ldm(new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height));
        userPath.ldm(BuildContentStream());
    }

    private MemoryStream BuildContentStream()
    {
        NumberFormatter formatter;
        int index;
        float offset;
        string[] lines;
        MemoryStream stream = new MemoryStream();
        formatter = new NumberFormatter(stream);
        WriteOpen(formatter);
        WriteRefHeader(formatter, color);
        FontDescriptorWriter font = this.WriteSource(formatter, measurer);
        // The first line is placed at the block height minus the font size minus 1.
        WriteValue(formatter, GetBounds().Height - measurer.FontSize() - 1);
        offset = 0;
        lines = text.Split(lineBreaks);
        for (index = 0; index < lines.Length; index++)
        {
            // Each line moves down by the font size; with height 30 and size 12 the offsets are 0,
            // -12 and -24, and the loop stops at -36, so at most three lines are drawn.
            if (-offset > GetBounds().Height)
            {
                break;
            }

            // Lines without content draw nothing but still move the offset down.
            if (DataConversionHelper.HasContent(lines[index]))
            {
                WritePair(formatter, 0, offset);
                WriteNamed(formatter, lines[index], font);
            }

            offset -= measurer.FontSize();
        }

        WriteClose(formatter);
        return stream;
    }

    internal string GetText()
    {
        if (!isForeign)
        {
            return rawText;
        }

        return text;
    }
}
