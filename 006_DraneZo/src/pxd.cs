/*
 * Smooths pixels across block and macroblock edges of luma and chroma planes, and runs inverse
 * transforms that spread a 4x4 grid of DC coefficients into per-block DC slots. Alongside sit
 * several unrelated types: a byte-state tracker over two memory streams, a counter-backed metric
 * writer, a document object that validates and stores numeric entries and operand series, a lazy
 * double-array adapter, a reader-choosing factory, and a template-parser handler for slash
 * characters. In the filter, each public entry point fixes the edge direction by choosing which
 * argument is the position step and which is the pixel step. It then loops over 16 or 8 positions,
 * tests each with a threshold predicate, and applies an adjustment routine that maps results
 * through one shared lookup table at base index 1024.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Holds four filter settings behind plain accessors; the static methods below cannot read these
/// instance fields and take every threshold as an argument instead.
/// </summary>
internal sealed class LoopFilter
{
    private bool filterEnabled;

    private byte filterLevel;

    private byte sharpness;

    private int edgeLimit;

    internal bool GetFilterEnabled()
    {
        return filterEnabled;
    }

    internal void SetFilterEnabled(bool value)
    {
        filterEnabled = value;
    }

    internal byte GetFilterLevel()
    {
        return filterLevel;
    }

    internal void SetFilterLevel(byte value)
    {
        filterLevel = value;
    }

    internal byte GetSharpness()
    {
        return sharpness;
    }

    internal void SetSharpness(byte value)
    {
        sharpness = value;
    }

    internal int GetEdgeLimit()
    {
        return edgeLimit;
    }

    internal void SetEdgeLimit(int value)
    {
        edgeLimit = value;
    }

    //
    // Static Methods
    //
    public static void FilterMacroblockEdges(FrameBuffer2 frame, int offset, ByteTriplet parameters, int filterLeft, int filterTop)
    {
        int stride;
        int subLimit;
        // The triplet carries the edge level first, the interior addend second, and a third byte
        // whose nonzero value turns on filtering of the three inner block edges.
        int level = parameters.GetFirst();
        int innerEdges, mbLimit;
        int interior = parameters.GetSecond();
        innerEdges = parameters.GetThird();
        stride = frame.GetStrides()[0];
        // A level of zero leaves the whole macroblock untouched, including its left and top edges.
        if (level == 0)
            return;

        // Example: level 10 and interior 2 give subLimit 2*10+2 = 22 for inner edges and mbLimit
        // 26 for the outer macroblock edges.
        subLimit = 2 * level + interior;
        mbLimit = subLimit + 4;
        // The left macroblock edge lies at column offset; it is filtered only when the caller says
        // a neighbour exists there, and it uses the wider mbLimit.
        if (filterLeft != 0)
            SimpleFilterVerticalEdge(frame.GetPlanes()[0], offset, stride, mbLimit);

        // Inner vertical edges sit at columns 4, 8 and 12 of the 16-pixel macroblock.
        if (innerEdges != 0)
        {
            SimpleFilterVerticalEdge(frame.GetPlanes()[0], offset + 4, stride, subLimit);
            SimpleFilterVerticalEdge(frame.GetPlanes()[0], offset + 8, stride, subLimit);
            SimpleFilterVerticalEdge(frame.GetPlanes()[0], offset + 12, stride, subLimit);
        }

        // Horizontal edges run after all vertical ones, and both passes rewrite pixels near the
        // same corners, so swapping the two passes changes the output.
        if (filterTop != 0)
            SimpleFilterHorizontalEdge(frame.GetPlanes()[0], offset, stride, mbLimit);

        if (innerEdges != 0)
        {
            SimpleFilterHorizontalEdge(frame.GetPlanes()[0], offset + 4 * stride, stride, subLimit);
            SimpleFilterHorizontalEdge(frame.GetPlanes()[0], offset + 8 * stride, stride, subLimit);
            SimpleFilterHorizontalEdge(frame.GetPlanes()[0], offset + 12 * stride, stride, subLimit);
        }
    }

    /// <summary>
    /// Vertical-edge variants pass stride as the position step and 1 as the pixel step: the 16
    /// positions walk down rows, and each test reads pixels left and right of the column at offset.
    /// </summary>
    public static void FilterMacroblockEdgeVertical(IBinaryBuffer buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterMbEdge(16, buffer, offset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterInnerEdgeVertical(IBinaryBuffer buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(16, buffer, offset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterInnerEdgeVertical(byte[] buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(16, buffer, offset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    /// <summary>
    /// U and V are filtered with one shared stride, over 8 positions each, using the same limits
    /// for both planes.
    /// </summary>
    public static void FilterChromaMacroblockEdgeVertical(IBinaryBuffer uBuffer, IBinaryBuffer vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterMbEdge(8, uBuffer, uOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
        FilterMbEdge(8, vBuffer, vOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterChromaInnerEdgeVertical(IBinaryBuffer uBuffer, IBinaryBuffer vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(8, uBuffer, uOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
        FilterSubblockEdge(8, vBuffer, vOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterChromaInnerEdgeVertical(byte[] uBuffer, byte[] vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(8, uBuffer, uOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
        FilterSubblockEdge(8, vBuffer, vOffset, stride, 1, edgeLimitValue, interiorLimit, hevThreshold);
    }

    /// <summary>
    /// Runs 16 rows with pixel step 1 and w as the row stride; only the two pixels nearest the edge
    /// can change, because AdjustEdge is called with q true.
    /// </summary>
    public static void SimpleFilterVerticalEdge(IBinaryBuffer dst, int dstPos, int w, int thresh)
    {
        for (int i = 0; i < 16; i++)
        {
            if (ShouldFilterSimple(dst, dstPos + i * w, 1, thresh))
                AdjustEdge(dst, dstPos + i * w, 1, true);
        }
    }

    public static void SimpleFilterVerticalEdge(byte[] dst, int dstPos, int w, int thresh)
    {
        for (int i = 0; i < 16; i++)
        {
            if (ShouldFilterSimple(dst, dstPos + i * w, 1, thresh))
                AdjustEdge(dst, dstPos + i * w, 1, true);
        }
    }

    /// <summary>
    /// Works in two passes over ac, treated as a 4x4 grid in row-major order: first each column i
    /// is combined in place, then each row is combined, rounded and written out.
    /// </summary>
    public static void InverseWalshHadamard(short[][][] dc, short[] ac)
    {
        int i = 0;
        int constPredV, constPredH, verDif, horDif;
        for (; i < 4; i++)
        {
            // Column pass: sums and differences of rows 0/3 and 1/2, stored back so the row pass
            // can read them.
            constPredV = ac[i] + ac[12 + i];
            constPredH = ac[4 + i] + ac[8 + i];
            verDif = ac[4 + i] - ac[8 + i];
            horDif = ac[i] - ac[12 + i];
            ac[i] = (short)(constPredV + constPredH);
            ac[4 + i] = (short)(horDif + verDif);
            ac[8 + i] = (short)(constPredV - constPredH);
            ac[12 + i] = (short)(horDif - verDif);
        }

        i = 0;
        for (; i < 4; i++)
        {
            // The +3 appears in both constPredV and horDif, so each of the four outputs carries
            // exactly one +3 before the shift by 3. Example: ac[0]=8 with all else 0 gives 8 in
            // ac[0], ac[4], ac[8] and ac[12], and then (8+3)>>3 = 1 in all sixteen dc slots.
            constPredV = ac[i * 4] + ac[i * 4 + 3] + 3;
            constPredH = ac[i * 4 + 1] + ac[i * 4 + 2];
            verDif = ac[i * 4 + 1] - ac[i * 4 + 2];
            horDif = ac[i * 4] - ac[i * 4 + 3] + 3;
            // The coefficients are cleared as they are consumed, so ac comes back all zero.
            ac[i * 4] = 0;
            ac[i * 4 + 1] = 0;
            ac[i * 4 + 2] = 0;
            ac[i * 4 + 3] = 0;
            dc[i][0][0] = (short)((constPredV + constPredH) >> 3);
            dc[i][1][0] = (short)((horDif + verDif) >> 3);
            dc[i][2][0] = (short)((constPredV - constPredH) >> 3);
            dc[i][3][0] = (short)((horDif - verDif) >> 3);
        }
    }

    /// <summary>
    /// Shortcut for input where only ac[0] is nonzero: each of the sixteen slots gets
    /// (ac[0]+3)&gt;&gt;3, the same value the full transform yields for such input.
    /// </summary>
    public static void InverseDcOnly(short[][][] dc, short[] ac)
    {
        short value = (short)(((ac[0] + 3) >> 3));
        ac[0] = 0;
        for (int i = 0; i < 4; i++)
        {
            dc[i][0][0] = value;
            dc[i][1][0] = value;
            dc[i][2][0] = value;
            dc[i][3][0] = value;
        }
    }

    /// <summary>
    /// Horizontal-edge variants swap the steps: the 16 positions walk across columns, and each test
    /// reads pixels above and below the row at offset.
    /// </summary>
    public static void FilterMacroblockEdgeHorizontal(IBinaryBuffer buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterMbEdge(16, buffer, offset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterInnerEdgeHorizontal(IBinaryBuffer buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(16, buffer, offset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterInnerEdgeHorizontal(byte[] buffer, int offset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(16, buffer, offset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterChromaMacroblockEdgeHorizontal(IBinaryBuffer uBuffer, IBinaryBuffer vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterMbEdge(8, uBuffer, uOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
        FilterMbEdge(8, vBuffer, vOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterChromaInnerEdgeHorizontal(IBinaryBuffer uBuffer, IBinaryBuffer vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(8, uBuffer, uOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
        FilterSubblockEdge(8, vBuffer, vOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void FilterChromaInnerEdgeHorizontal(byte[] uBuffer, byte[] vBuffer, int uOffset, int vOffset, int stride, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        FilterSubblockEdge(8, uBuffer, uOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
        FilterSubblockEdge(8, vBuffer, vOffset, 1, stride, edgeLimitValue, interiorLimit, hevThreshold);
    }

    public static void SimpleFilterHorizontalEdge(IBinaryBuffer dst, int dstPos, int h, int thresh)
    {
        for (int i = 0; i < 16; i++)
        {
            if (ShouldFilterSimple(dst, dstPos + i, h, thresh))
                AdjustEdge(dst, dstPos + i, h, true);
        }
    }

    public static void SimpleFilterHorizontalEdge(byte[] dst, int dstPos, int h, int thresh)
    {
        for (int i = 0; i < 16; i++)
        {
            if (ShouldFilterSimple(dst, dstPos + i, h, thresh))
                AdjustEdge(dst, dstPos + i, h, true);
        }
    }

    /// <summary>
    /// Reads range at rangeOffset+clip+128 and subtracts 128, so the result always lies in
    /// -128..127; clip must keep that index inside the table.
    /// </summary>
    private static int SignedClamp(int clip, byte[] range, int rangeOffset)
    {
        return range[rangeOffset + clip + 128] - 128;
    }

    /// <summary>
    /// Reads two pixels on each side of the edge (p1, p0 before it, q0, q1 after it), with n as the
    /// pixel step across the edge; q chooses between changing two pixels (true) and four (false).
    /// </summary>
    private static void AdjustEdge(IBinaryBuffer p, int o, int n, bool q)
    {
        int num;
        byte[] bytes;
        byte b = p[o + -2 * n];
        byte value = p[o + -1 * n];
        int value2 = p[o];
        int value3 = p[o + n];
        bytes = CodeTables2.CodeTable01;
        // The base correction is three times the step between the two pixels that touch the edge.
        num = 3 * (value2 - value);
        // Only the two-pixel mode adds the outer difference p1-q1, brought into -128..127 by
        // SignedClamp.
        if (q)
            num += SignedClamp(b - value3, bytes, 1024);

        num = SignedClamp(num, bytes, 1024);
        // num2 is applied to q0 and num3 to p0; their different addends (4 and 3) split rounding
        // between the two sides.
        int num2 = MathHelpers.Max(num + 4, 127) >> 3;
        int num3 = MathHelpers.Max(num + 3, 127) >> 3;
        // Results go back through the table at base 1024, so value+num3 must index inside it.
        p[o - n] = bytes[1024 + value + num3];
        p[o] = bytes[1024 + value2 - num2];
        // In the four-pixel mode the outer pixels move by half of num2, rounded up: for example,
        // num2 of 3 moves p1 and q1 by 2.
        if (!q)
        {
            num = num2 + 1 >> 1;
            p[o - 2 * n] = bytes[1024 + b + num];
            p[o + n] = bytes[1024 + value3 - num];
        }
    }

    /// <summary>
    /// Byte-array twin of the routine above; the two must stay identical so both buffer kinds
    /// filter alike.
    /// </summary>
    private static void AdjustEdge(byte[] p, int o, int n, bool q)
    {
        int num;
        byte[] bytes;
        byte b = p[o + -2 * n];
        byte value = p[o + -1 * n];
        int value2 = p[o];
        int value3 = p[o + n];
        bytes = CodeTables2.CodeTable01;
        num = 3 * (value2 - value);
        if (q)
            num += SignedClamp(b - value3, bytes, 1024);

        num = SignedClamp(num, bytes, 1024);
        int num2 = MathHelpers.Max(num + 4, 127) >> 3;
        int num3 = MathHelpers.Max(num + 3, 127) >> 3;
        p[o - n] = bytes[1024 + value + num3];
        p[o] = bytes[1024 + value2 - num2];
        if (!q)
        {
            num = num2 + 1 >> 1;
            p[o - 2 * n] = bytes[1024 + b + num];
            p[o + n] = bytes[1024 + value3 - num];
        }
    }

    /// <summary>
    /// Changes three pixels on each side of a macroblock edge, with weights falling away from the
    /// edge.
    /// </summary>
    private static void AdjustMacroblockEdge(IBinaryBuffer p, int o, int n)
    {
        byte[] bytes = CodeTables2.CodeTable01;
        byte p2 = p[o + -3 * n];
        byte p1 = p[o + -2 * n];
        byte p0 = p[o + -1 * n];
        int q0 = p[o];
        int q1 = p[o + n];
        int q2 = p[o + 2 * n];
        // The outer difference p1-q1 is clamped first, then three times the edge step is added and
        // the sum clamped again.
        int num = SignedClamp(p1 - q1, bytes, 1024);
        num = SignedClamp(num + 3 * (q0 - p0), bytes, 1024);
        // Each weight is applied as (w*num+63)>>7. Example: num 14 gives 3 for p0/q0, 2 for p1/q1
        // and 1 for p2/q2, added on the p side and subtracted on the q side.
        int num3 = 27 * num + 63 >> 7;
        int num4 = 18 * num + 63 >> 7;
        int num5 = 9 * num + 63 >> 7;
        p[o + -3 * n] = bytes[1024 + p2 + num5];
        p[o + -2 * n] = bytes[1024 + p1 + num4];
        p[o + -1 * n] = bytes[1024 + p0 + num3];
        p[o] = bytes[1024 + q0 - num3];
        p[o + n] = bytes[1024 + q1 - num4];
        p[o + 2 * n] = bytes[1024 + q2 - num5];
    }

    /// <summary>
    /// Reports high variance when either side's step next to the edge, |p1-p0| or |q1-q0|, exceeds
    /// q; the second check runs only if the first fails.
    /// </summary>
    private static bool IsHighEdgeVariance(IBinaryBuffer p, int o, int n, int q)
    {
        byte b = p[o + -2 * n];
        byte value = p[o + -1 * n];
        int num = p[o];
        int num2 = p[o + n];
        if (Math.Abs(b - value) > q)
            return true;

        return Math.Abs(num2 - num) > q;
    }

    private static bool IsHighEdgeVariance(byte[] p, int o, int n, int q)
    {
        byte b = p[o + -2 * n];
        byte value = p[o + -1 * n];
        int num = p[o];
        int num2 = p[o + n];
        if (Math.Abs(b - value) > q)
            return true;

        return Math.Abs(num2 - num) > q;
    }

    /// <summary>
    /// offsets holds the luma, U and V start positions; luma uses stride index 0, and both chroma
    /// planes share stride index 2.
    /// </summary>
    private static void FilterSubblockEdges(FrameBuffer2 frame, bool filterInner, int[] offsets, int lumaLimit, int interiorLimit, int chromaLimit, int hevThreshold)
    {
        int n2 = frame.GetStrides()[0];
        // With filterInner false nothing is filtered; when true, only the vertical inner edges are
        // done: luma columns 4, 8 and 12 and chroma column 4.
        int h2 = frame.GetStrides()[2];
        if (filterInner)
        {
            FilterInnerEdgeVertical(frame.GetPlanes()[0], offsets[0] + 4, n2, lumaLimit, interiorLimit, hevThreshold);
            FilterInnerEdgeVertical(frame.GetPlanes()[0], offsets[0] + 8, n2, lumaLimit, interiorLimit, hevThreshold);
            FilterInnerEdgeVertical(frame.GetPlanes()[0], offsets[0] + 12, n2, lumaLimit, interiorLimit, hevThreshold);
            FilterChromaInnerEdgeVertical(frame.GetPlanes()[1], frame.GetPlanes()[2], offsets[1] + 4, offsets[2] + 4, h2, chromaLimit, interiorLimit, hevThreshold);
        }
    }

    /// <summary>
    /// Macroblock edges choose between two adjusters per position: high variance gets the gentle
    /// two-pixel AdjustEdge, otherwise the six-pixel AdjustMacroblockEdge.
    /// </summary>
    private static void FilterMbEdge(int edgeCount, IBinaryBuffer buffer, int offset, int positionStep, int pixelStep, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        for (int i = 0; i < edgeCount; i++)
        {
            // Each position needs four readable pixels on each side of the edge, because
            // ShouldFilterNormal reads offsets -4n to +3n.
            if (ShouldFilterNormal(buffer, offset + i * positionStep, pixelStep, edgeLimitValue, interiorLimit))
            {
                if (IsHighEdgeVariance(buffer, offset + i * positionStep, pixelStep, hevThreshold))
                    AdjustEdge(buffer, offset + i * positionStep, pixelStep, true);
                else
                    AdjustMacroblockEdge(buffer, offset + i * positionStep, pixelStep);
            }
        }
    }

    /// <summary>
    /// Block edges always use AdjustEdge; the variance result is passed as q, so high variance
    /// touches two pixels and low variance touches four.
    /// </summary>
    private static void FilterSubblockEdge(int edgeCount, IBinaryBuffer buffer, int offset, int positionStep, int pixelStep, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        for (int i = 0; i < edgeCount; i++)
        {
            if (ShouldFilterNormal(buffer, offset + i * positionStep, pixelStep, edgeLimitValue, interiorLimit))
            {
                bool filterSubblockEdges = IsHighEdgeVariance(buffer, offset + i * positionStep, pixelStep, hevThreshold);
                AdjustEdge(buffer, offset + i * positionStep, pixelStep, filterSubblockEdges);
            }
        }
    }

    private static void FilterSubblockEdge(int edgeCount, byte[] buffer, int offset, int positionStep, int pixelStep, int edgeLimitValue, int interiorLimit, int hevThreshold)
    {
        for (int i = 0; i < edgeCount; i++)
        {
            if (ShouldFilterNormal(buffer, offset + i * positionStep, pixelStep, edgeLimitValue, interiorLimit))
            {
                bool filterSubblockEdges = IsHighEdgeVariance(buffer, offset + i * positionStep, pixelStep, hevThreshold);
                AdjustEdge(buffer, offset + i * positionStep, pixelStep, filterSubblockEdges);
            }
        }
    }

    /// <summary>
    /// Passes only if the simple edge test passes with limit q and every one of the six steps
    /// between neighbouring pixels on the same side of the edge is at most r.
    /// </summary>
    private static bool ShouldFilterNormal(IBinaryBuffer p, int o, int n, int q, int r)
    {
        byte b = p[o + -4 * n];
        byte b2 = p[o + -3 * n];
        byte value = p[o + -2 * n];
        byte b3 = p[o + -1 * n];
        int num = p[o];
        int value2 = p[o + n];
        int num2 = p[o + 2 * n];
        int num3 = p[o + 3 * n];
        // The && chain stops at the first failing check, so later differences are skipped once one
        // fails.
        if (ShouldFilterSimple(p, o, n, q) && Math.Abs(b - b2) <= r && Math.Abs(b2 - value) <= r && Math.Abs(value - b3) <= r && Math.Abs(num3 - num2) <= r && Math.Abs(num2 - value2) <= r && Math.Abs(value2 - num) <= r)
            return true;

        return false;
    }

    private static bool ShouldFilterNormal(byte[] p, int o, int n, int q, int r)
    {
        byte b = p[o + -4 * n];
        byte b2 = p[o + -3 * n];
        byte value = p[o + -2 * n];
        byte b3 = p[o + -1 * n];
        int num = p[o];
        int value2 = p[o + n];
        int num2 = p[o + 2 * n];
        int num3 = p[o + 3 * n];
        if (ShouldFilterSimple(p, o, n, q) && Math.Abs(b - b2) <= r && Math.Abs(b2 - value) <= r && Math.Abs(value - b3) <= r && Math.Abs(num3 - num2) <= r && Math.Abs(num2 - value2) <= r && Math.Abs(value2 - num) <= r)
            return true;

        return false;
    }

    /// <summary>
    /// Edge activity is measured as 2*|p0-q0| + |p1-q1|/2 (integer halving) against q.
    /// </summary>
    private static bool ShouldFilterSimple(IBinaryBuffer p, int o, int n, int q)
    {
        byte value = p[o + -2 * n];
        byte value2 = p[o + -1 * n];
        int num = p[o];
        int value3 = p[o + n];
        // Example: p0=100, q0=104, p1=98, q1=108 gives 2*4 + (10>>1) = 13; under a limit of 22 the
        // edge is filtered.
        if (2 * Math.Abs(value2 - num) + (Math.Abs(value - value3) >> 1) <= q)
            return true;

        return false;
    }

    private static bool ShouldFilterSimple(byte[] p, int o, int n, int q)
    {
        byte value = p[o + -2 * n];
        byte value2 = p[o + -1 * n];
        int num = p[o];
        int value3 = p[o + n];
        return 2 * Math.Abs(value2 - num) + (Math.Abs(value - value3) >> 1) <= q;
    }
}
/// <summary>
/// Tracks a state byte, mask byte and counter while collecting raw bytes and UTF-16 text in two
/// memory streams; FlushPending compares the collected bytes against the reference set by
/// SwapReference.
/// </summary>
internal sealed class FrameWriter3
{
    private byte[] flagBytes;

    private readonly MemoryStream dataStream = new MemoryStream();

    private readonly TableBuffer baseReference;

    private TableBuffer nextReference;

    private byte stateByte = 0;

    private byte maskByte = byte.MaxValue;

    private int counter = 0;

    private readonly MemoryStream textStream = new MemoryStream();

    /// <summary>
    /// userIDBytes must be non-empty, because ProcessHeaderBytes reads its first byte; it must hold
    /// at least two bytes when r3 and r4 differ.
    /// </summary>
    internal FrameWriter3(TableBuffer saltedPassword, byte[] userIDBytes, bool r3, bool r4)
    {
        // Only when exactly one of r3 and r4 is true do the first two id bytes replace the
        // defaults of 0 and 255.
        bool num = r3 != r4;
        if (num)
        {
            stateByte = userIDBytes[0];
            maskByte = userIDBytes[1];
        }

        // The id bytes are copied into dataStream here, so FlushPending has data to walk whenever
        // the id was non-empty.
        dataStream.Write(userIDBytes, 0, userIDBytes.Length);
        bool flag = ProcessHeaderBytes(userIDBytes);
        if (flag)
        {
            counter = 10;
        }

        // When the given table is not marked, the static ComputeSeed(0) runs before the table is
        // kept as the base reference.
        bool flag2 = !saltedPassword.IsMarked();
        if (flag2)
        {
            TableBuffer.ComputeSeed(0);
        }

        baseReference = saltedPassword;
    }

    /// <summary>
    /// Rebuilds flagBytes on each call, one entry per id byte.
    /// </summary>
    internal bool ProcessHeaderBytes(byte[] userIDBytes)
    {
        flagBytes = new byte[userIDBytes.Length];
        for (int num = 0; num < userIDBytes.Length; num++)
        {
            // Each flag keeps only bit 7 of its byte, with bit 1 then set.
            flagBytes[num] = (byte)(userIDBytes[num] & 0x80);
            flagBytes[num] = (byte)(flagBytes[num] | 2);
        }

        // The result tests bit 3 of the first flag; when true, the constructor sets counter to 10.
        bool result = (flagBytes[0] & 8) == 8;
        return result;
    }

    /// <summary>
    /// Appends user as UTF-16 bytes (two per code unit for most text) to textStream; a null user
    /// makes GetBytes throw ArgumentNullException.
    /// </summary>
    internal bool TryWriteString(byte[] didUnicode, string user)
    {
        didUnicode = Encoding.Unicode.GetBytes(user);
        textStream.Write(didUnicode, 0, didUnicode.Length);
        UpdateCounters();
        // The length covers every call so far: two calls with "abc" reach 12 bytes and return
        // true, and a third reaches 18 and returns false.
        bool flag = textStream.Length < 16;
        bool result;
        if (flag)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Stores hashInterme for FlushPending and returns the base reference. If FlushPending runs on
    /// a non-empty dataStream before this call, nextReference is still null and throws
    /// NullReferenceException.
    /// </summary>
    internal TableBuffer SwapReference(int[] permissions, TableBuffer hashInterme)
    {
        nextReference = hashInterme;
        TableBuffer result = baseReference;
        return result;
    }

    /// <summary>
    /// A true r3 resets stateByte to 0 before the scan.
    /// </summary>
    internal void FlushPending(bool r3)
    {
        bool flag = r3;
        if (flag)
        {
            stateByte = 0;
        }

        bool flag2 = dataStream.Length > 0;
        if (flag2)
        {
            // Scans from the last byte backwards over half the length plus one. Example: 6 bytes
            // give 4 steps, covering indices 5, 4, 3 and 2; 1 byte gives a single step at index 0.
            int num3 = (int)dataStream.Length / 2 + 1;
            byte[] array = dataStream.ToArray();
            // A shared counter of exactly 255 is reset to 128 before the scan.
            bool flag3 = RuntimeFlags2.GetSharedCounter() == 255;
            if (flag3)
            {
                RuntimeFlags2.SetSharedCounter(128);
            }

            int num = array.Length - 1;
            for (int num2 = 0; num2 < num3; num2++)
            {
                // Each 255 byte met during the scan increments counter.
                bool flag4 = array[num] == 255;
                if (flag4)
                {
                    counter++;
                }

                // Compares each scanned byte with the same index of the next reference's value
                // buffer cast to byte, so that buffer must reach the last index of dataStream.
                bool flag5 = array[num] != (byte)nextReference.GetValueBuffer()[num];
                if (flag5)
                {
                    RuntimeFlags2.SetThreadDepth(128);
                }

                num--;
            }
        }
    }

    /// <summary>
    /// Reads through a checker built over this writer; maskByte changes only when at least ten
    /// values come back, and then takes the tenth value truncated to a byte.
    /// </summary>
    internal void ApplyHeader(string ownerPass, bool r8)
    {
        ByteSequenceChecker num = new ByteSequenceChecker(this);
        int[] array = num.ReadChecked(5u, 5u);
        bool flag = array.Length >= 10;
        if (flag)
        {
            maskByte = (byte)array[9];
        }
    }

    /// <summary>
    /// counter grows by 5 on each call until it hits exactly 10 and then stays; from 0 it goes 5,
    /// 10, 10. A value that passes 10 without landing on it keeps growing.
    /// </summary>
    private void UpdateCounters()
    {
        bool flag = counter != 10;
        if (flag)
        {
            counter += 5;
        }

        // The byte decrement is unchecked by default, so 0 wraps to 255.
        stateByte--;
    }

    internal MemoryStream GetDataStream()
    {
        MemoryStream result = dataStream;
        return result;
    }

    internal byte GetStateByte()
    {
        byte result = stateByte;
        return result;
    }

    internal byte GetMaskByte()
    {
        byte result = maskByte;
        return result;
    }

    internal MemoryStream GetTextStream()
    {
        MemoryStream result = textStream;
        return result;
    }

    internal TableBuffer GetBaseReference()
    {
        TableBuffer result = baseReference;
        return result;
    }

    internal TableBuffer GetNextReference()
    {
        TableBuffer result = nextReference;
        return result;
    }
}

/// <summary>
/// Both strings are decoded once, during type initialization, from numeric ids by StringDecoder2.
/// </summary>
internal static class MessageKeys
{
    public static string PrimaryText = StringDecoder2.GetString(1580695621);

    public static string SecondaryText = StringDecoder2.GetString(1580695641);
}
/// <summary>
/// Adapts a System.Diagnostics.Metrics Counter&lt;T&gt; to the MetricWriter contract; every write
/// forwards to Counter&lt;T&gt;.Add.
/// </summary>
internal sealed class CounterInstrument<T> : MetricWriter<T> where T : struct
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Counter<T> counter;

    public CounterInstrument(Counter<T> counter)
    {
        this.counter = counter;
    }

    [SpecialName]
    public override string GetName()
    {
        return counter.Name;
    }

    [SpecialName]
    public override string GetTitle()
    {
        return counter.Description;
    }

    [SpecialName]
    public override string __nceacaa2f368100ebaeff8301()
    {
        return counter.Description;
    }

    /// <summary>
    /// Enabled is true while at least one listener is subscribed to the counter; when none is, Add
    /// records nothing.
    /// </summary>
    [SpecialName]
    public override bool IsReady()
    {
        return counter.Enabled;
    }

    /// <summary>
    /// Add with no tags, with one tag, or with a tag array is chosen to match each overload.
    /// </summary>
    public override void Write(T value)
    {
        counter.Add(value);
    }

    public override void WriteWithPair(T value, KeyValuePair<string, object> tag)
    {
        counter.Add(value, tag);
    }

    public override void WriteWithPairs(T value, params KeyValuePair<string, object>[] tags)
    {
        counter.Add(value, tags);
    }
}
/// <summary>
/// Validates its constructor arguments before storing them as named child entries, and rebuilds
/// cached values lazily from those entries when a field is null.
/// </summary>
internal sealed class Operation2 : ImageObjectBase
{
    private INumericValue output;

    private INumericValue input;

    private IMutableNodeList dimensions;

    private IDoubleSeries[] operands;

    private INumericValue parameter;

    /// <summary>
    /// Runs the full base validation first, then the operand checks.
    /// </summary>
    internal Operation2(DocumentContext context, IImageProcessor processor, IDataSource2 source, INumericValue inputValue, INumericValue outputValue, INumericValue parameterValue, IMutableNodeList dimensionList, IDoubleSeries[] operandList, byte[] data)
        : this(context, processor, source, inputValue, outputValue, parameterValue, dimensionList, data)
    {
        if (operandList == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161166));
        }

        operands = operandList;
        // A single operand needs only DimensionCount 1 and is stored directly as the child, not
        // wrapped in an array.
        if (operands.Length == 1)
        {
            if (operands[0] == null || operands[0].DimensionCount() != 1)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581160690));
            }

            SetChild(StringDecoder2.GetString(1580461394), (IStreamObject)operands[0]);
            return;
        }

        // Zero or several operands go into a new array object; each must have both DimensionCount
        // and UpperBoundCount of 1, and an empty input yields an empty array.
        IMutableNodeList list = PdfObjectFactory.CreateArray(context);
        for (int i = 0; i < operands.Length; i++)
        {
            if (operands[i] == null || operands[i].DimensionCount() != 1 || operands[i].UpperBoundCount() != 1)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581160690));
            }

            list.Add((IStreamObject)operands[i]);
        }

        SetChild(StringDecoder2.GetString(1580461394), (IStreamObject)list);
    }

    /// <summary>
    /// All five value arguments must be non-null, and each null throws ArgumentNullException before
    /// any field is set.
    /// </summary>
    internal Operation2(DocumentContext context, IImageProcessor processor, IDataSource2 source, INumericValue inputValue, INumericValue outputValue, INumericValue parameterValue, IMutableNodeList dimensionList, byte[] data)
        : base(context, processor, source)
    {
        if (inputValue == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161155));
        }

        if (outputValue == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161172));
        }

        if (parameterValue == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161193));
        }

        if (dimensionList == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161186));
        }

        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161207));
        }

        // Input must be 1, 2, 4, 8, 12 or 16.
        int num = inputValue.IntValue();
        if (num != 1)
        {
            switch (num)
            {
                case 2:
                case 4:
                case 8:
                case 12:
                case 16:
                    break;
                default:
                    throw new ArgumentException(StringDecoder2.GetString(1581161280));
            }
        }

        // Output accepts the same six values; any other output throws, since the input value was
        // already limited to those six and never reaches 24 or 32.
        int num2 = outputValue.IntValue();
        if (num2 != 1)
        {
            switch (num2)
            {
                case 2:
                case 4:
                case 8:
                case 12:
                case 16:
                    break;
                default:
                    switch (num)
                    {
                        case 24:
                        case 32:
                            break;
                        default:
                            throw new ArgumentException(StringDecoder2.GetString(1581161320));
                    }

                    break;
            }
        }

        // The parameter value must be at least 2.
        if (parameterValue.IntValue() < 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581161096));
        }

        output = outputValue;
        input = inputValue;
        parameter = parameterValue;
        dimensions = dimensionList;
        // The first child entry always holds the number 5; the four validated values follow under
        // their own keys.
        SetChild(StringDecoder2.GetString(1580231911), (IStreamObject)PdfObjectFactory.CreateNumber(5));
        SetChild(StringDecoder2.GetString(1581161219), (IStreamObject)inputValue);
        SetChild(StringDecoder2.GetString(1580231550), (IStreamObject)outputValue);
        SetChild(StringDecoder2.GetString(1581161111), (IStreamObject)parameterValue);
        SetChild(StringDecoder2.GetString(1580232604), (IStreamObject)dimensionList);
        // The filter and the codec are both built for kind 2; the codec transforms data before the
        // result is handed to the source together with the filter.
        IStreamFilter2 filter = ResultFactory3.CreateByKind((ObjectKind3)2);
        ByteCodec2 codec = ObjectFactory8.Create((ObjectKind3)2);
        Source().__nf3c2f16d2017e273fd2cbc9a(filter, this, new MemoryStream(codec.__n05e90b80aeaa85553735c909(data)));
    }

    /// <summary>
    /// The cached field wins; otherwise the child entry is read and cached. An entry that yields
    /// null throws InvalidOperationException, and so does each getter below.
    /// </summary>
    public INumericValue GetInput()
    {
        if (input == null)
        {
            input = GetChild(StringDecoder2.GetString(1581161219)).GetSm();
            if (input == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161269));
            }
        }

        return input;
    }

    public INumericValue GetOutput()
    {
        if (output == null)
        {
            output = GetChild(StringDecoder2.GetString(1580231550)).GetSm();
            if (output == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161424));
            }
        }

        return output;
    }

    public INumericValue GetParameter()
    {
        if (parameter == null)
        {
            parameter = GetChild(StringDecoder2.GetString(1581161111)).GetSm();
            if (parameter == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161122));
            }
        }

        return parameter;
    }

    public IMutableNodeList GetDimensions()
    {
        if (dimensions == null)
        {
            dimensions = GetChild(StringDecoder2.GetString(1580232604)).GetSdl();
            if (dimensions == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161389));
            }
        }

        return dimensions;
    }

    /// <summary>
    /// An operand array that is already cached is returned unchanged; otherwise it is parsed from
    /// the child entry, which may be an array or a single series, each checked as in the
    /// constructor.
    /// </summary>
    public IDoubleSeries[] GetOperands()
    {
        if (operands == null && ContainsKey(StringDecoder2.GetString(1580461394)))
        {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580461394));
            if (entry == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161399));
            }

            if (entry.HasSdl())
            {
                IMutableNodeList list = entry.GetSdl();
                operands = new IDoubleSeries[list.GetCount()];
                for (int i = 0; i < list.GetCount(); i++)
                {
                    operands[i] = PdfObjectFactory.doef(list[i].GetWav());
                    if (operands[i].DimensionCount() != 1 || operands[i].UpperBoundCount() != 1)
                    {
                        throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
                    }
                }
            }
            else if (entry.HasWav())
            {
                operands = new IDoubleSeries[1];
                operands[0] = PdfObjectFactory.doef(entry.GetWav());
                if (operands[0].DimensionCount() != 1)
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
                }
            }
            else
            {
                throw new NotSupportedException(StringDecoder2.GetString(1581161059));
            }
        }
        else if (!ContainsKey(StringDecoder2.GetString(1580461394)))
        {
            // With no such entry the result is an empty array, cached so later calls return the
            // same instance.
            operands = new IDoubleSeries[0];
        }

        return operands;
    }
}
/// <summary>
/// Exposes the renderer's alternate data as doubles, built on first request and cached.
/// </summary>
internal sealed class DoubleSeriesAdapter : IDoubleArrayProvider, IImageDecoder
{
    private IPdfPageRenderer renderer;

    private double[] values;

    public DoubleSeriesAdapter(IPdfPageRenderer renderer)
    {
        this.renderer = renderer;
    }

    [SpecialName]
    public IPdfPageRenderer GetMatrix()
    {
        return renderer;
    }

    /// <summary>
    /// When the alternate data is null, the result is null and the build is tried again on the next
    /// call.
    /// </summary>
    [SpecialName]
    public double[] GetValues()
    {
        if (values == null && renderer.AlternateData() != null)
        {
            values = new double[renderer.AlternateData().GetCount()];
            for (int i = 0; i < renderer.AlternateData().GetCount(); i++)
            {
                IStreamObject obj = renderer.AlternateData()[i];
                // Elements that are not NumericValue4 leave their slot at 0.0.
                if (obj is NumericValue4)
                {
                    values[i] = obj.GetSm().DoubleValue();
                }
            }
        }

        return values;
    }
}

internal sealed partial class SymbolReference : FillStyle4
{
    /// <summary>
    /// Picks the table reader when the context value is nonzero and the classic reader otherwise,
    /// then wraps that reader's result.
    /// </summary>
    public static SymbolReference Create(ReaderStream eventOpType)
    {
        if ((int)eventOpType.GetContext().clig() != 0)
        {
            return new SymbolReference(eventOpType.CreateTableReader().fhsc());
        }

        return new SymbolReference(eventOpType.CreateClassicReader().bhja());
    }
}
/// <summary>
/// Handles one step of the template parser when a slash may begin a two-character token.
/// </summary>
internal sealed class SlashTokenHandler : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        // On a match it switches to state etrn and advances the cursor, consuming the character.
        if (cursor.CurrentCodePoint() == '/' && cursor.Matches('/'))
        {
            parser.SetCurrentState(CommandBase4.etrn);
            cursor.Advance();
            return;
        }

        // Otherwise it sends a decoded string to the parser, switches to state etrk and steps the
        // cursor back, so this handler does not consume the current position.
        parser.Send(StringDecoder2.GetString(1580254441));
        parser.SetCurrentState(CommandBase4.etrk);
        cursor.Retreat();
    }
}
