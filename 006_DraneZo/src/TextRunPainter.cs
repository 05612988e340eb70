/*
 * Builds one combined outline for a run of text: each glyph or character becomes a path, is placed
 * by a matrix and is appended to glyphPath, which GetGlyphPath returns. The two callbacks differ
 * only in where outline and advance come from. Both share a pen position that Advance moves after
 * each glyph, or before it in right-to-left runs.
 */
using System;
using System.Collections.Generic;

internal sealed class TextRunPainter : Painter
{
    private readonly GraphicsPath2 glyphPath;
    private readonly gbw fillStyle;
    private readonly kjz strokeStyle;
    private readonly gds font;
    private bool rightToLeft;
    private readonly kcy glyphMap;
    private readonly IDictionary<int, tat> glyphs;
    private System.Drawing.PointF position;
    private readonly float baselineOffset;
    private readonly bool simulateStyles;
    private readonly float unitsPerEm;
    private readonly float glyphScale;

    public TextRunPainter(RenderArgs args, kcy map, bool simulate = false) : base(args)
    {
        // Only a positive odd value selects right-to-left, since in C# a negative odd value gives
        // -1 here.
        rightToLeft = args.dpav() % 2 == 1;
        position = args.dpbb();
        if (rightToLeft)
        {
            System.Drawing.SizeF size = args.dpam();
            // Right-to-left runs start at the right edge of the run and move leftwards.
            position = new System.Drawing.PointF(position.X + size.Width, position.Y);
        }
        System.Drawing.PointF origin = args.dpak();
        baselineOffset = origin.Y - position.Y;
        font = args.dpac();
        fillStyle = args.dpae();
        strokeStyle = args.dpah();
        glyphMap = map;
        if (!font.bxyh().buva())
        {
            glyphs = glyphMap.cudo();
        }
        simulateStyles = simulate;
        // Example: if buth() is 2048, unitsPerEm is 20480, and a bxyo() of 12 gives a glyphScale
        // of about 0.000586.
        unitsPerEm = font.bxyh().buth() * 10f;
        glyphScale = font.bxyo() / unitsPerEm;
        GraphicsPath2 path = new GraphicsPath2();
        path.glte(System.Drawing.Drawing2D.FillMode.Winding);
        path.__n56b8bae614674d53c51b3516(fillStyle);
        path.__n42433d9c56151e0329777694(strokeStyle);
        glyphPath = path;
    }

    protected override void __nd8064abf8cfbb6a8acbed3c8(int charIndex, int glyphIndex)
    {
        char ch = (!string.IsNullOrEmpty(bjmc())) ? bjmc()[charIndex] : '\0';
        eou glyph = bjmd().avpo(glyphIndex);
        bool custom = glyph != null && glyph.bngg() != null;
        GraphicsPath2 path = (!custom) ? glyphs[glyphMap.cudm(ch)].ffaa() : glyph.bngg().gltn();
        if (rightToLeft)
        {
            // Moving before placing in right-to-left runs puts the glyph to the left of the pen:
            // with the pen at 100 and a width of 10, the glyph lands at 90, whereas left-to-right
            // places it at 100 and then moves to 110.
            Advance(glyphIndex, ch);
        }
        if (path != null)
        {
            PlaceGlyph(path, custom, glyphIndex);
            glyphPath.cjme(path);
        }
        if (!rightToLeft)
        {
            Advance(glyphIndex, ch);
        }
    }

    private void Advance(int glyphIndex, char ch)
    {
        float width = (glyphIndex != -1) ? bjmd().avpk(glyphIndex) : -1f;
        // A value of -1, whether from the glyphIndex sentinel or from the metrics, falls back to
        // the font's width for the character.
        width = (width.Equals(-1f) ? font.bxza(ch) : width);
        // Simulated bold widens each advance by 2% of bxyo(); at 12 that is 0.24.
        float boldExtra = (simulateStyles && (font.bxyi() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) ? (0.02f * font.bxyo()) : 0f;
        position = new System.Drawing.PointF(position.X + (float)((rightToLeft ? (-1) : 1) * (width + boldExtra)), position.Y);
    }

    protected override void __na41faa90c9c88033b1b653cf(int charIndex)
    {
        char ch = bjmc()[charIndex];
        if (rightToLeft)
        {
            Advance(-1, ch);
        }
        GraphicsPath2 path = glyphs[glyphMap.cudm(ch)].ffaa();
        if (path != null)
        {
            PlaceGlyph(path, false, 0);
            glyphPath.cjme(path);
        }
        if (!rightToLeft)
        {
            Advance(-1, ch);
        }
    }

    private void PlaceGlyph(GraphicsPath2 path, bool custom, int index)
    {
        if (!custom && path.__nae8e395f03884c0bc80e44e4() > 1)
        {
            var last = path[path.__nae8e395f03884c0bc80e44e4() - 1];
            path.__n686f5e18fc2a85a7c781adfd(last);
        }
        LeftSide matrix = new LeftSide();
        float units = custom ? unitsPerEm : 20480f;
        float scale = custom ? glyphScale : (font.bxyo() / units);
        float skewOffset = 0f;
        if (simulateStyles && (font.bxyi() & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
        {
            matrix.fxpi(new LeftSide(1f, 0f, -0.34906587f, 1f, 0f, 0f), System.Drawing.Drawing2D.MatrixOrder.Prepend);
            skewOffset = (float)(baselineOffset * System.Math.Tan(-0.34906586011250818));
        }
        // Steps added with Prepend act on the glyph's points before those already in the matrix,
        // so the (0, units) step acts first, then the scale, then any slant, and an Append step
        // with the pen position acts last.
        matrix.fxpg(scale, scale, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        matrix.fxph(0f, units, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        if (custom)
        {
            matrix.fxph(position.X - skewOffset + (float)((rightToLeft ? (-1) : 1) * bjmd().avpl(index)), position.Y - bjmd().avpm(index), System.Drawing.Drawing2D.MatrixOrder.Append);
        }
        else if (!(font.bxyq() - font.bxyo()).Equals(0f))
        {
            matrix.fxph(position.X - skewOffset, position.Y + font.bxyq() - font.bxyo(), System.Drawing.Drawing2D.MatrixOrder.Append);
        }
        path.gltm(matrix);
    }

    public GraphicsPath2 GetGlyphPath()
    {
        return glyphPath;
    }
}
