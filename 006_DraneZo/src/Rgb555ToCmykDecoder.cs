/// <summary>
/// Decodes rows of 15-bit colour pixels, two bytes each with the low byte first, into four bytes
/// per pixel. Each 5-bit field is scaled to 0..255 and turned into subtractive fractions. These are
/// split into a shared black part and the remainder, then recombined. The three colour bytes come
/// out in upper, middle, lower field order, and the fourth byte is 255 times one minus black.
/// </summary>
internal sealed class Rgb555ToCmykDecoder : ByteTransformBase
{
    protected override void DecodeRows(byte[] data, int offset, int rows, int cols, int height, byte[] imageData, int indexStart, int rowSize)
    {
        int outIndex;
        double black;
        for (int i = 0; i < height; i++)
        {
            int ofs = offset + Stride * i;
            outIndex = i * rowSize + indexStart;
            int index = 0;
            for (var column = 0; column < cols; index += 2, column++)
            {
                int pixel = data[ofs + index] | data[ofs + index + 1] << 8;
                // The factor is 255 / 31. A field of 31 gives 255.5, which truncates to 255, and
                // 16 gives 132.1, which truncates to 132; bit 15 is masked away.
                byte upper = (byte)(8.225806451612904d * ((pixel & 0x7c00) >> 10) + 0.5d);
                byte middle = (byte)(8.225806451612904d * ((pixel & 0x3E0) >> 5) + 0.5d);
                byte lower = (byte)(8.225806451612904d * (pixel & 0x1F) + 0.5d);
                // All-zero pixels are written as four zeros here, because black would be 1 and the
                // divisions below would divide by zero.
                if (lower == 0)
                {
                    if (middle == 0 && upper == 0)
                    {
                        imageData[outIndex++] = 0;
                        imageData[outIndex++] = 0;
                        imageData[outIndex++] = 0;
                        imageData[outIndex++] = 0;
                        continue;
                    }
                }
                if (lower == 255 && middle == 255 && upper == 255)
                {
                    imageData[outIndex++] = 255;
                    imageData[outIndex++] = 255;
                    imageData[outIndex++] = 255;
                    imageData[outIndex++] = 255;
                }
                else
                {
                    var cyan = (1 - lower / 255.0);
                    var magenta = (1 - middle / 255.0);
                    var yellow = (1 - upper / 255.0);
                    black = System.Math.Min(System.Math.Min(System.Math.Min(1.0, yellow), magenta), cyan);
                    // Algebraically each channel below reduces to its scaled field; for example,
                    // 255*(1-yellow)*(1-black) equals upper. Alpha equals the largest of the three
                    // scaled fields. Both hold up to floating-point rounding.
                    yellow = (yellow - black) / (1 - black);
                    magenta = (magenta - black) / (1 - black);
                    cyan = (cyan - black) / (1 - black);
                    var red1 = (byte)(System.Math.Max(0, System.Math.Min(255, (255 * ((1 - yellow) * (1 - black))))));
                    var green1 = (byte)(System.Math.Max(0, System.Math.Min(255, (255 * ((1 - magenta) * (1 - black))))));
                    var blue1 = (byte)(System.Math.Max(0, System.Math.Min(255, (255 * ((1 - cyan) * (1 - black))))));
                    var alpha1 = (byte)(System.Math.Max(0, System.Math.Min(255, (255 * (1 - black)))));
                    imageData[outIndex++] = red1;
                    imageData[outIndex++] = green1;
                    imageData[outIndex++] = blue1;
                    imageData[outIndex++] = alpha1;
                }
            }
        }
    }
}
