/*
 * Converts packed 32-bit ARGB pixels into a planar frame buffer with a full-size luma plane,
 * quarter-size chroma planes (one sample per 2x2 block) and an optional alpha plane, and also
 * builds System.Drawing brushes from fill descriptions. EncodeImage walks the source two rows at a
 * time. It writes luma for each row, copies alpha when the image has any translucency, and then
 * picks a plain or alpha-weighted chroma averager for the pair. The averagers add samples through
 * the static toLinear/fromLinear tables, which the static constructor fills before any conversion
 * runs. A small value struct with field-wise equality, a compressing write-only stream and a
 * settings class with get/set pairs sit alongside.
 */
using System;

/// <summary>
/// Bundles paint, text, value arrays, a stroke and four style sets into one value. Equals and
/// GetHashCode use the same fields, so snapshots that compare equal also hash equal.
/// </summary>
internal struct StyleSnapshot3 : IEquatable<StyleSnapshot3>
{
    public PaintValue Foreground;
    public PaintValue Background;
    public string[,] Texts;
    public CssValue[] FirstValues;
    public CssValue[] SecondValues;
    public StrokeStyle Stroke;
    public StyleSet FirstStyle;
    public StyleSet SecondStyle;
    public StyleSet ThirdStyle;
    public StyleSet FourthStyle;

    /// <summary>
    /// Copies every field one by one. The three array fields copy references only, so the copy and
    /// the source share the same array instances.
    /// </summary>
    public StyleSnapshot3(StyleSnapshot3 other)
    {
        this.Background = other.Background;
        this.Foreground = other.Foreground;
        this.Texts = other.Texts;
        this.SecondValues = other.SecondValues;
        this.FirstValues = other.FirstValues;
        this.Stroke = other.Stroke;
        this.FirstStyle = other.FirstStyle;
        this.SecondStyle = other.SecondStyle;
        this.ThirdStyle = other.ThirdStyle;
        this.FourthStyle = other.FourthStyle;
    }

    /// <summary>
    /// Each field is compared with ==. For the array fields this is reference comparison, so two
    /// snapshots holding separate arrays with identical contents are not equal.
    /// </summary>
    public bool Equals(StyleSnapshot3 other)
    {
        return this.Foreground == other.Foreground && this.Background == other.Background && this.Texts == other.Texts && this.FirstValues == other.FirstValues && this.SecondValues == other.SecondValues && this.Stroke == other.Stroke && this.FirstStyle == other.FirstStyle && this.SecondStyle == other.SecondStyle && this.ThirdStyle == other.ThirdStyle && this.FourthStyle == other.FourthStyle;
    }

    /// <summary>
    /// Folds the fields together with the usual multiply-by-397-then-XOR pattern. Texts is mixed in
    /// only when it is non-null, so a null Texts leaves the hash of the other nine fields
    /// unchanged.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = this.Foreground.GetHashCode();
        hash = hash * 397 ^ this.Background.GetHashCode();
        hash = hash * 397 ^ this.SecondValues.GetHashCode();
        hash = hash * 397 ^ this.FirstValues.GetHashCode();
        hash = hash * 397 ^ this.Stroke.GetHashCode();
        hash = hash * 397 ^ this.FirstStyle.GetHashCode();
        hash = hash * 397 ^ this.SecondStyle.GetHashCode();
        hash = hash * 397 ^ this.ThirdStyle.GetHashCode();
        hash = hash * 397 ^ this.FourthStyle.GetHashCode();
        if (this.Texts != null)
        {
            hash = hash * 397 ^ this.Texts.GetHashCode();
        }
        return hash;
    }
}

internal static class ImageCodec2
{
    /// <summary>
    /// Maps an 8-bit channel value to a 0..4095 value on a power-0.8 curve.
    /// </summary>
    private static readonly short[] toLinear;
    /// <summary>
    /// Holds 33 anchor points mapping a 0..16380 four-sample sum back to 0..255 on the inverse
    /// power-1.25 curve. Interpolate blends between neighbouring anchors.
    /// </summary>
    private static readonly int[] fromLinear;

    /// <summary>
    /// Both tables must exist before any pixel is converted, and the static constructor guarantees
    /// this on first use of the class.
    /// </summary>
    static ImageCodec2()
    {
        toLinear = new short[256];
        fromLinear = new int[33];

        InitTables();
    }

    /// <summary>
    /// Expects argb to hold width*height pixels row after row, with no padding and alpha in the top
    /// byte. Row n+1 of a pair is read at rowIdx1 + width, and the chroma converters read the lower
    /// row at offset + frame width. A non-positive hsCoefficient disables dithering, and the
    /// converters then round with a fixed half-step.
    /// </summary>
    public static FrameBuffer2 EncodeImage(IIndexedValues argb, int width, int height, float hsCoefficient)
    {
        // A single scan of every pixel decides whether the alpha plane is written at all.
        bool isTransparent = HasTransparency(argb);
        FrameBuffer2 result = new FrameBuffer2();
        result.Configure(width, height, PlaneFlags.Subsampling_420);

        result.SetHasTransparency(isTransparent);

        DitherState colorSubSampler = null;
        if (hsCoefficient > 0)
        {
            colorSubSampler = new DitherState(hsCoefficient);
        }

        int yOffset = 0;
        int uOffset = 0;
        int vOffset = 0;
        int aOffset = 0;

        bool isAlpha;
        // Counts full row pairs: height 5 gives 2 pairs (rows 0-1 and 2-3), and row 4 is handled
        // by the odd-row branch below.
        int height2 = height >> 1;

        int idx, i;

        for (i = 0; i < height2; i++)
        {
            // Starts true only for translucent images. It stays true when ExtractAlpha finds some
            // pixel below 255 in this pair, which then selects the alpha-weighted chroma path.
            bool isAlphaRow = isTransparent;
            int rowIdx1 = 2 * i * width;
            int rowIdx2 = rowIdx1 + width;

            ConvertRowToY(argb, rowIdx1, yOffset, colorSubSampler, result);
            ConvertRowToY(argb, rowIdx2, yOffset + result.GetStrides()[0], colorSubSampler, result);

            // Luma advances by two strides per pair, while U and V advance by one stride because
            // each chroma row covers two source rows.
            yOffset += 2 * result.GetStrides()[0];

            if (isTransparent)
            {
                // ExtractAlpha copies both rows into plane 3 and reports whether all of them were
                // fully opaque. The negation turns that into "this pair needs alpha weighting".
                isAlphaRow &= !ExtractAlpha(argb, rowIdx1, width, width, 2, aOffset, result);
                aOffset += 2 * result.GetStrides()[3];
            }

            if (isAlphaRow)
            {
                ConvertRowToUvWithAlpha(argb, rowIdx1, uOffset, vOffset, colorSubSampler, result);
            }
            else
            {
                ConvertRowToUv(argb, rowIdx1, uOffset, vOffset, colorSubSampler, result);
            }

            uOffset += result.GetStrides()[1];
            vOffset += result.GetStrides()[2];
        }

        // After the loop i equals height2, so idx points at the unpaired last row. Its chroma is
        // computed alone, and the converters substitute zero bytes for the missing row below.
        if ((height & 1) != 0)
        {
            idx = 2 * i * width;
            // Scans from the last row to the end of the buffer, which here is exactly that row's
            // pixels.
            isAlpha = HasTransparency(argb, idx);
            ConvertRowToY(argb, idx, yOffset, colorSubSampler, result);

            if (isTransparent)
            {
                // A row stride of 0 and a height of 1 make ExtractAlpha copy just this one row.
                isAlpha &= !ExtractAlpha(argb, idx, 0, width, 1, aOffset, result);
            }

            if (isAlpha)
            {
                ConvertRowToUvWithAlpha(argb, idx, uOffset, vOffset, colorSubSampler, result);
            }
            else
            {
                ConvertRowToUv(argb, idx, uOffset, vOffset, colorSubSampler, result);
            }
        }

        return result;
    }

    private static bool HasTransparency(IIndexedValues argb)
    {
        return HasTransparency(argb, 0);
    }

    /// <summary>
    /// Returns true on the first pixel from offset onward whose top byte is below 255. It returns
    /// false for an empty range.
    /// </summary>
    private static bool HasTransparency(IIndexedValues argb, int offset)
    {
        for (int i = offset; i < argb.GetLength(); i++)
        {
            if ((byte)(argb[i] >> 24) < 255)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Produces one U and one V sample per 2x2 block by summing the four pixels through the power
    /// curve. WriteInt32BigEndian places alpha in byte 0 and the colour channels in bytes 1 to 3.
    /// The average is kept at four times the 8-bit scale (four white pixels give 1020), and
    /// ClipUv's shift of 18 instead of 16 removes that factor.
    /// </summary>
    private static void ConvertRowToUv(IIndexedValues argb, int index, int uOffset, int vOffset, DitherState colorSubSampler, FrameBuffer2 yuv)
    {
        byte[] pixelBytes2 = new byte[4],
               pixelBytes4 = new byte[4],
               pixelBytes1 = new byte[4],
               pixelBytes3 = new byte[4];
        int i, offset;

        var length = yuv.GetWidth();
        int length2 = length >> 1;

        byte[] dataU, dataV;
        int[] iargb;

        var tmpU = yuv.GetPlanes()[1];
        var tmpV = yuv.GetPlanes()[2];
        dataU = StreamHelper.GetBytes(ref tmpU);
        dataV = StreamHelper.GetBytes(ref tmpV);
        iargb = StreamHelper.GetInt32Array(ref argb);

        // When the planes and the pixel source all yield plain arrays, this branch indexes them
        // directly. Otherwise the else branch computes the same values through the buffer and
        // IIndexedValues indexers.
        if (dataU != null && dataV != null && iargb != null)
        {
            for (i = 0; i < length2; i++)
            {
                offset = index + i * 2;
                ByteConversions.WriteInt32BigEndian(pixelBytes1, iargb[offset]);
                ByteConversions.WriteInt32BigEndian(pixelBytes3, iargb[offset + 1]);

                // The lower row lies one frame width further on. If it falls past the end of the
                // pixels, as it does on an odd last row, zeroed byte arrays stand in for the two
                // lower pixels.
                if (offset + length < iargb.Length)
                {
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, iargb[offset + length]);
                    ByteConversions.WriteInt32BigEndian(pixelBytes4, iargb[offset + length + 1]);
                }
                else
                {
                    pixelBytes2 = new byte[4];
                    pixelBytes4 = new byte[4];
                }

                int r = SumFourToGamma(pixelBytes1[1], pixelBytes3[1], pixelBytes2[1], pixelBytes4[1]);
                int g = SumFourToGamma(pixelBytes1[2], pixelBytes3[2], pixelBytes2[2], pixelBytes4[2]);
                int b = SumFourToGamma(pixelBytes1[3], pixelBytes3[3], pixelBytes2[3], pixelBytes4[3]);

                dataU[uOffset + i] = (byte)(RgbToU(r, g, b, colorSubSampler));
                dataV[vOffset + i] = (byte)(RgbToV(r, g, b, colorSubSampler));
            }

            // An odd width leaves one last column. Its chroma comes from that pixel and the one
            // directly below it, added through SumTwoToGamma.
            if ((length & 1) != 0)
            {
                offset = index + i * 2;
                pixelBytes2 = new byte[4];
                ByteConversions.WriteInt32BigEndian(pixelBytes1, iargb[offset]);
                if (offset + length < iargb.Length)
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, iargb[offset + length]);
                byte red = (byte)(SumTwoToGamma(pixelBytes1[1], pixelBytes2[1]));
                byte grn = (byte)(SumTwoToGamma(pixelBytes1[2], pixelBytes2[2]));
                byte blu = (byte)(SumTwoToGamma(pixelBytes1[3], pixelBytes2[3]));
                dataU[uOffset + i] = (byte)(RgbToU(red, grn, blu, colorSubSampler));
                dataV[vOffset + i] = (byte)(RgbToV(red, grn, blu, colorSubSampler));
            }
        }
        else
        {
            for (i = 0; i < length2; i++)
            {
                offset = index + i * 2;
                ByteConversions.WriteInt32BigEndian(pixelBytes1, argb[offset]);
                ByteConversions.WriteInt32BigEndian(pixelBytes3, argb[offset + 1]);

                if (offset + length < argb.GetLength())
                {
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, argb[offset + length]);
                    ByteConversions.WriteInt32BigEndian(pixelBytes4, argb[offset + length + 1]);
                }
                else
                {
                    pixelBytes2 = new byte[4];
                    pixelBytes4 = new byte[4];
                }

                int r = SumFourToGamma(pixelBytes1[1], pixelBytes3[1], pixelBytes2[1], pixelBytes4[1]);
                int g = SumFourToGamma(pixelBytes1[2], pixelBytes3[2], pixelBytes2[2], pixelBytes4[2]);
                int b = SumFourToGamma(pixelBytes1[3], pixelBytes3[3], pixelBytes2[3], pixelBytes4[3]);

                tmpU[uOffset + i] = (byte)(RgbToU(r, g, b, colorSubSampler));
                tmpV[vOffset + i] = (byte)(RgbToV(r, g, b, colorSubSampler));
            }

            if ((length & 1) != 0)
            {
                offset = index + i * 2;
                pixelBytes2 = new byte[4];
                ByteConversions.WriteInt32BigEndian(pixelBytes1, argb[offset]);
                if (offset + length < argb.GetLength())
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, argb[offset + length]);
                byte red = (byte)(SumTwoToGamma(pixelBytes1[1], pixelBytes2[1]));
                byte grn = (byte)(SumTwoToGamma(pixelBytes1[2], pixelBytes2[2]));
                byte blu = (byte)(SumTwoToGamma(pixelBytes1[3], pixelBytes2[3]));
                tmpU[uOffset + i] = (byte)(RgbToU(red, grn, blu, colorSubSampler));
                tmpV[vOffset + i] = (byte)(RgbToV(red, grn, blu, colorSubSampler));
            }
        }
    }

    /// <summary>
    /// Works like ConvertRowToUv, except that blocks mixing opaque and translucent pixels weight
    /// each colour by its alpha. A fully transparent pixel therefore adds nothing to the block
    /// colour.
    /// </summary>
    private static void ConvertRowToUvWithAlpha(IIndexedValues argb, int index, int uOffset, int vOffset, DitherState colorSubSampler, FrameBuffer2 yuv)
    {
        var pixelBytes2 = new byte[4];
        var pixelBytes4 = new byte[4];
        var pixelBytes1 = new byte[4];
        var pixelBytes3 = new byte[4];
        int i, offset;
        int g, b;
        var length = yuv.GetWidth();
        int length2 = length >> 1;

        var tmpU = yuv.GetPlanes()[1];
        var tmpV = yuv.GetPlanes()[2];
        var dataU = StreamHelper.GetBytes(ref tmpU);
        var dataV = StreamHelper.GetBytes(ref tmpV);
        int[] iargb = StreamHelper.GetInt32Array(ref argb);

        if (dataU != null && dataV != null && iargb != null)
        {
            for (i = 0; i < length2; i++)
            {
                offset = index + i * 2;
                ByteConversions.WriteInt32BigEndian(pixelBytes1, iargb[offset]);
                ByteConversions.WriteInt32BigEndian(pixelBytes3, iargb[offset + 1]);

                if (offset + length < iargb.Length)
                {
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, iargb[offset + length]);
                    ByteConversions.WriteInt32BigEndian(pixelBytes4, iargb[offset + length + 1]);
                }
                else
                {
                    pixelBytes2 = new byte[4];
                    pixelBytes4 = new byte[4];
                }

                // g is briefly reused to hold the alpha total. 1020 means all four pixels are
                // opaque and 0 means all four are fully transparent. In both cases a plain average
                // is used, which also avoids dividing by a zero alpha total.
                g = SumFourAlpha((byte)pixelBytes1[0], pixelBytes2[0], pixelBytes3[0], pixelBytes4[0]);
                int r;

                if (g == 1020 || g == 0)
                {
                    r = SumFourToGamma((byte)pixelBytes1[1], (byte)pixelBytes3[1], (byte)pixelBytes2[1], (byte)pixelBytes4[1]);
                    g = SumFourToGamma((byte)pixelBytes1[2], (byte)pixelBytes3[2], (byte)pixelBytes2[2], (byte)pixelBytes4[2]);
                    b = SumFourToGamma((byte)pixelBytes1[3], (byte)pixelBytes3[3], (byte)pixelBytes2[3], (byte)pixelBytes4[3]);
                }
                else
                {
                    // Mixed alphas, for example 255, 255, 0, 0 (a total of 510), take the weighted
                    // path. Here only the two opaque pixels shape the colour.
                    r = AlphaWeightedToGamma(pixelBytes1[1], pixelBytes3[1], pixelBytes2[1], pixelBytes4[1], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                    g = AlphaWeightedToGamma(pixelBytes1[2], pixelBytes3[2], pixelBytes2[2], pixelBytes4[2], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                    b = AlphaWeightedToGamma(pixelBytes1[3], pixelBytes3[3], pixelBytes2[3], pixelBytes4[3], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                }

                dataU[uOffset + i] = (byte)(RgbToU(r, g, b, colorSubSampler));
                dataV[vOffset + i] = (byte)(RgbToV(r, g, b, colorSubSampler));
            }
        }
        else
        {
            for (i = 0; i < length2; i++)
            {
                offset = index + i * 2;
                ByteConversions.WriteInt32BigEndian(pixelBytes1, argb[offset]);
                ByteConversions.WriteInt32BigEndian(pixelBytes3, argb[offset + 1]);

                if (offset + length < argb.GetLength())
                {
                    ByteConversions.WriteInt32BigEndian(pixelBytes2, argb[offset + length]);
                    ByteConversions.WriteInt32BigEndian(pixelBytes4, argb[offset + length + 1]);
                }
                else
                {
                    pixelBytes2 = new byte[4];
                    pixelBytes4 = new byte[4];
                }

                g = SumFourAlpha((byte)pixelBytes1[0], pixelBytes2[0], pixelBytes3[0], pixelBytes4[0]);
                int r;

                if (g == 1020 || g == 0)
                {
                    r = SumFourToGamma((byte)pixelBytes1[1], (byte)pixelBytes3[1], (byte)pixelBytes2[1], (byte)pixelBytes4[1]);
                    g = SumFourToGamma((byte)pixelBytes1[2], (byte)pixelBytes3[2], (byte)pixelBytes2[2], (byte)pixelBytes4[2]);
                    b = SumFourToGamma((byte)pixelBytes1[3], (byte)pixelBytes3[3], (byte)pixelBytes2[3], (byte)pixelBytes4[3]);
                }
                else
                {
                    r = AlphaWeightedToGamma(pixelBytes1[1], pixelBytes3[1], pixelBytes2[1], pixelBytes4[1], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                    g = AlphaWeightedToGamma(pixelBytes1[2], pixelBytes3[2], pixelBytes2[2], pixelBytes4[2], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                    b = AlphaWeightedToGamma(pixelBytes1[3], pixelBytes3[3], pixelBytes2[3], pixelBytes4[3], pixelBytes1[0], pixelBytes3[0], pixelBytes2[0], pixelBytes4[0], 4);
                }

                tmpU[uOffset + i] = (byte)(RgbToU(r, g, b, colorSubSampler));
                tmpV[vOffset + i] = (byte)(RgbToV(r, g, b, colorSubSampler));
            }
        }

        // The unpaired last column is handled after either branch, always through the indexers. i
        // still equals length2 from whichever loop ran.
        if ((length & 1) != 0)
        {
            offset = index + i * 2;
            pixelBytes2 = new byte[4];
            ByteConversions.WriteInt32BigEndian(pixelBytes1, argb[offset]);
            if (offset + length < argb.GetLength())
                ByteConversions.WriteInt32BigEndian(pixelBytes2, argb[offset + length]);
            // Doubling the two-pixel alpha total puts it on the same 0..1020 scale as the
            // four-pixel case. Two opaque pixels give 1020.
            long alphaSum = 4294967295L & 2L * SumTwo((byte)pixelBytes1[0], (byte)pixelBytes2[0]);
            int r;

            if (alphaSum == 1020 || alphaSum == 0)
            {
                r = (byte)(SumTwoToGamma(pixelBytes1[1], pixelBytes2[1]));
                g = (byte)(SumTwoToGamma(pixelBytes1[2], pixelBytes2[2]));
                b = (byte)(SumTwoToGamma(pixelBytes1[3], pixelBytes2[3]));
            }
            else
            {
                // Each of the two pixels is passed twice so that the four-sample weighting formula
                // can serve a two-pixel column.
                r = AlphaWeightedToGamma(pixelBytes1[1], pixelBytes1[1], pixelBytes2[1], pixelBytes2[1], pixelBytes1[0], pixelBytes1[0], pixelBytes2[0], pixelBytes2[0], 0);
                g = AlphaWeightedToGamma(pixelBytes1[2], pixelBytes1[2], pixelBytes2[2], pixelBytes2[2], pixelBytes1[0], pixelBytes1[0], pixelBytes2[0], pixelBytes2[0], 0);
                b = AlphaWeightedToGamma(pixelBytes1[3], pixelBytes1[3], pixelBytes2[3], pixelBytes2[3], pixelBytes1[0], pixelBytes1[0], pixelBytes2[0], pixelBytes2[0], 0);
            }

            tmpU[uOffset + i] = (byte)(RgbToU(r, g, b, colorSubSampler));
            tmpV[vOffset + i] = (byte)(RgbToV(r, g, b, colorSubSampler));
        }
    }

    /// <summary>
    /// Writes one luma byte per pixel for a single row of frame width, starting at yOffest in plane
    /// 0. Unlike chroma, luma takes each pixel's own colour with no power curve and no alpha
    /// weighting.
    /// </summary>
    private static void ConvertRowToY(IIndexedValues argb, int offset, int yOffest, DitherState colorSubSampler, FrameBuffer2 yuv)
    {
        var pixelBytes = new byte[4];
        int i, j;
        IBinaryBuffer tmp2 = yuv.GetPlanes()[0];

        int[] iargb = StreamHelper.GetInt32Array(ref argb);
        byte[] dataY = StreamHelper.GetBytes(ref tmp2);

        if (iargb != null && dataY != null)
        {
            for (i = 0; i < yuv.GetWidth(); i++)
            {
                ByteConversions.WriteInt32BigEndian(pixelBytes, iargb[offset + i]);
                dataY[yOffest + i] = RgbToY(pixelBytes[1], pixelBytes[2], pixelBytes[3], colorSubSampler);
            }
        }
        else
        {
            for (j = 0; j < yuv.GetWidth(); j++)
            {
                ByteConversions.WriteInt32BigEndian(pixelBytes, argb[offset + j]);
                tmp2[yOffest + j] = RgbToY(pixelBytes[1], pixelBytes[2], pixelBytes[3], colorSubSampler);
            }
        }
    }

    /// <summary>
    /// Divides the alpha-weighted colour total by the alpha total colorP. It does this with a
    /// multiply by the table entry for that total and a right shift of 17, instead of an integer
    /// division.
    /// </summary>
    private static int DivideByAlpha(int colorA, int colorP)
    {
        return (colorA * CodeTables2.CodeTable65[colorP]) >> 17;
    }

    /// <summary>
    /// Copies the top byte of each pixel into plane 3 for height rows. It steps the source by
    /// argbRowstride and the plane by its own stride. All alpha bytes are ANDed together, and the
    /// result stays 255 only if every one of them was 255.
    /// </summary>
    private static bool ExtractAlpha(IIndexedValues argb, int offset, int argbRowstride, int width, int height, int aOffset, FrameBuffer2 yuv)
    {
        int isAlpha = 255;

        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                byte pixelAlpha = (byte)(argb[offset + j] >> 24);
                yuv.GetPlanes()[3][aOffset + j] = pixelAlpha;
                isAlpha &= pixelAlpha;
            }

            offset += argbRowstride;
            aOffset += yuv.GetStrides()[3];
        }

        return isAlpha == 255;
    }

    private static void InitTables()
    {
        // toLinear[255] = round(1.0^0.8 * 4095) = 4095, so four opaque white samples add up to
        // 16380.
        int tableX0 = 4095;
        double tableScaleX = 128.0 / tableX0;
        double pixelScale = 1.0 / 255.0;
        for (int i = 0; i <= 255; i++)
        {
            toLinear[i] = (short)(Math.Pow(pixelScale * i, 0.8) * tableX0 + 0.5);
        }
        // Entry k stands for a four-sample sum of k*512. Entry 32 sits just above the largest sum
        // of 16380, so Interpolate can always read v1 + 1.
        for (int i = 0; i <= 32; i++)
        {
            fromLinear[i] = (int)(255.0 * Math.Pow(tableScaleX * i, 1.25) + 0.5);
        }
    }

    /// <summary>
    /// The top bits select the 512-wide segment and the low 9 bits blend its two endpoints, giving
    /// a result 512 times the 8-bit value. For a sum of 16380, v1 = 31 and v2 = 508, so 255*508 +
    /// 245*4 = 130520. Inputs must stay below 32*512.
    /// </summary>
    private static int Interpolate(int value)
    {
        int v1 = value >> 9;
        int v2 = value & 0x1ff;
        int m1 = fromLinear[v1];
        int m2 = fromLinear[v1 + 1];
        int srgb = (m2 * v2) + (m1 * (512 - v2));
        if (v1 >= 32)
        {
            throw new Exception(StringDecoder2.GetString(1580361079));
        }
        return srgb;
    }

    /// <summary>
    /// Adding 64 and shifting by 7 divides by 128 with rounding. This leaves the four-sample scale:
    /// the 130520 above becomes 1020. shift = 1 lets a two-sample sum reach the same range.
    /// </summary>
    private static int LinearToGamma(int value, int shift)
    {
        return (Interpolate(value << shift) + 64) >> 7;
    }

    /// <summary>
    /// Computes the sum of alpha times linear value over the four samples, divides it by the alpha
    /// sum, and converts the result back through the curve. The shift argument is accepted but not
    /// used; 0 is always passed to LinearToGamma.
    /// </summary>
    private static int AlphaWeightedToGamma(byte color1, byte color2, byte color3, byte color4, byte alpha1, byte alpha2, byte alpha3, byte alpha4, int shift)
    {
        return LinearToGamma(DivideByAlpha((alpha1 * toLinear[color1]) + (alpha2 * toLinear[color2]) + (alpha3 * toLinear[color3]) + (alpha4 * toLinear[color4]), alpha1 + alpha2 + alpha3 + alpha4), 0);
    }

    /// <summary>
    /// With a DitherState the rounding term is drawn from it at 18 bits. Without one, 131072 (half
    /// of 1 &lt;&lt; 18) rounds to nearest.
    /// </summary>
    private static int RgbToU(int r, int g, int b, DitherState cs)
    {
        if (cs != null)
        {
            return ComputeU(r, g, b, cs.GetDither(18));
        }
        else
        {
            return ComputeU(r, g, b, 131072);
        }
    }

    private static int RgbToV(int r, int g, int b, DitherState cs)
    {
        if (cs != null)
        {
            return ComputeV(r, g, b, cs.GetDither(18));
        }
        else
        {
            return ComputeV(r, g, b, 131072);
        }
    }

    /// <summary>
    /// Uses a 16-bit dither, or 32768 (half of 1 &lt;&lt; 16) for plain rounding, to match
    /// ComputeY's shift of 16.
    /// </summary>
    private static byte RgbToY(byte r, byte g, byte b, DitherState cs)
    {
        if (cs != null)
        {
            return ComputeY(r, g, b, cs.GetDither(16));
        }
        else
        {
            return ComputeY(r, g, b, 32768);
        }
    }

    private static int SumTwoToGamma(byte i, byte i1)
    {
        return LinearToGamma(toLinear[i] + toLinear[i1], 1);
    }

    private static int SumTwo(byte n, byte n1)
    {
        return n + n1;
    }

    private static int SumFourToGamma(byte i, byte i1, byte i2, byte i3)
    {
        return LinearToGamma(toLinear[i] + toLinear[i1] + toLinear[i2] + toLinear[i3], 0);
    }

    private static int SumFourAlpha(byte n, byte n1, byte n2, byte n3)
    {
        return SumTwo(n, n1) + SumTwo(n2, n3);
    }

    /// <summary>
    /// Adds the rounding term and 33554432 (128 &lt;&lt; 18), then shifts by 18. This centres
    /// chroma on 128 and removes both the coefficient scale and the four-sample factor. Results
    /// outside 0..255 clamp to the nearest end.
    /// </summary>
    private static int ClipUv(int i, int i1)
    {
        i = ((i + i1) + 33554432) >> 18;
        if ((i & (~0xff)) != 0)
        {
            return i < 0 ? 0 : 255;
        }
        else
        {
            return i;
        }
    }

    /// <summary>
    /// The three U coefficients sum to zero, so grey input gives 128. With r = g = b = 1020: 0 +
    /// 131072 + 33554432 = 33685504, and 33685504 &gt;&gt; 18 = 128.
    /// </summary>
    private static int ComputeU(int i, int i1, int i2, int i3)
    {
        return ClipUv(((-9719 * i) - (19081 * i1)) + (28800 * i2), i3);
    }

    /// <summary>
    /// The V coefficients also sum to zero, so any grey gives V = 128 in the same way.
    /// </summary>
    private static int ComputeV(int i, int i1, int i2, int i3)
    {
        return ClipUv(((28800 * i) - (24116 * i1)) - (4684 * i2), i3);
    }

    /// <summary>
    /// Adds 1048576 (16 &lt;&lt; 16) as an offset, giving a 16..235 range. White works out as
    /// (56318*255 + 32768 + 1048576) &gt;&gt; 16 = 235, and black gives 16. Because the maximum is
    /// 235, the byte cast cannot wrap.
    /// </summary>
    private static byte ComputeY(byte i, byte i1, byte i2, int i3)
    {
        byte result = (byte)(int)(((16839 * i) + (33059 * i1) + (6420 * i2) + i3 + 1048576) >> 16);

        return result;
    }
}

/// <summary>
/// Each Write passes only its own buffer slice to CompressTo, aimed at the wrapped inner stream
/// with Flate compression.
/// </summary>
internal sealed class WrappedStream : WriteOnlyStream
{
    public override void Write(byte[] buffer, int offset, int count)
    {
        CompressionHelper2.CompressTo(buffer, offset, count, innerStream, CompressionAlgorithm.Flate);
    }
}

internal static class BrushFactory
{
    /// <summary>
    /// Chooses the builder from the kind reported by GetSource and casts the settings to the
    /// matching fill type. A kind that does not match the object's real type fails at the cast.
    /// Radial gradients and any unlisted kind throw InvalidOperationException.
    /// </summary>
    public static System.Drawing.Brush CreateBrush(ScaledSource fillSettings, bool applyOpacity)
    {
        switch (fillSettings.GetSource())
        {
            case BrushKind.Solid:
                {
                    return CreateSolidBrush((SolidFillBrush)fillSettings);
                }
            case BrushKind.Hatch:
                {
                    return CreateHatchBrush((HatchFill)fillSettings);
                }
            case BrushKind.Texture:        // textured brush
                {
                    return CreateTextureBrush((ImageFill2)fillSettings, applyOpacity);
                }
            case BrushKind.LinearGradient: // gradient brush
                {
                    return CreateLinearGradientBrush((LinearGradientSource)fillSettings);
                }
            case BrushKind.PathGradient: // path gradient brush
                {
                    return CreatePathGradientBrush((PathGradientSource)fillSettings);
                }
            case BrushKind.RadialGradient: // radial gradient brush
            default:
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1580340917));
                }
        }
    }

    /// <summary>
    /// Replays the source path into a PathRecorder3 visitor to get a GDI+ path. It then applies the
    /// centre, transform and wrap mode, and adds colour stops only when runs exist.
    /// </summary>
    private static System.Drawing.Brush CreatePathGradientBrush(PathGradientSource brush)
    {
        var surface = new PathRecorder3();

        brush.Path().Accept(surface);

        System.Drawing.Drawing2D.PathGradientBrush gradientBrush = new System.Drawing.Drawing2D.PathGradientBrush(surface.GetPath());


        gradientBrush.CenterPoint = brush.CenterPoint();

        // gradient matrix
        gradientBrush.MultiplyTransform(MatrixConverter.ToMatrix(brush.GetTransform()));

        gradientBrush.WrapMode = brush.GetWrapMode();

        // colors
        if (brush.GetRuns() != null)
            gradientBrush.InterpolationColors = CreateColorBlend(brush, true);

        return gradientBrush;
    }

    private static System.Drawing.Brush CreateLinearGradientBrush(LinearGradientSource brush)
    {
        System.Drawing.Drawing2D.LinearGradientBrush gradientBrush;

        // A start or end point of exactly (0,0) counts as unset. That case falls back to the
        // bounds-and-angle constructor.
        if (brush.GetStartPoint() != System.Drawing.PointF.Empty && brush.GetEndPoint() != System.Drawing.PointF.Empty)
        {
            gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
             brush.GetStartPoint(), brush.GetEndPoint(), brush.GetStartColor().ToColor(), brush.GetEndColor().ToColor()
            );
        }
        else
        {
            gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
               brush.GetBounds(), brush.GetStartColor().ToColor(), brush.GetEndColor().ToColor(), (float)brush.GetAngle(), brush.GetIsScaled()
            );
        }

        // gradient matrix
        gradientBrush.MultiplyTransform(MatrixConverter.ToMatrix(brush.GetTransform()));

        // LinearGradientBrush does not accept WrapMode.Clamp, so that value leaves the brush's
        // default wrap mode in place.
        if (brush.GetWrapMode() != System.Drawing.Drawing2D.WrapMode.Clamp)
        {
            gradientBrush.WrapMode = brush.GetWrapMode();
        }

        // colors
        if (brush.GetWidths() != null)
            gradientBrush.Blend = CreateBlend(brush);

        if (brush.GetRuns() != null)
            gradientBrush.InterpolationColors = CreateColorBlend(brush, false);

        return gradientBrush;
    }

    /// <summary>
    /// Each run supplies one stop: its colour comes from GetLineCap and its position from
    /// GetLineWidth. GDI+ needs the first position at 0 and the last at 1. Offsets 0.2, 0.5, 0.9
    /// therefore end up as 0, 0.5, 1 even when they are all in range.
    /// </summary>
    private static System.Drawing.Drawing2D.ColorBlend CreateColorBlend(LayoutBase2 brush, bool isPathGradient)
    {
        System.Drawing.Color[] colors = new System.Drawing.Color[brush.GetRuns().Length];
        float[] offsets = new float[brush.GetRuns().Length];
        for (int i = 0; i < brush.GetRuns().Length; i++)
        {
            colors[i] = brush.GetRuns()[i].GetLineCap().ToColor();
            offsets[i] = brush.GetRuns()[i].GetLineWidth();
        }

        // check of offsets; the ends are set to 0 and 1
        if (HasOffsetsOutOfRange(brush.GetRuns()))
            offsets = NormalizeOffsets(brush.GetRuns());
        if (offsets.Length > 0)
        {
            offsets[0] = 0f;
            offsets[offsets.Length - 1] = 1f;
        }

        return new System.Drawing.Drawing2D.ColorBlend()
        {
            Colors = colors,
            Positions = offsets,
        };
    }

    /// <summary>
    /// Returns true at the first offset below 0 or above 1. It returns false for an empty array.
    /// </summary>
    private static bool HasOffsetsOutOfRange(LineStyle3[] functions)
    {
        bool flag = false;
        foreach (LineStyle3 function in functions)
        {
            if (function.GetLineWidth() < 0 || function.GetLineWidth() > 1)
                flag = true;

            if (flag)
                return true;
        }

        return false;
    }

    private static float[] NormalizeOffsets(LineStyle3[] functions)
    {
        float[] offsets = new float[functions.Length];
        // The array cannot be empty here because HasOffsetsOutOfRange returns true only after
        // finding at least one element. If every offset is equal, every position becomes 0 except
        // the last, which is set to 1.
        float min = functions[0].GetLineWidth();
        float max = min;
        foreach (LineStyle3 function in functions)
        {
            min = Math.Min(min, function.GetLineWidth());
            max = Math.Max(max, function.GetLineWidth());
        }
        float range = max - min;
        for (int i = 0; i < functions.Length; i++)
        {
            // Each offset is mapped from the smallest-to-largest offset range onto 0 to 1, and the
            // last is forced to 1. For example, offsets 0, 2, 3 become 0, 0.667, 1.
            offsets[i] = range > 0f ? (functions[i].GetLineWidth() - min) / range : 0f;
            if (i == functions.Length - 1)
                offsets[i] = 1f;
        }

        return offsets;
    }

    /// <summary>
    /// The fill's widths become the blend factors and its heights become the positions, index by
    /// index.
    /// </summary>
    private static System.Drawing.Drawing2D.Blend CreateBlend(LayoutBase2 brush)
    {
        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
        blend.Factors = brush.GetWidths();
        blend.Positions = brush.GetHeights();

        return blend;
    }

    /// <summary>
    /// Builds the image attributes (a colour remap and an optional alpha scale) before creating the
    /// brush, because TextureBrush takes them at construction.
    /// </summary>
    private static System.Drawing.Brush CreateTextureBrush(ImageFill2 brush, bool applyOpacity)
    {
        // remap table
        var imgAttr = new System.Drawing.Imaging.ImageAttributes();
        ApplyRemapTable(brush, imgAttr);

        // alpha
        if (applyOpacity)
        {
            ApplyOpacity(brush, imgAttr);
        }

        // texture brush
        var img = brush.DecodeImage();
        var rect = GetSourceRectangle(brush, img);

        // pattern mode
        var transform = MatrixConverter.ToMatrix(brush.GetTransform());

        var bitmapBrush = new System.Drawing.TextureBrush((System.Drawing.Image)img, rect, imgAttr)
        {
            Transform = transform,
            WrapMode = brush.GetWrapMode(),
        };
        imgAttr.Dispose();


        return bitmapBrush;
    }

    /// <summary>
    /// Reads the points array as old/new colour pairs. An odd trailing entry is dropped by the
    /// halving, so five entries give two mappings.
    /// </summary>
    private static void ApplyRemapTable(ImageFill2 brush, System.Drawing.Imaging.ImageAttributes imgattr)
    {
        if (brush.GetPoints() == null)
            return;

        var map = new System.Drawing.Imaging.ColorMap[brush.GetPoints().Length / 2];
        for (int i = 0; i < map.Length; i++)
        {
            var pair = new System.Drawing.Imaging.ColorMap();
            pair.OldColor = brush.GetPoints()[i * 2].ToColor();
            pair.NewColor = brush.GetPoints()[i * 2 + 1].ToColor();
            map[i] = pair;
        }

        imgattr.SetRemapTable(map);
    }

    /// <summary>
    /// float.MinValue marks "no opacity set". Otherwise the identity ColorMatrix has its
    /// alpha-to-alpha cell replaced, which scales every pixel's alpha by GetScale.
    /// </summary>
    private static void ApplyOpacity(ImageFill2 brush, System.Drawing.Imaging.ImageAttributes imgattr)
    {
        if (brush.GetScale() == float.MinValue)
            return;

        var matrix = new System.Drawing.Imaging.ColorMatrix();
        matrix[3, 3] = brush.GetScale();
        imgattr.SetColorMatrix(matrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
    }

    /// <summary>
    /// Empty bounds mean the whole decoded image is used as the tile.
    /// </summary>
    private static System.Drawing.RectangleF GetSourceRectangle(ImageFill2 brush, System.Drawing.Image img)
    {
        if (brush.GetBounds() != System.Drawing.RectangleF.Empty)
            return brush.GetBounds();

        return new System.Drawing.RectangleF(0, 0, img.Width, img.Height);
    }

    private static System.Drawing.Brush CreateHatchBrush(HatchFill brush)
    {
        System.Drawing.Color foreColor = brush.GetBackground().ToColor(),
            backColor = brush.GetForeground().ToColor();

        return new System.Drawing.Drawing2D.HatchBrush(brush.GetStyle(), foreColor, backColor);
    }

    private static System.Drawing.Brush CreateSolidBrush(SolidFillBrush brush)
    {
        var brush2 = new System.Drawing.SolidBrush(brush.GetSource3().ToColor());

        return brush2;
    }
}

/// <summary>
/// Holds conversion settings as private fields with get/set pairs and no validation. Alignment
/// defaults to Horizontal, visibility defaults to true, and font defaults to a size looked up in
/// PaperSizes2 when the object is created.
/// </summary>
internal sealed class IStreamEncoder : ConversionSettings
{
    private IntQuad brush;
    private System.Nullable<ColorValue> limit;
    private bool flag;
    private DrawQuality alignment = DrawQuality.Horizontal;
    private SizeWrapper font = PaperSizes2.GetPaperSize(StringDecoder2.GetString(1580205556), StringDecoder2.GetString(1580205440));
    private bool visible = true;
    private string label;

    public IStreamEncoder()
    {
    }

    /// <summary>
    /// Forwards the flag to the inherited SetStrictMode. All other fields keep their initialiser
    /// defaults.
    /// </summary>
    public IStreamEncoder(bool bypassOpacity)
    {
        SetStrictMode(bypassOpacity);
    }

    public DrawQuality GetAlignment()
    {
        return this.alignment;
    }

    public void SetAlignment(DrawQuality value)
    {
        this.alignment = value;
    }

    public SizeWrapper GetFont()
    {
        return this.font;
    }

    public void SetFont(SizeWrapper value)
    {
        this.font = value;
    }

    public IntQuad GetBrush()
    {
        return this.brush;
    }

    public void SetBrush(IntQuad value)
    {
        this.brush = value;
    }

    public System.Nullable<ColorValue> GetLimit()
    {
        return this.limit;
    }

    public void SetLimit(System.Nullable<ColorValue> value)
    {
        this.limit = value;
    }

    public bool GetFlag()
    {
        return this.flag;
    }

    public void SetFlag(bool value)
    {
        this.flag = value;
    }

    public bool GetVisible()
    {
        return this.visible;
    }

    public void SetVisible(bool value)
    {
        this.visible = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }
}
