/// <summary>
/// Turns rows of two-byte 15-bit pixels into palette indices packed several to a byte. For each
/// pixel it widens each 5-bit channel to 8 bits, adds full alpha and asks dsvw.cyil for the palette
/// index. It then ORs that index into the fhze field at the current shift. The byte is written out
/// whenever the shift runs below zero or the row ends.
/// </summary>
internal sealed class Rgb555PixelPacker : PixelPackerBase
{
    protected override void DecodeRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        int shift;
        int x;
        int pixel;
        int red;
        byte bits;
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + RowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            shift = startShift;
            for (x = 0; x < width; x++)
            {
                int pixelOffset = x * dsvz;
                // The low byte comes first, so bits 10–14 hold red, bits 5–9 green and bits 0–4
                // blue.
                pixel = source[rowStart + pixelOffset] | source[rowStart + pixelOffset + 1] << 8;
                // Each channel is 0–31 and is scaled by 255/31 with rounding: 31 gives 255, 16
                // gives 132 and 0 gives 0.
                red = (int)(8.225806451612904 * (double)((pixel & 0x7C00) >> 10) + 0.5);
                int green = (int)(8.225806451612904 * (double)((pixel & 0x3E0) >> 5) + 0.5);
                int blue = (int)(8.225806451612904 * (double)(pixel & 0x1F) + 0.5);
                // -16777216 sets the top byte to 0xFF, and red, green and blue fill the lower
                // three bytes.
                int color = -16777216 | red << 16 | green << 8 | blue;
                int paletteIndex = dsvw.cyil(color);
                // Any index larger than dsvv is replaced by ewbn before it is shifted into place.
                if (paletteIndex > dsvv)
                {
                    paletteIndex = ewbn;
                }
                bits = (byte)(paletteIndex << shift);
                fhze = (byte)((uint)fhze | (uint)bits);
                shift -= ewaz;
                // Flushing at the last pixel too means each row ends on a byte boundary and no
                // bits carry into the next row.
                if (shift < 0 || x + 1 == width)
                {
                    shift = dsvx;
                    destination[destinationIndex++] = fhze;
                    fhze = 0;
                }
            }
        }
    }
}
