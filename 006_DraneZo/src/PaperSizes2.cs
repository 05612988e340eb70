/*
 * Static lookup of named paper sizes and margin presets, filled once in the static constructor.
 * Size and margin queries take an orientation string: the first name from GetOrientations keeps
 * values as stored, and any other string swaps width and height or rotates the four margins.
 */
using System;
using System.Collections.Generic;

internal sealed class PaperSizes2
{
    private static System.Collections.Generic.IDictionary<string, SizeWrapper> sizes;
    private static System.Collections.Generic.IDictionary<string, IntQuad> margins;
    static PaperSizes2()
    {
        System.Collections.Generic.Dictionary<string, SizeWrapper> sizeTable = new System.Collections.Generic.Dictionary<string, SizeWrapper>();
        // Dictionary.Add throws on a repeated key, which would make type initialization fail and
        // break every later use of this class.
        sizeTable.Add(StringDecoder2.GetString(1580204935), new SizeWrapper(595, 791));
        sizeTable.Add(StringDecoder2.GetString(1580234380), new SizeWrapper(842, 1191));
        sizeTable.Add(StringDecoder2.GetString(1580205556), new SizeWrapper(595, 842));
        sizeTable.Add(StringDecoder2.GetString(1580234375), new SizeWrapper(420, 595));
        sizeTable.Add(StringDecoder2.GetString(1580234398), new SizeWrapper(298, 420));
        sizeTable.Add(StringDecoder2.GetString(1580234385), new SizeWrapper(612, 791));
        sizeTable.Add(StringDecoder2.GetString(1580234404), new SizeWrapper(612, 1009));
        sizeTable.Add(StringDecoder2.GetString(1580234424), new SizeWrapper(539, 720));
        sizeTable.Add(StringDecoder2.GetString(1580233032), new SizeWrapper(791, 1225));
        sizes = sizeTable;
        System.Collections.Generic.Dictionary<string, IntQuad> marginTable = new System.Collections.Generic.Dictionary<string, IntQuad>();
        marginTable.Add(StringDecoder2.GetString(1580205455), new IntQuad(0, 0, 0, 0));
        marginTable.Add(StringDecoder2.GetString(1580233055), new IntQuad(20, 20, 20, 20));
        marginTable.Add(StringDecoder2.GetString(1580570302), new IntQuad(30, 30, 30, 30));
        marginTable.Add(StringDecoder2.GetString(1580233043), new IntQuad(40, 40, 40, 40));
        margins = marginTable;
    }
    public static string[] GetOrientations()
    {
        return new string[]{StringDecoder2.GetString(1580205440), StringDecoder2.GetString(1580205422)};
    }
    public static string[] GetSizeNames()
    {
        // Holds the same nine keys as the size table in a different order; a new array is returned
        // on each call, so callers may change it.
        return new string[]{StringDecoder2.GetString(1580204935), StringDecoder2.GetString(1580205556), StringDecoder2.GetString(1580234385), StringDecoder2.GetString(1580234380), StringDecoder2.GetString(1580234404), StringDecoder2.GetString(1580234375), StringDecoder2.GetString(1580234398), StringDecoder2.GetString(1580234424), StringDecoder2.GetString(1580233032)};
    }
    public static SizeWrapper GetPaperSize(string name)
    {
        SizeWrapper size = GetPaperSize(name, StringDecoder2.GetString(1580205440));
        return size;
    }
    public static SizeWrapper GetPaperSize(string name, string orientation)
    {
        // An unknown name throws KeyNotFoundException, and a null orientation throws
        // NullReferenceException on the Equals call.
        SizeWrapper size = sizes[name];
        bool isDefault = orientation.Equals(StringDecoder2.GetString(1580205440));
        SizeWrapper result;
        if (isDefault)
        {
            result = size;
        }
        else
        {
            // Swapping turns a stored (595, 842) into (842, 595).
            result = new SizeWrapper(size.GetHeight(), size.GetWidth());
        }
        return result;
    }
    /// <summary>
    /// Applies the same orientation rule to a size the caller already has; in the default case the
    /// same instance is returned.
    /// </summary>
    public static SizeWrapper GetPaperSize(SizeWrapper size, string orientation)
    {
        bool isDefault = orientation.Equals(StringDecoder2.GetString(1580205440));
        SizeWrapper result;
        if (isDefault)
        {
            result = size;
        }
        else
        {
            result = new SizeWrapper(size.GetHeight(), size.GetWidth());
        }
        return result;
    }
    public static IntQuad GetMargins(string name)
    {
        // An unknown preset name throws KeyNotFoundException; no orientation is applied here.
        IntQuad margin = margins[name];
        return margin;
    }
    public static IntQuad GetMargins(IntQuad margin, string orientation)
    {
        bool isDefault = orientation.Equals(StringDecoder2.GetString(1580205440));
        IntQuad result;
        if (isDefault)
        {
            result = margin;
        }
        else
        {
            // Rotation shifts each side one place: (10, 20, 30, 40) becomes (20, 30, 40, 10); the
            // stored presets have four equal sides, so their values come back unchanged.
            result = new IntQuad(margin.Second, margin.Third, margin.Fourth, margin.First);
        }
        return result;
    }
}
