/// <summary>
/// Builds one vector path for a text run by placing each glyph outline on the page and appending it
/// to a single winding-filled path that carries the run's brush and pen. The constructor puts the
/// pen position at the top-left of the text box, or the top-right for right-to-left text. The base
/// class calls ProcessRun for shaped glyphs and ProcessPlainCharacter for plain characters. Each
/// takes an outline, positions it with PlaceGlyph and moves the pen by the glyph's advance.
/// Right-to-left text moves the pen before placing the glyph, left-to-right text after.
/// GetGlyphPath returns the accumulated path.
/// </summary>
internal sealed class GlyphPathRenderer2 : TextRunProcessor
{
    private readonly PathElement glyphPath;

    private readonly BrushBase3 brush;

    private readonly PenSettings pen;

    private readonly StyledFont styledFont;

    private bool isRightToLeft;

    private readonly CharacterMap4 characterMap;

    private readonly System.Collections.Generic.IDictionary<int, OutlineBuilder2> glyphTable;

    private System.Drawing.PointF position;

    private readonly float ascent;

    private readonly bool simulateStyles;

    private readonly float unitsPerEm;

    private readonly float scale;

    public GlyphPathRenderer2(TextElement txtInfo, CharacterMap4 font, bool bold = false) : base(txtInfo)
    {
        System.Drawing.PointF leftBottomPoint = default(System.Drawing.PointF);
        // Odd bidi levels mean right-to-left.
        this.isRightToLeft = (txtInfo.GetBidiLevel() % 2) == 1;
        leftBottomPoint = txtInfo.GetOrigin();
        // Y is the origin minus the box height. For example, origin (10,50) with height 12 gives
        // position (10,38) and, below, ascent 12. A right-to-left run of width 40 starts at
        // (50,38).
        this.position = new System.Drawing.PointF(leftBottomPoint.X, leftBottomPoint.Y - txtInfo.GetSize().Height);
        if (this.isRightToLeft)
        {
            this.position = new System.Drawing.PointF(this.position.X + txtInfo.GetSize().Width, this.position.Y);
        }

        leftBottomPoint = txtInfo.GetOrigin();
        this.ascent = (leftBottomPoint.Y - this.position.Y);
        this.styledFont = txtInfo.GetFont();
        this.brush = txtInfo.GetBrush();
        this.pen = txtInfo.GetPen();
        this.characterMap = font;
        // Only fonts without native glyphs build a glyph table; it supplies outlines for
        // characters that have no shaped outline.
        if ((!this.styledFont.Font().HasNativeGlyphs()))
        {
            this.glyphTable = this.characterMap.BuildGlyphTable();
        }

        this.simulateStyles = bold;
        // Font units per em are the em scale times ten. For example, an em scale of 204.8 gives
        // 2048 units, and size 12 then gives a scale of 12/2048 ≈ 0.00586.
        this.unitsPerEm = (this.styledFont.Font().GetEmScale() * 10.0f);
        this.scale = (this.styledFont.Size() / this.unitsPerEm);
        PathElement tmpPath = new PathElement();
        // Winding fill keeps overlapping contours filled instead of cancelling each other out.
        tmpPath.SetFillMode(System.Drawing.Drawing2D.FillMode.Winding);
        tmpPath.SetBrush(this.brush);
        tmpPath.SetPen(this.pen);
        this.glyphPath = tmpPath;
    }

    protected override sealed void ProcessRun(int index, int startIndex)
    {
        // Empty or null text yields '\0' as the character.
        char glyph = (!(string.IsNullOrEmpty(this.GetText())) ? this.GetText()[index] : '\0');
        GlyphInfo2 text = this.GetRuns().GetGlyph(startIndex);
        bool textDetails = ((text != null) && (text.GetOutline() != null));
        // A shaped outline is used when the run provides one; otherwise the outline is built from
        // the glyph table entry for the character.
        PathElement path = (textDetails ? text.GetOutline().CreatePath() : this.glyphTable[this.characterMap.GetGlyphIndex(glyph)].BuildOutline());
        // For right-to-left text the pen moves left first, so the glyph fills the space to the
        // left of the previous pen position.
        if (this.isRightToLeft)
        {
            this.AdvancePosition(startIndex, glyph);
        }

        if (path != null)
        {
            this.PlaceGlyph(path, textDetails, startIndex);
            this.glyphPath.AddPath(path);
        }

        if ((!this.isRightToLeft))
        {
            this.AdvancePosition(startIndex, glyph);
        }
    }

    private void AdvancePosition(int charIndex, char glyph)
    {
        // A char index of -1 means no shaped run. The -1 advance it produces, or a -1 returned by
        // the run, falls back to the font's character width.
        float bearing = ((charIndex != -1) ? this.GetRuns().GetAdvance(charIndex) : -1);
        bearing = (!(bearing.Equals(-1)) ? bearing : this.styledFont.GetCharWidth(glyph));
        // Simulated bold widens each advance by 2% of the font size: size 10 adds 0.2.
        float additionalSpace = ((this.simulateStyles && ((this.styledFont.Style() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)) ? ((0.02f * this.styledFont.Size())) : 0.0f);
        this.position = new System.Drawing.PointF((this.position.X + (((this.isRightToLeft ? -1 : 1)) * ((bearing + additionalSpace)))), this.position.Y);
    }

    protected override sealed void ProcessPlainCharacter(int index)
    {
        char glyph = this.GetText()[index];
        if (this.isRightToLeft)
        {
            this.AdvancePosition(-1, glyph);
        }

        PathElement path = this.glyphTable[this.characterMap.GetGlyphIndex(glyph)].BuildOutline();
        if (path != null)
        {
            this.PlaceGlyph(path, false, 0);
            this.glyphPath.AddPath(path);
        }

        if ((!this.isRightToLeft))
        {
            this.AdvancePosition(-1, glyph);
        }
    }

    private void PlaceGlyph(PathElement path, bool digitized, int startIndex)
    {
        // Outlines from the glyph table drop their last element when they have more than one.
        if ((!digitized && (path.Count() > 1)))
        {
            path.RemoveItem(path[(path.Count() - 1)]);
        }

        TransformMatrix2 matrix = new TransformMatrix2();
        // Table outlines use a fixed 20480 units per em, so size 12 gives a unit of 12/20480 ≈
        // 0.000586.
        float unitsPerEm = (digitized ? this.unitsPerEm : 20480.0f);
        float unit = (digitized ? this.scale : (this.styledFont.Size() / unitsPerEm));
        float skewSpace = 0.0f;
        if (this.simulateStyles)
        {
            if (((this.styledFont.Style() & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic))
            {
                matrix.Multiply(new TransformMatrix2(1f, 0f, -0.34906584f, 1f, 0f, 0f), System.Drawing.Drawing2D.MatrixOrder.Prepend);
                // tan(-0.349) ≈ -0.364, so an ascent of 12 gives skewSpace ≈ -4.37. Subtracting it
                // below shifts the sheared glyph right by about 4.37.
                skewSpace = (float)(this.ascent * System.Math.Tan(-0.3490658402442932));
            }
        }

        // The shear and the scale are both prepended, so points are scaled first and then sheared.
        // The appended translation moves them last, in page units.
        matrix.Scale(unit, unit, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        if (digitized)
        {
            // Adding the ascent moves the glyph from the top of the box down to the baseline.
            // Shaped glyphs also apply their own offsets: the X offset is mirrored for
            // right-to-left text and the Y offset is subtracted.
            matrix.Translate((this.position.X - skewSpace + (((this.isRightToLeft ? -1 : 1)) * this.GetRuns().GetOffsetX(startIndex))), (this.position.Y + this.ascent - this.GetRuns().GetOffsetY(startIndex)), System.Drawing.Drawing2D.MatrixOrder.Append);
        }
        else
        {
            matrix.Translate((this.position.X - skewSpace), (this.position.Y + this.ascent), System.Drawing.Drawing2D.MatrixOrder.Append);
        }

        path.Transform(matrix);
    }

    public PathElement GetGlyphPath()
    {
        return this.glyphPath;
    }
}
