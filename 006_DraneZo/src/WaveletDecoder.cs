/*
 * Reads a pattern dictionary header, then decodes all patterns as one wide bitmap and cuts it into
 * equal-width slices. OnInitialized must run before the getters, since it fills patterns.
 */
using System.IO;

internal sealed class WaveletDecoder : RecordReaderBase {
    private int flags;
    private bool isMmr;
    private int template;
    private sbyte patternWidth;
    private sbyte patternHeight;
    private int grayMax;
    private BitGrid[] patterns;

    protected override void OnInitialized() {
        base.OnInitialized();
        flags = Reader.ReadInt(1);
        // Bit 0 selects MMR coding and bits 1–2 the template; for example flags 5 gives MMR on and
        // template 2.
        isMmr = (flags & 1) != 0;
        template = flags >> 1 & 3;
        patternWidth = (sbyte)Reader.ReadInt(1);
        patternHeight = (sbyte)Reader.ReadInt(1);
        grayMax = Reader.ReadInt(4);
        // Width and height are read as signed, so header bytes above 127 become negative and fail
        // here; the long product catches overflow of the total bitmap width.
        if (grayMax < 0 || patternWidth <= 0 || patternHeight <= 0 || ((long)grayMax + 1) * patternWidth > int.MaxValue) {
            throw new InvalidDataException();
        }
        bool f = !isMmr;
        if (f) {
            Reader.ResetGenericStats(template, null);
            Reader.GetArithmeticDecoder().Start();
        }
        sbyte[] a = new sbyte[4];
        sbyte[] b = new sbyte[4];
        a[0] = (sbyte)(0 - patternWidth);
        b[0] = 0;
        a[1] = -3;
        b[1] = -1;
        a[2] = 2;
        b[2] = -2;
        a[3] = -2;
        b[3] = -2;
        BitGrid c = BitmapRegionDecoder.DecodeRegion(Reader, isMmr, (grayMax + 1) * patternWidth, patternHeight, template, false, false, null, a, b, GetOffset() - 7);
        patterns = new BitGrid[grayMax + 1];
        int d = 0;
        for (int e = 0; e <= grayMax; e++) {
            // Slice e starts at e times the width; with width 4 and grayMax 2 the bitmap is 12
            // wide and slices start at 0, 4 and 8.
            patterns[e] = c.Extract(d, 0, patternWidth, patternHeight);
            d += patternWidth;
        }
    }

    internal int GetBandCount() {
        int c = patterns.Length;
        return c;
    }

    internal BitGrid GetBand(int a) {
        BitGrid g = patterns[a];
        return g;
    }

    internal int GetBasePower() {
        sbyte c = patternWidth;
        return c;
    }

    internal int GetExtraBits() {
        sbyte c = patternHeight;
        return c;
    }
}
