/*
 * Turns one row of source pixels into 32-bit BGRA output. The path depends on which inputs are
 * present: pixels carrying their own alpha, a bit mask from the primary source, a byte alpha mask,
 * a secondary source, skipped value ranges, a key-alpha byte stream, or plain opaque conversion.
 * Colors pass through the base class lookups. Every output write goes through WritePixel, which
 * combines each pixel's alpha with keyAlpha and counts non-white pixels in nonOpaqueCount.
 */
using System;
using System.Drawing.Imaging;

internal sealed class MaskedPixelSource : ImageFilterBase
{
    private bool flagged;

    public MaskedPixelSource(ImageResourceBase resource, int height, int width, int resolution, IElementVisitor2 primary, IVectorSource secondary, IIndexSource ranges, double horizontalScale, double verticalScale, float? alpha)
        : base(resource, height, width, resolution, PixelFormat.Format32bppArgb, primary, secondary, ranges, horizontalScale, verticalScale)
    {
        // Scratch buffers: three bytes for one converted color, and three bytes per pixel for a
        // whole converted row.
        OutputBuffer = new byte[3];
        RowBuffer = new byte[3 * GetHeight()];
        if (alpha.HasValue)
        {
            hasKeyAlpha = true;
            // Opacity in 0..1 becomes a truncated byte, so 0.5 gives 127.
            keyAlpha = (byte)(alpha.Value * 255f);
        }
    }

    internal bool IsFlagged()
    {
        return flagged;
    }

    internal void SetFlagged(bool value)
    {
        flagged = value;
    }

    /// <summary>
    /// Scales 0..1 channels to bytes, either directly or after Processor.Convert. The result is the
    /// shared OutputBuffer, so the next call overwrites what this call returned.
    /// </summary>
    protected override byte[] Process(double[] values)
    {
        if (IsPassThrough)
        {
            OutputBuffer[2] = (byte)(values[2] * 255.0);
            OutputBuffer[1] = (byte)(values[1] * 255.0);
            OutputBuffer[0] = (byte)(values[0] * 255.0);
        }
        else
        {
            double[] array = Processor.Convert(values, ColorBuffer);
            OutputBuffer[2] = (byte)(array[2] * 255.0);
            OutputBuffer[1] = (byte)(array[1] * 255.0);
            OutputBuffer[0] = (byte)(array[0] * 255.0);
        }

        return OutputBuffer;
    }

    protected override byte[] Process(byte[] values)
    {
        return Processor.Convert(values, OutputBuffer);
    }

    /// <summary>
    /// Applies the same scaling to a whole run of values into target. When not passing through,
    /// count goes to Processor.ConvertMasked.
    /// </summary>
    protected override byte[] ProcessMasked(double[] values, byte[] target, int count)
    {
        if (IsPassThrough)
        {
            for (int i = 0; i < values.Length; i++)
            {
                target[i] = (byte)(values[i] * 255.0);
            }
        }
        else
        {
            double[] array = Processor.ConvertMasked(values, Buffer3, count);
            for (int j = 0; j < array.Length; j++)
            {
                target[j] = (byte)(array[j] * 255.0);
            }
        }

        return target;
    }

    protected override byte[] ProcessMasked(byte[] values, byte[] target, int count)
    {
        return Processor.ConvertMasked(values, target, count);
    }

    public override void CopyPixels(byte[] source, Span<byte> destination, Span<byte> mask)
    {
        int channels = 3;
        // This value serves as the number of source bytes per pixel for CopyRow and InRange.
        int bytesPerPixel = Resource.ComputeMaxValue();
        byte[] converted;
        int offset;
        int maskIndex;

        // The source already holds 4-byte pixels with their own alpha, and that alpha is kept.
        if (HasAlpha)
        {
            byte[] pixel = Indexes;
            for (int i = 0; i < GetHeight(); i++)
            {
                offset = i * 4;
                pixel[0] = source[offset];
                pixel[1] = source[offset + 1];
                pixel[2] = source[offset + 2];
                byte alpha = source[offset + 3];
                byte[] color = ApplyLookup(pixel);
                WritePixel(offset, color[0], color[1], color[2], alpha, destination);
            }

            return;
        }

        // Writes only pixels whose bit is set in mask; the other destination bytes keep what they
        // held. The bit index maps through horizontalScale and is clamped to the last source
        // column, so at scale 0.5 pixel 7 reads bit 3.
        if (hasSourceRow && primarySource != null)
        {
            byte[] pixel = Indexes;
            for (int j = 0; j < GetHeight(); j++)
            {
                if (TestBit(horizontalScale == 1.0 ? j : Math.Min((int)(j * horizontalScale), sourceWidth - 1), mask))
                {
                    CopyRow(j, bytesPerPixel, source, pixel, destination, byte.MaxValue);
                }
            }

            return;
        }

        // Each mask byte becomes the pixel alpha, and BlendPixel adjusts the converted color with
        // it before the pixel is written.
        if (hasSourceRow && alphaMask != null)
        {
            converted = ApplyMaskedLookup(source, RowBuffer, GetHeight());
            for (int k = 0; k < GetHeight(); k++)
            {
                offset = k * channels;
                maskIndex = horizontalScale == 1.0 ? k : Math.Min((int)(k * horizontalScale), sourceWidth - 1);
                byte alpha = mask[maskIndex];
                BlendPixel(converted, alpha, offset);
                WritePixel(k * 4, converted[offset], converted[offset + 1], converted[offset + 2], alpha, destination);
            }

            return;
        }

        // Same mapping as the branch above, but the color is written without blending.
        if (hasSourceRow && secondarySource != null)
        {
            converted = ApplyMaskedLookup(source, RowBuffer, GetHeight());
            for (int l = 0; l < GetHeight(); l++)
            {
                maskIndex = horizontalScale == 1.0 ? l : Math.Min((int)(l * horizontalScale), sourceWidth - 1);
                byte alpha = mask[maskIndex];
                offset = l * channels;
                WritePixel(l * 4, converted[offset], converted[offset + 1], converted[offset + 2], alpha, destination);
            }

            return;
        }

        if (rangeSource != null)
        {
            byte[] pixel = Indexes;
            for (int m = 0; m < GetHeight(); m++)
            {
                int start = m * bytesPerPixel;
                // Pixels whose bytes fall in a range from rangeSource are left unwritten.
                if (!InRange(start, bytesPerPixel, source, rangeSource))
                {
                    CopyRow(m, bytesPerPixel, source, pixel, destination, byte.MaxValue);
                }
            }

            return;
        }

        // The first GetHeight() source bytes are read one per pixel as key alpha. Each one is
        // replaced with 255 in the caller's array before that pixel is copied.
        if (IsFlagged())
        {
            byte[] pixel = Indexes;
            for (int n = 0; n < GetHeight(); n++)
            {
                keyAlpha = source[n];
                source[n] = byte.MaxValue;
                CopyRow(n, bytesPerPixel, source, pixel, destination, byte.MaxValue);
            }

            return;
        }

        // Fallback path: the whole row is converted at once and every pixel is written fully
        // opaque.
        converted = ApplyMaskedLookup(source, RowBuffer, GetHeight());
        for (int index = 0; index < GetHeight(); index++)
        {
            offset = index * channels;
            WritePixel(index * 4, converted[offset], converted[offset + 1], converted[offset + 2], byte.MaxValue, destination);
        }
    }

    private void CopyRow(int index, int stride, Span<byte> source, byte[] pixel, Span<byte> destination, byte alpha)
    {
        source.Slice(index * stride, stride).CopyTo(pixel);
        byte[] color = ApplyLookup(pixel);
        WritePixel(index * 4, color[0], color[1], color[2], alpha, destination);
    }

    /// <summary>
    /// Writes blue, green, red, then alpha, which is the byte order of a little-endian 32bpp ARGB
    /// pixel. The alpha passed in is combined with keyAlpha through MultiplyBytes.
    /// </summary>
    private void WritePixel(int offset, byte red, byte green, byte blue, byte alpha, Span<byte> destination)
    {
        // Counts every pixel whose color is anything other than pure white.
        if (blue != 255 || green != 255 || red != 255)
        {
            nonOpaqueCount++;
        }

        destination[offset] = blue;
        destination[offset + 1] = green;
        destination[offset + 2] = red;
        destination[offset + 3] = MultiplyBytes(alpha, keyAlpha);
    }
}
