/// <summary>
/// Supports converting 5 bits per pixel per color component (red, green, and blue or RGB)
/// into 8 bits per pixel per component (red, green, and blue or RGB). Each source pixel is
/// stored in two bytes, low byte first.
/// </summary>
internal sealed class Rgb555Converter : PixelConverter
{
    #region Subclass Hook – Protected

    /// <summary>
    /// Converts image data stored in 5 bits per pixel per color component (red, green, and
    /// blue or RGB) into 8 bits per pixel per component (red, green, and blue or RGB).
    /// This method overrides the <c>PixelConverter.ConvertPixels(byte[], int,
    /// int, int, int, byte[], int, int)</c> method of the super class of this class.
    /// </summary>
    /// <param name="source">An array of bytes that contains the pixels to be converted.
    /// </param>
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
    /// of converting the bitmap to the desired image format.</param>
    /// <param name="destinationOffset">An integral value that specifies the offset location
    /// from the start of the first byte in the <paramref name="destination"/> array.</param>
    /// <param name="destinationStride">An integral value that specifies the number of bytes
    /// in a row of pixel data for the <paramref name="destination"/> array.</param>
    /// <exception cref="System.IndexOutOfRangeException">An index to a <paramref name="source"/>
    /// or <paramref name="destination"/> array is less than <c>0</c> or greater than the
    /// length of the array.</exception>
    protected override void ConvertPixels(
        byte[] source,
        int sourceOffset,
        int sourceStride,
        int width,
        int height,
        byte[] destination,
        int destinationOffset,
        int destinationStride)
    {
        unchecked
        {
            // Local variable(s).
            int i; // Index to the destination buffer.

            int j;
            int v;

            for (j = 0; j < height; j ++) // Index each row in bitmap.
            {
                int k;
                // Each source row begins at sourceOffset plus SourceRowStride per row, not the
                // sourceStride argument.
                int index = sourceOffset + (SourceRowStride * j);

                for (i = (j * destinationStride) + destinationOffset, k = 0;
                    k < width;
                    k ++) // Index each column in bitmap.
                {
                    // Each pixel takes two bytes, so column k starts at byte offset 2k.
                    int k2 = k * 2;
                    v = source[index + k2];
                    // The high byte is placed above the low byte, forming a little-endian 16-bit
                    // value; bit 15 is never read.
                    v = v | (source[index + k2 + 1] << 8);

                    // Conversion (bitwise) masks are defined below for each color
                    // component.Masking operations are used to implement 5 bits per color
                    // component (red, green and blue or RGB) option. 
                    const double kConvertFactor = 8.225806451612904;

                    // Bits 10 to 14 hold the top field, bits 5 to 9 the middle field and bits 0 to
                    // 4 the low field; each field is shifted down to 0 to 31 before scaling.
                    byte b = (byte)((kConvertFactor * ((v & 0x7C00) >> 10)) + 0.5); // Red
                    byte g = (byte)((kConvertFactor * ((v & 0x3E0) >> 5)) + 0.5); // Green
                    byte r = (byte)((kConvertFactor * (v & 0x1F)) + 0.5); // Blue
                    
                    // The low 5-bit field is written first and the top field last, giving three
                    // bytes per pixel.
                    destination[i++] = r;
                    destination[i++] = g;
                    destination[i++] = b;
                }
            }
        }
    }

    #endregion
}
