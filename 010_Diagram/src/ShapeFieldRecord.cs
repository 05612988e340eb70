/*
 * Builds a text shape record for one entry of a node's text list. The constructor reads the index,
 * the list and the measurer. It then fits the bounds to the page and builds a content object with
 * a clip rectangle and a drawing stream. WriteBody writes every text and then the chosen one.
 * WriteTail writes the content.
 */
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed class ShapeFieldRecord : ShapeRecordBase
{
    private readonly int textIndex;
    private readonly ArrayList texts;
    private aoi content;
    private readonly TextMeasurer measurer;
    private readonly ArgbColor color = ArgbColor.Black;

    internal ShapeFieldRecord(PageContentWriter opt, aok node) : base(opt, node)
    {
        textIndex = node.ldw();

        texts = node.ldv();

        measurer = node.ldu();

        // This must run before InitializeContent, because the clip rectangle and content stream
        // use the adjusted bounds.
        AdjustBounds();

        InitializeContent();
    }


    /// <summary>
    /// Gets the type of the text supported.
    /// </summary>
    override protected ais GetStyle()
    {
        return ais.Ch;
    }

    override protected int ComputeFlags()
    {
        // Adds bit 17 (131072) to whatever flags the base sets.
        return (1 << 17) | base.ComputeFlags();
    }


    /// <summary>
    /// Exports the text by specific formats.
    /// </summary>
    /// <param name="oos">The out stream.</param>
    override protected void WriteBody(StringTableWriter oos)
    {
        oos.mos(" 0999 Font data\r\n");

        // Writes each text, then calls mou with no arguments after each one.
        for (int i = 0; i < texts.Count; i++)
        {
            oos.mou((string)texts[i]);
            oos.mou();
        }

        oos.mos(" 0 ENDSEC\r\n");

        // textIndex must be a valid index into texts, or this lookup throws.
        oos.mot(" 0 TEXT\r\n", (string)texts[textIndex]);

        oos.mos(CurveToTag, this.FormatReference(measurer, color), false);

        oos.mos(ShapeCloseTag);

        oos.mow();

        oos.mot(LineToTag);

        oos.mos(content.GetIndexKey());

        oos.mox();
    }

    override protected void WriteTail(StringTableWriter oos)
    {
        content.Write(oos);
    }

    /// <summary>
    /// Gets the desired image size.
    /// </summary>
    private void AdjustBounds()
    {
        float width, height;

        System.Drawing.RectangleF profileRect = this.GetBounds();

        // The size is padded by 10 on the right and 2 at the bottom, then capped at the page size.
        // For example, Right 90 and Bottom 40 on a 100 by 30 page give a width of 100, which is
        // not over the page, and a height of 42, which is capped to 30.
        width = profileRect.Right + 10;

        System.Drawing.RectangleF profileRect1 = this.GetBounds();

        height = profileRect1.Bottom + 2;

        if (height > this.owner.GetPageHeight())
        {
            height = this.owner.GetPageHeight();
        }

        if (width > this.owner.GetPageWidth())
        {
            width = this.owner.GetPageWidth();
        }

        // Left and Top stay the same, and width and height are used as the right and bottom
        // coordinates.
        this.SetBounds(System.Drawing.RectangleF.FromLTRB(this.GetBounds().Left, this.GetBounds().Top, width, height));
    }
    /// <summary>
    /// Initilize the text rc.
    /// </summary>
    private void InitializeContent()
    {
        content = new aoi(this.sheet);

        //Add clip path
        content.ldm(new RectangleF(0, 0, this.GetBounds().Width, this.GetBounds().Height));
        // CreateContentStream reads back the clip rectangle through content.ldm(), so the
        // rectangle has to be set first.
        content.ldm(this.CreateContentStream());
    }

    /// <summary>
    /// Returns the text's rc stream.
    /// </summary>
    /// <returns>The text's rc stream.</returns>
    private MemoryStream CreateContentStream()
    {
        MemoryStream ms = new MemoryStream();
        NumberFormatter SpdlWriter = new NumberFormatter(ms);

        WriteRect(SpdlWriter, content.ldm());

        WriteOpen(SpdlWriter);

        WriteRefHeader(SpdlWriter, color);

        FontDescriptorWriter cfi = WriteSource(SpdlWriter, measurer);

        // The baseline is the height minus the font size minus 1. For example, a height of 30 and
        // a font size of 12 give 17.
        WriteValue(SpdlWriter, this.GetBounds().Height - measurer.FontSize() - 1);

        WritePair(SpdlWriter, 0, 0);

        WriteNamed(SpdlWriter, (string)texts[textIndex], cfi);

        WriteClose(SpdlWriter);
        return ms;
    }
}
