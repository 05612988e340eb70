/*
 * Decodes one run-length-packed row into a buffer of ns.BytesPerRow bytes and hands it to the
 * image object. Each signed control byte n either copies the next n+1 bytes (0 to 127), repeats
 * the next byte 1-n times (-127 to -1), or is skipped (-128).
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class TiffCodec
{
    /// <summary>
    /// Decodes i bytes from the start of the array.
    /// </summary>
    public static int Decode(IImageData ns, byte[] a, int i, DecodeContext iff)
    {
        int result;
        result = Decode(ns, a, 0, i, iff);
        return result;
    }

    /// <summary>
    /// Returns 0 without touching ns when fewer than 2 bytes are given; otherwise it returns
    /// ns.BytesPerRow. Runs reaching past imageLength on input or past the row end on output are
    /// cut short.
    /// </summary>
    public static int Decode(IImageData ns, byte[] imageData, int startFrom, int imageLength, DecodeContext iff)
    {
        int num6;
        int num7;
        int num8;
        int num9;
        int count;
        byte[] array;
        byte[] array4;
        if (imageData.Length < 2)
        {
            return 0;
        }
        if (startFrom > imageData.Length)
        {
            throw new SystemException(StringTable5.Lookup(-844190701));
        }
        if (startFrom + imageLength > imageData.Length)
        {
            imageLength = imageData.Length - startFrom;
        }
        array = new byte[ns.BytesPerRow];
        num7 = 0;
        num6 = 0;
        while (num6 < imageLength && num7 < ns.BytesPerRow)
        {
            // Example: 02 41 42 43 copies the three bytes 41 42 43; FD 07 reads -3 and writes 07
            // four times.
            num9 = (sbyte)imageData[startFrom + num6];
            if (num9 > -1)
            {
                count = num9 + 1;
                // Clamps the count so the copy never reads beyond the last byte of the input
                // range.
                if (num6 + count > imageLength - 1)
                {
                    count = imageLength - num6 - 1;
                }
                if (num7 + count > ns.BytesPerRow)
                {
                    count = ns.BytesPerRow - num7;
                }
                num6++;
                Array.Copy(imageData, startFrom + num6, array, num7, count);
                num6 += count;
                num7 += count;
                continue;
            }
            if (num9 > -128 && num9 < 0)
            {
                num8 = -(sbyte)imageData[startFrom + num6] + 1;
                // A repeat code with no byte after it ends decoding.
                if (num6 + 1 > imageLength - 1)
                {
                    break;
                }
                if (num7 + num8 > ns.BytesPerRow)
                {
                    num8 = ns.BytesPerRow - num7;
                }
                ArrayFillHelper.cteq(array, num7, num7 + num8, imageData[startFrom + num6 + 1]);
                num6 += 2;
                num7 += num8;
            }
            else
            {
                num6++;
            }
        }
        // The unwritten tail of the row is filled with zeros.
        if (num7 < ns.BytesPerRow)
        {
            ArrayFillHelper.cteq(array, num7, array.Length - 1, (byte)0);
        }
        // The decoded count is reported before num7 is overwritten; the encoder gets its own copy
        // of the row, so later changes to array do not reach it.
        ns.__nca52feecc4727f981ee6624c(num7);
        array4 = new byte[array.Length];
        Array.Copy(array, array4, array.Length);
        ns.__nc199d812ef0a6c2ffaa17213(new RasterEncoder2.EncodedRow(ns, array4));
        num7 = ns.BytesPerRow;
        ns.SetPixels(array);
        return num7;
    }
}
