/*
 * Produces a bitmap through an inherited call and, separately, writes a w-by-h grid of cursors as
 * an uncompressed 16-bit BMP into a memory stream that is rewound to position 0. Each cell becomes
 * one of two pixel values, chosen by the blue channel of its color, and null cells take the zero
 * value.
 */
using System.Drawing;
using System.IO;

internal sealed class BitmapWrapper : BitmapPageBase, IProducer<Bitmap>
{
    public Bitmap Produce()
    {
        return __nc9921290821d29f2aee585af();
    }


    /// <summary>
    /// Rows of m are read as m[j][i], so m needs at least h rows of at least w cells. Each row is
    /// w*2 bytes plus 2 padding bytes when w is odd, which keeps rows on 4-byte boundaries. For
    /// example, w=3 gives 6+2=8, the same stride the size field uses.
    /// </summary>
    internal static Stream EncodeBmp(int w, int h, IByteCursor[][] m)
    {
        short num;
        int verticalSize;

        var outStream = new MemoryStream();
        var writer = new BinaryWriter(outStream);
        num = 0;
        verticalSize = 0;
        writer.Write((byte)66);
        writer.Write((byte)77);
        // The file size field is computed from w and h.
        verticalSize = 0x3c + ((w * 2 + 3) / 4 * 4) * h;
        writer.Write(verticalSize);
        verticalSize = 0;
        writer.Write(verticalSize);
        verticalSize = 0x3c;
        writer.Write(verticalSize);
        verticalSize = 40;
        writer.Write(verticalSize);
        verticalSize = w;
        writer.Write(verticalSize);
        verticalSize = h;
        // A negative height marks the rows as stored top to bottom, which matches the order of the
        // j loop.
        writer.Write(-verticalSize);
        num = 1;
        writer.Write(num);
        num = 16;
        writer.Write(num);
        verticalSize = 0;
        writer.Write(verticalSize);
        verticalSize = 0;
        writer.Write(verticalSize);
        writer.Write(verticalSize);
        writer.Write(verticalSize);
        writer.Write(verticalSize);
        writer.Write(verticalSize);
        writer.Flush();
        // These six zero bytes pad the 14-byte file header and the 40-byte info header out to the
        // 0x3c pixel offset written above.
        writer.Write((byte)0);
        writer.Write((byte)0);
        writer.Write((byte)0);
        writer.Write((byte)0);
        writer.Write((byte)0);
        writer.Write((byte)0);
        for (int j = 0; j < h; j++)
        {
            for (int i = 0; i < w; i++)
            {
                IByteCursor oldColor = m[j][i];
                if (oldColor != null)
                {
                    if ((oldColor as ColorValue5).Produce().B > 0)
                    {
                        writer.Write((byte)255);
                        writer.Write((byte)255);
                    }
                    else
                    {
                        writer.Write((byte)0);
                        writer.Write((byte)0);
                    }
                }
                else
                {
                    writer.Write((byte)0);
                    writer.Write((byte)0);

                }
            }
            if (w % 2 != 0)
            {
                writer.Write((byte)0);
                writer.Write((byte)0);
            }
        }
        writer.Flush();
        outStream.Seek(0, SeekOrigin.Begin);
        return outStream;
    }

}
