/*
 * Wraps a ContentSink in a chainable writer: nearly every public method forwards one step to the
 * sink and returns this, so callers build output as call chains. Images and shapes are written as
 * a fixed sequence: an operator, its operands, StrokePath, named parameters, then Finish and
 * usually SaveState. Three pieces of state shape the output. isOpen wraps plain text in a format
 * string. scale and scaled decide how numbers are formatted. A non-empty clipSize turns on
 * view-box output for shapes and clip paths.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed class ContentWriter2
{
    /// <summary>
    /// When true, WriteEscapedText passes text through a format string before it reaches the sink;
    /// the flag is changed only through SetIsOpen.
    /// </summary>
    private bool isOpen;

    private ContentSink sink;

    /// <summary>
    /// Divisor used by FormatUnscaled, ToUnscaled, AppendViewBox, and by FormatNumber when scaled
    /// is set; with the default 12, a value of 24 is written as 2.
    /// </summary>
    private float scale = 12f;

    /// <summary>
    /// Chooses between FormatNumber's two paths: raw values when false, values divided by scale
    /// when true.
    /// </summary>
    private bool scaled;

    /// <summary>
    /// While empty, WriteViewBox writes no view-box operand and InsertViewBox returns its text
    /// unchanged.
    /// </summary>
    private SizeF clipSize = SizeF.Empty;

    public ContentWriter2(ContentSink contentSink)
    {
        sink = contentSink;
    }

    internal bool GetIsOpen()
    {
        bool result = isOpen;
        return result;
    }

    internal void SetIsOpen(bool value)
    {
        isOpen = value;
    }

    /// <summary>
    /// Every later call goes to the new sink; anything the old sink held stays with it.
    /// </summary>
    public void SetWriter(ContentSink contentSink)
    {
        sink = contentSink;
    }

    public Encoding CreateEncoding()
    {
        // UTF-8 without a byte-order mark, so the output does not start with a preamble.
        UTF8Encoding result = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
        return result;
    }

    public ContentWriter2 WriteOperator(ElementKind5 kind)
    {
        sink.WriteOperator(kind);
        return this;
    }

    public ContentWriter2 WriteOperator(ElementKind5 kind, string value)
    {
        sink.WriteOperator(kind, value);
        return this;
    }

    public ContentWriter2 SaveState()
    {
        sink.SaveState();
        return this;
    }

    public ContentWriter2 RestoreState()
    {
        sink.RestoreState();
        return this;
    }

    public ContentWriter2 WriteOperand(AttributeKind kind, string value)
    {
        sink.WriteOperand(kind, value);
        return this;
    }

    public ContentWriter2 StrokePath()
    {
        sink.StrokePath();
        return this;
    }

    public ContentWriter2 WriteParameter(ItemKey key, string value)
    {
        sink.WriteParameter(key, value);
        return this;
    }

    /// <summary>
    /// The text that sink.Finish returns is not kept here; TakeText runs the same call and hands
    /// that text back to the caller.
    /// </summary>
    public ContentWriter2 Finish()
    {
        string text = sink.Finish();
        return this;
    }

    internal ContentWriter2 TakeText(out string text)
    {
        text = sink.Finish();
        return this;
    }

    /// <summary>
    /// The found flag comes straight from the sink; this writer adds no lookup of its own.
    /// </summary>
    internal string ReadText(out bool found)
    {
        string result = sink.ReadText(out found);
        return result;
    }

    internal string ReadText(string name, out bool found)
    {
        string result = sink.ReadText(name, out found);
        return result;
    }

    internal void WriteComment(string text)
    {
        sink.WriteComment(text);
    }

    public ContentWriter2 SetFont(string name, StringTable4 table)
    {
        sink.SetFont(name, table);
        return this;
    }

    /// <summary>
    /// Plain text goes through WriteEscapedText with escape off and right alignment on, so the
    /// isOpen wrapping still applies.
    /// </summary>
    public ContentWriter2 WriteText(string text)
    {
        WriteEscapedText(text, false, true);
        return this;
    }

    /// <summary>
    /// Goes around the sink's text handling and writes straight into its XmlWriter, so the text is
    /// emitted as-is without escaping.
    /// </summary>
    public ContentWriter2 WriteRaw2(string text)
    {
        sink.GetXmlWriter().WriteRaw(text);
        return this;
    }

    public ContentWriter2 BeginText()
    {
        sink.GetXmlWriter().WriteRaw(StringTable5.Lookup(-844737982));
        return this;
    }

    /// <summary>
    /// The isOpen check decides whether the text is wrapped before the sink receives it; escape and
    /// rightAligned are passed through unchanged in both branches.
    /// </summary>
    public ContentWriter2 WriteEscapedText(string text, bool escape, bool rightAligned)
    {
        if (GetIsOpen())
        {
            sink.WriteText(string.Format(StringTable5.Lookup(-844737900), text), escape, rightAligned);
        }
        else
        {
            sink.WriteText(text, escape, rightAligned);
        }
        return this;
    }

    /// <summary>
    /// The separator goes out before the operator, so it sits between earlier output and this
    /// element.
    /// </summary>
    public ContentWriter2 WriteDecorated(string text, bool separate)
    {
        if (separate)
        {
            sink.WriteSeparator();
        }
        WriteOperator(ElementKind5.Decorated, text);
        return this;
    }

    public ContentWriter2 SetLineWidth()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.LineWidth);
        return result;
    }

    /// <summary>
    /// The text is written inside the NamedText operator, and RestoreState follows immediately; the
    /// returned value is this writer.
    /// </summary>
    public ContentWriter2 WriteNamedText(string text)
    {
        ContentWriter2 result = WriteOperator(ElementKind5.NamedText);
        sink.WriteText(text);
        RestoreState();
        return result;
    }

    public ContentWriter2 SetCharSpacing()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.CharSpacing);
        return result;
    }

    public ContentWriter2 SetWordSpacing()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.WordSpacing);
        return result;
    }

    public ContentWriter2 MoveToNextLine()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.NextLine);
        return result;
    }

    public ContentWriter2 NewLine()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.NewLine);
        return result;
    }

    public ContentWriter2 ShowText()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.ShowText);
        return result;
    }

    public ContentWriter2 SetColorSpace()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.ColorSpace);
        return result;
    }

    public ContentWriter2 SetFontSize()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.FontSize);
        return result;
    }

    public ContentWriter2 SetTextLeading()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.TextLeading);
        return result;
    }

    public ContentWriter2 SetTextMatrix()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.TextMatrix);
        return result;
    }

    /// <summary>
    /// The font name becomes an operand of the Font operator written just before it.
    /// </summary>
    public ContentWriter2 WriteFontLine(string font)
    {
        WriteOperator(ElementKind5.Font).WriteOperand(AttributeKind.Font, font);
        return this;
    }

    public ContentWriter2 BeginTextObject()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.TextObject);
        return result;
    }

    public ContentWriter2 EndTextObject()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.EndTextObject);
        return result;
    }

    public ContentWriter2 ClosePath()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.ClosePath);
        return result;
    }

    public ContentWriter2 WriteImage(string source, SizeF size, string title, PointF location, int? pageNumber)
    {
        WriteImageCore(source, size, title, location, pageNumber);
        return this;
    }

    /// <summary>
    /// Writes the same opening as an image but follows it with four fixed parameters and Finish;
    /// unlike WriteImageCore it makes no SaveState call afterward.
    /// </summary>
    public ContentWriter2 WriteLayout(string source, SizeF size, float ascent, float descent)
    {
        WriteOperator(ElementKind5.Image).WriteOperand(AttributeKind.Source, source);
        WriteSize(size);
        StrokePath().WriteParameter(ItemKey.Kind, StringTable5.Lookup(-844750222)).WriteParameter(ItemKey.Encoding, StringTable5.Lookup(-844750416))
            .WriteParameter(ItemKey.Ascent, FormatNumber(ascent))
            .WriteParameter(ItemKey.Descent, FormatNumber(descent))
            .Finish();
        return this;
    }

    public ContentWriter2 WriteEncodedImage(byte[] data, RectangleF bounds, ImageFormat2 format, string title, int? pageNumber)
    {
        // The bytes are Base64 without line breaks, combined with the format's name into a single
        // source string.
        string source = string.Format(StringTable5.Lookup(-844737894), FormatHelper.GetFormatName(format), Convert.ToBase64String(data, Base64FormattingOptions.None));
        WriteBorderedRect(source, bounds, title, pageNumber);
        return this;
    }

    public ContentWriter2 WriteBorderedRect(string source, RectangleF bounds, string title, int? pageNumber)
    {
        WriteOperator(ElementKind5.Image).WriteOperand(AttributeKind.Source, source).WriteOperand(AttributeKind.Title, title ?? string.Empty);
        // Inflate grows each side by 0.5, so (10, 10, 100, 50) becomes x 9.5, y 9.5, width 101,
        // height 51, with Right 110.5 and Bottom 60.5.
        bounds.Inflate(0.5f, 0.5f);
        StrokePath().WriteParameter(ItemKey.Kind, StringTable5.Lookup(-844747502)).WriteParameter(ItemKey.Type, StringTable5.Lookup(-844747028));
        // Edges are written in the order top, right, bottom, left, each through FormatNumber so
        // the scaled setting applies.
        WriteParameter(ItemKey.Bounds, string.Format(StringTable5.Lookup(-844737726), FormatNumber(bounds.Top), FormatNumber(bounds.Right), FormatNumber(bounds.Bottom), FormatNumber(bounds.Left))).WriteParameter(ItemKey.Subtype, StringTable5.Lookup(-844745428));
        // The page parameter is written only when a number is given, formatted with the invariant
        // culture so there are no group separators.
        if (pageNumber.HasValue)
        {
            int number = pageNumber.Value;
            WriteParameter(ItemKey.PageNumber, number.ToString(CultureInfo.InvariantCulture));
        }
        // Finish closes the parameter block opened by StrokePath, and SaveState then follows as
        // the element's last step.
        Finish();
        SaveState();
        return this;
    }

    public ContentWriter2 WriteEncodedImageAt(byte[] data, ImageFormat2 format, SizeF size, string title, PointF location, int? pageNumber)
    {
        string source = string.Format(StringTable5.Lookup(-844737894), FormatHelper.GetFormatName(format), Convert.ToBase64String(data, Base64FormattingOptions.None));
        WriteImageCore(source, size, title, location, pageNumber);
        return this;
    }

    /// <summary>
    /// Shared by WriteImage and WriteEncodedImageAt: source, size, title (empty when null), then
    /// position, and SaveState last.
    /// </summary>
    private void WriteImageCore(string source, SizeF size, string title, PointF location, int? pageNumber)
    {
        WriteOperator(ElementKind5.Image).WriteOperand(AttributeKind.Source, source);
        WriteSize(size);
        WriteOperand(AttributeKind.Title, title ?? string.Empty);
        WritePosition(location, pageNumber);
        SaveState();
    }

    /// <summary>
    /// Both dimensions go through FormatNumber, so they follow the scaled flag and scale.
    /// </summary>
    internal void WriteSize(SizeF size)
    {
        WriteOperand(AttributeKind.Width, FormatNumber(size.Width)).WriteOperand(AttributeKind.Height, FormatNumber(size.Height));
    }

    /// <summary>
    /// Opens a parameter block with StrokePath, writes left and top and the optional page, then
    /// closes the block with Finish; WriteViewBox calls this with no page.
    /// </summary>
    private void WritePosition(PointF location, int? pageNumber)
    {
        StrokePath().WriteParameter(ItemKey.Kind, StringTable5.Lookup(-844747502)).WriteParameter(ItemKey.Left, FormatNumber(location.X))
            .WriteParameter(ItemKey.Top, FormatNumber(location.Y));
        if (pageNumber.HasValue)
        {
            int number = pageNumber.Value;
            WriteParameter(ItemKey.PageNumber, number.ToString(CultureInfo.InvariantCulture));
        }
        Finish();
    }

    public ContentWriter2 WriteEmbeddedShape(byte[] data, RectangleF bounds, ShapeKind2 kind)
    {
        // A fixed prefix is joined to the Base64 data to form the source, which is then handled
        // the same as a file source.
        string source = StringTable5.Lookup(-844737690) + Convert.ToBase64String(data, Base64FormattingOptions.None);
        WriteShape(source, bounds, kind);
        return this;
    }

    public ContentWriter2 WriteFileShape(string source, RectangleF bounds, ShapeKind2 kind)
    {
        WriteShape(source, bounds, kind);
        return this;
    }

    /// <summary>
    /// The text goes out raw once InsertViewBox has added view-box data to it, which happens only
    /// when clipSize is set.
    /// </summary>
    internal void WriteClipPath(string text, RectangleF bounds)
    {
        WriteRaw2(InsertViewBox(bounds, text));
    }

    /// <summary>
    /// Both writes an Object and an Embed, each with its own view box, and then two SaveState
    /// calls; Object writes fallback text before SaveState; Embed writes one element. Any other
    /// kind writes nothing.
    /// </summary>
    internal void WriteShape(string source, RectangleF bounds, ShapeKind2 kind)
    {
        switch (kind)
        {
            case ShapeKind2.Both:
                WriteOperator(ElementKind5.Object).WriteOperand(AttributeKind.Data, source).WriteOperand(AttributeKind.Type, StringTable5.Lookup(-844740542));
                WriteViewBox(bounds);
                WriteOperator(ElementKind5.Embed).WriteOperand(AttributeKind.Source, source).WriteOperand(AttributeKind.Type, StringTable5.Lookup(-844740542));
                SaveState().SaveState();
                break;
            case ShapeKind2.Object:
                WriteOperator(ElementKind5.Object).WriteOperand(AttributeKind.Data, source).WriteOperand(AttributeKind.Type, StringTable5.Lookup(-844740542));
                WriteViewBox(bounds);
                WriteText(StringTable5.Lookup(-844756260));
                SaveState();
                break;
            case ShapeKind2.Embed:
                WriteOperator(ElementKind5.Embed).WriteOperand(AttributeKind.Source, source).WriteOperand(AttributeKind.Type, StringTable5.Lookup(-844740542));
                WriteViewBox(bounds);
                SaveState();
                break;
        }
    }

    /// <summary>
    /// Builds the view-box fragment between two fixed pieces and inserts it into text four
    /// characters past where a marker string is found.
    /// </summary>
    private string InsertViewBox(RectangleF bounds, string text)
    {
        if (!clipSize.IsEmpty)
        {
            StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844737769));
            AppendViewBox(stringBuilder, ref bounds);
            stringBuilder.Append(StringTable5.Lookup(-844737767));
            int num = text.IndexOf(StringTable5.Lookup(-844737760)) + 4;
            text = text.Insert(num, stringBuilder.ToString());
        }
        return text;
    }

    /// <summary>
    /// The position is always written; the view-box operand is added only when clipSize is set.
    /// </summary>
    private void WriteViewBox(RectangleF bounds)
    {
        WritePosition(bounds.Location, null);
        if (!clipSize.IsEmpty)
        {
            StringBuilder stringBuilder = new StringBuilder();
            AppendViewBox(stringBuilder, ref bounds);
            WriteOperand(AttributeKind.ViewBox, stringBuilder.ToString());
        }
    }

    /// <summary>
    /// Uses clipSize when bounds is empty and bounds otherwise, with both dimensions divided by
    /// scale; a width of 120 at scale 12 gives 10. The ref bounds is only read here.
    /// </summary>
    private void AppendViewBox(StringBuilder builder, ref RectangleF bounds)
    {
        builder.Append(StringTable5.Lookup(-844737738));
        if (bounds.IsEmpty)
        {
            builder.AppendFormat(StringTable5.Lookup(-844737588), (clipSize.Width / GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                .AppendFormat(StringTable5.Lookup(-844746977), (clipSize.Height / GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
        }
        else
        {
            builder.AppendFormat(StringTable5.Lookup(-844737588), (bounds.Width / GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                .AppendFormat(StringTable5.Lookup(-844746977), (bounds.Height / GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
        }
    }

    /// <summary>
    /// BeginGroup, EndGroup and BeginSection each write one operator and add no state.
    /// </summary>
    public ContentWriter2 BeginGroup()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.Group);
        return result;
    }

    public ContentWriter2 EndGroup()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.EndGroup);
        return result;
    }

    public ContentWriter2 BeginSection()
    {
        ContentWriter2 result = WriteOperator(ElementKind5.Section);
        return result;
    }

    public ContentWriter2 WriteDocType(string name, string publicId, string systemId, string subset)
    {
        sink.GetXmlWriter().WriteDocType(name, publicId, systemId, subset);
        return this;
    }

    /// <summary>
    /// Reads the sink's XmlWriter on each call, so the answer follows whatever writer the current
    /// sink returns.
    /// </summary>
    public bool IsIndented()
    {
        bool result = sink.GetXmlWriter().Formatting == Formatting.Indented;
        return result;
    }

    /// <summary>
    /// True selects Formatting.Indented and false selects Formatting.None.
    /// </summary>
    public void SetIndented(bool indented)
    {
        sink.GetXmlWriter().Formatting = ((!indented) ? Formatting.None : Formatting.Indented);
    }

    /// <summary>
    /// Divides by scale whatever the scaled flag says, and uses the same suffix as FormatNumber's
    /// scaled path.
    /// </summary>
    internal string FormatUnscaled(float value)
    {
        return (value / scale).ToString(StringTable5.Lookup(-844748302), ImageHelpers.GetInvariantCulture()) + StringTable5.Lookup(-844740187);
    }

    /// <summary>
    /// When scaled is false, 18 is formatted as 18 with one suffix; when scaled is true at scale
    /// 12, it becomes 1.5 with the suffix FormatUnscaled uses.
    /// </summary>
    internal string FormatNumber(float value)
    {
        if (!IsScaled())
        {
            return value.ToString(StringTable5.Lookup(-844751280), ImageHelpers.GetInvariantCulture()) + StringTable5.Lookup(-844752525);
        }
        return (value / scale).ToString(StringTable5.Lookup(-844751280), ImageHelpers.GetInvariantCulture()) + StringTable5.Lookup(-844740187);
    }

    /// <summary>
    /// ToUnscaled and ToScaled are inverses: at scale 12, 36 gives 3 and 3 gives 36.
    /// </summary>
    internal float ToUnscaled(float value)
    {
        float result = value / scale;
        return result;
    }

    internal float ToScaled(float value)
    {
        float result = value * scale;
        return result;
    }

    internal float GetScale()
    {
        float result = scale;
        return result;
    }

    /// <summary>
    /// A value of 0 makes the divisions above produce infinity or NaN rather than throwing, because
    /// they are float divisions.
    /// </summary>
    internal void SetScale(float value)
    {
        scale = value;
    }

    internal bool IsScaled()
    {
        bool result = scaled;
        return result;
    }

    internal void SetScaled(bool value)
    {
        scaled = value;
    }

    internal SizeF GetClipSize()
    {
        SizeF result = clipSize;
        return result;
    }

    /// <summary>
    /// Setting a non-empty size turns on view-box output in WriteViewBox and InsertViewBox.
    /// </summary>
    internal void SetClipSize(SizeF size)
    {
        clipSize = size;
    }
}
