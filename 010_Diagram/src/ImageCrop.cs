/*
 * Holds one crop fraction per edge and applies the four to rectangles and images. Positive
 * fractions move edges inward, and the integer Crop ignores negative ones. Uncrop uses only the
 * negative fractions and places the area inside an enlarged extent. CropImage decodes bytes, crops
 * with the integer Crop and returns the cloned region. ComputeHash combines an image identity hash
 * with the crop hash, and ComputeHashWith also mixes in a color filter.
 */
using System;

internal sealed class ImageCrop
{
    /// <summary>
    /// Each value is a fraction of the width or height, measured from its own edge; left 0.1
    /// removes the first tenth of the width.
    /// </summary>
    private readonly double left;
    private readonly double right;
    private readonly double top;
    private readonly double bottom;

    public ImageCrop(double left, double right, double top, double bottom)
    {
        this.left = left;
        this.right = right;
        this.top = top;
        this.bottom = bottom;
    }

    // 从外部矩形裁剪；返回裁剪后的矩形
    public System.Drawing.RectangleF Crop(System.Drawing.RectangleF area)
    {
        // Negative fractions are not clamped here, so they move an edge outward. Width 100 at x 0
        // with left 0.1 and right 0.2 gives x1 10 and x2 80.
        double x1 = area.Left + area.Width * this.left;
        double x2 = area.Left + area.Width * (1 - this.right);
        double y1 = area.Top + area.Height * this.top;
        double y2 = area.Top + area.Height * (1 - this.bottom);
        return System.Drawing.RectangleF.FromLTRB((float)x1, (float)y1, (float)x2, (float)y2);
    }

    // 从整数矩形裁剪；返回裁剪后的矩形
    public System.Drawing.Rectangle Crop(System.Drawing.Rectangle area)
    {
        // Negative fractions are clamped to zero, so this overload only shrinks the area, and each
        // edge is rounded to an integer.
        double x1 = area.Left + area.Width * Math.Max(0, this.left);
        double x2 = area.Left + area.Width * (1 - Math.Max(0, this.right));
        double y1 = area.Top + area.Height * Math.Max(0, this.top);
        double y2 = area.Top + area.Height * (1 - Math.Max(0, this.bottom));
        return System.Drawing.Rectangle.FromLTRB(DataConversionHelper.RoundToInt32(x1), DataConversionHelper.RoundToInt32(y1), DataConversionHelper.RoundToInt32(x2), DataConversionHelper.RoundToInt32(y2));
    }

    // 从外部矩形进行负向裁剪（外扩）；返回裁剪后的矩形
    public System.Drawing.RectangleF Uncrop(System.Drawing.RectangleF area)
    {
        // Scales by the total negative extent on each axis. With left and right both -0.25, s is
        // 1/1.5; a width of 150 gives x1 25 and x2 125, leaving 100 between them.
        double s = 1.0 / (1 - Math.Min(0, this.left + this.right));
        double t = 1.0 / (1 - Math.Min(0, this.top + this.bottom));
        double l = -Math.Min(0, this.left);
        double r = -Math.Min(0, this.right);
        double tp = -Math.Min(0, this.top);
        double bt = -Math.Min(0, this.bottom);
        double x1 = area.Left + area.Width * l * s;
        double x2 = area.Left + area.Width * (1 - r * s);
        double y1 = area.Top + area.Height * tp * t;
        double y2 = area.Top + area.Height * (1 - bt * t);
        return System.Drawing.RectangleF.FromLTRB((float)x1, (float)y1, (float)x2, (float)y2);
    }

    // 从图像裁剪；返回裁剪后的图像（不复用原图）
    public PixelImage CropImage(byte[] im)
    {
        // The decoded source is disposed when the block exits; only the region from CloneRegion
        // goes back to the caller.
        using (PixelImage source = new PixelImage(im))
        {
            System.Drawing.Rectangle sourceArea = new System.Drawing.Rectangle(0, 0, source.GetWidth(), source.GetHeight());
            System.Drawing.Rectangle cropArea = this.Crop(sourceArea);
            return source.CloneRegion(cropArea);
        }
    }

    public override int GetHashCode()
    {
        // Each edge value is shifted by a different amount before the XOR, so the same values on
        // different edges tend to hash differently.
        return ddz.abcl(this.left) >> 1 ^ ddz.abcl(this.right) << 3 ^ ddz.abcl(this.top) << 1 ^
               ddz.abcl(this.bottom) >> 3;
    }

    public bool IsZero()
    {
        return this.left == 0 && this.right == 0 && this.top == 0 && this.bottom == 0;
    }

    public bool HasCrop()
    {
        // Only positive fractions count, so a crop whose edges are all negative returns false here
        // but true from HasNegative.
        return this.left > 0 || this.right > 0 || this.top > 0 || this.bottom > 0;
    }

    public bool HasNegative()
    {
        return this.left < 0 || this.right < 0 || this.top < 0 || this.bottom < 0;
    }

    public static bool IsNullOrZero(ImageCrop bounds)
    {
        return bounds == null || bounds.IsZero();
    }

    public static int ComputeHash(byte[] im, ImageCrop bounds)
    {
        Guid id = gv.fia(im);
        int imageHash = id.GetHashCode();
        // Bounds without a positive edge add nothing, so an uncropped image and one with only
        // negative edges hash the same.
        int boundsHash = bounds != null && bounds.HasCrop() ? bounds.GetHashCode() : 0;
        return imageHash ^ boundsHash;
    }

    public static int ComputeHashWith(byte[] im, ImageCrop bounds, ColorRange filters)
    {
        int h = ComputeHash(im, bounds);
        if (filters != null)
        {
            // The 397 multiplier spreads the base hash before the filter hash is XORed in; a null
            // filter leaves the ComputeHash result unchanged.
            h = h * 397 ^ filters.GetHashCode();
        }
        return h;
    }

    internal double GetLeft()
    {
        return this.left;
    }

    internal double GetRight()
    {
        return this.right;
    }

    internal double GetTop()
    {
        return this.top;
    }

    internal double GetBottom()
    {
        return this.bottom;
    }
}
