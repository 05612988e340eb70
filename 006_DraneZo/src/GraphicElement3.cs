/*
 * Abstract base for a drawing state whose subclasses do the actual rendering through the abstract
 * path, text, box, transform and image members. The base keeps a clip source, a key, an anchor, a
 * one-element slot, a pen, a brush and two scale factors, and the copy constructor carries all of
 * these into a new state. Images drawn through DrawCached are rendered once for each resource name
 * and frame, encoded to bytes, and then reused from a cache that copied states share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal abstract class GraphicElement3
{
    private LayoutResult clippingPath;
    private string fillColorSpaceAlternateName;
    private ArchiveBase anchor;
    private readonly StyledFont[] fillColorSpace;
    private Pen strokePen;
    private Brush fillBrush;
    internal abstract void Begin();
    public abstract int GetDepth();
    internal abstract bool IsVisible();
    internal abstract string GetLabelText();
    internal abstract void Prepare();
    internal abstract void Reset();
    internal abstract void MoveTo(float x, float y);
    internal abstract void Commit();
    internal abstract void DrawBox(RectangleF rect, Pen pen, string name);
    internal abstract void ApplyTransform(Matrix matrix);
    internal abstract void AddPath(GraphicsPath path);
    internal abstract void AddTextRun(string text, float x, float y, List<GlyphRun> glyphs);
    internal abstract void FillPath(GraphicsPath path);
    internal abstract void DrawPath(GraphicsPath path);
    internal abstract void DrawImageBytes(PointF location, SizeF size, byte[] imageBytes);
    private float charSpace = 1.0f;
    private float wordSpace = 1.0f;
    /// <summary>
    /// Keyed by resource name, then by frame id. Copies receive this same dictionary, so an image
    /// cached through one state is reused by every state derived from it.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, byte[]>> bitmapCache =
        new Dictionary<string, Dictionary<int, byte[]>>();
    public GraphicElement3()
    {
        fillColorSpace = new StyledFont[1];
    }

    /// <summary>
    /// Pen and brush are cloned, so changing them on the copy leaves the source untouched. The
    /// fillColorSpace array and bitmapCache are shared by reference, so SetSlot on either state is
    /// visible to both.
    /// </summary>
    protected internal GraphicElement3(GraphicElement3 state)
    {
        this.clippingPath = state.clippingPath;
        this.fillColorSpaceAlternateName = state.fillColorSpaceAlternateName;
        this.anchor = state.anchor;
        this.fillColorSpace = state.fillColorSpace;
        if (state.fillBrush != null)
        {
            this.fillBrush = (Brush)state.fillBrush.Clone();
        }
        if (state.strokePen != null)
        {
            this.strokePen = (Pen)state.strokePen.Clone();
        }
        this.wordSpace = state.wordSpace;
        this.charSpace = state.charSpace;
        this.bitmapCache = state.bitmapCache;
    }

    internal LayoutResult GetSource()
    {
        return clippingPath;
    }

    internal void SetSource(LayoutResult value)
    {
        this.clippingPath = value;
    }

    internal string GetKey()
    {
        return fillColorSpaceAlternateName;
    }

    internal void SetKey(string value)
    {
        this.fillColorSpaceAlternateName = value;
    }

    internal ArchiveBase GetAnchor()
    {
        return anchor;
    }

    internal void SetAnchor(ArchiveBase value)
    {
        this.anchor = value;
    }

    internal StyledFont GetSlot()
    {
        return fillColorSpace[0];
    }

    internal void SetSlot(StyledFont value)
    {
        fillColorSpace[0] = value;
    }

    internal virtual GraphicElement3 GetOwner()
    {
        return null;
    }

    internal virtual void OnChanged()
    {
    }

    internal virtual void UpdateLabel(string value)
    {
        this.Commit();
    }

    internal virtual Pen GetOutlinePen()
    {
        return strokePen;
    }

    internal virtual void SetOutlinePen(Pen value)
    {
        // The value must not be null, because Equals is called on it. A pen equal to the stored
        // one leaves the stored one in place.
        if (value.Equals(strokePen))
        {
            return;
        }
        strokePen = value;
    }

    internal virtual Brush GetFillBrush()
    {
        return fillBrush;
    }

    internal virtual void SetFillBrush(Brush value)
    {
        // Same rule as SetOutlinePen: the value must be non-null, and an equal brush keeps the
        // current one.
        if (value.Equals(fillBrush))
        {
            return;
        }
        fillBrush = value;
    }

    internal virtual float GetScaleX()
    {
        return charSpace;
    }

    internal virtual void SetScaleX(float value)
    {
        this.charSpace = value;
    }

    internal virtual float GetScaleY()
    {
        return wordSpace;
    }

    internal virtual void SetScaleY(float value)
    {
        this.wordSpace = value;
    }

    protected internal virtual void UpdateClipPath()
    {
    }

    protected internal virtual void OnFinish()
    {
    }

    internal void EnsureEvenDashPattern()
    {
        if (GetOutlinePen().DashStyle != DashStyle.Custom)
        {
            return;
        }
        float[] dash = GetOutlinePen().DashPattern;
        // Only custom dash styles reach this point, and an outline pen must already be set. An odd
        // count is padded to an even one with a near-zero final entry; for example, [3, 2, 1]
        // becomes [3, 2, 1, 0.0001], which barely changes the visible pattern.
        if (dash.Length % 2 == 0)
        {
            return;
        }
        float[] newDash = new float[dash.Length + 1];
        Array.Copy(dash, newDash, dash.Length);
        newDash[newDash.Length - 1] = 0.0001f;
        GetOutlinePen().DashPattern = newDash;
    }

    internal virtual void DrawCached(
        PointF dstRect,
        SizeF srcSize,
        string resName,
        List<ResizableBox> mip,
        int frameId)
    {
        // A frameId of int.MinValue is treated as frame 1, so callers that pass it get the first
        // mip entry.
        int tframeId = frameId == int.MinValue ? 1 : frameId;
        if (TryAddBitmapFromCache(dstRect, srcSize, resName, tframeId))
        {
            return;
        }
        // This point is reached only on a cache miss, so the frame key is absent and the Add below
        // cannot collide. The per-name dictionary is created on the first use of a resource name.
        Dictionary<int, byte[]> resourceCache;
        if (!bitmapCache.TryGetValue(resName, out resourceCache))
        {
            resourceCache = new Dictionary<int, byte[]>();
            bitmapCache.Add(resName, resourceCache);
        }
        // Frame numbers are 1-based, and frames past the end use the last entry. For example,
        // frame 5 with three entries renders mip[2].
        var imageBytes = GetOrCreateCache(mip[Math.Min(tframeId, mip.Count) - 1]);
        resourceCache.Add(tframeId, imageBytes);
        DrawImageBytes(dstRect, srcSize, imageBytes);
    }
    private bool TryAddBitmapFromCache(PointF dstRect, SizeF srcSize, string resName, int tframeId)
    {
        if (bitmapCache.TryGetValue(resName, out var resourceCache))
        {
            if (resourceCache.TryGetValue(tframeId, out var imageBytes))
            {
                DrawImageBytes(dstRect, srcSize, imageBytes);
                return true;
            }
        }
        return false;
    }
    const float gxImageDpi = 300;
    /// <summary>
    /// Rasterises the image at 300 dpi from a 96-unit base, so a rounded width of 96 gives a
    /// 300-pixel canvas. The drawing uses high-quality smoothing and bicubic interpolation, is
    /// saved with ImageKind.Png into a memory stream, and is returned as bytes; the using blocks
    /// dispose the canvas and graphics.
    /// </summary>
    static byte[] GetOrCreateCache(ResizableBox pdfImage)
    {
        using (var bitmap = new RasterCanvas(
            (int)(pdfImage.GetRoundedWidth() * gxImageDpi / 96f),
            (int)(pdfImage.GetRoundedHeight() * gxImageDpi / 96f),
            gxImageDpi, gxImageDpi))
        using (var g = new GraphicsScope(bitmap))
        {
            g.GetGraphics().SmoothingMode = SmoothingMode.HighQuality;
            g.GetGraphics().InterpolationMode = InterpolationMode.HighQualityBicubic;
            TextDrawer imagePainter = new TextDrawer(false);
            var image = pdfImage;
            var param = g.GetGraphics();
            Bitmap drawer = null;
            imagePainter.Render(image, param, drawer);

            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageKind.Png);
                return stream.ToArray();
            }
        }
    }
}
