using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

/// <summary>
/// Measures text against a private 1x1 bitmap surface, so measuring needs no visible window or
/// device.
/// </summary>
internal abstract class TextLayoutBase3
{
    private readonly Graphics graphics;

    protected TextLayoutBase3()
    {
        graphics = Graphics.FromImage(new Bitmap(1, 1));
        // Clears the bitmap to white.
        graphics.Clear(Color.White);
    }

    /// <summary>
    /// Measure size of string in the font
    /// </summary>
    /// <param name="text">string</param>
    /// <param name="font">font</param>
    /// <returns>size of string</returns>
    public SizeF MeasureText(string text, Font font)
    {
        // Sets the unit to points on every call, so widths compare directly with layout widths in
        // points.
        graphics.PageUnit = GraphicsUnit.Point;
        graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        // GenericTypographic leaves out the default padding, and the layout width of 1000 bounds
        // any wrapping inside MeasureString.
        return graphics.MeasureString(text, font, 1000, StringFormat.GenericTypographic);
    }

    public SizeF MeasureText(string text, TextFont font)
    {
        // The loader is disposed when measuring ends, so the font it produced is used only within
        // this call.
        using (TemporaryFontLoader loader = new TemporaryFontLoader())
        {
            return MeasureText(text, FontResolver.CreateFont(font, loader));
        }
    }

    /// <summary>
    /// Greedily adds characters until the measured width reaches the limit. The character that
    /// crosses the limit stays on the line, so a line can be slightly wider than width.
    /// </summary>
    protected virtual TextLine4[] WrapText(string text, float width, ColorValue9 color, TextFont font)
    {
        List<TextLine4> list = new List<TextLine4>();
        while (text.Length > 0)
        {
            string line = string.Empty;
            int num = 0;
            // Each pass takes at least one character, even when width is zero or less, so the
            // outer loop moves forward.
            while (num == 0 || MeasureText(line, font).Width < width)
            {
                if (num == text.Length)
                {
                    break;
                }
                line += text[num++];
            }
            // The line is trimmed only for output. text.Remove still uses the untrimmed count, so
            // no characters are skipped or taken twice.
            list.Add(new TextLine4(color, font, line.Trim(), this));
            text = text.Remove(0, num);
        }
        return list.ToArray();
    }

    public abstract TextLine4[] Wrap(string text, float width, ColorValue9 color, TextFont font);

    public abstract string FitText(TextLine4 line, float width);
}
