/*
 * Holds four crop margins as fractions of a rectangle's width and height, and applies them to
 * float or integer rectangles, to image bytes and to cache hash codes. Positive values cut inward.
 * Negative values stand for extra space around the content: ApplyToRectangleF keeps them,
 * ApplyToRectangle ignores them and ExpandRectangleF acts on nothing else. CropImage and
 * ComputeHashCode build on ApplyToRectangle and HasPositiveMargin, so cropped images and hashes
 * both see only the inward margins.
 */
using System;
using System.Drawing;

/// <summary>
/// Поля обрезки, заданные долями ширины и высоты.
/// </summary>
internal sealed class CropMargins
{
    private readonly double left;
    private readonly double right;
    private readonly double top;
    private readonly double bottom;

    public CropMargins(double left, double right, double top, double bottom)
    {
        this.left = left;
        this.right = right;
        this.top = top;
        this.bottom = bottom;
    }

    public RectangleF ApplyToRectangleF(RectangleF rect)
    {
        // Margins are used as given, negatives included. For a 100×50 rectangle at the origin with
        // left 0.1 and right 0.2, the result spans 10 to 80 horizontally.
        double newLeft = rect.Left + rect.Width * left;
        double newRight = rect.Left + rect.Width * (1d - right);
        double newTop = rect.Top + rect.Height * top;
        double newBottom = rect.Top + rect.Height * (1d - bottom);
        return RectangleF.FromLTRB((float)newLeft, (float)newTop, (float)newRight, (float)newBottom);
    }

    public Rectangle ApplyToRectangle(Rectangle rect)
    {
        // Negative margins are clamped to zero, so this never grows the rectangle, and the edges
        // are rounded to whole pixels.
        double newLeft = rect.Left + rect.Width * Math.Max(0d, left);
        double newRight = rect.Left + rect.Width * (1d - Math.Max(0d, right));
        double newTop = rect.Top + rect.Height * Math.Max(0d, top);
        double newBottom = rect.Top + rect.Height * (1d - Math.Max(0d, bottom));
        return Rectangle.FromLTRB(
            UtilityHelpers.RoundToInt(newLeft),
            UtilityHelpers.RoundToInt(newTop),
            UtilityHelpers.RoundToInt(newRight),
            UtilityHelpers.RoundToInt(newBottom));
    }

    public RectangleF ExpandRectangleF(RectangleF rect)
    {
        // Only negative margins count here. With left and right both -0.25, the scale is 1/1.5 and
        // each side moves in by 0.25/1.5 of the width, so a width of 120 gives 20 to 100, the
        // share the original content fills.
        double horizontalScale = 1d / (1d - Math.Min(0d, left + right));
        double verticalScale = 1d / (1d - Math.Min(0d, top + bottom));
        double leftExpansion = -Math.Min(0d, left);
        double rightExpansion = -Math.Min(0d, right);
        double topExpansion = -Math.Min(0d, top);
        double bottomExpansion = -Math.Min(0d, bottom);
        double newLeft = rect.Left + rect.Width * leftExpansion * horizontalScale;
        double newRight = rect.Left + rect.Width * (1d - rightExpansion * horizontalScale);
        double newTop = rect.Top + rect.Height * topExpansion * verticalScale;
        double newBottom = rect.Top + rect.Height * (1d - bottomExpansion * verticalScale);
        return RectangleF.FromLTRB((float)newLeft, (float)newTop, (float)newRight, (float)newBottom);
    }

    public ManagedImage CropImage(byte[] data)
    {
        // The source image is disposed when the method returns, and the caller receives the result
        // of Crop.
        using (ManagedImage image = new ManagedImage(data))
        {
            Rectangle cropRect = ApplyToRectangle(new Rectangle(0, 0, image.GetWidth(), image.GetHeight()));
            return image.Crop(cropRect);
        }
    }

    public override int GetHashCode()
    {
        // Each side gets a different shift, so swapping left and right, for example, changes the
        // hash.
        return (HashHelper2.HashDouble(left) >> 1)
            ^ (HashHelper2.HashDouble(right) << 3)
            ^ (HashHelper2.HashDouble(top) << 1)
            ^ (HashHelper2.HashDouble(bottom) >> 3);
    }

    public bool IsZero()
    {
        return left == 0d && right == 0d && top == 0d && bottom == 0d;
    }

    public bool HasPositiveMargin()
    {
        return left > 0d || right > 0d || top > 0d || bottom > 0d;
    }

    public bool HasNegativeMargin()
    {
        return left < 0d || right < 0d || top < 0d || bottom < 0d;
    }

    public static bool IsNullOrZero(CropMargins margins)
    {
        return margins == null || margins.IsZero();
    }

    public static int ComputeHashCode(byte[] data, CropMargins margins)
    {
        int dataHash = GuidConverter.ToGuid(data).GetHashCode();
        // Margins affect the hash only when some side is positive, matching ApplyToRectangle,
        // which ignores negatives. Zero or negative-only margins therefore hash the same as no
        // margins.
        int marginsHash = margins != null && margins.HasPositiveMargin() ? margins.GetHashCode() : 0;
        return dataHash ^ marginsHash;
    }

    public static int ComputeHashCode(byte[] data, CropMargins margins, ColorRange colorRange)
    {
        int hash = ComputeHashCode(data, margins);
        if (colorRange != null)
        {
            // A null color range leaves the hash of data and margins unchanged.
            hash = hash * 397 ^ colorRange.GetHashCode();
        }

        return hash;
    }

    internal double GetLeft()
    {
        return left;
    }

    internal double GetRight()
    {
        return right;
    }

    internal double GetTop()
    {
        return top;
    }

    internal double GetBottom()
    {
        return bottom;
    }
}
