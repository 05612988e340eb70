/// <summary>
/// Supports converting YCbCr (luma and two chroma components) color space into RGB (red,
/// green and blue) color space. A lookup table is used to speed up the conversion.
/// </summary>
internal sealed partial class YCbCrToRgbConverter2 : ColorConverterBase
{
    #region Instance Constructor – Public

    /// <summary>
    /// Initializes a new instance of the <see cref="YCbCrToRgbConverter2"/> class by
    /// setting the luma weights and building the lookup table.
    /// </summary>
    public YCbCrToRgbConverter2()
    {
        weightRed = 0.299;
        weightGreen = 0.587;
        weightBlue = 0.114;

        this.colorTable = CreateLookup();
    }

    #endregion

    #region Instance Method – Private

    /// <summary>
    /// Initializes a lookup table from YCbCr to RGB that is used to perform the color
    /// conversions.
    /// </summary>
    /// <returns>A one dimensional lookup table that maps YCbCr bitmap pixels into RGB
    /// pixels.</returns>
    private int[] CreateLookup()
    {
        // Local variable(s).
        int i; // Index to the lookup table.

        // Coefficient for the Cr contribution to the first output channel, 2 - 2*Kr; with Kr =
        // 0.299 this is 1.402.
        double c2c1 = 2.0 - (2.0 * this.weightRed);
        // Coefficients for the second output channel: Kb(2 - 2*Kb)/Kg is about 0.344 for Cb and
        // Kr(2 - 2*Kr)/Kg is about 0.714 for Cr; both are negated when stored.
        double c1 = (this.weightBlue * (2.0 - (2.0 * this.weightBlue))) / this.weightGreen;
        double c2 = (this.weightRed * (2.0 - (2.0 * this.weightRed))) / this.weightGreen;
        // Coefficient for the Cb contribution to the third output channel, 2 - 2*Kb; with Kb =
        // 0.114 this is 1.772.
        double c2y = 2.0 - (2.0 * this.weightBlue);

        // Seven 256-entry banks: three luma banks at offsets 0, 256 and 512, then the Cr, Cb, Cb
        // and Cr chroma banks at 768, 1024, 1280 and 1536, all in 16.16 fixed point.
        int[] lookup1 = new int[256 * 7];

        for (i = 0; i < 256; i++)
        {
            // Luma is scaled by 65536 so that it can be added directly to the fixed-point chroma
            // terms and shifted back down by 16.
            lookup1[i] = 65536 * i;
            lookup1[i + 256] = 65536 * i;
            lookup1[i + 512] = 65536 * i;
            // Chroma is centred on 128, so a byte of 128 adds nothing, 0 gives the largest
            // negative term and 255 the largest positive.
            lookup1[i + 768] = CreateLookupPosition(c2c1) * (i - 128);
            lookup1[i + 1024] = -CreateLookupPosition(c1) * (i - 128);
            lookup1[i + 1280] = -CreateLookupPosition(c2) * (i - 128);
            lookup1[i + 1536] = CreateLookupPosition(c2y) * (i - 128);
        }

        return lookup1;
    }

    /// <summary>
    /// Creates a lookup position for a given point in a lookup table with rounding
    /// applied.
    /// </summary>
    /// <param name="f">A floating point number that specified a point in a lookup
    /// table.</param>
    /// <returns>An integral position in a lookup table with rounding applied.</returns>
    private static int CreateLookupPosition(double f)
    {
        unchecked
        {
            // Local variable(s).
            double d = f;
            // Adding 0.5 before truncation rounds positive inputs to the nearest integer; for
            // example, 1.402 * 65536 + 0.5 truncates to 91881.
            int i = (int)((d * 65536.0) + 0.5);

            return i;
        }
    }

    #endregion

    #region Subclass Hook – Protected

    /// <summary>
    /// Invokes the code necessary to perform YCbCr to RGB color space conversions. This
    /// method overrides the <c>ColorConverterBase</c> superclass of this class.
    /// </summary>
    /// <param name="source">An array of bytes that contains the bitmap data to be
    /// converted from YCbCr to RGB color space.</param>
    /// <param name="sourceOffset">An integral value that specifies the offset location
    /// from the start of the first byte array represented by <paramref name="source"/>.
    /// </param>
    /// <param name="sourceStride">An integral value that specifies the number of bytes
    /// in a row of pixel data for the <paramref name="source"/> array.</param>
    /// <param name="width">An integral value that specifies the width, or number of
    /// columns, in the bitmap to be converted.</param>
    /// <param name="height">An integral value that specifies the height, or number of
    /// rows, in the bitmap to be converted.</param>
    /// <param name="destination">A one-dimensional array of bytes that contains the result
    /// of converting the bitmap to RGB color space.</param>
    /// <param name="destinationOffset">An integral value that specifies the offset location
    /// from the start of the first byte in the <paramref name="destination"/> array.</param>
    /// <param name="destinationStride">An integral value that specifies the number of bytes
    /// in a row of pixel data for the <paramref name="destination"/> array.</param>
    protected override void ConvertPixels(byte[] source, int sourceOffset,
        int sourceStride, int width, int height, byte[] destination,
        int destinationOffset, int destinationStride)
    {
        unchecked
        {
            // Local variable(s).
            int i; // Index to the source buffer.
            int j; // Index to the destination buffer.
            int k; // Index of the current row.
            int l; // Intermediate value.
            int m; // Intermediate value.
            int n; // Intermediate value.
            int p; // Index of the current column.

            for (k = 0; k < height; k++) // Index each row in the bitmap.
            {
                // Rows are stepped by SourceRowStride rather than the sourceStride argument, so
                // the source layout follows that member.
                i = sourceOffset + (SourceRowStride * k);
                j = destinationOffset + (destinationStride * k);

                for (p = 0; p < width; p++) // Index each column in the bitmap.
                {
                    // Each source pixel is three bytes in the order luma, Cb, Cr; the index
                    // advances by three per column.
                    byte ya = source[i++];
                    byte yb = source[i++];
                    byte yc = source[i++];

                    // First channel = Y + 1.402(Cr - 128); the shift drops the 16 fractional bits.
                    // Example: Y = 100 and Cr = 200 give 100 + 100.9, which is 200.
                    l = (this.colorTable[(int)ya] + this.colorTable[yc + 768]) >> 16;
                    // Second channel = Y - 0.344(Cb - 128) - 0.714(Cr - 128), with both chroma
                    // terms already negated in the table.
                    m = (this.colorTable[ya + 256] + this.colorTable[yb + 1024]
                        + this.colorTable[yc + 1280]) >> 16;

                    // Third channel = Y + 1.772(Cb - 128).
                    n = (this.colorTable[ya + 512] + this.colorTable[yb + 1536]) >> 16;

                    // Chroma terms can push a result outside 0 to 255, so each channel is clamped
                    // before it is narrowed to a byte.
                    if (l < 0)
                    {
                        l = 0;
                    }
                    else if (l > 255) 
                    {
                        l = 255;
                    }

                    if (m < 0)
                    {
                        m = 0;
                    }
                    else if (m > 255)
                    {
                        m = 255;
                    }

                    if (n < 0)
                    {
                        n = 0;
                    }
                    else if (n > 255)
                    {
                        n = 255;
                    }

                    // The output is three bytes per pixel, written in the same first, second,
                    // third channel order used in the calculations above.
                    destination[j++] = (byte)l;
                    destination[j++] = (byte)m;
                    destination[j++] = (byte)n;
                }
            }
        }
    }

    #endregion
}
