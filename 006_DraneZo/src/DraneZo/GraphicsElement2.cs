/*
 * Holds the current drawing state (pen, brush, two scale factors, clip region, label and a font
 * slot) for an abstract drawing surface whose subclasses implement the path, text and image
 * primitives. The copy constructor clones pen and brush but shares the one-slot font array and the
 * image cache with its source, so those stay common across copies. DrawCachedImage renders a page
 * of items to PNG bytes at most once per key and page, then hands the bytes to DrawImage.
 */
namespace DraneZo
{
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.IO;

  internal abstract class GraphicsElement2
  {
    private EncodedImage2 container;
    private string label;
    private IResourceSource3 clipRegion;
    /// <summary>
    /// A one-element array, so copies made by the copy constructor share the same slot and
    /// SetSegment on any copy is seen by all of them.
    /// </summary>
    private readonly TextFont[] segment;
    private Pen pen;
    private Brush brush;

    internal abstract void Reset();
    public abstract int GetStackDepth();
    internal abstract bool HasContent();
    internal abstract string GetName();
    internal abstract void BeginGroup();
    internal abstract void EndGroup();
    internal abstract void MoveTo(float distance, float scaleY);
    internal abstract void ClosePath();
    internal abstract void DrawTextBox(RectangleF layoutRect, Pen backgroundPen, string text);
    internal abstract void ApplyTransform(Matrix m);
    internal abstract void FillPath(GraphicsPath pathData);
    internal abstract void DrawText(string text, float filterAdjustment, float expAdjustment, List<AffineMatrix3> fragments);
    internal abstract void DrawPath(GraphicsPath pathData);
    internal abstract void ClipToPath(GraphicsPath pathData);
    internal abstract void DrawImage(PointF non4, SizeF fef, byte[] bytes);
    private float scaleX = 1f;
    private float scaleY = 1f;

    /// <summary>
    /// Rendered images cached by key and page number.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, byte[]>> imageCache = new Dictionary<string, Dictionary<int, byte[]>>();

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsElement2" /> class.
    /// </summary>
    public GraphicsElement2() { this.segment = new TextFont[1]; }

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsElement2" /> class.
    /// </summary>
    /// <param name="renderingAppearance">The rendering appearance.</param>
    protected internal GraphicsElement2(GraphicsElement2 renderingAppearance)
    {
      container = renderingAppearance.container;
      label = renderingAppearance.label;
      clipRegion = renderingAppearance.clipRegion;
      segment = renderingAppearance.segment;

      // Pen and brush are cloned so that a copy can change them without touching the source's
      // objects.
      if (renderingAppearance.brush != null)
      {
        brush = (Brush)renderingAppearance.brush.Clone();
      }

      if (renderingAppearance.pen != null)
      {
        pen = (Pen)renderingAppearance.pen.Clone();
      }

      scaleY = renderingAppearance.scaleY;
      scaleX = renderingAppearance.scaleX;
      // Shares the dictionary itself, so images rendered through a copy are reused by the source
      // and the other way round.
      imageCache = renderingAppearance.imageCache;
    }

    internal EncodedImage2 GetContainer() => container;

    internal void SetContainer(EncodedImage2 valueValue) => container = valueValue;

    internal string GetLabel() => label;

    internal void SetLabel(string valueValue) => label = valueValue;

    internal IResourceSource3 GetClipRegion() => clipRegion;

    internal void SetClipRegion(IResourceSource3 valueValue) => clipRegion = valueValue;

    internal TextFont GetSegment() => segment[0];

    internal void SetSegment(TextFont valueValue)
    {
      segment[0] = valueValue;
    }

    internal virtual GraphicsElement2 CreateCopy() => null;

    internal virtual void OnAttached()
    {
    }

    internal virtual void FinishSubpath(string fontName) => this.ClosePath();

    internal virtual Pen GetPen() => pen;

    internal virtual void SetPen(Pen pen)
    {
      // The argument must not be null, since Equals is called on it; an equal pen leaves the
      // stored one in place.
      if (pen.Equals(this.pen))
      {
        return;
      }

      this.pen = pen;
    }

    internal virtual Brush GetBrush() => brush;

    internal virtual void SetBrush(Brush brush)
    {
      if (brush.Equals(this.brush))
      {
        return;
      }

      this.brush = brush;
    }

    internal virtual float GetScaleX() => scaleX;

    internal virtual void SetScaleX(float strokeAlpha) => scaleX = strokeAlpha;

    internal virtual float GetScaleY() => scaleY;

    internal virtual void SetScaleY(float fillAlpha) => scaleY = fillAlpha;

    protected internal virtual void OnBeginRender()
    {
    }

    protected internal virtual void OnEndRender()
    {
    }

    internal void EnsureEvenDashPattern()
    {
      if (this.GetPen().DashStyle != DashStyle.Custom)
      {
        return;
      }

      var dashes = this.GetPen().DashPattern;
      // An even-length pattern, including an empty one, is left alone. An odd one such as [3, 1,
      // 2] becomes [3, 1, 2, 0.0001], which gives it an even count of entries while the near-zero
      // final gap barely changes its look.
      if ((dashes.Length & 1) == 0)
      {
        return;
      }

      var extDashes = new float[dashes.Length + 1];
      System.Array.Copy(dashes, extDashes, dashes.Length);
      extDashes[extDashes.Length - 1] = 0.0001f;
      this.GetPen().DashPattern = extDashes;
    }

    internal virtual void DrawCachedImage(PointF p0, SizeF size, string key, List<SizedItem> bmps, int pageNo)
    {
      // int.MinValue is treated as page 1.
      int pn = pageNo == int.MinValue ? 1 : pageNo;

      if (this.TryDrawCached(p0, size, key, pn))
      {
        return;
      }

      if (!imageCache.TryGetValue(key, out var pagedata))
      {
        imageCache.Add(key, pagedata = new Dictionary<int, byte[]>());
      }

      // Page numbers past the end use the last item: with 3 items, page 5 reads index Min(5, 3) -
      // 1 = 2. The bytes are still cached under the requested page number, so pages 5 and 3 are
      // rendered separately.
      var page = bmps[System.Math.Min(pn, bmps.Count) - 1];
      var bytes = RenderToImage(page);
      // Add cannot clash here, because TryDrawCached has just found no entry for this page.
      pagedata.Add(pn, bytes);
      this.DrawImage(p0, size, bytes);
    }

    private bool TryDrawCached(PointF p0, SizeF size, string key, int pageNo)
    {
      if (!imageCache.TryGetValue(key, out var pagedata))
      {
        return false;
      }

      if (!pagedata.TryGetValue(pageNo, out var bytes))
      {
        return false;
      }

      this.DrawImage(p0, size, bytes);
      return true;
    }

    private static byte[] RenderToImage(SizedItem sf)
    {
      // Width and height are scaled by 300/96 and truncated, so a width of 100 gives 312.5, which
      // becomes 312.
      using (var sfa = new ManagedImage((int)(sf.GetRoundedWidth() * 300f / 96), (int)(sf.GetRoundedHeight() * 300f / 96), 300f, 300f))
      using (var image = new GraphicsContext2(sfa))
      {
        image.GetGraphics().SmoothingMode = SmoothingMode.AntiAlias;
        image.GetGraphics().InterpolationMode = InterpolationMode.High;

        new OutlinePainter(false).Paint(sf, image.GetGraphics(), null);

        using (var stream = new MemoryStream())
        {
          sfa.Save7(stream, ImageKind2.Png);

          return stream.ToArray();
        }
      }
    }
  }
}
