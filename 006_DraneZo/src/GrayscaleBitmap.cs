/// <summary>
/// Converts pixel values into an 8-bit indexed grayscale image. The constructor fills the palette
/// with a gray ramp and narrows it to 4 or 16 levels when the source reports 2 or 4 bits. It also
/// sizes the buffers reused on every call. Process takes one of four paths: masked per-pixel
/// conversion of source rows, whole-row conversion blended with mask bytes, per-pixel conversion
/// skipped where fumk says so, or plain whole-row conversion. Every path ends in SetPixel, which
/// stores the byte and counts non-255 values in Offset.
/// </summary>
internal sealed class GrayscaleBitmap : BitmapBase
{
    private readonly double[] mixBuffer;

    public GrayscaleBitmap(ImageSource4 source, int width, int height, int bitsPerPixel, IGraphicsSource graphics, abnh settings, abod colorSpace, bool useAlpha, double scaleX, double scaleY)
        : base(source, width, height, bitsPerPixel, System.Drawing.Imaging.PixelFormat.Format8bppIndexed, graphics, settings, colorSpace, scaleX, scaleY)
    {
        System.Drawing.Imaging.ColorPalette palette = Image.Palette;
        System.Drawing.Color[] entries = palette.Entries;
        for (int index = 0; index < 256; index++)
        {
            // Palette index i becomes gray i, so a pixel byte is its brightness; with useAlpha the
            // alpha also equals i, otherwise every entry is opaque.
            entries[index] = System.Drawing.Color.FromArgb(useAlpha ? index : 255, index, index, index);
        }
        if (source.__nbc086fe8db9736273cd6c163() != null)
        {
            int bits = source.__nbc086fe8db9736273cd6c163().__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
            ApplyBitDepthPalette(bits, entries, useAlpha);
        }
        // Image.Palette hands out a copy, so the edited palette only takes effect once it is
        // assigned back.
        Image.Palette = palette;
        fume = new byte[1];
        fuma = new byte[__n82ebfe51149e986c07e88cc6()];
        mixBuffer = new double[__n82ebfe51149e986c07e88cc6()];
    }

    private void ApplyBitDepthPalette(int bits, System.Drawing.Color[] entries, bool useAlpha)
    {
        if (bits == 4 || bits == 2)
        {
            // Example: 2 bits gives 4 levels with step 255/3 = 85 (0, 85, 170, 255), and 4 bits
            // gives 16 levels with step 17; entries after the last level become transparent black.
            int levels = 1 << bits;
            int step = 255 / (levels - 1);
            for (int index = 0; index < levels; index++)
            {
                int value = index * step;
                entries[index] = System.Drawing.Color.FromArgb(useAlpha ? value : 255, value, value, value);
            }
            for (int index = levels; index < 256; index++)
            {
                entries[index] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            }
        }
    }

    protected override byte[] ConvertToBytes(double[] values)
    {
        double[] result = fulu.Subtract(values, fuly);
        // Scales by 255 and truncates, so 0.5 becomes 127; the one-byte buffer is shared, so each
        // call overwrites the previous result.
        fume[0] = (byte)(result[0] * 255d);
        return fume;
    }

    protected override byte[] ConvertToBytes(byte[] values)
    {
        return fulu.Subtract(values, fume);
    }

    protected override byte[] ConvertRow(double[] values, byte[] target, int count)
    {
        double[] mixed = fulu.Mix(values, mixBuffer, count);
        for (int index = 0; index < count; index++)
        {
            target[index] = (byte)(mixed[index] * 255d);
        }
        return target;
    }

    protected override byte[] ConvertRow(byte[] values, byte[] target, int count)
    {
        return fulu.Mix(values, target, count);
    }

    public override void Process(byte[] source, byte[] target, byte[] mask)
    {
        int width = fuls.dxza();
        if (UseSourceRows)
        {
            if (Source != null)
            {
                byte[] buffer = fumb;
                for (int index = 0; index < __n82ebfe51149e986c07e88cc6(); index++)
                {
                    // When Zoom is not 1, the mask is sampled at index*Zoom, clamped to the last
                    // source column: Zoom 0.5 maps index 7 to bit 3, and Zoom 2 with SourceWidth
                    // 10 maps index 8 to bit 9.
                    if (BitmapBuffer.TestBit(Zoom == 1d ? index : System.Math.Min((int)(index * Zoom), SourceWidth - 1), mask))
                    {
                        WriteConvertedPixel(index, width, source, buffer, target);
                    }
                }
                return;
            }
        }
        // Also reached when UseSourceRows is set but Source is null; the row is converted once,
        // then each byte goes through fumj with its zoomed mask byte.
        if (UseSourceRows && gynt != null)
        {
            byte[] converted = fumi(source, fuma, __n82ebfe51149e986c07e88cc6());
            for (int index = 0; index < __n82ebfe51149e986c07e88cc6(); index++)
            {
                int offset = index;
                int maskIndex = Zoom == 1d ? index : System.Math.Min((int)(index * Zoom), SourceWidth - 1);
                byte maskValue = mask[maskIndex];
                fumj(converted, maskValue, offset);
                SetPixel(offset, converted[offset], target);
            }
            return;
        }
        if (gyns != null)
        {
            byte[] buffer = fumb;
            for (int index = 0; index < __n82ebfe51149e986c07e88cc6(); index++)
            {
                if (!fumk(index, width, source, gyns))
                {
                    WriteConvertedPixel(index, width, source, buffer, target);
                }
            }
            return;
        }
        byte[] pixels = fumi(source, fuma, __n82ebfe51149e986c07e88cc6());
        for (int index = 0; index < __n82ebfe51149e986c07e88cc6(); index++)
        {
            SetPixel(index, pixels[index], target);
        }
    }

    private void WriteConvertedPixel(int index, int width, byte[] source, byte[] buffer, byte[] target)
    {
        // Each output index owns a run of width bytes in source starting at index*width, so fumb
        // must hold at least width bytes.
        System.Array.Copy(source, index * width, buffer, 0, width);
        byte[] converted = fumh(buffer);
        SetPixel(index, converted[0], target);
    }

    private void SetPixel(int index, byte value, byte[] target)
    {
        // Counts stored values other than 255: a row 255, 0, 128 adds 2.
        if (value != 255)
        {
            Offset++;
        }
        target[index] = value;
    }
}
