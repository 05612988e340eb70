/*
 * Writes drawing content as nested markup through a ContentWriter. An SvgFormatter formats
 * numbers, matrices and colours, and a BrushSerializer, shared with the StrokeWriter, writes
 * fills. Openers must be paired with their closers: WriteBeginFigure with EndGroup, WriteGroup
 * with CloseLayer, BeginClip with EndClip; WriteImage, WriteText and WriteOutline each write a
 * closed element. The standalone flag decides whether the figure is a document root with extra
 * attributes and a title comment, and which prefix FormatPaint puts before references.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SheetWriter
{
    /// <summary>
    /// True when the innermost BeginClip opened an element that EndClip must close.
    /// </summary>
    private bool clipOpen;
    private readonly System.Collections.Generic.Stack<bool> clipStates = new System.Collections.Generic.Stack<bool>();
    private readonly PartBase part;
    private readonly ContentWriter writer;
    private readonly SvgFormatter formatter;
    private readonly StrokeWriter strokeWriter;
    private readonly BrushSerializer brushSerializer;
    private readonly bool standalone;
    internal SheetWriter(PartBase part, ContentWriter writer, SvgFormatter formatter, bool standalone)
    {
        this.part = part;
        this.writer = writer;
        this.formatter = formatter;
        this.standalone = standalone;
        this.brushSerializer = new BrushSerializer(formatter);
        this.strokeWriter = new StrokeWriter(formatter, this.brushSerializer);
    }
    internal void WriteBeginFigure(int index, float width, float height)
    {
        if (this.standalone)
        {
            // A standalone figure starts the document root; otherwise the same element name opens
            // inside the current output.
            this.writer.StartRootElement(StringTable.Get(-301295296));
        }
        else
        {
            this.writer.StartElement(StringTable.Get(-301295296));
        }
        if (this.standalone)
        {
            this.writer.WriteAttribute(StringTable.Get(-301380479), StringTable.Get(-301295380));
            this.writer.WriteAttribute(StringTable.Get(-301293904), StringTable.Get(-301293918));
        }
        this.writer.WriteAttribute(StringTable.Get(-301425009), StringTable.Get(-301293852));
        this.writer.WriteAttribute(StringTable.Get(-301263493), this.formatter.FormatPoints(width));
        this.writer.WriteAttribute(StringTable.Get(-301263608), this.formatter.FormatPoints(height));
        // The value is a fixed prefix followed by the index, so each index gives its own value.
        this.writer.WriteAttribute(StringTable.Get(-301357869), StringTable.Get(-301293872) + NumberFormatter.FormatInt(index));
        if (BinaryHelpers.HasText(this.part.GetSettings().GetTitle()) && this.standalone)
        {
            this.writer.GetRoot().AddComment(StringTable.Get(-301293875) + this.part.GetSettings().GetTitle());
        }
        // Opens an inner group, left open for the drawing calls, whose transform scales everything
        // inside it by 1.3333334 on both axes.
        this.writer.StartElement(StringTable.Get(-301294031));
        Matrix matrix = new Matrix();
        matrix.Scale(1.3333334f, 1.3333334f, MatrixOrder.Prepend);
        this.writer.WriteAttribute(StringTable.Get(-301294036), this.formatter.FormatMatrix(matrix));
    }
    internal void EndGroup()
    {
        // Closes the inner group first. A standalone figure then ends the whole document;
        // otherwise the outer element is closed directly.
        this.writer.EndElement();
        if (this.standalone)
        {
            this.writer.EndDocument();
            return;
        }
        this.writer.EndElement();
    }
    internal void WriteGroup(DrawingElement element)
    {
        // The group stays open so that later content nests in it until CloseLayer. Style,
        // transform and clip attributes are written only when present.
        this.writer.StartElement(StringTable.Get(-301294031));
        if (element.GetStyle() != null)
        {
            this.writer.WriteAttribute(StringTable.Get(-301294058), this.FormatPaint(element.GetStyle()));
        }
        if (TransformRules.HasTransform(element))
        {
            this.writer.WriteAttribute(StringTable.Get(-301294036), this.formatter.FormatMatrix(element.GetTransform()));
        }
        if (TransformRules.HasClip(element))
        {
            PathDataWriter pathWriter = new PathDataWriter(null, this.formatter, true);
            this.writer.WriteAttribute(StringTable.Get(-301293966), pathWriter.BuildPath(element.GetClip(), true));
        }
    }
    internal void CloseLayer()
    {
        this.writer.EndElement();
    }
    /// <summary>
    /// Remembers whether WriteStroke opened an element so that EndClip closes only what was
    /// actually opened; the outer state is restored when a nested clip ends.
    /// </summary>
    internal void BeginClip(FilledShape shape)
    {
        this.clipStates.Push(this.clipOpen);
        this.clipOpen = this.strokeWriter.WriteStroke(this.writer, this.part, shape);
    }
    internal void EndClip()
    {
        if (this.clipOpen)
        {
            this.strokeWriter.WriteEnd(this.writer);
        }
        // Restores the enclosing clip's state. An EndClip with no matching BeginClip sets clipOpen
        // to false instead of popping an empty stack.
        this.clipOpen = this.clipStates.Count > 0 && this.clipStates.Pop();
    }
    internal void WriteImage(RenderRequest request)
    {
        this.writer.StartElement(StringTable.Get(-301293969));
        if (request.GetFill() != null)
        {
            this.writer.WriteAttribute(StringTable.Get(-301294058), this.FormatPaint(request.GetFill()));
        }
        float x = request.GetLocation().X;
        float y = request.GetLocation().Y;
        float width = request.GetSize().Width;
        float height = request.GetSize().Height;
        // A negative width or height mirrors the image. Scaling by -1 between two translations
        // flips about (x, y), so x = 10 with width -50 covers 10 down to -40. The rectangle itself
        // is written with the absolute size.
        bool flipX = width < 0f;
        bool flipY = height < 0f;
        if (flipX || flipY)
        {
            float scaleX = flipX ? -1 : 1;
            float scaleY = flipY ? -1 : 1;
            Matrix matrix = new Matrix();
            matrix.Translate(x, y);
            matrix.Scale(scaleX, scaleY);
            matrix.Translate(-x, -y);
            this.writer.WriteAttribute(StringTable.Get(-301294036), this.formatter.FormatMatrix(matrix));
        }
        RectangleF bounds = new RectangleF(x, y, Math.Abs(width), Math.Abs(height));
        FilledShape rectShape = FilledShape.FromRectangle(bounds);
        PathDataWriter pathWriter = new PathDataWriter(null, this.formatter);
        this.writer.WriteAttribute(StringTable.Get(-301371324), pathWriter.BuildPath(rectShape, false));
        // The image brush goes into a child element, clamped to the rectangle, and both elements
        // close before returning.
        this.writer.StartElement(StringTable.Get(-301293980));
        this.brushSerializer.WriteBrush(this.writer, this.part, request.GetImage(), bounds, WrapMode.Clamp, null);
        this.writer.EndElement();
        this.writer.EndElement();
    }
    internal void WriteText(TextDecoration decoration)
    {
        string text = this.writer.EscapeText(decoration.GetText());
        FontMetrics metrics = FontCatalog.Instance().FindFont(decoration.GetFont().GetText(), decoration.GetFont().GetStyle(), false);
        text = this.part.MapText(metrics, text);
        // Text that maps to nothing writes no element.
        if (BinaryHelpers.HasText(text))
        {
            text = (text.StartsWith(StringTable.Get(-301353930)) ? (StringTable.Get(-301464405) + text) : text);
            this.writer.StartElement(StringTable.Get(-301293996));
            this.writer.WriteAttribute(StringTable.Get(-301294009), NumberFormatter.FormatFloat(decoration.GetLocation().X));
            float y = decoration.GetLocation().Y;
            // The y offsets scale with font size. At size 10, bold lifts y by 6 and italic lowers
            // it by 1, so both together give y - 5.
            if (decoration.IsBoldSet())
            {
                y -= decoration.GetFont().GetFont().Size * 0.6f;
            }
            if (decoration.IsItalicSet())
            {
                y += decoration.GetFont().GetFont().Size * 0.1f;
            }
            this.writer.WriteAttribute(StringTable.Get(-301293647), NumberFormatter.FormatFloat(y));
            this.writer.WriteAttribute(StringTable.Get(-301293661), text);
            this.WriteGlyphIndices(metrics, text);
            // The colour falls back from the text colour to the shadow colour, then to black.
            Color color = decoration.GetColor().IsEmpty ? (decoration.GetShadowColor().IsEmpty ? Color.Black : decoration.GetShadowColor()) : decoration.GetColor();
            this.writer.WriteAttribute(StringTable.Get(-301252371), this.formatter.FormatColor(color));
            this.writer.WriteAttribute(StringTable.Get(-301293673), NumberFormatter.FormatFloat(decoration.GetFont().GetSize()));
            metrics = FontCatalog.Instance().FindFont(decoration.GetFont().GetText(), decoration.GetFont().GetStyle(), false);
            string fontFamily = this.part.GetFontFamily(metrics);
            this.writer.WriteAttribute(StringTable.Get(-301293571), fontFamily);
            // This attribute is written only when the font needs synthetic bold or italic.
            string fontStyle = SheetWriter.GetSyntheticStyle(decoration.GetFont());
            if (BinaryHelpers.HasText(fontStyle))
            {
                this.writer.WriteAttribute(StringTable.Get(-301293585), fontStyle);
            }
            if (decoration.Transform() != null)
            {
                this.writer.WriteAttribute(StringTable.Get(-301294036), this.formatter.FormatMatrix(decoration.Transform()));
            }
            if (decoration.Line() != null)
            {
                PathDataWriter pathWriter = new PathDataWriter(null, this.formatter);
                this.writer.WriteAttribute(StringTable.Get(-301293966), pathWriter.BuildPath(decoration.Line(), true));
            }
            if (decoration.GetEffect() != null)
            {
                this.writer.WriteAttribute(StringTable.Get(-301294058), this.FormatPaint(decoration.GetEffect()));
            }
            this.writer.EndElement();
        }
    }
    /// <summary>
    /// Writes the attribute only when CharUtility returns fewer characters than the string has
    /// UTF-16 units, which happens when surrogate pairs or combining marks were merged.
    /// </summary>
    private void WriteGlyphIndices(FontMetrics metrics, string text)
    {
        CharInfo[] chars = CharUtility.Instance().GetChars(text);
        if (chars.Length < text.Length)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length * 2);
            for (int i = 0; i < chars.Length; i++)
            {
                CharInfo info = chars[i];
                if (info.CodePoint > 65535 || info.Combining != null)
                {
                    // count is the UTF-16 length of the merged character. It starts at 1, adds 1
                    // for a supplementary code point, adds 1 for a combining mark and 1 more if
                    // that mark is supplementary. An emoji alone gives 2.
                    int count = 1;
                    if (info.CodePoint > 65535)
                    {
                        count++;
                    }
                    if (info.Combining != null)
                    {
                        count++;
                        if (info.Combining.CodePoint > 65535)
                        {
                            count++;
                        }
                    }
                    builder.Append('(');
                    builder.Append(NumberFormatter.FormatInt(count));
                    builder.Append(StringTable.Get(-301293616));
                    builder.Append(NumberFormatter.FormatInt(this.part.GetGlyphIndex(metrics, info)));
                }
                // Plain characters get an empty entry but are still separated by ';', so entry i
                // matches character i. For example, 'a' followed by an emoji gives an empty entry,
                // ';', then the emoji's entry.
                if (i < chars.Length - 1)
                {
                    builder.Append(';');
                }
            }
            this.writer.WriteAttribute(StringTable.Get(-301293618), builder.ToString());
        }
    }
    /// <summary>
    /// Writes one element that refers to the part's reference for the item's text, placed at the
    /// item's location, with Color.Empty formatted as its colour.
    /// </summary>
    internal void WriteOutline(TextAtPoint item)
    {
        this.writer.StartElement(StringTable.Get(-301293969));
        this.writer.WriteAttribute(StringTable.Get(-301357869), this.part.GetReference(item.GetText()));
        this.writer.WriteAttribute(StringTable.Get(-301371324), StringTable.Get(-301251731) + this.formatter.FormatPoint(item.GetLocation()));
        this.writer.WriteAttribute(StringTable.Get(-301252371), this.formatter.FormatColor(Color.Empty));
        this.writer.EndElement();
    }
    /// <summary>
    /// Returns the combined string when both synthetic bold and italic are needed, otherwise the
    /// one that applies, otherwise an empty string that WriteText skips.
    /// </summary>
    private static string GetSyntheticStyle(MeasuredFont font)
    {
        string text = string.Empty;
        if (font.NeedsSyntheticBold() && font.NeedsSyntheticItalic())
        {
            text = StringTable.Get(-301293768);
        }
        else if (font.NeedsSyntheticBold())
        {
            text = StringTable.Get(-301293787);
        }
        else if (font.NeedsSyntheticItalic())
        {
            text = StringTable.Get(-301293816);
        }
        return text;
    }
    /// <summary>
    /// A non-reference element's value is used as it is. A reference becomes the part's reference
    /// behind a prefix that differs between standalone and nested output.
    /// </summary>
    private string FormatPaint(TextElement element)
    {
        if (!element.IsReference())
        {
            return element.GetValue();
        }
        if (!this.standalone)
        {
            return StringTable.Get(-301351107) + this.part.GetReference(element.GetValue());
        }
        return StringTable.Get(-301293711) + this.part.GetReference(element.GetValue());
    }
}
