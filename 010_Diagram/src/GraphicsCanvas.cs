using System;

/// <summary>
/// Wraps a graphics context that draws onto an image.
/// </summary>
internal sealed class GraphicsCanvas : IDisposable
{
    private System.Drawing.Graphics graphics;
    private readonly System.Drawing.Text.TextRenderingHint originalHint;

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsCanvas" /> class.
    /// </summary>
    /// <param name="bmp">A bitmap.</param>
    public GraphicsCanvas(PixelImage bmp)
        : this(bmp.GetBitmap())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsCanvas" /> class.
    /// </summary>
    /// <param name="image">The image.</param>
    public GraphicsCanvas(System.Drawing.Image image)
    {
        graphics = System.Drawing.Graphics.FromImage(image);
        // The starting hint is kept so Restore can put it back before disposing.
        originalHint = graphics.TextRenderingHint;
    }

    #region IDisposable Members

    /// <summary>
    /// Disposes of object content.
    /// </summary>
    public void Dispose()
    {
        Restore();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Restores the text rendering hint and disposes of the graphics.
    /// </summary>
    public void Restore()
    {
        // A second call does nothing because graphics is cleared after the first; any drawing
        // method called after Restore fails on the null field.
        if (graphics != null)
        {
            graphics.TextRenderingHint = originalHint;
            graphics.Dispose();
            graphics = null;
        }
    }
    #endregion

    /// <summary>
    /// Enables high quality text rendering mode.
    /// </summary>
    public void EnableTextQuality()
    {
        SetAntiAliasTextHint();
    }

    /// <summary>
    /// Enables high quality smoothing mode,
    /// </summary>
    public void SetHighQualitySmoothing()
    {
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
    }

    /// <summary>
    /// Enables high quality text rendering mode,
    /// </summary>
    public void SetAntiAliasTextHint()
    {
        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
    }

    /// <summary>
    /// Enables high quality interpolation mode,
    /// </summary>
    public void SetHighQualityInterpolation()
    {
        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
    }

    /// <summary>
    /// The same factor is used on both axes, so shapes keep their proportions.
    /// </summary>
    public void ScaleBy(float v)
    {
        graphics.ScaleTransform(v, v);
    }

    public void FillRectangle(ArgbColor color, float x, float y, float width, float height)
    {
        System.Drawing.Brush brush = new global::System.Drawing.SolidBrush(color.ToColor());
        try
        {
            // The fill starts at the given x and y position.
            graphics.FillRectangle(brush, x, y, width, height);
        }
        finally
        {
            // The brush is disposed even when the fill throws.
            brush.Dispose();
        }
    }

    public System.Drawing.Graphics GetGraphics()
    {
        return graphics;
    }
}
