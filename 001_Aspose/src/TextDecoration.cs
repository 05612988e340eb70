/// <summary>
/// Holds one piece of positioned text with its font, colors, transform and style flags, and draws
/// it. Draw first passes the whole object to the visitor, then adds one or two underline strokes
/// when an underline type is set. Geometry treats location.Y as the baseline: the top is Y minus
/// the font ascent and the bottom is Y plus the descent. An explicit underline end (SetLineEndX) or
/// vertical offset (SetUnderlineY) overrides the measured defaults.
/// </summary>
internal class TextDecoration : IDrawable2, Transformable
{
    private MeasuredFont font;
    private System.Drawing.Color color;
    private System.Drawing.Color shadowColor;
    private System.Drawing.PointF location;
    private string text;
    private System.Drawing.Drawing2D.Matrix transform;
    private FilledShape line;
    private TextElement effect;
    /// <summary>
    /// Set only by the size-taking constructor or SetFontSize; the other constructors leave it at
    /// 0.
    /// </summary>
    private float fontSize = 0f;
    private bool bold = false;
    private bool italic = false;
    private Aspose.Cells.FontUnderlineType underlineType = Aspose.Cells.FontUnderlineType.None;
    /// <summary>
    /// A value of 0 counts as unset, and Draw then ends the underline at the left edge plus the
    /// measured text width.
    /// </summary>
    private float lineEndX = 0f;
    private float underlineY;
    /// <summary>
    /// Becomes true only through SetUnderlineY; until then a single underline is placed from the
    /// font descent.
    /// </summary>
    private bool hasUnderlineY = false;
    public TextDecoration() {
    }

    /// <summary>
    /// Chains to the shadow-color constructor with Color.Empty, then stores the bold and italic
    /// flags.
    /// </summary>
    public TextDecoration(MeasuredFont font, System.Drawing.Color color, System.Drawing.PointF location, string text, bool bold, bool italic) : this(font, color, System.Drawing.Color.Empty, location, text) {
        this.italic = italic;
        this.bold = bold;
    }

    public TextDecoration(MeasuredFont font, System.Drawing.Color color, System.Drawing.PointF location, float fontSize, string text) {
        this.font = font;
        this.color = color;
        shadowColor = System.Drawing.Color.Empty;
        this.location = location;
        this.text = text;
        this.fontSize = fontSize;
    }

    public TextDecoration(MeasuredFont font, System.Drawing.Color color, System.Drawing.Color shadowColor, System.Drawing.PointF location, string text) {
        this.font = font;
        this.color = color;
        this.shadowColor = shadowColor;
        this.location = location;
        this.text = text;
    }

    public TextDecoration(MeasuredFont font, System.Drawing.Color color, System.Drawing.PointF location, string text) {
        this.font = font;
        this.color = color;
        shadowColor = System.Drawing.Color.Empty;
        this.location = location;
        this.text = text;
    }

    /// <summary>
    /// The underline strokes are drawn after the text through the same visitor, with the text color
    /// and this object's transform. Single and accounting styles draw one stroke. Double and
    /// double-accounting draw two. Any other type draws nothing extra.
    /// </summary>
    public override void Draw(ShapeVisitor visitor) {
        visitor.Visit(this);
        if (underlineType != Aspose.Cells.FontUnderlineType.None) {
            float thickness, endX;
            // For example, with the left edge at 10 and a measured width of 50, the underline ends
            // at 60 unless SetLineEndX gave a nonzero end.
            endX = lineEndX != 0 ? lineEndX : GetLeft() + GetTextSize().Width;
            thickness = 0;
            float y;
            switch (underlineType) {
                case Aspose.Cells.FontUnderlineType.Single:
                case Aspose.Cells.FontUnderlineType.Accounting:
                    // A single underline is skipped entirely when the visitor reports no support
                    // for it; accounting underlines are drawn regardless.
                    if (underlineType == Aspose.Cells.FontUnderlineType.Single && !visitor.SupportsSingleUnderline()) {
                        break;
                    }

                    // The thickness is the font size divided by 25.4, scaled by 1.65 for bold. At
                    // size 11 this gives about 0.433, or about 0.714 when bold.
                    thickness = GetFont().GetFont().Size / 25.4f;
                    if (GetFont().IsBold()) {
                        thickness *= 1.65f;
                    }

                    // The stroke is centered on the chosen line by subtracting half its thickness.
                    // With Y 100, descent 3 and thickness 0.433, the stroke center is at about
                    // 102.78.
                    y = hasUnderlineY ? location.Y + GetUnderlineY() - thickness / 2f : GetBottom() - thickness / 2f;
                    FilledShape underline = FilledShape.CreateLine(new System.Drawing.PointF(GetLeft(), y), new System.Drawing.PointF(endX, y));
                    underline.SetPen(new StrokePen(GetColor()));
                    underline.SetTransform(Transform());
                    underline.GetPen().SetWidth(thickness);
                    underline.Draw(visitor);
                    return;
                case Aspose.Cells.FontUnderlineType.Double:
                case Aspose.Cells.FontUnderlineType.DoubleAccounting:
                    thickness = GetFont().GetFont().Size / 25.4f;
                    float startX = GetLeft();
                    System.Drawing.PointF origin = GetLocation();
                    // The first line sits one thickness below the baseline, and the second sits
                    // two thicknesses plus the gap below it. At thickness 0.433 the lines fall at
                    // Y+0.433 and Y+1.299, or at Y+1.866 for a DocumentRenderer, whose gap is 1.
                    System.Drawing.PointF firstStart = new System.Drawing.PointF(startX, origin.Y + thickness);
                    float firstEndX = endX;
                    origin = GetLocation();
                    FilledShape firstLine = FilledShape.CreateLine(firstStart, new System.Drawing.PointF(firstEndX, origin.Y + thickness));
                    float gap;
                    // Both lines use this one pen object, so setting the width through either line
                    // sets it for both.
                    StrokePen pen = new StrokePen(GetColor());
                    firstLine.SetPen(pen);
                    firstLine.SetTransform(Transform());
                    firstLine.GetPen().SetWidth(thickness);
                    firstLine.Draw(visitor);
                    gap = thickness;
                    // Only a DocumentRenderer raises the gap to at least 1; other visitors use a
                    // gap equal to the thickness.
                    if (visitor is DocumentRenderer) {
                        gap = thickness > 1f ? thickness : 1f;
                    }

                    float secondStartX = GetLeft();
                    origin = GetLocation();
                    System.Drawing.PointF secondStart = new System.Drawing.PointF(secondStartX, origin.Y + 2f * thickness + gap);
                    float secondEndX = endX;
                    origin = GetLocation();
                    FilledShape secondLine = FilledShape.CreateLine(secondStart, new System.Drawing.PointF(secondEndX, origin.Y + 2f * thickness + gap));
                    secondLine.SetTransform(Transform());
                    secondLine.SetPen(pen);
                    secondLine.GetPen().SetWidth(thickness);
                    secondLine.Draw(visitor);
                    break;
            }
        }
    }

    public MeasuredFont GetFont() {
        return font;
    }

    public void SetFont(MeasuredFont value) {
        font = value;
    }

    public System.Drawing.Color GetColor() {
        return color;
    }

    public void SetColor(System.Drawing.Color value) {
        color = value;
    }

    public System.Drawing.Color GetShadowColor() {
        return shadowColor;
    }

    public void SetShadowColor(System.Drawing.Color value) {
        shadowColor = value;
    }

    public System.Drawing.PointF GetLocation() {
        return location;
    }

    public void SetLocation(System.Drawing.PointF value) {
        location = value;
    }

    public virtual string GetText() {
        return text;
    }

    public virtual void SetText(string value) {
        text = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Drawing2D.Matrix Transform() {
        return transform;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTransform(System.Drawing.Drawing2D.Matrix value) {
        transform = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public FilledShape Line() {
        return line;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLine(FilledShape value) {
        line = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReversed() {
        return false;
    }

    public System.Drawing.PointF GetTextOrigin() {
        // Top-left corner of the text box, from the left edge and the ascent above the baseline.
        return new System.Drawing.PointF(GetLeft(), GetTop());
    }

    public virtual System.Drawing.SizeF MeasureSize() {
        return MeasuredFont.MeasureTextWidth(text, font);
    }

    public virtual System.Drawing.SizeF GetTextSize() {
        return MeasuredFont.MeasureTextSize(text, font);
    }

    public float GetTop() {
        return location.Y - font.GetAscent();
    }

    public float GetBottom() {
        return location.Y + font.GetDescent();
    }

    public float GetLeft() {
        return location.X;
    }

    public System.Drawing.RectangleF GetBounds() {
        // Combines the top-left origin with MeasureSize, which uses the width measurement rather
        // than GetTextSize, the measure Draw uses for the underline end.
        return new System.Drawing.RectangleF(GetTextOrigin(), MeasureSize());
    }

    public TextElement GetEffect() {
        return effect;
    }

    public void SetEffect(TextElement value) {
        effect = value;
    }

    public float GetFontSize() {
        return fontSize;
    }

    public void SetFontSize(float value) {
        fontSize = value;
    }

    public TextRun[] GetTextRuns() {
        // When the font needs synthetic bold, the text is split into one run per character, each
        // carrying that character's width at the font size, so every glyph can be placed on its
        // own.
        if (font.NeedsSyntheticBold()) {
            CharInfo[] chars = CharUtility.GetInstance().SplitChars(text);
            TextRun[] runs = new TextRun[chars.Length];
            for (int index = 0; index < chars.Length; index++) {
                CharInfo info = chars[index];
                float width = font.GetMetrics().GetCharWidth(info.Code, font.GetSize());
                runs[index] = new TextRun(CharUtility.GetInstance().GetString(info.Code), width);
            }

            return runs;
        }

        // Otherwise the whole text is one run with a width of -1 instead of a measured width.
        return new TextRun[] { new TextRun(text, -1f) };
    }

    internal bool IsBoldSet() {
        return bold;
    }

    internal void SetBold(bool value) {
        bold = value;
    }

    internal bool IsItalicSet() {
        return italic;
    }

    internal void SetItalic(bool value) {
        italic = value;
    }

    internal Aspose.Cells.FontUnderlineType GetUnderlineType() {
        return underlineType;
    }

    internal void SetUnderlineType(Aspose.Cells.FontUnderlineType value) {
        underlineType = value;
    }

    public override void WriteTo(System.IO.TextWriter writer) {
        // Writes a start marker, then the six transform elements joined by a separator when a
        // transform is set, then the text and an end marker, each on its own line.
        writer.WriteLine(StringTable.Get(-301239822));
        if (transform != null) {
            writer.WriteLine(StringTable.Get(-301240240) + transform.Elements[0].ToString() + StringTable.Get(-301353964) + transform.Elements[1].ToString() + StringTable.Get(-301353964) + transform.Elements[2].ToString() + StringTable.Get(-301353964) + transform.Elements[3].ToString() + StringTable.Get(-301353964) + transform.Elements[4].ToString() + StringTable.Get(-301353964) + transform.Elements[5].ToString() + StringTable.Get(-301240255));
        }

        writer.WriteLine(GetText());
        writer.WriteLine(StringTable.Get(-301239840));
    }

    public void SetLineEndX(float value) {
        lineEndX = value;
    }

    public float GetUnderlineY() {
        return underlineY;
    }

    public void SetUnderlineY(float value) {
        // Stores a vertical offset relative to location.Y; once set, the single-underline position
        // is taken from it and no longer from the descent.
        hasUnderlineY = true;
        underlineY = value;
    }
}
