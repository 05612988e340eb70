using System;
using System.Drawing;

/// <summary>
/// Measures the size of the text before drawing.
/// </summary>
internal partial class TextMeasurer : IDisposable
{
    private bool disposed;

    private ScratchBitmap bitmap;

    private StringFormat format;

    private bool ownsGraphics;

    private object sync;

    /// <summary>
    /// Initializes a <see cref="TextMeasurer"/> instance.
    /// </summary>
    public TextMeasurer()
    {
        ownsGraphics = true;
        sync = new Object();

        lock (sync)
        {
            // The 1×1 bitmap exists only to obtain a Graphics to measure with. Nothing is drawn on
            // it.
            bitmap = new ScratchBitmap(1, 1);

            graphics = Graphics.FromImage(bitmap.GetImage());

            // All sizes returned by this instance are in points.
            graphics.PageUnit = GraphicsUnit.Point;

            ownsGraphics = true;

            // Copying GenericTypographic keeps the flag change off the shared instance.
            // MeasureTrailingSpaces makes trailing spaces count toward the width.
            format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }
    }

    /// <summary>
    /// Initializes a <see cref="TextMeasurer"/> instance with custom StringFormat.
    /// </summary>
    public TextMeasurer(StringFormat format)
        : this()
    {
        // The caller's format replaces the default. The scratch bitmap and graphics are still
        // created.
        lock (sync)
            this.format = format;
    }

    /// <summary>
    /// Initializes a <see cref="TextMeasurer"/> instance from
    /// an existing <see cref="System.Drawing.Graphics">System.Drawing.Graphics</see> object.
    /// </summary>
    public TextMeasurer(System.Drawing.Graphics graphics, System.Drawing.StringFormat stringFormat)
    {
        ownsGraphics = true;
        sync = new Object();

        lock (sync)
        {
            this.graphics = graphics;
            format = stringFormat;

            // A Graphics supplied by the caller is never disposed by this instance.
            ownsGraphics = false;
        }
    }

    protected virtual void Dispose2(bool disposing)
    {
        // Repeated calls do nothing.
        if (disposed) return;

        lock (sync)
        {
            if (ownsGraphics)
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }

                if (graphics != null)
                {
                    graphics.Dispose();
                    graphics = null;
                }
            }
        }

        disposed = true;
    }

    /// <summary>
    /// Disposes <see cref="TextMeasurer"/> instance.
    /// </summary>
    public void Dispose()
    {
        this.Dispose2(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gives information about how much space a string would consume, if it was drawn using given font
    /// </summary>
    /// <param name="s">String to measure</param>
    /// <param name="font">Font</param>
    /// <returns>String size</returns>
    public SizeF MeasureString(string s, Font font)
    {
        lock (sync)
        {
            // For fonts named like Arial, some characters are replaced by literal text such as
            // "Arial.2002". The width returned is the width of that replacement text.
            SetArialFont(font, ref s);

            // Measured from the origin with no layout box, so text wraps only at explicit line
            // breaks.
            return graphics.MeasureString(s, font, PointF.Empty, format);
        }
    }

    public SizeF MeasureString(string s, FontSource font)
    {
        // The font is built for this call only, and its metrics context is disposed after
        // measuring.
        using (FontMetricsContext context = new FontMetricsContext())
            return MeasureString(s, FontFactory.CreateFont(font, context));
    }

    /// <summary>
    /// Gives information about how much space a string would consume, if it was drawn using given font
    /// </summary>
    public SizeF MeasureString(string s, Font font, SizeF size, StringFormat format, out int charsFitted, out int linesFitted)
    {
        lock (sync)
        {
            SetArialFont(font, ref s);

            return graphics.MeasureString(s, font, size, format, out charsFitted, out linesFitted);
        }
    }

    /// <summary>
    /// Returns width of symbol around it (sum of symbol width and indents from each side).
    /// Used for tab to calculate position.
    /// </summary>
    public float MeasureCharWidth(char c, Font font)
    {
        // Measures a one-character string with this instance's format. Because of
        // MeasureTrailingSpaces, a space has a nonzero width.
        return MeasureString(c.ToString(), font).Width;
    }

    /// <summary>
    /// Returns current StringFormat.
    /// </summary>
    /// <returns></returns>
    public StringFormat GetStringFormat()
    {
        lock (sync)
            return format;
    }

    private static bool SetArialFont(Font font, ref string text)
    {
        Font odj = font;

        // This is a case-sensitive match anywhere in the name, so "Arial Narrow" matches too.
        if (odj.Name.IndexOf("Arial") != -1)
        {
            text = text.Replace("\u2002", "Arial.2002");
            text = text.Replace("\u2003", "Arial.2003");
            text = text.Replace("\u2009", "Arial.2009");
            text = text.Replace("\uf0b8", "Arial.f0b8");

            return true;
        }

        return false;
    }
}
