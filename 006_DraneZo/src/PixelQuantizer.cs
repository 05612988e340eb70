/*
 * Lowers the precision of the pixels in a packed four-byte image, but only at pixels that differ
 * from a neighbour. Process runs one pass per shift, from the largest shift down to 1. Each pass
 * slides a three-row buffer down the image and rewrites interior pixels that IsFlat rejects. The
 * new value comes from QuantizePixel, which handles each byte separately.
 */
using System;

internal static class PixelQuantizer
{
    public static bool Process(int width, int height, int quality, IIndexable pixels)
    {
        int[] rows;
        int passes = PixelQuantizer.GetPassCount(quality);
        rows = new int[3 * width];
        // When both width and height are under 64, the image is left unchanged. Every path returns
        // true.
        if (width < 64 && height < 64)
        {
            return true;
        }
        // Shift runs from passes down to 1. For example, quality 0 gives shifts 5 to 1, quality 40
        // gives 3 to 1, and quality 100 runs no pass.
        for (int pass = passes; pass != 0; pass--)
        {
            PixelQuantizer.ProcessPass(pass, rows, width, height, pixels);
        }
        return true;
    }

    private static void ProcessPass(int shift, int[] rows, int width, int height, IIndexable pixels)
    {
        int threshold = 1 << shift;
        int previous = 0;
        int current = width;
        int next = current + width;
        // The buffer holds pre-pass copies of the rows, so the neighbour checks never see values
        // already rewritten in this pass. Border rows and columns are never written.
        ChainTable.ewsu(pixels, (long)0, rows, (long)0, (long)(width * 2));
        for (int y = 1; y < height - 1; y++)
        {
            int rowStart = y * width;
            int nextRowStart = rowStart + width;
            ChainTable.ewsu(pixels, (long)nextRowStart, rows, (long)next, (long)width);
            for (int x = 1; x < width - 1; x++)
            {
                // A pixel that differs from its left, right, upper or lower neighbour is
                // rewritten. With shift 3, the threshold is 8.
                if (!PixelQuantizer.IsFlat(rows, previous, current, next, x, threshold))
                {
                    pixels[rowStart + x] = PixelQuantizer.QuantizePixel(rows[current + x], shift);
                }
            }
            int swap = previous;
            previous = current;
            current = next;
            // The three slot offsets rotate, so the oldest slot takes the next row on the
            // following iteration.
            next = swap;
        }
    }

    private static int QuantizePixel(int pixel, int shift)
    {
        return ((PixelQuantizer.QuantizeChannel(pixel >> 24 & 255, shift) << 24) | (PixelQuantizer.QuantizeChannel(pixel >> 16 & 255, shift) << 16)) | (PixelQuantizer.QuantizeChannel(pixel >> 8 & 255, shift) << 8) | PixelQuantizer.QuantizeChannel(pixel & 255, shift);
    }

    private static int QuantizeChannel(int value, int shift)
    {
        int best = value;
        int bestError = 256;
        int step = -1;
        while (step <= 1)
        {
            int reduced = 0;
            int error = 0;
            int candidate = NumberUtils.ToByte((double)(value + step * (1 << shift)));
            PixelQuantizer.ReduceChannel(value, candidate, shift, ref reduced, ref error);
            if (step != 0)
            {
                // The offset candidates carry a penalty of 1, so on equal error the value value
                // itself wins. For example, with shift 3 and value 200, the candidates 192, 200
                // and 208 give 198 (error 5), 206 (error 12) and 214 (error 29), and 198 is
                // chosen.
                error++;
            }
            if (error < bestError)
            {
                bestError = error;
                best = reduced;
            }
            step++;
        }
        return best;
    }

    private static void ReduceChannel(int original, int candidate, int shift, ref int reduced, ref int error)
    {
        // Clears the low shift bits and refills them with the top bits. With shift 3, the value
        // 200 (11001000) becomes 11001110, which is 206.
        reduced = (candidate & ~((1 << shift) - 1)) | candidate >> 8 - shift;
        error = 2 * Math.Abs(original - reduced);
    }

    private static bool IsSimilar(int first, int second, int threshold)
    {
        for (int i = 0; i < 4; i++)
        {
            int difference = (first >> i * 8 & 255) - (second >> i * 8 & 255);
            // The difference must stay strictly inside the threshold: with threshold 8, a
            // difference of 7 passes and 8 fails.
            if (difference >= threshold || difference <= -threshold)
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsFlat(int[] rows, int previous, int current, int next, int x, int threshold)
    {
        return PixelQuantizer.IsSimilar(rows[current + x], rows[current + x - 1], threshold) && (PixelQuantizer.IsSimilar(rows[current + x], rows[current + x + 1], threshold) && PixelQuantizer.IsSimilar(rows[current + x], rows[previous + x], threshold)) && PixelQuantizer.IsSimilar(rows[current + x], rows[next + x], threshold);
    }

    private static int GetPassCount(int quality)
    {
        return 5 - quality / 20;
    }
}
