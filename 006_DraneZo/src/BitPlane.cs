/*
 * Holds a one-bit-per-pixel bitmap packed eight pixels to a byte column, sized from an image width
 * and a horizontal resolution. SetPixel subtracts a cursor origin before setting a bit, and a
 * marker level is stored separately.
 */
using System;

internal sealed class BitPlane
{
    private byte[, ] bits;

    private int byteColumns;

    private int rows;

    private double resolution;

    private int width;

    private double scaledWidth;

    private int originX;

    private int originY;

    private int pageY;

    public BitPlane(int imageWidth, double imageHorizontalResolution)
    {
        resolution = imageHorizontalResolution;
        width = imageWidth;
        // Width times resolution over 72. For example, width 100 at 144 gives 200, hence 25 byte
        // columns and also 200 rows, since rows reuse this same figure.
        scaledWidth = ((double)imageHorizontalResolution * (double)imageWidth) / 72.0;
        byteColumns = (int)Math.Ceiling(scaledWidth / 8.0);
        rows = (int)Math.Ceiling(scaledWidth);
        bits = new byte[byteColumns, rows];
        originX = 0;
        originY = 0;
    }

    public byte[,] GetBitmap()
    {
        return bits;
    }

    /// <summary>
    /// Returns the horizontal resolution passed to the constructor.
    /// </summary>
    public double GetSizeInPoints()
    {
        return resolution;
    }

    public double GetSizeInPixels()
    {
        return scaledWidth;
    }

    /// <summary>
    /// Returns the width passed to the constructor, in its original units.
    /// </summary>
    public int GetResolution()
    {
        return width;
    }

    public int GetCursorX()
    {
        return originX;
    }

    public void SetCursorX(int glyphX)
    {
        originX = glyphX;
    }

    public int GetCursorY()
    {
        return originY;
    }

    public void SetCursorY(int glyphY)
    {
        originY = glyphY;
    }

    public int GetMarkerLevel()
    {
        return pageY;
    }

    public void SetMarkerLevel(int pageY)
    {
        this.pageY = pageY;
    }

    /// <summary>
    /// Pixel (19, 5) with a zero origin lands in column 2, bit 3, so bits[2,5] gains 8. Points left
    /// of or above the origin, or past the bitmap, are dropped without error.
    /// </summary>
    public void SetPixel(int xx, int yy)
    {
        int num = xx - originX;
        int num2 = yy - originY;
        if (num < 0 || num2 < 0)
        {
            return;
        }
        int num3 = 0;
        while (num >= 8)
        {
            num -= 8;
            num3++;
        }
        try
        {
            if (num3 < byteColumns && num2 < rows)
            {
                bits[num3, num2] |= (byte)(1 << num);
            }
        }
        catch (IndexOutOfRangeException)
        {
        }
    }
}
