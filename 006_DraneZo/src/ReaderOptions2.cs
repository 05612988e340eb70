/*
 * Holds reader settings: two compression modes, two content kinds, a depth, a row count and a text
 * encoding. Both modes and the row count have validated setters. The constructor assigns through
 * the properties, so its defaults pass the same checks.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
internal sealed class ReaderOptions2
{
    private CompressionMode2 firstMode;
    private CompressionMode2 secondMode;
    private int rows;

    internal ReaderOptions2()
    {
        FirstMode = CompressionMode2.None;
        SecondMode = CompressionMode2.None;
        AltFilter = ContentKind2.None;
        Filter = ContentKind2.Text;
        Depth = 0;
        Rows = 1;
        TextEncoding = EncodingLookup.Utf8NoBomEncoding();
    }

    public CompressionMode2 FirstMode
    {
        get { return firstMode; }
        set
        {
            // Accepts any value numerically from None through High. A member lying between them
            // other than Low would pass here but be rejected by SecondMode, which allows exactly
            // None, Low and High.
            if (value >= CompressionMode2.None && value <= CompressionMode2.High)
            {
                firstMode = value;
                return;
            }
            throw new ArgumentException(StringDecoder2.GetString(1580262317));
        }
    }

    public CompressionMode2 SecondMode
    {
        get { return secondMode; }
        set
        {
            if (value == CompressionMode2.None || value == CompressionMode2.Low || value == CompressionMode2.High)
            {
                secondMode = value;
                return;
            }
            throw new ArgumentException(StringDecoder2.GetString(1580262317));
        }
    }

    public ContentKind2 Filter { get; set; }

    public ContentKind2 AltFilter { get; set; }

    public int Depth { get; set; }

    public int Rows
    {
        get { return rows; }
        set
        {
            // A row count of zero or less throws and leaves the previous value in place.
            if (value < 1)
            {
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580261955), StringDecoder2.GetString(1580261972));
            }
            rows = value;
        }
    }

    internal Encoding TextEncoding { get; set; }
}
