/// <summary>
/// Text field shape that takes its value from an input or text-area element and builds its
/// appearance stream during construction. The constructor gathers glyph runs, the fill color and
/// text metrics from the state's color scheme, then CreateAppearance draws the background, the
/// border and the runs into a memory stream. WriteContent writes the field entries and a reference
/// to that appearance, and WriteFooter renders it.
/// </summary>
internal sealed class TextRunShape : DrawableElement3 {
    private bool isMultiline;
    private readonly System.Tuple<System.Drawing.PointF, string>[] glyphRuns;
    private readonly System.Drawing.PointF origin;
    private readonly IColorScheme colorScheme;
    private readonly bool isRichText;
    private readonly string text;
    private readonly ITextMetrics textMetrics;
    private readonly System.Drawing.Color fillColor;
    private readonly int maxLength;
    private readonly string richTextValue;
    private ImageElement7 appearance;
    internal TextRunShape(PageOverlay a, Element6 b, System.Drawing.RectangleF c, ElementState d) : base(a, b, c) {
        origin = c.Location;
        colorScheme = ElementState.ElementStateExtensions.FindOwner(d);
        glyphRuns = System.Linq.Enumerable.ToArray<System.Tuple<System.Drawing.PointF, string>>(colorScheme.GetGlyphRuns());
        isRichText = false;
        HtmlInputElement e = b as HtmlInputElement;
        if (e != null) {
            text = e.Value;
        } else {
            // A text area also marks the field as multiline; any other element type leaves text at
            // its default null.
            TextAreaElement f = b as TextAreaElement;
            if (f != null) {
                text = f.Value;
                isMultiline = true;
            }
        }
        if (Accessors.HasAttribute(b, Config2.CatalogKeys.CatalogKey059)) {
            hasContent = false;
        }
        // The font metrics come from the state's Alignment value, which must be a
        // ValueHolder12<IFontMetrics> for the cast to succeed.
        textMetrics = GetLayoutHost().GetTextMetricsFactory().Create(d.Rotation(), d.Transform(), ((ValueHolder12<IFontMetrics>)d.Alignment()).GetValue());
        fillColor = colorScheme.GetFillColor();
        maxLength = 0;
        richTextValue = isRichText ? string.Empty : text;
        // This runs last because the appearance uses textMetrics, fillColor, origin, glyphRuns and
        // colorScheme, which are all assigned above.
        CreateAppearance();
    }
    protected override ModeKind GetFieldKind() {
        return ModeKind.Text;
    }
    protected override int ComputeFlags() {
        // Adds bit 12 (4096) for multiline fields and bit 25 (33554432) for rich text on top of
        // the base flags.
        int a = base.ComputeFlags();
        if (isMultiline) {
            a |= 4096;
        }
        if (isRichText) {
            a |= 33554432;
        }
        return a;
    }
    protected override void WriteContent(StreamTableWriter a) {
        if (maxLength != 0) {
            a.WriteNameInteger(StringDecoder2.GetString(1580292864), maxLength);
        }
        if (isRichText) {
            if (text.Length != 0) {
                a.WriteNameString(StringDecoder2.GetString(1580292886), text);
                a.WriteNameString(StringDecoder2.GetString(1580292904), StringDecoder2.GetString(1580292898));
            }
        } else {
            // The plain branch always writes a style string built from the metrics and the fill
            // color, but it writes the value entry only when the text is not empty.
            a.WriteTextString(StringDecoder2.GetString(1580292313), BuildStyleString(textMetrics, fillColor), false);
            if (text.Length != 0) {
                a.WriteNameString(StringDecoder2.GetString(1580292103), text);
            }
        }
        a.WriteNameString(StringDecoder2.GetString(1580291034), GetDisplayText());
        a.WriteRaw(StringDecoder2.GetString(1580668659));
        a.WriteBeginEntry();
        a.WriteLine(StringDecoder2.GetString(1580290225));
        a.WriteRaw(appearance.GetIdentifier());
        a.WriteEndArray();
    }
    protected override void WriteFooter(StreamTableWriter a) {
        appearance.Render(a);
    }
    private void CreateAppearance() {
        appearance = new ImageElement7(layoutHost);
        appearance.Bounds = new System.Drawing.RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height);
        appearance.ContentStream = BuildAppearanceStream();
    }
    private System.IO.MemoryStream BuildAppearanceStream() {
        System.IO.MemoryStream d = new System.IO.MemoryStream();
        ContentWriter8 a = new ContentWriter8(d);
        WriteBackground(a);
        WriteGroupStart(a);
        WriteFill(a, fillColor);
        GlyphLayoutBase e = WritePaint(a, textMetrics);
        // The drawing is offset by the top padding and by the height minus the bottom margin; for
        // example, a height of 20 and a bottom margin of 4 give 16.
        WriteOffset(a, colorScheme.GetPaddingTop(), GetBounds().Height - colorScheme.GetBottomMargin());
        System.Drawing.PointF f = origin;
        // Each run with text is placed relative to the last placed run, starting from origin, with
        // deltas (run.X - prev.X, prev.Y - run.Y); origin (10, 50) and a run at (12, 40) give (2,
        // 10), and runs without text do not move the reference point.
        for (int c = 0; c < glyphRuns.Length; c++) {
            System.Tuple<System.Drawing.PointF, string> b = glyphRuns[c];
            if (DataHelpers.HasText(b.Item2)) {
                WriteScale(a, b.Item1.X - f.X, f.Y - b.Item1.Y);
                WriteReference(a, b.Item2, e);
                f = b.Item1;
            }
        }
        WriteGroupEnd(a);
        return d;
    }
    internal string GetDisplayText() {
        if (isRichText) {
            return richTextValue;
        }
        return text;
    }
    private void WriteBackground(ContentWriter8 a) {
        System.Drawing.RectangleF b = new System.Drawing.RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height);
        a.WriteRaw(StringDecoder2.GetString(1580293067));
        // The filled background traces a rounded rectangle over the full bounds and fills it with
        // the scheme's stroke color.
        if (colorScheme.IsFilled()) {
            DrawingHelpers.WriteRoundedRectangle(a, b, colorScheme.GetPaddingBottom(), colorScheme.GetBorderWidth(), colorScheme.GetBorderRadius(), colorScheme.GetFontSize(), colorScheme.GetLineHeight(), colorScheme.GetLetterSpacing(), colorScheme.GetWordSpacing(), colorScheme.GetTextIndent());
            WriteFill(a, colorScheme.GetStrokeColor());
            a.WriteRaw(StringDecoder2.GetString(1580293058));
        }
        if (colorScheme.IsBold()) {
            System.Drawing.Color d = System.Drawing.Color.Black;
            float e = 0f;
            // The border color and width fall back to the scheme's shadow color and stroke width
            // when the helpers report none.
            if (!DrawingHelpers.TryGetBorderColor(colorScheme, out d)) {
                d = colorScheme.GetShadowColor();
            }
            if (!DrawingHelpers.TryGetBorderWidth(colorScheme, out e)) {
                e = colorScheme.GetStrokeWidth();
            }
            DrawingHelpers.WriteFillColor(a, d);
            DrawingHelpers.WriteLineWidth(a, e);
            DrawingHelpers.WriteBorderStyle(a, colorScheme.GetFillBrush(), e);
            // The border path is inset by half the line width, for example by 1 for a width of 2,
            // so a stroke centered on the path stays within rectangle b.
            DrawingHelpers.WriteRoundedRectangle(a, DrawingHelpers.InsetRectangle(b, e / 2f), colorScheme.GetPaddingBottom(), colorScheme.GetBorderWidth(), colorScheme.GetBorderRadius(), colorScheme.GetFontSize(), colorScheme.GetLineHeight(), colorScheme.GetLetterSpacing(), colorScheme.GetWordSpacing(), colorScheme.GetTextIndent());
            a.WriteRaw(StringDecoder2.GetString(1580293077));
        }
        a.WriteRaw(StringDecoder2.GetString(1580293100));
    }
}
