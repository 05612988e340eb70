/*
 * Picks a pixel table by size and builds a 16-high, 16-deep layout from a private copy of it. Both
 * Create overloads go through CreateLayout, and the first passes a null style. Sizes from 1 to 99
 * map to one of Data2 through Data8. Larger sizes get no pixels and are flagged through
 * SetCompressed.
 */
using System;

internal sealed class LayoutTable
{
    public static readonly byte[] Data1, Data2, Data3, Data4, Data5, Data6, Data7, Data8, Data9;

    public static MaxWidthLayout Create(int size)
    {
        var layout = CreateLayout(size, null);
        return layout;
    }

    public static MaxWidthLayout Create(int size, ColorValue8 style)
    {
        var layout = CreateLayout(size, style);
        return layout;
    }

    private static MaxWidthLayout CreateLayout(int size, ColorValue8 style)
    {
        byte[] source = null;
        bool outOfRange = false;
        // Sizes below 1 skip every branch: e.g. size 0 leaves both pixels null and outOfRange
        // false. Size 15 falls in 11..20 and takes Data4.
        if (size >= 1)
        {
            if (size > 0 && size < 3)
            {
                source = Data2;
            }
            else if (size > 2 && size < 11)
            {
                source = Data3;
            }
            else if (size > 10 && size < 21)
            {
                source = Data4;
            }
            else if (size > 20 && size < 36)
            {
                source = Data5;
            }
            else if (size > 35 && size < 56)
            {
                source = Data6;
            }
            else if (size > 55 && size < 81)
            {
                source = Data7;
            }
            else if (size > 80 && size < 100)
            {
                source = Data8;
            }
            else
            {
                // Only sizes of 100 or more reach here, since 99 is the top of the Data8 range.
                outOfRange = true;
            }
        }
        byte[] pixels = null;
        if (source != null)
        {
            // Each layout gets its own buffer, so writing to its pixels cannot change the shared
            // static table that later calls copy.
            pixels = new byte[source.Length];
            Array.Copy(source, 0, pixels, 0, source.Length);
        }
        var layout = new MaxWidthLayout(size);
        layout.SetHeight(16);
        layout.SetDepth(16);
        layout.SetPixels(pixels);
        layout.SetStyle(style);
        layout.SetCompressed(outOfRange);
        return layout;
    }
}
