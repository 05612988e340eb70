/*
 * Wraps a GDI+ Graphics created over an image and offers simple calls for quality settings,
 * uniform scaling and a solid background fill. The text rendering hint in effect at creation is
 * saved, then put back just before the Graphics is disposed. Dispose and ReleaseGraphics both
 * release it. Afterwards the field is null, so the drawing and setting methods throw
 * NullReferenceException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed class GraphicsContext2 : IDisposable
{
    private bool disposed;
    private Graphics graphics;
    private readonly TextRenderingHint originalTextRenderingHint;

    public GraphicsContext2(Image image)
    {
        graphics = Graphics.FromImage(image);
        originalTextRenderingHint = graphics.TextRenderingHint;
    }

    public void Dispose()
    {
        Dispose16(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose16(bool disposing)
    {
        // Stops repeated Dispose calls, and ReleaseGraphics also tolerates repeats through its own
        // null check.
        if (disposed)
        {
            return;
        }
        ReleaseGraphics();
        disposed = true;
    }

    public void ReleaseGraphics()
    {
        if (graphics != null)
        {
            graphics.TextRenderingHint = originalTextRenderingHint;
            graphics.Dispose();
            graphics = null;
        }
    }

    /// <summary>
    /// Gives the same result as SetTextHintAntiAlias, which is the AntiAliasGridFit hint.
    /// </summary>
    public void InitializeTextQuality()
    {
        SetTextHintAntiAlias();
    }

    public void EnableAntiAliasing()
    {
        graphics.SmoothingMode = SmoothingMode.HighQuality;
    }

    public void SetTextHintAntiAlias()
    {
        graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
    }

    public void SetHighQualityInterpolation()
    {
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
    }

    public void ScaleUniform(float scale)
    {
        graphics.ScaleTransform(scale, scale);
    }

    /// <summary>
    /// Fills from the graphics origin (0,0) with the given width and height under the current
    /// transform, then disposes the brush.
    /// </summary>
    public void FillBackground(ColorValue9 color, float x, float y, float width, float height)
    {
        using (Brush brush = new SolidBrush(color.ToDrawingColor()))
        {
            graphics.FillRectangle(brush, 0f, 0f, width, height);
        }
    }

    /// <summary>
    /// Returns the live object, or null after release. This wrapper keeps ownership and disposes
    /// the object itself.
    /// </summary>
    public Graphics GetGraphics()
    {
        return graphics;
    }
}
