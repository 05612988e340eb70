/*
 * Converts between serialized region data and drawing objects. ReadRegion reads a 32-bit header
 * and a list of rectangles from a binary stream and builds a Region from a path holding those
 * rectangles. ToRectangleList splits a Region into its scan rectangles and wraps each one as a
 * closed path child.
 */
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing;

internal static class RegionReader
{
    static readonly Matrix identity = new Matrix();

    /// <summary>
    /// Reads region data into a Region.
    /// </summary>
    public static Region ReadRegion(BinaryReader reader)
    {
        // The header is four 32-bit values; only count drives the reading below.
        reader.ReadUInt32();
        uint version = reader.ReadUInt32();
        uint count = reader.ReadUInt32();
        uint rgnSize = reader.ReadUInt32(); // Length of RgnData

        // The bounds rectangle is read to move past it, because the region is built from the
        // listed rectangles alone.
        ReadRectangle(reader); // Bounds rectangle

        // The path is disposed when the block exits, after the Region has been built from it.
        using (GraphicsPath path = new GraphicsPath())
        {
            for (int i = 0; i < count; i++)
            {
                path.AddRectangle(ReadRectangle(reader));
            }

            return new Region(path);
        }
    }

    private static RectangleF ReadRectangle(BinaryReader reader)
    {
        int left = reader.ReadInt32();
        int bottom = reader.ReadInt32();
        int right = reader.ReadInt32();
        int top = reader.ReadInt32();
        RectangleF rectangleF = RectangleF.FromLTRB(left, bottom, right, top);
        return rectangleF;
    }

    /// <summary>
    /// Creates a path holding a closed rectangle for each scan of a region.
    /// </summary>
    public static GraphicsPath2 ToRectangleList(Region region)
    {
        GraphicsPath2 arr = new GraphicsPath2();
        // The identity matrix returns the scans in the region's own coordinates.
        RectangleF[] rectangles = region.GetRegionScans(identity);
        foreach (RectangleF rectF in rectangles)
        {
            arr.AddChild(ClosedPath.FromRectangle(rectF));
        }
        return arr;
    }
}
