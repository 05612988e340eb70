/*
 * Wraps an XmlReportWriter2 in chainable calls that each return this writer, so one expression can
 * start an element, set attributes, add style entries and close it. A typical element goes
 * StartElement, SetAttribute calls, EndAttribute, SetStyle calls, EndStyleBlock, EndElement, and
 * the image and object helpers put these steps together in that order. Style entries are held as
 * pending on the output until TakePendingAttributes collects them. Lengths are divided by
 * scaleFactor (12 by default) only when scaleEnabled is set, and a non-empty viewBoxSize adds
 * viewBox data to objects and raw markup.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed class SvgWriter
{
    public SvgWriter(XmlReportWriter2 output)
    {
        this.output = output;
    }

    internal bool GetEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool enabled)
    {
        this.enabled = enabled;
    }

    public void SetOutput(XmlReportWriter2 output)
    {
        this.output = output;
    }

    /// <summary>
    /// Returns a new UTF-8 encoding on each call, set not to emit a byte order mark.
    /// </summary>
    public Encoding GetEncoding()
    {
        return new UTF8Encoding(false);
    }

    public SvgWriter StartElement(Code2 code)
    {
        this.output.BeginElement(code);
        return this;
    }

    public SvgWriter StartElement(Code2 code, string name)
    {
        this.output.BeginElement(code, name);
        return this;
    }

    public SvgWriter EndElement()
    {
        this.output.EndElement();
        return this;
    }

    public SvgWriter EndDocument()
    {
        this.output.EndFullElement();
        return this;
    }

    public SvgWriter SetAttribute(AttributeKind2 kind, string value)
    {
        this.output.WriteAttribute(kind, value);
        return this;
    }

    /// <summary>
    /// Despite its name, this calls the output's BeginAttributes. Every helper calls it after the
    /// plain attributes and before the first SetStyle.
    /// </summary>
    public SvgWriter EndAttribute()
    {
        this.output.BeginAttributes();
        return this;
    }

    public SvgWriter SetStyle(AttributeKey2 key, string value)
    {
        this.output.AddPendingAttribute(key, value);
        return this;
    }

    /// <summary>
    /// Collects the pending style entries and discards the result. ReadContent does the same
    /// collection but hands the string back to the caller.
    /// </summary>
    public SvgWriter EndStyleBlock()
    {
        this.output.TakePendingAttributes();
        return this;
    }

    internal SvgWriter ReadContent(out string content)
    {
        content = this.output.TakePendingAttributes();
        return this;
    }

    internal string ReadValue(out bool isEmpty)
    {
        return this.output.TakeValue(out isEmpty);
    }

    internal string ReadValue(string name, out bool isEmpty)
    {
        return this.output.TakeValue(name, out isEmpty);
    }

    internal void WriteEscapedText(string text)
    {
        this.output.WriteNameAttribute(text);
    }

    public SvgWriter SetStyleValue(string name, KeyedSettings settings)
    {
        this.output.SetElementAttributes(name, settings);
        return this;
    }

    /// <summary>
    /// Always writes with preserveSpaces false and encodeNonAscii true, and goes through the
    /// enabled check in AddFormattedText.
    /// </summary>
    public SvgWriter AddText(string text)
    {
        SvgWriter svgWriter = this.AddFormattedText(text, false, true);
        return this;
    }

    public SvgWriter WriteRawText(string text)
    {
        this.output.GetWriter().WriteRaw(text);
        return this;
    }

    public SvgWriter WriteLineBreak()
    {
        this.output.GetWriter().WriteRaw(StringDecoder2.GetString(1580725075));
        return this;
    }

    /// <summary>
    /// When enabled is set, the text is wrapped in a decoded format string before it is written,
    /// and otherwise it is written unchanged. Both flags are passed through as given.
    /// </summary>
    public SvgWriter AddFormattedText(string text, bool preserveSpaces, bool encodeNonAscii)
    {
        if (this.GetEnabled())
        {
            this.output.WriteText(string.Format(StringDecoder2.GetString(1580725153), text), preserveSpaces, encodeNonAscii);
        }
        else
        {
            this.output.WriteText(text, preserveSpaces, encodeNonAscii);
        }
        return this;
    }

    /// <summary>
    /// Writes the version first only if asked, then opens an anchor element named by name. The
    /// anchor is left open for the caller to close.
    /// </summary>
    public SvgWriter AddBookmark(string name, bool writeVersion)
    {
        if (writeVersion)
        {
            this.output.WriteVersion();
        }
        this.StartElement(Code2.Anchor, name);
        return this;
    }

    public SvgWriter BeginGroup()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Group);
        return this;
    }

    /// <summary>
    /// Writes name as a format string with no arguments, then closes through EndDocument, which
    /// calls the output's EndFullElement rather than EndElement.
    /// </summary>
    public SvgWriter BeginNamedGroup(string name)
    {
        SvgWriter svgWriter = this.StartElement(Code2.NamedGroup);
        this.output.WriteFormatted(name, Array.Empty<object>());
        this.EndDocument();
        return this;
    }

    public SvgWriter BeginPath()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Path);
        return this;
    }

    public SvgWriter BeginRect()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Rect);
        return this;
    }

    public SvgWriter BeginCircle()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Circle);
        return this;
    }

    public SvgWriter BeginEllipse()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Ellipse);
        return this;
    }

    public SvgWriter BeginLine()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Line);
        return this;
    }

    public SvgWriter BeginPolygon()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Polygon);
        return this;
    }

    public SvgWriter BeginPolyline()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Polyline);
        return this;
    }

    public SvgWriter BeginImage()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Image);
        return this;
    }

    public SvgWriter BeginText()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Text);
        return this;
    }

    /// <summary>
    /// Opens a Title element and puts the text in its Title attribute. The element is not closed
    /// here.
    /// </summary>
    public SvgWriter AddTitle(string text)
    {
        SvgWriter svgWriter = this.StartElement(Code2.Title).SetAttribute(AttributeKind2.Title, text);
        return this;
    }

    public SvgWriter BeginDescription()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Description);
        return this;
    }

    public SvgWriter BeginDefs()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Defs);
        return this;
    }

    public SvgWriter BeginClipPath()
    {
        SvgWriter svgWriter = this.StartElement(Code2.ClipPath);
        return this;
    }

    public SvgWriter AddImage(string source, SizeF size, string alternateText, PointF location, int? rotation)
    {
        this.WriteImageElement(source, size, alternateText, location, rotation);
        return this;
    }

    /// <summary>
    /// Writes src, width and height before EndAttribute, then position, display and both margins
    /// taken from left and top. It does not call EndElement, so the element stays open.
    /// </summary>
    public SvgWriter AddSizedElement(string source, SizeF size, float left, float top)
    {
        this.StartElement(Code2.Img).SetAttribute(AttributeKind2.Src, source);
        this.SetDimensions(size);
        this.EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580696323)).SetStyle(AttributeKey2.Display, StringDecoder2.GetString(1580696413)).SetStyle(AttributeKey2.MarginLeft, this.FormatLength(left)).SetStyle(AttributeKey2.MarginTop, this.FormatLength(top)).EndStyleBlock();
        return this;
    }

    /// <summary>
    /// Builds the source from the format's status text and the unwrapped Base64 of data, then
    /// passes it to AddImageReference with the same bounds.
    /// </summary>
    public SvgWriter AddEmbeddedImage(byte[] data, RectangleF bounds, ImageFormat5 format, string alternateText, int? rotation = null)
    {
        string text = string.Format(StringDecoder2.GetString(1580725179), MessageCatalog.GetStatusText(format), Convert.ToBase64String(data, Base64FormattingOptions.None));
        this.AddImageReference(text, bounds, alternateText, rotation);
        return this;
    }

    /// <summary>
    /// Closes its own element, unlike AddSizedElement.
    /// </summary>
    public SvgWriter AddImageReference(string source, RectangleF bounds, string alternateText, int? rotation)
    {
        this.StartElement(Code2.Img).SetAttribute(AttributeKind2.Src, source).SetAttribute(AttributeKind2.Alt, alternateText ?? string.Empty);
        // Grows the local copy of bounds by half a unit on each side. For example, (10, 10, 100,
        // 50) becomes (9.5, 9.5, 101, 51), so the clip is top 9.5, right 110.5, bottom 60.5 and
        // left 9.5. The caller's rectangle is untouched because the struct is passed by value.
        bounds.Inflate(0.5f, 0.5f);
        // Clip values are passed in top, right, bottom, left order to the decoded format string.
        this.EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580698659)).SetStyle(AttributeKey2.Overflow, StringDecoder2.GetString(1580699529)).SetStyle(AttributeKey2.Clip, string.Format(StringDecoder2.GetString(1580724819), this.FormatLength(bounds.Top), this.FormatLength(bounds.Right), this.FormatLength(bounds.Bottom), this.FormatLength(bounds.Left))).SetStyle(AttributeKey2.ZIndex, StringDecoder2.GetString(1580700873));
        // Rotation is written only when a value is given, and with invariant culture so the
        // integer text does not depend on the current culture.
        if (rotation != null)
        {
            this.SetStyle(AttributeKey2.Rotation, rotation.Value.ToString(CultureInfo.InvariantCulture));
        }
        this.EndStyleBlock();
        this.EndElement();
        return this;
    }

    /// <summary>
    /// Same source construction as AddEmbeddedImage, but it places the image by its location point
    /// and given size, not by a clip rectangle.
    /// </summary>
    public SvgWriter AddImageData(byte[] data, ImageFormat5 format, SizeF size, string alternateText, PointF location, int? rotation)
    {
        string source = string.Format(StringDecoder2.GetString(1580725179), MessageCatalog.GetStatusText(format), Convert.ToBase64String(data, Base64FormattingOptions.None));
        this.WriteImageElement(source, size, alternateText, location, rotation);
        return this;
    }

    /// <summary>
    /// Shared by AddImage and AddImageData. All plain attributes (src, width, height, alt) must
    /// come before WriteLocationStyle, because that method calls EndAttribute and then adds style
    /// entries. A null alternateText becomes an empty alt.
    /// </summary>
    void WriteImageElement(string source, SizeF size, string alternateText, PointF location, int? rotation)
    {
        this.StartElement(Code2.Img).SetAttribute(AttributeKind2.Src, source);
        this.SetDimensions(size);
        this.SetAttribute(AttributeKind2.Alt, alternateText ?? string.Empty);
        this.WriteLocationStyle(location, rotation);
        this.EndElement();
    }

    internal void SetDimensions(SizeF size)
    {
        this.SetAttribute(AttributeKind2.Width, this.FormatLength(size.Width));
        this.SetAttribute(AttributeKind2.Height, this.FormatLength(size.Height));
    }

    /// <summary>
    /// Opens the style part with EndAttribute, sets position, left and top from the point, adds
    /// rotation if given, and closes the block. Callers should not add plain attributes before
    /// calling it.
    /// </summary>
    void WriteLocationStyle(PointF location, int? rotation)
    {
        this.EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580698659)).SetStyle(AttributeKey2.Left, this.FormatLength(location.X)).SetStyle(AttributeKey2.Top, this.FormatLength(location.Y));
        if (rotation != null)
        {
            this.SetStyle(AttributeKey2.Rotation, rotation.Value.ToString(CultureInfo.InvariantCulture));
        }
        this.EndStyleBlock();
    }

    /// <summary>
    /// Prepends a decoded prefix to the unwrapped Base64 of data and uses the result as the path
    /// for AddLayeredObject.
    /// </summary>
    public SvgWriter AddEmbeddedObject(byte[] data, RectangleF bounds, DrawMode2 mode)
    {
        string text = StringDecoder2.GetString(1580724855) + Convert.ToBase64String(data, Base64FormattingOptions.None);
        this.AddLayeredObject(text, bounds, mode);
        return this;
    }

    public SvgWriter AddObject(string path, RectangleF bounds, DrawMode2 mode)
    {
        this.AddLayeredObject(path, bounds, mode);
        return this;
    }

    internal void WriteStyledRaw(string markup, RectangleF bounds)
    {
        this.WriteRawText(this.InsertViewBox(bounds, markup));
    }

    /// <summary>
    /// ObjectAndEmbed nests an embed inside an object, and the two EndElement calls close the embed
    /// and then the object. ObjectWithFallback puts fallback text inside the object. EmbedOnly
    /// writes a single embed. Any other mode writes nothing.
    /// </summary>
    internal void AddLayeredObject(string path, RectangleF bounds, DrawMode2 mode)
    {
        switch (mode)
        {
            case DrawMode2.ObjectAndEmbed:
                this.StartElement(Code2.Object).SetAttribute(AttributeKind2.Data, path).SetAttribute(AttributeKind2.Type, StringDecoder2.GetString(1580722515));
                this.WriteBounds(bounds);
                this.StartElement(Code2.Embed).SetAttribute(AttributeKind2.Src, path).SetAttribute(AttributeKind2.Type, StringDecoder2.GetString(1580722515));
                this.EndElement().EndElement();
                return;
            case DrawMode2.ObjectWithFallback:
                this.StartElement(Code2.Object).SetAttribute(AttributeKind2.Data, path).SetAttribute(AttributeKind2.Type, StringDecoder2.GetString(1580722515));
                this.WriteBounds(bounds);
                this.AddText(StringDecoder2.GetString(1580706615));
                this.EndElement();
                return;
            case DrawMode2.EmbedOnly:
                this.StartElement(Code2.Embed).SetAttribute(AttributeKind2.Src, path).SetAttribute(AttributeKind2.Type, StringDecoder2.GetString(1580722515));
                this.WriteBounds(bounds);
                this.EndElement();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Adds viewBox text only when viewBoxSize is non-zero. The built text is inserted four
    /// characters past the first occurrence of a decoded marker in markup, and if viewBoxSize is
    /// empty the markup is returned unchanged.
    /// </summary>
    string InsertViewBox(RectangleF bounds, string markup)
    {
        if (!this.viewBoxSize.IsEmpty)
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580724772));
            this.AppendViewBox(stringBuilder, ref bounds);
            stringBuilder.Append(StringDecoder2.GetString(1580724794));
            int index = markup.IndexOf(StringDecoder2.GetString(1580724941)) + 4;
            markup = markup.Insert(index, stringBuilder.ToString());
        }
        return markup;
    }

    /// <summary>
    /// Places the element at bounds' top-left with no rotation. The viewBox attribute is written
    /// after the style block has closed, and only when viewBoxSize is non-zero.
    /// </summary>
    void WriteBounds(RectangleF bounds)
    {
        this.WriteLocationStyle(bounds.Location, null);
        if (!this.viewBoxSize.IsEmpty)
        {
            StringBuilder stringBuilder = new StringBuilder();
            this.AppendViewBox(stringBuilder, ref bounds);
            this.SetAttribute(AttributeKind2.ViewBox, stringBuilder.ToString());
        }
    }

    /// <summary>
    /// RectangleF.IsEmpty is true when width or height is zero or less, and in that case the stored
    /// viewBoxSize is used instead. For example, a viewBoxSize of 240 by 120 with scale factor 12
    /// gives 20 and 10. Otherwise the bounds' own size is divided the same way.
    /// </summary>
    void AppendViewBox(StringBuilder sb, ref RectangleF bounds)
    {
        sb.Append(StringDecoder2.GetString(1580724935));
        if (bounds.IsEmpty)
        {
            sb.AppendFormat(StringDecoder2.GetString(1580724969), (this.viewBoxSize.Width / this.GetScaleFactor()).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            sb.AppendFormat(StringDecoder2.GetString(1580699196), (this.viewBoxSize.Height / this.GetScaleFactor()).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            return;
        }
        sb.AppendFormat(StringDecoder2.GetString(1580724969), (bounds.Width / this.GetScaleFactor()).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
        sb.AppendFormat(StringDecoder2.GetString(1580699196), (bounds.Height / this.GetScaleFactor()).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
    }

    public SvgWriter BeginSymbol()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Symbol);
        return this;
    }

    public SvgWriter BeginUse()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Use);
        return this;
    }

    public SvgWriter BeginMarker()
    {
        SvgWriter svgWriter = this.StartElement(Code2.Marker);
        return this;
    }

    public SvgWriter WriteDocType(string name, string pubid, string sysid, string subset)
    {
        this.output.GetWriter().WriteDocType(name, pubid, sysid, subset);
        return this;
    }

    public bool IsIndented()
    {
        return this.output.GetWriter().Formatting == Formatting.Indented;
    }

    public void SetIndented(bool indented)
    {
        this.output.GetWriter().Formatting = (indented ? Formatting.Indented : Formatting.None);
    }

    /// <summary>
    /// Always divides by scaleFactor, whatever scaleEnabled is set to. FormatLength divides only
    /// when scaling is enabled.
    /// </summary>
    internal string FormatUnits(float value)
    {
        return (value / this.scaleFactor).ToString(StringDecoder2.GetString(1580697731), ColorFormatting.GetCulture()) + StringDecoder2.GetString(1580722358);
    }

    /// <summary>
    /// With scaling off, the value is written as is with one suffix. With it on, it is divided
    /// first, so 18 with factor 12 becomes 1.5 and takes a different suffix. Both use the culture
    /// from ColorFormatting.
    /// </summary>
    internal string FormatLength(float value)
    {
        if (!this.IsScaleEnabled())
        {
            return value.ToString(StringDecoder2.GetString(1580711099), ColorFormatting.GetCulture()) + StringDecoder2.GetString(1580709982);
        }
        return (value / this.scaleFactor).ToString(StringDecoder2.GetString(1580711099), ColorFormatting.GetCulture()) + StringDecoder2.GetString(1580722358);
    }

    /// <summary>
    /// Inverse of ScaleValue: dividing then multiplying by the same factor returns the original
    /// value, apart from float rounding.
    /// </summary>
    internal float UnscaleValue(float value)
    {
        return value / this.scaleFactor;
    }

    internal float ScaleValue(float value)
    {
        return value * this.scaleFactor;
    }

    internal float GetScaleFactor()
    {
        return this.scaleFactor;
    }

    /// <summary>
    /// A factor of zero makes the float divisions in this class return infinity or NaN rather than
    /// throw.
    /// </summary>
    internal void SetScaleFactor(float scaleFactor)
    {
        this.scaleFactor = scaleFactor;
    }

    internal bool IsScaleEnabled()
    {
        return this.scaleEnabled;
    }

    internal void SetScaleEnabled(bool scaleEnabled)
    {
        this.scaleEnabled = scaleEnabled;
    }

    internal SizeF GetViewBoxSize()
    {
        return this.viewBoxSize;
    }

    internal void SetViewBoxSize(SizeF size)
    {
        this.viewBoxSize = size;
    }

    /// <summary>
    /// Target of every write. SetOutput can replace it between elements.
    /// </summary>
    private XmlReportWriter2 output;

    /// <summary>
    /// Read by AddFormattedText to choose between wrapped and plain text. It is off by default.
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Divisor used by FormatUnits, UnscaleValue and the viewBox sizes, and by FormatLength when
    /// scaleEnabled is set.
    /// </summary>
    private float scaleFactor = 12f;

    /// <summary>
    /// Off by default, so FormatLength writes values without scaling.
    /// </summary>
    private bool scaleEnabled;

    /// <summary>
    /// Empty by default, so no viewBox attribute or inserted viewBox text is produced until a size
    /// is set.
    /// </summary>
    private SizeF viewBoxSize = SizeF.Empty;
}
