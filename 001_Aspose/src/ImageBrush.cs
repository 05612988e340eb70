using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// 一个可以从 Image 生成纹理笔刷的类型
/// </summary>
internal sealed class ImageBrush : Brush, IBrushFactory
{
    /// <summary>
    /// 内置的 TextureBrush
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TextureBrush texture;

    /// <summary>
    /// 平铺区域
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private RectangleF bounds;

    /// <summary>
    /// Image
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Image image;

    /// <summary>
    /// 是否由本实例负责释放 Image
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool ownsImage;

    /// <summary>
    /// ImageBrush 的构造方法
    /// </summary>
    private ImageBrush()
    {
    }

    /// <summary>
    /// 用 Image 初始化一个 TextureBrush。
    /// </summary>
    /// <param name="image">需设置到笔刷中的 Image 实例。</param>
    public ImageBrush(Image image)
    {
        // The image is kept alongside the texture so GetImage and Clone can reach it; the brush
        // holds the reference rather than copying it.
        this.image = image;
        this.texture = new TextureBrush(image);
        // Bounds start at the origin and cover the whole image, e.g. a 64x32 image gives (0, 0,
        // 64, 32).
        this.bounds = new RectangleF(0, 0, image.Width, image.Height);
    }

    /// <summary>
    /// 用 Image 初始化一个 TextureBrush，并且指定 WrapMode 属性值。
    /// </summary>
    /// <param name="image">需设置到笔刷中的 Image 实例。</param>
    /// <param name="wrapMode">WrapMode 枚举值。</param>
    public ImageBrush(Image image, WrapMode wrapMode)
    {
        this.image = image;
        this.texture = new TextureBrush(image, wrapMode);
        this.bounds = new RectangleF(0, 0, image.Width, image.Height);
    }

    /// <summary>
    /// 用 Image 初始化一个 TextureBrush，计算出要使用的图像和要填充的区域。
    /// </summary>
    /// <param name="image">需设置到笔刷中的 Image 实例。</param>
    /// <param name="wrapMode">WrapMode 枚举值。</param>
    /// <param name="x">填充区域的左上角 X 坐标。</param>
    /// <param name="y">填充区域的左上角 Y 坐标。</param>
    /// <param name="dstWidth">填充区域的宽度。</param>
    /// <param name="dstHeight">填充区域的高度。</param>
    /// <param name="srcPercentWidth">需使用图片宽度百分比。</param>
    /// <param name="srcPercentHeight">需使用图片高度百分比。</param>
    public ImageBrush(Image image, WrapMode wrapMode, float x, float y, float dstWidth, float dstHeight, float srcPercentWidth, float srcPercentHeight)
    {
        this.image = image;
        // The source rectangle is clipped to the smaller of image and destination size, so a
        // 200x100 image filling a 50x40 area tiles only its top-left 50x40 part.
        this.texture = new TextureBrush(image, wrapMode, new RectangleF(0, 0, Math.Min(image.Width, dstWidth), Math.Min(image.Height, dstHeight)));
        // A pure translation moves the tile origin to (x, y) so tiling lines up with the fill area
        // instead of the page origin.
        this.texture.Transform = new Matrix(1, 0, 0, 1, x, y);
        // Scaling applies only when both percentages are positive; zero or negative values leave
        // the texture at its natural size.
        if (srcPercentWidth > 0 && srcPercentHeight > 0)
        {
            if (srcPercentWidth != 100 || srcPercentHeight != 100)
            {
                // Percentages become factors, e.g. 50 and 200 scale width by 0.5 and height by 2.
                this.texture.ScaleTransform(srcPercentWidth / 100, srcPercentHeight / 100);
            }
        }
        // Bounds report the full destination area, not the clipped source size.
        this.bounds = new RectangleF(x, y, dstWidth, dstHeight);
    }

    /// <summary>
    /// 用 Image 初始化一个 TextureBrush，并且指定要绘制的位图的矩形区域。
    /// </summary>
    /// <param name="image">需设置到笔刷中的 Image 实例。</param>
    /// <param name="dstRect">决定纹理所覆盖的区域。</param>
    public ImageBrush(Image image, RectangleF dstRect)
    {
        this.image = image;
        // Same clipping as the percentage constructor, without a wrap mode argument.
        this.texture = new TextureBrush(image, new RectangleF(0, 0, Math.Min(image.Width, dstRect.Width), Math.Min(image.Height, dstRect.Height)));
        this.texture.Transform = new Matrix(1, 0, 0, 1, dstRect.X, dstRect.Y);
        this.bounds = new RectangleF(dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height);
    }

    /// <summary>
    /// 用 Image 初始化一个 TextureBrush，并且指定要绘制的位图的矩形区域。
    /// </summary>
    /// <param name="image">需设置到笔刷中的 Image 实例。</param>
    /// <param name="dstRect">决定纹理所覆盖的区域。</param>
    public ImageBrush(Image image, Rectangle dstRect) : this(image, new RectangleF(dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height))
    {
    }

    protected override void Dispose(bool disposing)
    {
        // The texture is disposed; the image belongs to the caller and stays usable, unless it is
        // a copy made by Clone.
        this.texture.Dispose();
        if (this.ownsImage)
        {
            this.image.Dispose();
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <returns>新对象。</returns>
    public override object Clone()
    {
        // Clone copies texture and image so the new brush can be disposed independently of this
        // one.
        ImageBrush tb = new ImageBrush();
        tb.texture = (TextureBrush)this.texture.Clone();
        tb.image = (Image)this.image.Clone();
        tb.ownsImage = true;
        tb.bounds = new RectangleF(this.bounds.X, this.bounds.Y, this.bounds.Width, this.bounds.Height);
        return tb;
    }

    public Image GetImage()
    {
        return this.image;
    }

    public WrapMode GetWrapMode()
    {
        return this.texture.WrapMode;
    }

    public void SetWrapMode(WrapMode c)
    {
        this.texture.WrapMode = c;
    }

    public Matrix GetTransform()
    {
        // Returns the texture's transform as the property hands it out; changes to it take effect
        // only through SetTransform.
        return this.texture.Transform;
    }

    public void SetTransform(Matrix c)
    {
        this.texture.Transform = c;
    }

    public RectangleF GetBounds()
    {
        return new RectangleF(this.bounds.X, this.bounds.Y, this.bounds.Width, this.bounds.Height);
    }

    public Brush CreateBrush()
    {
        // The inner texture itself is returned, so disposing this brush also invalidates the
        // returned one.
        return this.texture;
    }
}
