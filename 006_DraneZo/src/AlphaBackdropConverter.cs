/*
 * Flattens CMYK pixels that carry a fifth alpha byte onto a solid backdrop colour, giving
 * four-byte CMYK. The constructor converts the stream's backdrop to CMYK once. Each akcz call then
 * either passes the buffer through or blends it, and stores the result and its length in bfjh and
 * bfji.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class AlphaBackdropConverter : ImageConverterBase
{
    private readonly Header header;

    private readonly byte[] backdrop;

    /// <summary>
    /// The base receives a component count taken from the header, or 4 when there is no header.
    /// </summary>
    public AlphaBackdropConverter(ImageSourceStream stream, int width, int height, int bitsPerComponent, Header header) : base(stream, width, height, bitsPerComponent, (header != null) ? header.dhxz().ecms() : 4)
    {
        this.header = header;
        this.backdrop = this.ToCmyk(stream.dnus());
    }

    protected override void akcz(byte[] data, int offset, int length)
    {
        // With no header, or with the ecmc type, the input array is used as is and is not copied.
        if (this.header == null || this.header.dhxz() == ImageInfo.ecmc())
        {
            this.bfjh = data;
        }
        else if (this.header.dhxz() == ImageInfo.ecmd())
        {
            // Five input bytes per pixel become four, so 10 input bytes give an 8-byte buffer.
            this.bfjh = new byte[data.Length / 5 * 4];
            AlphaBackdropConverter.BlendWithBackdrop(data, this.bfjh, this.backdrop);
        }
        this.bfji = this.bfjh.Length;
    }

    private static void BlendWithBackdrop(byte[] source, byte[] destination, byte[] backdropColor)
    {
        int index = 0;
        // The i + 4 bound skips a trailing partial pixel.
        for (int i = 0; i + 4 < source.Length; i += 5)
        {
            byte alpha = source[i + 4];
            if (alpha == 0)
            {
                destination[index++] = backdropColor[0];
                destination[index++] = backdropColor[1];
                destination[index++] = backdropColor[2];
                destination[index++] = backdropColor[3];
            }
            else
            {
                byte cyan = source[i];
                byte magenta = source[i + 1];
                byte yellow = source[i + 2];
                byte black = source[i + 3];
                if (alpha == 255)
                {
                    destination[index++] = cyan;
                    destination[index++] = magenta;
                    destination[index++] = yellow;
                    destination[index++] = black;
                }
                else
                {
                    // The two weights sum to 1. Alpha 128, cyan 200 and backdrop cyan 0 give 200 ×
                    // 128 / 255 ≈ 100.4, stored as 100 because the cast truncates.
                    double weight = (double)alpha / 255.0;
                    double backdropWeight = (double)(255 - alpha) / 255.0;
                    destination[index++] = (byte)((double)cyan * weight + (double)backdropColor[0] * backdropWeight);
                    destination[index++] = (byte)((double)magenta * weight + (double)backdropColor[1] * backdropWeight);
                    destination[index++] = (byte)((double)yellow * weight + (double)backdropColor[2] * backdropWeight);
                    destination[index++] = (byte)((double)black * weight + (double)backdropColor[3] * backdropWeight);
                }
            }
        }
    }

    /// <summary>
    /// Example: components (255, 0, 0) give c 0, m 1, y 1, k 0, and so bytes 0, 255, 255, 0.
    /// </summary>
    private byte[] ToCmyk(Adjustment color)
    {
        double cyan = 1.0 - (double)color.czgs() / 255.0;
        double magenta = 1.0 - (double)color.czgt() / 255.0;
        double yellow = 1.0 - (double)color.czgu() / 255.0;
        double black = Math.Min(Math.Min(cyan, magenta), yellow);
        // When all three components are zero, black is 1. Zeroing the other inks here also avoids
        // dividing by zero, and the result is 0, 0, 0, 255.
        if (Math.Abs(black - 1.0) < 0.001)
        {
            double zero = 0.0;
            yellow = zero;
            magenta = zero;
            cyan = zero;
        }
        else
        {
            cyan = (cyan - black) / (1.0 - black);
            magenta = (magenta - black) / (1.0 - black);
            yellow = (yellow - black) / (1.0 - black);
        }
        return new byte[]
        {
            (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * cyan)),
            (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * magenta)),
            (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * yellow)),
            (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * black))
        };
    }
}
