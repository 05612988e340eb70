/*
 * Writes text drawing operators to a canvas for one text cell at a time, choosing and registering
 * a font resource and tracking the text position between cells. WriteTextCell drives the sequence:
 * an optional strikeout line, BeginText, font and position selection, render mode and colors,
 * optional italic or bold values, the text string, then EndText. isStringOpen keeps a string open
 * while settings allow it, and every step that changes state calls CloseString first, so the
 * pending show operator is written before any new setting. lineOrigin, currentPosition and
 * isNewBlock let MoveTo write relative moves when a block is not new.
 */
using System;
using System.Drawing;

using System.Text;

internal sealed class FillRenderer
{
    /// <summary>
    /// Twenty-six names, compared with a stripped, lowercased name in IsReservedName; an entry only
    /// matches if it is itself lowercase.
    /// </summary>
    private static string[] reservedNames = new string[]
    {
        StringTable.Get(-301293063), StringTable.Get(-301293077), StringTable.Get(-301293095), StringTable.Get(-301293117),
        StringTable.Get(-301293270), StringTable.Get(-301293281), StringTable.Get(-301293312), StringTable.Get(-301293203),
        StringTable.Get(-301293233), StringTable.Get(-301291841), StringTable.Get(-301291861), StringTable.Get(-301291885),
        StringTable.Get(-301291904), StringTable.Get(-301291797), StringTable.Get(-301291814), StringTable.Get(-301291835),
        StringTable.Get(-301291987), StringTable.Get(-301292013), StringTable.Get(-301292027), StringTable.Get(-301291926),
        StringTable.Get(-301291947), StringTable.Get(-301291964), StringTable.Get(-301291615), StringTable.Get(-301291639),
        StringTable.Get(-301291537), StringTable.Get(-301291558)
    };

    [FieldFlag]
    private BlockStore store;

    [FieldFlag]
    private PdfResourceRegistry resources;

    [FieldFlag]
    private ResourceRegistry pageResources;

    [FieldFlag]
    private PdfGraphicsWriter writer;

    [FieldFlag]
    private Canvas2 canvas;

    private bool isNewBlock;

    private bool isStringOpen;

    private PointF lineOrigin;

    private PointF currentPosition;

    private string showOperator;

    private float fontSize;

    private FillRenderer()
    {
    }

    internal FillRenderer(BlockStore store, PdfResourceRegistry resources, ResourceRegistry pageResources, PdfGraphicsWriter writer, Canvas2 canvas)
    {
        this.store = store;
        this.resources = resources;
        this.pageResources = pageResources;
        this.writer = writer;
        this.canvas = canvas;
    }

    /// <summary>
    /// Removes two substrings from the name, lowercases the rest and reports whether it equals any
    /// entry exactly. A null name throws on the first Replace.
    /// </summary>
    internal bool IsReservedName(string name)
    {
        string text = name.Replace(StringTable.Get(-301378435), string.Empty);
        text = text.Replace(StringTable.Get(-301353964), string.Empty);
        string[] array = reservedNames;
        foreach (string reserved in array)
        {
            if (reserved.Equals(text.ToLower()))
            {
                return true;
            }
        }
        return false;
    }

    internal void WriteTextCell(TextDecoration cell)
    {
        StringBuilder stringBuilder = new StringBuilder(64);
        // The strikeout runs from GetLeft to GetLeft plus the text width, at the location's Y
        // minus the font midpoint. It is written between saved and restored graphics state, so its
        // color and flatness stay out of the text that follows.
        if (cell.GetFont().IsStrikeout())
        {
            writer.SaveState(canvas);
            writer.WriteFlatness(cell.GetFont().GetFont().Size / 25.4f, canvas);
            stringBuilder.Length = 0;
            IHeaderWriter.AppendValue(cell.GetColor(), stringBuilder);
            stringBuilder.Append(StringTable.Get(-301290538));
            canvas.WriteOperator(stringBuilder.ToString());
            stringBuilder.Length = 0;
            IHeaderWriter.AppendValue(cell.GetLeft(), stringBuilder);
            stringBuilder.Append(' ');
            IHeaderWriter.AppendValue(cell.GetLocation().Y - cell.GetFont().GetMidpoint(), stringBuilder);
            stringBuilder.Append(StringTable.Get(-301290219));
            canvas.WriteOperator(stringBuilder.ToString());
            stringBuilder.Length = 0;
            IHeaderWriter.AppendValue(cell.GetLeft() + cell.GetTextSize().Width, stringBuilder);
            stringBuilder.Append(' ');
            IHeaderWriter.AppendValue(cell.GetLocation().Y - cell.GetFont().GetMidpoint(), stringBuilder);
            stringBuilder.Append(StringTable.Get(-301290228));
            canvas.WriteOperator(stringBuilder.ToString());
            canvas.WriteOperator(StringTable.Get(-301452729));
            writer.RestoreState(canvas);
        }
        BeginText();
        MeasuredFont font = cell.GetFont();
        // Embedding starts from the key store setting and is turned off for standard fonts under
        // minimum-size optimization and for fonts whose embedding is restricted. ForceEmbed turns
        // it back on after both checks. Identity encoding counts only when embedding, but symbolic
        // or composite fonts and text outside Latin-1 set useUnicode regardless. For example,
        // identity encoding with a restricted font and Latin-1 text ends with useUnicode false.
        bool useUnicode = store.GetKeyStore().GetFontEncoding() == Aspose.Cells.Rendering.PdfFontEncoding.Identity;
        bool embed = store.GetKeyStore().GetEmbedFonts();
        if (store.GetKeyStore().GetOptimizationType() == Aspose.Cells.Rendering.PdfOptimizationType.MinimumSize && embed && FontSubset.IsStandardFontName(font.GetText()))
        {
            embed = false;
        }
        if (font.GetMetrics().IsEmbeddingRestricted())
        {
            embed = false;
        }
        if (store.GetKeyStore().GetForceEmbed())
        {
            embed = true;
        }
        useUnicode &= embed;
        useUnicode = useUnicode || font.GetMetrics().IsSymbolic() || font.GetMetrics().IsComposite() || !FontSubset.IsLatin1(cell.GetText());
        ScaledFontBase pdfFont = resources.GetFont(font, useUnicode, embed);
        pageResources.AddFont(pdfFont);
        fontSize = cell.GetFontSize();
        // This operator is written only when the cell sets neither italic nor bold.
        if (!cell.IsItalicSet() && !cell.IsBoldSet())
        {
            canvas.WriteOperator(StringTable.Get(-301291569));
        }
        SelectFont(pdfFont, font.GetSize());
        MoveTo(pdfFont, cell);
        // The plain fill case needs no shadow color and no bold emulation. The string is closed
        // when a new block starts or when the current fill color or render mode differs.
        if (cell.GetShadowColor().IsEmpty && !pdfFont.NeedsBoldEmulation())
        {
            if (isNewBlock || writer.GetCurrentState().GetFillColor() != cell.GetColor() || writer.GetCurrentState().GetRenderMode() != 0)
            {
                CloseString();
            }
            SetRenderMode(0);
            writer.WriteColor(cell.GetColor(), false, canvas);
        }
        else
        {
            // A shadow or bold emulation needs a stroke. Mode 2 is used when the cell has a color,
            // which is also written as the fill, and mode 1 otherwise.
            CloseString();
            if (!cell.GetColor().IsEmpty)
            {
                SetRenderMode(2);
                writer.WriteColor(cell.GetColor(), false, canvas);
            }
            else
            {
                SetRenderMode(1);
            }
            if (pdfFont.NeedsBoldEmulation())
            {
                // The stroke width scales with the font size, so a 14-point font gives 0.4. The
                // stroke color falls back to the shadow color when the cell color is empty.
                float lineWidth = cell.GetFont().GetSize() / 35f;
                stringBuilder.Length = 0;
                IHeaderWriter.AppendValue(lineWidth, stringBuilder);
                stringBuilder.Append(StringTable.Get(-301290716));
                canvas.WriteOperator(stringBuilder.ToString());
                Color color = ((!cell.GetColor().IsEmpty) ? cell.GetColor() : cell.GetShadowColor());
                writer.WriteColor(color, true, canvas);
            }
            else
            {
                // Without bold emulation, the shadow is drawn as a fixed 0.5 stroke in the shadow
                // color.
                stringBuilder.Length = 0;
                IHeaderWriter.AppendValue(0.5f, stringBuilder);
                stringBuilder.Append(StringTable.Get(-301290716));
                canvas.WriteOperator(stringBuilder.ToString());
                writer.WriteColor(cell.GetShadowColor(), true, canvas);
            }
        }
        // Italic writes minus one tenth of the font size and bold writes 0.6 of it, both with the
        // same operator. For a 10-point font that is -1 and 6.
        if (cell.IsItalicSet())
        {
            float italicShift = cell.GetFont().GetFont().Size * 0.1f;
            stringBuilder.Length = 0;
            stringBuilder.Append('-');
            IHeaderWriter.AppendValue(italicShift, stringBuilder);
            stringBuilder.Append(StringTable.Get(-301291717));
            canvas.WriteOperator(stringBuilder.ToString());
        }
        if (cell.IsBoldSet())
        {
            float boldShift = cell.GetFont().GetFont().Size * 0.6f;
            stringBuilder.Length = 0;
            IHeaderWriter.AppendValue(boldShift, stringBuilder);
            stringBuilder.Append(StringTable.Get(-301291717));
            canvas.WriteOperator(stringBuilder.ToString());
        }
        ShowText(cell, pdfFont, useUnicode);
        // currentPosition advances by the measured width and isNewBlock is cleared before EndText
        // closes the string and the text object.
        currentPosition.X += cell.GetTextSize().Width;
        isNewBlock = false;
        EndText();
    }

    /// <summary>
    /// Starts a text object and marks the block as new, so the next MoveTo writes a full text
    /// matrix. It also resets the show operator to its default.
    /// </summary>
    internal void BeginText()
    {
        canvas.WriteOperator(StringTable.Get(-301453507));
        isNewBlock = true;
        showOperator = StringTable.Get(-301291727);
    }

    /// <summary>
    /// Closes any open string before ending the text object, so no string is left unterminated.
    /// </summary>
    internal void EndText()
    {
        CloseString();
        canvas.WriteOperator(StringTable.Get(-301454290));
    }

    private void MoveTo(ScaledFontBase pdfFont, TextDecoration cell)
    {
        // Relative moves are used only inside a continuing block and only when neither the new
        // font nor the current font emulates italic, because SetTextMatrix is what writes the
        // emulated skew.
        if (!isNewBlock && !pdfFont.NeedsItalicEmulation() && !writer.GetCurrentState().GetFont().NeedsItalicEmulation())
        {
            // When the location is unchanged, the string stays open and the text is appended to
            // it.
            if (cell.GetLocation() == currentPosition)
            {
                return;
            }
            CloseString();
            StringBuilder stringBuilder = default(StringBuilder);
            StringBuilder stringBuilder2 = default(StringBuilder);
            PointF pointF = cell.GetLocation();
            float dx = pointF.X - lineOrigin.X;
            pointF = cell.GetLocation();
            float dy = pointF.Y - lineOrigin.Y;
            // dy is compared with the stored leading. With lineOrigin (10, 20), leading 14 and a
            // cell at (10, 34), dy equals the leading and x is unchanged, so no move is written
            // and only the show operator is switched for CloseString. A cell at (40, 20) instead
            // gives dx 30 and dy 0; the code writes 30 and the negated dy, then stores 0 as the
            // new leading.
            if (dy == writer.GetCurrentState().GetLeading())
            {
                pointF = cell.GetLocation();
                if (pointF.X == lineOrigin.X)
                {
                    showOperator = StringTable.Get(-301356183);
                }
                else
                {
                    stringBuilder = new StringBuilder(32);
                    IHeaderWriter.AppendValue(dx, stringBuilder);
                    stringBuilder.Append(' ');
                    IHeaderWriter.AppendValue(-dy, stringBuilder);
                    stringBuilder.Append(StringTable.Get(-301291736));
                    canvas.WriteOperator(stringBuilder.ToString());
                }
            }
            else
            {
                pointF = cell.GetLocation();
                if (pointF.X == lineOrigin.X)
                {
                    // An unchanged x with a new vertical offset passes dy to WriteLineWidth and
                    // switches the show operator.
                    writer.WriteLineWidth(dy, canvas);
                    showOperator = StringTable.Get(-301356183);
                }
                else
                {
                    stringBuilder2 = new StringBuilder(32);
                    IHeaderWriter.AppendValue(dx, stringBuilder2);
                    stringBuilder2.Append(' ');
                    IHeaderWriter.AppendValue(-dy, stringBuilder2);
                    stringBuilder2.Append(StringTable.Get(-301291738));
                    canvas.WriteOperator(stringBuilder2.ToString());
                    writer.GetCurrentState().SetLeading(dy);
                }
            }
            // Both positions are reset to the cell location after any move, so later offsets are
            // measured from here.
            lineOrigin = cell.GetLocation();
            currentPosition = cell.GetLocation();
        }
        else
        {
            CloseString();
            SetTextMatrix(pdfFont, cell);
        }
    }

    /// <summary>
    /// Closes the string first, then passes the mode to WriteLineCap and fontSize to
    /// WriteMiterLimit. fontSize must be set before this call, as WriteTextCell does.
    /// </summary>
    private void SetRenderMode(int mode)
    {
        CloseString();
        writer.WriteLineCap(mode, canvas);
        writer.WriteMiterLimit(fontSize, canvas);
    }

    private void SelectFont(ScaledFontBase pdfFont, float size)
    {
        CloseString();
        writer.WriteFont(pdfFont, size, canvas);
    }

    /// <summary>
    /// Writes a full six-value matrix with a vertical scale of -1 and the cell location as the
    /// translation. The horizontal skew is 0.34906587 only when the font needs italic emulation.
    /// </summary>
    private void SetTextMatrix(ScaledFontBase pdfFont, TextDecoration cell)
    {
        float scaleX = 1f;
        float skewY = 0f;
        float skewX = (pdfFont.NeedsItalicEmulation() ? 0.34906587f : 0f);
        PointF pointF = cell.GetLocation();
        float x = pointF.X;
        pointF = cell.GetLocation();
        canvas.WriteMatrix(scaleX, skewY, skewX, -1f, x, pointF.Y, StringTable.Get(-301291748), 6);
        lineOrigin = cell.GetLocation();
        currentPosition = cell.GetLocation();
    }

    /// <summary>
    /// The casts through object require pdfFont to be a GlyphCmapTable when useUnicode is true and
    /// a FontSubset otherwise; any other type throws InvalidCastException.
    /// </summary>
    private void ShowText(TextDecoration cell, ScaledFontBase pdfFont, bool useUnicode)
    {
        OpenString();
        if (useUnicode)
        {
            ShowEncodedText(cell, (GlyphCmapTable)(object)pdfFont);
        }
        else
        {
            ShowSimpleText(cell, (FontSubset)(object)pdfFont);
        }
    }

    private void OpenString()
    {
        if (!isStringOpen)
        {
            canvas.WriteText(StringTable.Get(-301355190));
            isStringOpen = true;
        }
    }

    /// <summary>
    /// Appends the pending show operator to the closing text and then resets it to the default, so
    /// a switched operator applies to one string only.
    /// </summary>
    private void CloseString()
    {
        if (isStringOpen)
        {
            canvas.WriteOperator(StringTable.Get(-301291765) + showOperator);
            showOperator = StringTable.Get(-301291727);
            isStringOpen = false;
        }
    }

    private void ShowSimpleText(TextDecoration cell, FontSubset subset)
    {
        // Records the characters in the subset before writing them raw, so the subset holds every
        // character it has been given.
        subset.RecordCharacters(cell.GetText());
        canvas.WriteRaw(cell.GetText());
    }

    private void ShowEncodedText(TextDecoration cell, GlyphCmapTable table)
    {
        // Encodes the text through the font's table and writes the resulting bytes as data.
        byte[] data = table.Encode(cell.GetText());
        canvas.WriteData(data);
    }
}
