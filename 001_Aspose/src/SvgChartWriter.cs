/// <summary>
/// Writes chart drawing content through a ContentWriter. It uses an ImagePartWriter2 for element
/// ids, transforms, images and font entries, and a ColorNameResolver to format units, rectangles,
/// matrices and colours. Output is bracketed by WriteFrameHeader and WriteFrameFooter, which open
/// and close the same nested elements. Between them, BeginElement/EndElement and
/// BeginClippedElement/EndClippedElement push and pop transforms on the part writer and must be
/// called in matching nested pairs. WriteImage, WriteText and WritePoint emit leaf elements under
/// the current transform.
/// </summary>
internal sealed class SvgChartWriter
{
    /// <summary>
    /// Records whether the innermost open BeginClippedElement opened a clip; EndClippedElement closes one
    /// only in that case.
    /// </summary>
    private bool clipActive;

    /// <summary>
    /// Holds the clipActive values of enclosing clipped elements, restored in reverse order by
    /// EndClippedElement.
    /// </summary>
    private readonly System.Collections.Generic.Stack<bool> clipStates = new System.Collections.Generic.Stack<bool>();

    private readonly ImagePartWriter2 partWriter;

    private readonly ContentWriter content;

    private readonly ColorNameResolver resolver;

    private readonly ClipRenderer clipRenderer;

    private readonly BrushRenderer brushRenderer;

    internal SvgChartWriter(ImagePartWriter2 writer, ContentWriter contentWriter, ColorNameResolver colorResolver)
    {
        partWriter = writer;
        content = contentWriter;
        resolver = colorResolver;
        // brushRenderer is built first because ClipRenderer takes it as an argument.
        brushRenderer = new BrushRenderer(colorResolver);
        clipRenderer = new ClipRenderer(colorResolver, brushRenderer);
    }

    /// <summary>
    /// Opens the document and writes a size element from the width and height in millimetres. It
    /// then leaves two nested elements open for content, and the second of them receives the next
    /// id.
    /// </summary>
    internal void WriteFrameHeader(int pageIndex, float width, float height)
    {
        content.WriteStartDocument(StringTable.GetString(-301249058));
        content.WriteAttribute(StringTable.GetString(-301248652), StringTable.GetString(-301248668));
        content.WriteStartElement(StringTable.GetString(-301251668));
        // The size value is a prefix, the formatted width, a separator and the formatted height.
        string size = StringTable.GetString(-301251683) + resolver.FormatMillimeters(width) + StringTable.GetString(-301352415) + resolver.FormatMillimeters(height);
        content.WriteDocumentAttribute(StringTable.GetString(-301249438), size);
        content.WriteEndElement();
        content.WriteStartElement(StringTable.GetString(-301251702));
        content.WriteStartElement(StringTable.GetString(-301251592));
        content.WriteAttribute(StringTable.GetString(-301405704), NumberFormatter.FormatInt(partWriter.NextId()));
    }

    /// <summary>
    /// Closes the two elements WriteFrameHeader left open and then ends the document, so it pairs
    /// with exactly one header call.
    /// </summary>
    internal void WriteFrameFooter()
    {
        content.WriteEndElement();
        content.WriteEndElement();
        content.WriteEndDocument();
    }

    internal void BeginElement(DrawingElement element)
    {
        partWriter.PushTransform((Transformable)element);
    }

    internal void EndElement(DrawingElement element)
    {
        partWriter.PopTransform((Transformable)element);
    }

    internal void BeginClippedElement(FilledShape shape)
    {
        partWriter.PushTransform((Transformable)shape);
        // Saves the enclosing level's clip flag before replacing it, so nested clipped elements
        // each keep their own state.
        clipStates.Push(clipActive);
        // BeginClip reports whether it opened a clip; a false result means EndClippedElement
        // writes no clip close.
        clipActive = clipRenderer.BeginClip(content, partWriter, shape);
    }

    internal void EndClippedElement(FilledShape shape)
    {
        if (clipActive)
        {
            clipRenderer.EndClip(content);
        }
        // Restores the enclosing level's flag, falling back to false when the stack is empty.
        clipActive = clipStates.Count > 0 && clipStates.Pop();
        // Popping the transform last mirrors BeginClippedElement, which pushed it first.
        partWriter.PopTransform((Transformable)shape);
    }

    internal void WriteImage(RenderRequest request)
    {
        content.WriteStartElement(StringTable.GetString(-301250262));
        content.WriteAttribute(StringTable.GetString(-301405704), NumberFormatter.FormatInt(partWriter.NextId()));
        System.Drawing.Drawing2D.Matrix placement, transform;
        TransformGroup group;
        // Bounds sized by the part writer's scale are shared by the bounds attribute and the
        // rich-text runs.
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(0f, 0f, partWriter.GetScaleX(), partWriter.GetScaleY());
        content.WriteAttribute(StringTable.GetString(-301250276), resolver.FormatRectangle(bounds));
        // Placement scales by the image size converted to millimetres and translates to the image
        // location.
        placement = new System.Drawing.Drawing2D.Matrix((float)resolver.ToMillimeters((double)request.GetSize().Width), 0f, 0f, (float)resolver.ToMillimeters((double)request.GetSize().Height), request.GetLocation().X, request.GetLocation().Y);
        // The clone keeps Multiply from changing the part writer's matrix. Multiply without an
        // order argument prepends, so placement is applied before the current transform.
        transform = partWriter.GetCurrentMatrix().GetTransform().Clone();
        transform.Multiply(placement);
        content.WriteAttribute(StringTable.GetString(-301250074), resolver.FormatMatrix(transform));
        {
            // The index of the entry GetImage returns for this name and data is written as the
            // image reference.
            int imageId = partWriter.GetImage(request.Name, request.GetImageData()).GetIndex();
            content.WriteAttribute(StringTable.GetString(-301250291), NumberFormatter.FormatInt(imageId));
            // A copy of the current transform group is transformed by placement, so the part
            // writer's own group stays unchanged.
            group = partWriter.GetCurrentMatrix().Copy();
            group.TransformElements(placement);
            XmlStyleWriter.WriteRichTextRuns(content, group.GetElements(), bounds, resolver);
            content.WriteEndElement();
        }
    }

    internal void WriteText(TextDecoration text)
    {
        // Pushed before any output and popped at the end even when nothing is written, which keeps
        // the transform stack balanced.
        partWriter.PushTransform((Transformable)text);
        string value = content.NormalizeText(text.GetText());
        MeasuredFont font = text.GetFont();
        float y;
        int index;
        CharInfo[] chars;
        System.Text.StringBuilder advances;
        FontMetrics metrics = font.GetMetrics();
        FilteredText filter = partWriter.GetEntry(metrics);
        // The font entry filters the normalized text; if nothing remains, no element is written.
        value = filter.FilterText(value);
        if (BinaryHelpers.HasText(value))
        {
            content.WriteStartElement(StringTable.GetString(-301251608));
            content.WriteAttribute(StringTable.GetString(-301405704), NumberFormatter.FormatInt(partWriter.NextId()));
            System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(0f, 0f, partWriter.GetScaleX(), partWriter.GetScaleY());
            content.WriteAttribute(StringTable.GetString(-301250276), resolver.FormatRectangle(bounds));
            content.WriteAttribute(StringTable.GetString(-301351532), NumberFormatter.FormatInt(filter.GetOrder()));
            content.WriteAttribute(StringTable.GetString(-301251629), resolver.FormatUnit(font.GetSize()));
            // Weight 700 and the italic style attribute are written only when the font reports it
            // needs synthetic bold or italic.
            if (font.NeedsSyntheticBold())
            {
                content.WriteAttribute(StringTable.GetString(-301251640), NumberFormatter.FormatInt(700));
            }
            if (font.NeedsSyntheticItalic())
            {
                content.WriteAttribute(StringTable.GetString(-301406575), StringTable.GetString(-301353507));
            }
            System.Drawing.Drawing2D.Matrix transform = partWriter.GetCurrentMatrix().GetTransform().Clone();
            content.WriteAttribute(StringTable.GetString(-301250074), resolver.FormatMatrix(transform));
            XmlStyleWriter.WriteRichTextRuns(content, partWriter.GetCurrentMatrix().GetElements(), bounds, resolver);
            System.Drawing.Color color = text.GetColor();
            System.Drawing.Color chosen;
            // The colour falls back from the text colour to the shadow colour, then to black when
            // both are empty.
            if (!color.IsEmpty)
            {
                chosen = text.GetColor();
            }
            else
            {
                color = text.GetShadowColor();
                chosen = color.IsEmpty ? System.Drawing.Color.Black : text.GetShadowColor();
            }
            System.Drawing.Color fill = chosen;
            // No fill attribute is written for any colour whose RGB is 0, 0, 0, whatever its
            // alpha.
            if (fill.R != 0 || fill.G != 0 || fill.B != 0)
            {
                XmlStyleWriter.WriteFillColor(content, fill, resolver);
            }
            System.Drawing.PointF location = text.GetLocation();
            float x = location.X;
            location = text.GetLocation();
            y = location.Y;
            // Position tweaks: bold subtracts 0.6 times the font size from y and italic adds 0.1
            // times it, so size 10 with both gives y - 6 + 1 = y - 5.
            if (text.IsBoldSet())
            {
                y -= text.GetFont().GetSize() * 0.6f;
            }
            if (text.IsItalicSet())
            {
                y += text.GetFont().GetSize() * 0.1f;
            }
            content.WriteStartElement(StringTable.GetString(-301251781));
            content.WriteAttribute(StringTable.GetString(-301261523), resolver.FormatUnit(x));
            content.WriteAttribute(StringTable.GetString(-301452380), resolver.FormatUnit(y));
            chars = CharUtility.GetInstance().Split(value);
            // Advances are written only for two or more characters. There is one per character
            // except the last, measured from each CharInfo's primary glyph at the font size and
            // separated by spaces.
            if (chars.Length > 1)
            {
                advances = new System.Text.StringBuilder();
                for (index = 0; index < chars.Length - 1; index++)
                {
                    CharInfo item = chars[index];
                    float advance = metrics.MeasureGlyph(item.Primary, font.GetSize());
                    advances.Append(resolver.FormatUnit(advance));
                    advances.Append(' ');
                }
                content.WriteAttribute(StringTable.GetString(-301251800), advances.ToString().Trim());
            }
            content.WriteText(value);
            content.WriteEndElement();
            // Closes the inner positioned element, then the outer text element.
            content.WriteEndElement();
        }
        partWriter.PopTransform((Transformable)text);
    }

    /// <summary>
    /// Writes one element with no content that names the point's text through the part writer and
    /// gives x and y in millimetres; no transform is pushed.
    /// </summary>
    internal void WritePoint(TextAtPoint point)
    {
        content.WriteStartElement(StringTable.GetString(-301251813));
        content.WriteAttribute(StringTable.GetString(-301357869), partWriter.GetName(point.GetText()));
        content.WriteAttribute(StringTable.GetString(-301261523), resolver.FormatMillimeters(point.GetLocation().X));
        content.WriteAttribute(StringTable.GetString(-301452380), resolver.FormatMillimeters(point.GetLocation().Y));
        content.WriteEndElement();
    }
}
