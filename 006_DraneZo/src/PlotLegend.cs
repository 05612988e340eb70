/*
 * The constructor copies alignment, lines and font from the label, then widens the bounds by a
 * small margin clipped to fynv's size. It then builds an embedded image whose content stream draws
 * the selected line. WriteContent emits the line list, the selected line, a font entry and a
 * dictionary that refers to the image, and WriteTo writes the image itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class PlotLegend : PageBuilderBase
{
    private readonly int alignment;
    private readonly List<string> lines;
    private EmbeddedImage2 image = null;
    private readonly TextFont font;
    private readonly ColorValue9 color = ColorValue9.Black;
    internal PlotLegend(CanvasElement a, MultiLineLabel b)
      : base(a, b)
    {
        this.alignment = b.GetAlignment();
        this.lines = b.GetLines();
        this.font = b.GetFont();

        // FitBounds must run before CreateImage, because the image takes its size from the
        // adjusted bounds.
        this.FitBounds();
        this.CreateImage();
    }

    protected override DrawKind __nede43c3f6595a2a090072259()
    {
        return DrawKind.Font;
    }

    protected override int GetOptions()
    {
        return 131072 | base.GetOptions();
    }

    protected override void WriteContent(ContentWriter3 a)
    {
        a.WriteRaw(StringDecoder2.GetString(1580292298));
        for (int i = 0; i < lines.Count; i++)
        {
            a.WriteUnicodeString(lines[i]);
            a.WriteNewLine();
        }
        a.WriteRaw(StringDecoder2.GetString(1580709332));
        // alignment is used as an index into lines, so it must lie between 0 and lines.Count - 1.
        // The same line is drawn in the appearance stream.
        a.WriteNamedUnicodeString(StringDecoder2.GetString(1580291034), lines[alignment]);
        a.WriteNamedStringValue(StringDecoder2.GetString(1580292313), fynx(font, color), false);
        a.WriteRaw(StringDecoder2.GetString(1580668659));
        a.WriteDictionaryStart();
        a.WriteLine(StringDecoder2.GetString(1580290225));
        // image is assigned in the constructor, so it is set by the time content is written.
        a.WriteRaw(image.FormatIndex());
        a.WriteDictionaryEnd();
    }

    protected override void WriteTo(ContentWriter3 a)
    {
        this.image.Write(a);
    }

    private void FitBounds()
    {
        System.Drawing.RectangleF a = base.fyoj();
        // Adds 10 to the right edge and 2 to the bottom edge, then clamps each to fynv's size.
        // With a right edge of 95 and a width of 100, b becomes 100.
        float b = a.Right + 10.0f;
        a = base.fyoj();
        float c = a.Bottom + 2.0f;

        if (c > fynv.GetHeight())
            c = fynv.GetHeight();
        if (b > fynv.GetWidth())
            b = fynv.GetWidth();

        a = base.fyoj();
        float d = a.Left;
        a = base.fyoj();
        base.fyok(System.Drawing.RectangleF.FromLTRB(d, a.Top, b, c));
    }

    private void CreateImage()
    {
        System.Drawing.RectangleF a = base.fyoj();
        this.image = new EmbeddedImage2(this.context);

        image.SetBounds(new System.Drawing.RectangleF(0.0f,
                                                      0.0f,
                                                      a.Width,
                                                      a.Height));
        image.SetContentStream(this.BuildAppearanceStream());
    }

    private System.IO.MemoryStream BuildAppearanceStream()
    {
        System.IO.MemoryStream a = new System.IO.MemoryStream();
        PdfWriter2 b = new PdfWriter2(a);

        PageBuilderBase.fyny(b, image.GetBounds());
        PageBuilderBase.fynz(b);
        PageBuilderBase.fyob(b, color);
        {
            FontBase2 c = base.fyoc(b, font);
            // The value passed is the bounds height minus the font size minus 1, so a height of 20
            // with size 12 gives 7.
            PageBuilderBase.fyod(b, base.fyoj().Height - font.GetSize() - 1.0f);
            PageBuilderBase.fyoe(b, 0f, 0f);
            PageBuilderBase.fyof(b, lines[alignment], c);
            PageBuilderBase.fyoa(b);
        }

        return a;
    }
}
