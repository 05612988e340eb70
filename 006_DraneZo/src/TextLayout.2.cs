/*
 * Lays out a text array or a single character from a given point. Both entry methods set Origin
 * and Cursor to that point and apply the style before the base layout routines run, so each call
 * starts fresh.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextLayout : TextRendererBase
{
    internal char[] Text;
    internal int[] GlyphIndices;
    internal int[] GlyphOffsets;

    public IList<Glyph3> LayoutText(char[] text, float x, float y, IBitmapSource style)
    {
        Text = text;
        IList<Glyph3> list = new List<Glyph3>();
        Origin = new PointF(x, y);
        Cursor = new PointF(Origin.X, Origin.Y);
        SetStyle(style);
        // For null or empty text the returned list stays empty, though Text is still replaced.
        if (text != null && text.Length != 0)
        {
            LayoutRun(text, list);
        }
        return list;
    }

    public Glyph3 LayoutChar(char character, float x, float y, IBitmapSource style)
    {
        Origin = new PointF(x, y);
        Cursor = new PointF(Origin.X, Origin.Y);
        SetStyle(style);
        return LayoutGlyph(character);
    }

    public override void SetStyle(IBitmapSource style)
    {
        Style = style;
    }
}
