/// <summary>
/// Turns three-byte source pixels into four-byte destination pixels. It splits each colour into
/// cyan, magenta, yellow and black, then multiplies the split back out. Rows are located with
/// SourceStride and destinationStride, and any bytes beyond the first three of each source pixel
/// are skipped. Pure black and pure white are written directly; every other colour goes through the
/// floating-point formula.
/// </summary>
internal sealed class CmykToBgraConverter : PixelConverterBase
{
    public CmykToBgraConverter()
    {
    }
    protected override void ConvertCmykToBgra(byte[] source, int sourceOffset, int bitOffset, int width, int rowCount, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex;
        double black;
        int sourceIndex;
        byte red;
        byte green;
        byte blue;
        byte outBlue;
        byte outGreen;
        byte outRed;
        byte outAlpha;
        int skipBytes;
        // This is the number of extra bytes per source pixel: at 32 bits per pixel one byte is
        // skipped, at 24 none.
        skipBytes = (BitsPerPixel - 24) / 8;
        int row = 0;
        for (; row < rowCount; row++)
        {
            int rowStart = sourceOffset + (SourceStride * row);
            destinationIndex = ((row * destinationStride) + destinationOffset);
            sourceIndex = rowStart;
            {
                double cyan;
                double magenta;
                double yellow;
                int column = 0;
                for (; column < width; column++)
                {
                    red = source[sourceIndex++];
                    green = source[sourceIndex++];
                    blue = source[sourceIndex++];
                    sourceIndex += skipBytes;
                    // An all-zero input would make black 1 and the later divisions 0 / 0. It is
                    // therefore written directly as four zero bytes, alpha included.
                    if ((red == 0) && (green == 0) && (blue == 0))
                    {
                        destination[destinationIndex++] = 0;
                        destination[destinationIndex++] = 0;
                        destination[destinationIndex++] = 0;
                        destination[destinationIndex++] = 0;
                    }
                    else if ((red == 255) && (green == 255) && (blue == 255))
                    {
                        destination[destinationIndex++] = 255;
                        destination[destinationIndex++] = 255;
                        destination[destinationIndex++] = 255;
                        destination[destinationIndex++] = 255;
                    }
                    else
                    {
                        cyan = 1d - (red / 255d);
                        magenta = 1d - (green / 255d);
                        yellow = 1d - (blue / 255d);
                        // Black is the smallest of the three complements. It reaches 1 only when
                        // all three inputs are 0, a case the branch above has already handled.
                        black = System.Math.Min(System.Math.Min(System.Math.Min(1d, yellow), magenta), cyan);
                        yellow = (yellow - black) / (1d - black);
                        magenta = (magenta - black) / (1d - black);
                        cyan = (cyan - black) / (1d - black);
                        // Expanded, 255 * (1 - y') * (1 - k) equals 255 * (1 - yellow) before
                        // normalising. Each colour output therefore equals its input byte, up to
                        // truncation by the byte cast, and alpha becomes the largest of the three
                        // inputs. For inputs 100, 50 and 200, black is about 0.216 and alpha is
                        // about 200.
                        outBlue = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - yellow) * (1d - black)));
                        outGreen = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - magenta) * (1d - black)));
                        outRed = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - cyan) * (1d - black)));
                        outAlpha = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - black)));
                        destination[destinationIndex++] = outBlue;
                        destination[destinationIndex++] = outGreen;
                        destination[destinationIndex++] = outRed;
                        destination[destinationIndex++] = outAlpha;
                    }
                }
            }
        }
    }
}
