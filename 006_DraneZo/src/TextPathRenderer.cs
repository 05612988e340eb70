/*
 * Builds one combined GraphicsPath2 for a text block. The RenderGlyph and RenderGap overrides each
 * add one transformed outline to it and move a pen position. Outlines come from the font's glyph
 * data when it has figures, and otherwise from the charMap glyph builders. The pen moves right for
 * even block orders and left for odd ones. GetGlyphPath returns the path built so far.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextPathRenderer : ColumnWriterBase
{
    private readonly GraphicsPath2 path;

    private readonly ScaledSource strokePaint;

    private readonly StrokeStyle5 fillPaint;

    private readonly TextFont font;

    private bool isRightToLeft;

    private readonly CharMapBuilder charMap;

    private readonly IDictionary<int, PathBuilder4> glyphBuilders;

    private PointF position;

    private readonly float baselineOffset;

    private readonly bool simulateStyles;

    private readonly float unitsScale;

    private readonly float scale;

    public TextPathRenderer(TextBlock2 block, CharMapBuilder charMap, bool simulateStyles = false)
        : base(block)
    {
        // An odd order value is treated as right to left.
        isRightToLeft = block.GetOrder() % 2 == 1;
        // The pen starts at the block's top edge, so baselineOffset below equals the block height.
        position = new PointF(block.GetLocation().X, block.GetLocation().Y - block.GetSize().Height);
        if (isRightToLeft)
        {
            // Right-to-left text starts at the block's right edge and moves left.
            position = new PointF(position.X + block.GetSize().Width, position.Y);
        }
        baselineOffset = block.GetLocation().Y - position.Y;
        font = block.GetFont();
        strokePaint = block.GetStyleSource();
        fillPaint = block.GetTextRun();
        this.charMap = charMap;
        if (!font.GetFont().IsEmbedded())
        {
            // Builder outlines are created only for non-embedded fonts; otherwise this field stays
            // null.
            glyphBuilders = this.charMap.CreateGlyphEntries();
        }
        this.simulateStyles = simulateStyles;
        // For example, a scale factor of 100 gives 1000 units, and a size of 12 then gives a scale
        // of 0.012.
        unitsScale = font.GetFont().GetScaleFactor() * 10f;
        scale = font.GetSize() / unitsScale;
        GraphicsPath2 glyphPath = new GraphicsPath2();
        glyphPath.SetFillRule(FillMode.Winding);
        glyphPath.SetStrokePaint(strokePaint);
        glyphPath.SetFillPaint(fillPaint);
        path = glyphPath;
    }

    protected override void RenderGlyph(int charIndex, int glyphIndex)
    {
        // If the text is empty, the character is '\0'.
        char c = ((!string.IsNullOrEmpty(GetText())) ? GetText()[charIndex] : '\0');
        PathDataCodec glyphData = GetGlyphInfo().GetGlyphData(glyphIndex);
        bool hasGlyphData = glyphData != null && glyphData.GetFigures() != null;
        // The font's figures are deep-copied before the transform, so the font data is not
        // changed.
        GraphicsPath2 glyph = (hasGlyphData ? glyphData.GetFigures().DeepCopy() : glyphBuilders[charMap.GetGlyphIndex(c)].BuildPath());
        // For right to left, the pen moves first, so the glyph is drawn to the left of the
        // previous pen position.
        if (isRightToLeft)
        {
            Advance(glyphIndex, c);
        }
        if (glyph != null)
        {
            PlaceGlyph(glyph, hasGlyphData, glyphIndex);
            path.AddChildrenFrom(glyph);
        }
        if (!isRightToLeft)
        {
            Advance(glyphIndex, c);
        }
    }

    private void Advance(int glyphIndex, char c)
    {
        // A glyph index of -1, or an advance of -1, falls back to the font's character width.
        float num = ((glyphIndex != -1) ? GetGlyphInfo().GetAdvance(glyphIndex) : (-1f));
        num = (num.Equals(-1f) ? font.GetCharWidth(c) : num);
        float num2 = 0f;
        // Simulated bold: style bit 1 adds 2% of the font size to every advance, for example 0.2
        // at size 10.
        if (simulateStyles && ((int)font.GetStyle() & 1) == 1)
        {
            num2 = 0.02f * font.GetSize();
        }
        position = new PointF(position.X + (isRightToLeft ? (-1) : 1) * (num + num2), position.Y);
    }

    protected override void RenderGap(int charIndex)
    {
        char c = GetText()[charIndex];
        if (isRightToLeft)
        {
            Advance(-1, c);
        }
        // Gaps always take their outline from the character map's builders.
        GraphicsPath2 glyph = glyphBuilders[charMap.GetGlyphIndex(c)].BuildPath();
        if (glyph != null)
        {
            PlaceGlyph(glyph, fromFontData: false, 0);
            path.AddChildrenFrom(glyph);
        }
        if (!isRightToLeft)
        {
            Advance(-1, c);
        }
    }

    private void PlaceGlyph(GraphicsPath2 glyph, bool fromFontData, int glyphIndex)
    {
        // In builder outlines with more than one child, the last child is removed.
        if (!fromFontData && glyph.GetChildCount() > 1)
        {
            glyph.RemoveChild(glyph[glyph.GetChildCount() - 1]);
        }
        TransformMatrix4 matrix = new TransformMatrix4();
        // Builder outlines use a fixed 20480 units per font size, not the font's own scale.
        float num = (fromFontData ? unitsScale : 20480f);
        float num2 = (fromFontData ? scale : (font.GetSize() / num));
        float num3 = 0f;
        // Simulated italic: style bit 2 shears the glyph, and num3 shifts x by baselineOffset
        // times the tangent of the same angle.
        if (simulateStyles && ((int)font.GetStyle() & 2) == 2)
        {
            matrix.Multiply(new TransformMatrix4(1f, 0f, -0.34906584f, 1f, 0f, 0f), MatrixOrder.Prepend);
            num3 = (float)((double)baselineOffset * Math.Tan(-0.3490658402442932));
        }
        // Prepend makes the scale apply before the shear, and the translations below are appended,
        // so they apply last.
        matrix.Scale(num2, num2, MatrixOrder.Prepend);
        if (fromFontData)
        {
            // The glyph's x offset follows the writing direction, and its y offset is subtracted
            // from the baseline.
            matrix.Translate(position.X - num3 + (isRightToLeft ? (-1) : 1) * GetGlyphInfo().GetOffsetX(glyphIndex), position.Y + baselineOffset - GetGlyphInfo().GetOffsetY(glyphIndex), MatrixOrder.Append);
        }
        else
        {
            matrix.Translate(position.X - num3, position.Y + baselineOffset, MatrixOrder.Append);
        }
        glyph.ApplyMatrix(matrix);
    }

    public GraphicsPath2 GetGlyphPath()
    {
        return path;
    }
}
