/// <summary>
/// Fills a stored region with a stored brush, optionally clipped to a path. The instance owns both
/// objects, and Dispose releases them.
/// </summary>
internal sealed class RegionFill : IGraphicsPainter, System.IDisposable
{
    private System.Drawing.Region region;

    private System.Drawing.Brush brush;

    public RegionFill(System.Drawing.Region a, System.Drawing.Brush b)
    {
        region = a;
        brush = b;
    }

    /// <inheritdoc />
    public void PaintPath(System.Drawing.Graphics a, System.Drawing.Drawing2D.GraphicsPath b = null)
    {
        // Works on a disposable clone so that Intersect never narrows the stored region between
        // calls.
        using (System.Drawing.Region clip = region.Clone())
        {
        if (b != null)
        {
            clip.Intersect(b);
        }

        a.FillRegion(brush, clip);
        }
    }

    public void Dispose()
    {
        if (region != null)
        {
            region.Dispose();
        }

        if (brush != null)
        {
            brush.Dispose();
        }
    }
}
