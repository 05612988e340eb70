/*
 * Converts image samples into 24-bit pixels written as blue, green, red bytes. The Process
 * overloads turn one colour, or in the masked forms a run of colours, into bytes. They either
 * scale the components directly when erun is set or convert them through eruc. CopyPixels fills
 * output in one of four ways: only samples whose mask bit is set, alpha blending with a mask,
 * skipping samples that InRange matches against eayy, or every converted sample. WritePixel counts
 * pixels with any channel below 255 in nonOpaqueCount.
 */
using System;
using System.Drawing.Imaging;

internal sealed class RgbPixelFormatter : ImageFilterBase
{
    public RgbPixelFormatter(ImageResourceBase bytesSource, int bgWidth, int bgHeight, int bgComponents, IElementVisitor2 bgColorSpace, IVectorSource renderingIntent, IIndexSource decodeArray, double g, double h) : base(bytesSource, bgWidth, bgHeight, bgComponents, PixelFormat.Format24bppRgb, bgColorSpace, renderingIntent, decodeArray, g, h)
    {
        // erum is one reused 3-byte buffer that Process(double[]) fills and returns, so its bytes
        // must be used before the next call. erui holds three bytes for each of the GetHeight
        // pixels that CopyPixels walks.
        this.erum = new byte[3];
        this.erui = new byte[3 * this.GetHeight()];
    }

    protected override byte[] Process(double[] a)
    {
        if (this.erun)
        {
            // Each component, expected in 0..1, is multiplied by 255 and truncated: 0.5 gives
            // 127.5 and then 127, and 1.0 gives 255.
            this.erum[2] = (byte)((a[2] * (double)byte.MaxValue));
            this.erum[1] = (byte)((a[1] * (double)byte.MaxValue));
            this.erum[0] = (byte)((a[0] * (double)byte.MaxValue));
        }
        else
        {
            // eruc converts the components, with erug as its second argument, and the result is
            // scaled the same way.
            double[] rgb = this.eruc.__n05f0079fdac83213de485c42(a, this.erug);
            this.erum[2] = (byte)((rgb[2] * (double)byte.MaxValue));
            this.erum[1] = (byte)((rgb[1] * (double)byte.MaxValue));
            this.erum[0] = (byte)((rgb[0] * (double)byte.MaxValue));
        }
        return this.erum;
    }

    protected override byte[] Process(byte[] a) => this.eruc.__n05f0079fdac83213de485c42(a, this.erum);

    protected override byte[] ProcessMasked(double[] a, byte[] b, int c)
    {
        if (this.erun)
        {
            // b must hold at least a.Length bytes, and each component is scaled as in Process.
            for (int index = 0; index < a.Length; ++index)
                b[index] = (byte)((a[index] * (double)byte.MaxValue));
        }
        else
        {
            double[] numArray = this.eruc.__n3a9334e1486605e731d6eaad(a, this.Buffer3, c);
            for (int index = 0; index < numArray.Length; ++index)
                b[index] = (byte)((numArray[index] * (double)byte.MaxValue));
        }
        return b;
    }

    protected override byte[] ProcessMasked(byte[] a, byte[] b, int c) => this.eruc.__n3a9334e1486605e731d6eaad(a, b, c);

    public override void CopyPixels(byte[] a, Span<byte> b, Span<byte> c)
    {
        // Pixel i reads rgbStride source bytes starting at i * rgbStride in a.
        int rgbStride = this.erua.ComputeMaxValue();
        if (this.eayp && this.primarySource != null)
        {
            byte[] num = this.Indexes;
            for (int rgbIdx = 0; rgbIdx < this.GetHeight(); ++rgbIdx)
            {
                int slicePos = rgbIdx * rgbStride;
                // The mask index is rgbIdx times eays, truncated and clamped to eayr - 1: eays 0.5
                // with rgbIdx 7 gives 3. When eays is exactly 1.0, rgbIdx is used as is.
                bool isSet = PixelSource.TestBit(this.eays == 1.0 ? rgbIdx : Math.Min((int)((double)rgbIdx * this.eays), this.eayr - 1), c);
                // A pixel whose bit is not set is not written, so its bytes in b keep their
                // earlier contents.
                if (isSet)
                    this.WriteSlice(slicePos, rgbIdx, rgbStride, a, num, b);
            }
        }
        else if (this.eayp && this.alphaMask != null)
        {
            // The whole run is converted into erui at once, three bytes per pixel. Each pixel is
            // then passed to BlendPixel with its alpha byte from c before it is written.
            byte[] numArray = this.ApplyMaskedLookup(a, this.erui, this.GetHeight());
            for (int rgbIdx = 0; rgbIdx < this.GetHeight(); ++rgbIdx)
            {
                int endPos = rgbIdx * 3;
                int maskIdx = this.eays == 1.0 ? rgbIdx : Math.Min((int)((double)rgbIdx * this.eays), this.eayr - 1);
                byte alpha = c[maskIdx];
                this.BlendPixel(numArray, alpha, endPos);
                this.WritePixel(endPos, numArray[endPos], numArray[endPos + 1], numArray[endPos + 2], b);
            }
        }
        else if (this.eayy != null)
        {
            byte[] num = this.Indexes;
            for (int rgbIdx = 0; rgbIdx < this.GetHeight(); ++rgbIdx)
            {
                int slicePos = rgbIdx * rgbStride;
                bool ismask = this.InRange(slicePos, rgbStride, a, this.eayy);
                // Pixels that InRange matches are not written and keep their earlier bytes in b.
                if (!ismask)
                    this.WriteSlice(slicePos, rgbIdx, rgbStride, a, num, b);
            }
        }
        else
        {
            byte[] dd = this.ApplyMaskedLookup(a, this.erui, this.GetHeight());
            for (int rgbIdx = 0; rgbIdx < this.GetHeight(); ++rgbIdx)
            {
                int argbPos = rgbIdx * 3;
                this.WritePixel(argbPos, dd[argbPos], dd[argbPos + 1], dd[argbPos + 2], b);
            }
        }
    }

    private void WriteSlice(int slicePos, int rgbIdx, int rgbStride, byte[] a, byte[] num, Span<byte> b)
    {
        // Copies one pixel's source bytes into the shared Indexes buffer before the lookup, so
        // that buffer must be at least rgbStride long.
        a.AsSpan().Slice(slicePos, rgbStride).CopyTo(num);
        byte[] colorArray = this.ApplyLookup(num);
        this.WritePixel(rgbIdx * 3, colorArray[0], colorArray[1], colorArray[2], b);
    }

    private void WritePixel(int argbPos, byte r, byte g, byte bl, Span<byte> b)
    {
        // Any channel below 255 counts the pixel once. Red goes at argbPos + 2, green at + 1 and
        // blue at argbPos.
        if (bl != byte.MaxValue || g != byte.MaxValue || r != byte.MaxValue)
            this.nonOpaqueCount++;
        b[argbPos + 2] = r;
        b[argbPos + 1] = g;
        b[argbPos] = bl;
    }
}
