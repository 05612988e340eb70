/*
 * Holds the text, font, color, scale and format of one text item, together with a SolidPen built
 * from render options at construction. The pen's Clipped and Rotated flags change what Title
 * returns. The element owns its Font and releases it on Dispose.
 */
using System;
using System.Drawing;
using System.Diagnostics;

internal sealed class TextElement2 : ITextStyle, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TextFormatKind Format2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal SizeF Extent;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal RectangleF Bounds = new RectangleF(0f, 0f, 0f, 0f);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double scale;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string title = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Font font;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color color;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SolidPen layout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;

    internal TextElement2(string title, Font font, Color color, IRenderOptions options, TextFormatKind format, double scale)
    {
        this.title = title;
        this.font = font;
        this.color = color;
        Format2 = format;
        this.scale = scale;
        // A Text format with a null or empty title is downgraded to None, so Style does not report
        // an empty label as Text.
        if (format == TextFormatKind.Text)
        {
            if (title == null || title == string.Empty)
            {
                this.Style = TextFormatKind.None;
            }
        }

        // Layout exposes this pen with no setter, so the flags copied here are the ones Title
        // checks later.
        layout = new SolidPen();
        layout.Enabled = options.Enabled;
        layout.Bordered = options.Bordered;
        layout.Filled = options.Filled;
        layout.Shadowed = options.Shadowed;
        layout.Opacity = options.Opacity;
        layout.Rotated = options.Rotated;
        layout.Clipped = options.Clipped;
        layout.Hidden = options.Hidden;
    }

    public TextFormatKind Style
    {
        get { return Format2; }
        set { Format2 = value; }
    }

    public string Title
    {
        get
        {
            if (title != null && Layout != null)
            {
                // If either flag is set, the title is upper-cased on each read using the current
                // culture; the stored title is left as given.
                if (Layout.Clipped || Layout.Rotated)
                {
                    return title.ToUpper();
                }
            }

            return title;
        }
        set { title = value; }
    }

    public Font Typeface
    {
        get { return font; }
        set { font = value; }
    }

    public Color Tint
    {
        get { return color; }
        set { color = value; }
    }

    public SolidPen Layout
    {
        get { return layout; }
    }

    public double Scale
    {
        get { return scale; }
        set { scale = value; }
    }

    internal void DarkenColor()
    {
        // Replaces the stored color with the grayscale value from GeometryHelpers; the original
        // color is not kept.
        color = GeometryHelpers.ToGrayscale(color);
    }

    ~TextElement2()
    {
        // The finalizer passes false, so the font is left alone and only the disposed flag is set.
        this.ReleaseResources(false);
    }

    public void Dispose()
    {
        // Disposes whichever font is held at this point, including one set through Typeface, so
        // callers must not keep using it.
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        // The flag turns repeated calls into a no-op, so the font is disposed at most once.
        if (!disposed)
        {
            if (disposing)
            {
                if (font != null)
                {
                    font.Dispose();
                }
            }
            disposed = true;
        }
    }
}
