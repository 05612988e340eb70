using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

internal abstract class TextMeasurer6
{
    private readonly Graphics _graphics;

    public abstract TextRun3[] LayoutText(string text, float width, ColorValue6 color, StyledFont font);
    public abstract string Truncate(TextRun3 run, float width);

    protected TextMeasurer6()
    {
        // The 1x1 bitmap only supplies a Graphics for measuring.
        _graphics = Graphics.FromImage(new Bitmap(1, 1));
        _graphics.Clear(Color.White);
    }

    public SizeF MeasureText(string text, Font font)
    {
        _graphics.PageUnit = GraphicsUnit.Point;
        _graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        // Results are in points, with layout width capped at 1000 and no typographic padding.
        return _graphics.MeasureString(text, font, 1000, StringFormat.GenericTypographic);
    }

    public SizeF MeasureText(string text, StyledFont font)
    {
        using (TemporaryFontLoader loader = new TemporaryFontLoader())
        {
            return MeasureText(text, FontFallback.CreateFont(font, loader));
        }
    }

    /// <summary>
    /// Adds one character at a time until the measured width reaches width, so the last character
    /// can overshoot it. Each pass takes at least one character, even when width is zero or less.
    /// </summary>
    protected virtual TextRun3[] WrapText(string text, float width, ColorValue6 color, StyledFont font)
    {
        var result = new List<TextRun3>();
        while (text.Length > 0)
        {
            string line = string.Empty;
            int count = 0;
            while (count == 0 || MeasureText(line, font).Width < width)
            {
                if (count == text.Length)
                    break;
                line = line + text[count++].ToString();
            }
            result.Add(new TextRun3(color, font, line.Trim(), this));
            text = text.Remove(0, count);
        }
        return result.ToArray();
    }
}
