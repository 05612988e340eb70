/*
 * Wraps encoded image bytes and a repeat-mode string as a texture paint, and builds a
 * System.Drawing.TextureBrush on demand. CreateBrush compares the normalized repeat string with
 * four decoded strings. Depending on the match, it tiles the image, draws a strip that repeats
 * along one axis across the clip bounds, or clamps a single copy. Any other value gives a null
 * brush. The brush transform comes from TransformMatrix, which SetTransform replaces from an
 * SvgMatrix.
 */
using System;
using System.IO;
internal sealed class ImageTextureSource : ObservableModel, ICanvasTransform, IMatrixBrush, IShaderSupport, IPaint, IDisposable
{
  private byte[] imageData;
  private string repeatType;
  private IGraphicsContext2 graphicsContext;
  private IPathBuilder4 transformMatrix;

  internal ImageTextureSource(IGraphicsContext2 context, byte[] source, string repeatType)
  {
    this.imageData = source;
    // Trimming and lowercasing lets the comparisons in CreateBrush ignore case and surrounding
    // whitespace. A null repeatType throws here.
    this.repeatType = repeatType.Trim().ToLower();
    this.TransformMatrix = new TransformMatrix();
    this.graphicsContext = context;
  }

  public FillKind Type => FillKind.Texture;

  public bool SupportsShader => false;

  public IPathBuilder4 TransformMatrix
  {
    get => this.transformMatrix;
    set => this.transformMatrix = value;
  }

  public void Dispose()
  {
  }

  /// <summary>
  /// Components are passed in the order ScaleX, SkewY, SkewX, ScaleY, TranslateX, TranslateY.
  /// </summary>
  public void SetTransform(SvgMatrix matrix) => this.TransformMatrix = new TransformMatrix(
    matrix.ScaleX,
    matrix.SkewY,
    matrix.SkewX,
    matrix.ScaleY,
    matrix.TranslateX,
    matrix.TranslateY);

  public System.Drawing.Brush CreateBrush()
  {
    // The stream is disposed when CreateBrush returns, after the brush has been built.
    using (MemoryStream memoryStream = new MemoryStream(this.imageData))
    {
      System.Drawing.Bitmap image;
      TileMode wrapMode;
      if (this.repeatType == StringDecoder2.GetString(1580681131))
      {
        image = new System.Drawing.Bitmap((Stream) memoryStream);
        wrapMode = TileMode.Tile;
      }
      else if (this.repeatType == StringDecoder2.GetString(1580456091) || this.repeatType == StringDecoder2.GetString(1580456104))
      {
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((Stream) memoryStream))
        {
          wrapMode = TileMode.Clamp;
          // Only the first of the two strip strings repeats horizontally; the other repeats
          // vertically.
          bool horizontal = this.repeatType.Equals(StringDecoder2.GetString(1580456091));
          System.Drawing.RectangleF clipBounds = this.graphicsContext.GetClipBounds();
          // The clip bounds are rounded outward: the origin is floored and the size ceiled, so a
          // width of 10.2 becomes 11. Only the size is used afterwards.
          System.Drawing.Rectangle bounds = new System.Drawing.Rectangle((int) Math.Floor((double) clipBounds.X), (int) Math.Floor((double) clipBounds.Y), (int) Math.Ceiling((double) clipBounds.Width), (int) Math.Ceiling((double) clipBounds.Height));
          image = new System.Drawing.Bitmap(bounds.Width, bounds.Height);
          using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage((System.Drawing.Image) image))
          {
            graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            graphics.PageScale = 1f;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int offset = 0;
            // The do-while draws at least one copy even when the strip is shorter than the source.
            // Copies are laid end to end, so a 30-pixel-wide source on a 100-pixel strip lands at
            // 0, 30, 60 and 90.
            do
            {
              // The other axis is not repeated, so Clamp wrapping governs it.
              graphics.DrawImage((System.Drawing.Image) bitmap, horizontal ? new System.Drawing.PointF((float) offset, 0.0f) : new System.Drawing.PointF(0.0f, (float) offset));
              offset += horizontal ? bitmap.Width : bitmap.Height;
            }
            while (offset < (horizontal ? image.Width : image.Height));
          }
        }
      }
      else if (this.repeatType == StringDecoder2.GetString(1580456121))
      {
        image = new System.Drawing.Bitmap((Stream) memoryStream);
        wrapMode = TileMode.Clamp;
      }
      else
      {
        // An unrecognized repeat value produces no brush.
        return (System.Drawing.Brush) null;
      }
      // The intermediate bitmap is disposed once the brush has been created from it.
      using (image)
      {
        return (System.Drawing.Brush) new System.Drawing.TextureBrush((System.Drawing.Image) image)
        {
          Transform = DrawingConverter.ToMatrix(this.TransformMatrix),
          WrapMode = DrawingConverter.ToWrapMode(wrapMode)
        };
      }
    }
  }
}
