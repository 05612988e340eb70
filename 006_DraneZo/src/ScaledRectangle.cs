/*
 * Immutable pixel rectangle with a horizontal and a vertical resolution, used to convert its size
 * into physical units. Factories build it from a size, from corner coordinates, or from corners
 * plus a physical size in EMU from which the resolution is derived. A zero resolution on either
 * axis makes both axes fall back to 96 and sets the default flag.
 */
using System.Drawing;

internal sealed class ScaledRectangle
{
    private readonly int x;
    private readonly int y;
    private readonly int width;
    private readonly int height;
    private double dpiX;
    private double dpiY;
    private bool isDefaultDpi;
    private ScaledRectangle(int x, int y, int width, int height, double horizontalResolution, double verticalResolution)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
        dpiX = horizontalResolution;
        dpiY = verticalResolution;
        // Both axes are reset even if only one is zero, so resolutions (300, 0) become 96 by 96.
        if (horizontalResolution == 0d || verticalResolution == 0d)
        {
            isDefaultDpi = true;
            dpiX = 96;
            dpiY = 96;
        }
    }

    /// <summary>
    /// Every value is zero, so the result carries the default resolution of 96 and the default
    /// flag.
    /// </summary>
    public static ScaledRectangle Empty()
    {
        return new ScaledRectangle(0, 0, 0, 0, 0, 0);
    }

    public static ScaledRectangle CreateFromSize(int width, int height, double horizontalResolution, double verticalResolution)
    {
        return new ScaledRectangle(0, 0, width, height, horizontalResolution, verticalResolution);
    }

    public static ScaledRectangle CreateFromCorners(int left, int top, int right, int bottom, double horizontalResolution, double verticalResolution)
    {
        // The corners are not checked for order, so a right edge less than the left gives a
        // negative width.
        int width = right - left;
        int height = bottom - top;
        return new ScaledRectangle(left, top, width, height, horizontalResolution, verticalResolution);
    }

    public static ScaledRectangle CreateFromCornersWithDpi(int left, int top, int right, int bottom, int widthEmu, int heightEmu)
    {
        int width = right - left;
        int height = bottom - top;
        // Pixels per inch of the physical width. A zero EMU size leaves the resolution at 0, which
        // the constructor turns into 96.
        double horizontalResolution = widthEmu != 0 ? width / UnitConversion.EmuToInches(widthEmu) : 0;
        double verticalResolution = heightEmu != 0 ? height / UnitConversion.EmuToInches(heightEmu) : 0;
        return new ScaledRectangle(left, top, width, height, horizontalResolution, verticalResolution);
    }

    internal int GetX()
    {
        return x;
    }

    internal int GetY()
    {
        return y;
    }

    /// <summary>
    /// An x of 10 and a width of 5 give 15.
    /// </summary>
    internal int GetRight()
    {
        return GetX() + GetWidth();
    }

    internal int GetBottom()
    {
        return GetY() + GetHeight();
    }

    internal int GetWidth()
    {
        return width;
    }

    internal int GetHeight()
    {
        return height;
    }

    internal double GetDpiX()
    {
        return dpiX;
    }

    internal double GetDpiY()
    {
        return dpiY;
    }

    internal bool IsDefaultDpi()
    {
        return isDefaultDpi;
    }

    /// <summary>
    /// Pixel width converted to points at the horizontal resolution.
    /// </summary>
    internal double GetPhysicalWidth()
    {
        return UnitConversion.PixelsToPointsAtDpi(width, dpiX);
    }

    internal double GetPhysicalHeight()
    {
        return UnitConversion.PixelsToPointsAtDpi(height, dpiY);
    }

    /// <summary>
    /// Physical width in points converted to an integer EMU value.
    /// </summary>
    internal int GetRoundedPhysicalWidth()
    {
        return UnitConversion.PointsToEmu(GetPhysicalWidth());
    }

    internal int GetRoundedPhysicalHeight()
    {
        return UnitConversion.PointsToEmu(GetPhysicalHeight());
    }

    /// <summary>
    /// Computed with PixelsToTwipsAtDpi from the pixel width and the horizontal resolution.
    /// </summary>
    internal int GetWidthInPoints()
    {
        return UnitConversion.PixelsToTwipsAtDpi(GetWidth(), GetDpiX());
    }

    internal int GetHeightInPoints()
    {
        return UnitConversion.PixelsToTwipsAtDpi(GetHeight(), GetDpiY());
    }

    internal Size ToSize()
    {
        return new Size(width, height);
    }
}
