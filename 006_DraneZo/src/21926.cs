/*
 * Computes a separable sliding-window extreme filter on bitmaps: each ARGB channel of a pixel is
 * replaced, independently, by the maximum or minimum of that channel over a
 * (2·radiusX+1)×(2·radiusY+1) rectangle clipped at the image edges. Configure sets the radii and
 * the direction. ApplyFilter runs a horizontal pass from source into dest, then a vertical pass
 * that reads and rewrites dest in place, handing images too small for a full window to
 * FilterNarrowRows or FilterShortColumns. Each pass buffers the window per channel with the slot
 * of the current extreme and rescans only when that slot leaves the window. A page-setup property
 * set filled from binary records and a factory that creates resolvers complete the file.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The radii, window sizes and direction live in fields set by Configure and read by every filter
/// method; the per-channel buffers are local to each call and are not kept between calls.
/// </summary>
internal sealed class SlidingExtremaFilter
{
    /// <summary>
    /// Half-width of the window in columns: output column c takes the extreme over columns
    /// c-radiusX..c+radiusX that lie inside the row.
    /// </summary>
    private int radiusX;
    /// <summary>
    /// Half-height of the window in rows, used the same way by the vertical pass.
    /// </summary>
    private int radiusY;
    /// <summary>
    /// True selects the maximum of each channel and false the minimum; it is passed to IsBetter on
    /// every comparison.
    /// </summary>
    private bool findMaximum;
    /// <summary>
    /// 2*radiusX+1 after Configure; it sizes the circular row buffers in ApplyFilter and is the
    /// modulus for their head slot. It stays zero until Configure succeeds.
    /// </summary>
    private int windowWidth;
    /// <summary>
    /// 2*radiusY+1 after Configure; it sizes the circular column buffers and is the modulus for the
    /// vertical head slot.
    /// </summary>
    private int windowHeight;

    /// <summary>
    /// Finishes rebuilding an extreme in a linear buffer after the entry at head has left the
    /// window. The caller has already seeded best and bestIndex from slot head+1, so this method
    /// visits slots head+2 through end-1. For head=0 and end=5 it checks slots 2, 3 and 4. value is
    /// only scratch, and on return the caller's variable holds the last slot read.
    /// </summary>
    private void ScanTail(int head, int end, ref int value, int[] values, ref int best, ref int bestIndex)
    {
        for (int index = head + 2; index < end; index++)
        {
            value = values[index];
            if (IsBetter(value, best, findMaximum))
            {
                best = value;
                bestIndex = index;
            }
        }
    }

    /// <summary>
    /// Rescans count-1 consecutive slots of a circular buffer, starting at index and wrapping
    /// modulo length, and folds each slot into best and bestIndex. index is advanced in place, so
    /// callers pass a temporary copy of their start slot. With count=4, index=3 and length=5 it
    /// visits slots 3, 4 and 0. Callers seed best with the slot just past the last one visited, so
    /// all count slots still in the window get covered. With count=1 nothing is scanned and the
    /// seed stands.
    /// </summary>
    private void ScanCircular(int count, ref int value, ref int[] values, ref int index, ref int best, ref int bestIndex, int length)
    {
        for (int step = 1; step < count; step++)
        {
            value = values[index];
            if (IsBetter(value, best, findMaximum))
            {
                best = value;
                bestIndex = index;
            }
            index = (index + 1) % length;
        }
    }

    /// <summary>
    /// Accepts the settings only when both radii are positive. If either is zero or negative, the
    /// method returns without touching any field, so earlier settings, or the all-zero defaults,
    /// stay in effect. For horizontalRadius=2 and verticalRadius=1 the window becomes 5 columns by
    /// 3 rows.
    /// </summary>
    public void Configure(int horizontalRadius, int verticalRadius, bool maximum)
    {
        if (horizontalRadius > 0)
        {
            if (verticalRadius <= 0)
            {
                return;
            }

            radiusX = horizontalRadius;
            radiusY = verticalRadius;
            windowWidth = (2 * horizontalRadius) + 1;
            windowHeight = (2 * verticalRadius) + 1;
            findMaximum = maximum;
        }
    }

    /// <summary>
    /// Returns a rectangle at the origin with the bitmap's full width and height; it does not
    /// depend on the configured radii.
    /// </summary>
    public System.Drawing.Rectangle GetBounds(System.Drawing.Bitmap bitmap)
    {
        return new Rectangle(0, 0, bitmap.Width, bitmap.Height);
    }

    public System.Drawing.Rectangle GetBounds(System.Drawing.Image image)
    {
        return new Rectangle(0, 0, image.Width, image.Height);
    }

    /// <summary>
    /// Decides whether candidate replaces the current extreme. With maximum true it returns true
    /// when candidate &gt;= current; with maximum false, when candidate &lt;= current. Equal values
    /// always return true, so on a tie the candidate visited later takes over the index. Comparing
    /// 7 against 7 moves the tracked slot to the later sample in either mode.
    /// </summary>
    private static bool IsBetter(int candidate, int current, bool maximum)
    {
        if (candidate > current)
        {
            return maximum;
        }
        return (candidate >= current) || !maximum;
    }

    /// <summary>
    /// Horizontal pass for rows no wider than 2*radiusX, where no column ever sees a full window.
    /// It reads source and writes dest at row*Width+column on each bitmap. There are two cases:
    /// rows no wider than radiusX, and rows from radiusX+1 to 2*radiusX wide.
    /// </summary>
    private void FilterNarrowRows(System.Drawing.Bitmap source, System.Drawing.Bitmap dest)
    {
        int head, alpha, red, green, blue;

        int width = source.Width;
        int destIndex, sampleAlpha, sampleRed, sampleGreen, sampleBlue, sourceIndex;
        int lead, step, pixel, sample;
        int[] alphas, reds, greens, blues;
        int alphaIndex, redIndex, greenIndex, blueIndex;
        int row, column, fill, pad;

        int height = source.Height;
        // Zeroed because these variables are later passed by ref to ScanTail, which C# allows only
        // for definitely assigned variables.
        sampleAlpha = 0;
        sampleRed = 0;
        sampleGreen = 0;
        sampleBlue = 0;

        // When width <= radiusX, every column's window reaches past both ends of the row. With
        // width 3 and radiusX 4, column 0 spans -4..4 and column 2 spans -2..6. All outputs
        // therefore equal the extreme of the whole row, so one extreme per row is computed and
        // written to every column.
        if (width <= radiusX)
        {
            for (row = 0; row < height; row++)
            {
                sourceIndex = row * source.Width;
                destIndex = row * dest.Width;

                pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex));
                sourceIndex++;
                // Alpha is shifted down to 0..255, while red and green are masked but left in
                // place, red in bits 16-23 and green in bits 8-15. A mask keeps a single channel's
                // ordering, so comparisons work unshifted, and the shift happens only when the
                // output Color is built.
                alpha = (pixel >> 24) & 0xff;
                red = pixel & 0x00ff0000;
                green = pixel & 0x0000ff00;
                blue = pixel & 0x000000ff;

                for (column = 1; column < width; column++)
                {
                    sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));
                    sampleAlpha = (sample >> 24) & 0xff;
                    sampleRed = sample & 0x00ff0000;
                    sampleGreen = sample & 0x0000ff00;
                    sampleBlue = sample & 0x000000ff;
                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                    }
                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                    }
                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                    }
                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                    }
                }

                // Runs only after the whole row has been read, so every column gets the same
                // row-wide extreme.
                for (fill = 0; fill < width; fill++)
                {
                    BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                }
            }
            return;
        }

        // One entry per column, indexed by column number, so this path needs no wraparound; the
        // arrays are allocated once and reused for every row.
        alphas = new int[width];
        reds = new int[width];
        greens = new int[width];
        blues = new int[width];

        for (row = 0; row < height; row++)
        {
            sourceIndex = row * source.Width;
            destIndex = row * dest.Width;
            // head is the column that leaves the window at the next step of the final loop; each
            // *Index variable is the column that holds that channel's current extreme.
            head = 0;
            alphaIndex = 0;
            redIndex = 0;
            greenIndex = 0;
            blueIndex = 0;

            // Column 0 seeds slot 0 and the starting extreme of every channel.
            pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));
            alpha = (pixel >> 24) & 0xff;
            red = pixel & 0x00ff0000;
            green = pixel & 0x0000ff00;
            blue = pixel & 0x000000ff;
            alphas[0] = alpha;
            reds[0] = red;
            greens[0] = green;
            blues[0] = blue;

            // Reads columns 1..radiusX, all inside column 0's window; radiusX < width holds on
            // this path, so the reads stay within the row.
            for (lead = 1; lead <= radiusX; lead++)
            {
                sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));
                sampleAlpha = (sample >> 24) & 0xff;
                sampleRed = sample & 0x00ff0000;
                sampleGreen = sample & 0x0000ff00;
                sampleBlue = sample & 0x000000ff;
                alphas[lead] = sampleAlpha;
                reds[lead] = sampleRed;
                greens[lead] = sampleGreen;
                blues[lead] = sampleBlue;
                if (IsBetter(sampleAlpha, alpha, findMaximum))
                {
                    alpha = sampleAlpha;
                    alphaIndex = lead;
                }
                if (IsBetter(sampleRed, red, findMaximum))
                {
                    red = sampleRed;
                    redIndex = lead;
                }
                if (IsBetter(sampleGreen, green, findMaximum))
                {
                    green = sampleGreen;
                    greenIndex = lead;
                }
                if (IsBetter(sampleBlue, blue, findMaximum))
                {
                    blue = sampleBlue;
                    blueIndex = lead;
                }
            }

            // Column 0's window is columns 0..radiusX, which is complete once the lead loop ends.
            BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));

            // Each step adds column step+radiusX and emits column step; step-radiusX stays below
            // zero, so no column has left the window yet. The loop stops after the last column,
            // width-1, is read. For width 5 and radiusX 3 it runs once, reading column 4 and
            // emitting column 1.
            for (step = 1; step <= width - radiusX - 1; step++)
            {
                pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));
                alpha = alphas[alphaIndex];
                sampleAlpha = (pixel >> 24) & 0xff;
                alphas[step + radiusX] = sampleAlpha;
                if (IsBetter(sampleAlpha, alpha, findMaximum))
                {
                    alpha = sampleAlpha;
                    alphaIndex = step + radiusX;
                }
                red = reds[redIndex];
                sampleRed = pixel & 0x00ff0000;
                reds[step + radiusX] = sampleRed;
                if (IsBetter(sampleRed, red, findMaximum))
                {
                    red = sampleRed;
                    redIndex = step + radiusX;
                }
                green = greens[greenIndex];
                sampleGreen = pixel & 0x0000ff00;
                greens[step + radiusX] = sampleGreen;
                if (IsBetter(sampleGreen, green, findMaximum))
                {
                    green = sampleGreen;
                    greenIndex = step + radiusX;
                }
                blue = blues[blueIndex];
                sampleBlue = pixel & 0x000000ff;
                blues[step + radiusX] = sampleBlue;
                if (IsBetter(sampleBlue, blue, findMaximum))
                {
                    blue = sampleBlue;
                    blueIndex = step + radiusX;
                }
                BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
            }

            // Columns width-radiusX through radiusX have windows that cover the whole row, so each
            // equals the previous output, which already covers every column. For width 5 and
            // radiusX 3, columns 2 and 3 are copied from column 1. The copy reads back from dest,
            // so it must follow the write of the column before it.
            for (pad = width - radiusX; pad <= radiusX; pad++)
            {
                BitmapPixels.SetPixelAt(ref dest, destIndex, BitmapPixels.GetPixelAt(dest, destIndex - 1));
                destIndex++;
            }

            // The remaining columns each lose column head from the left edge and gain nothing,
            // because the last column has already been read. For width 5 and radiusX 3, column 4
            // drops column 0, leaving columns 1..4.
            for (column = radiusX + 1; column < width; column++)
            {
                // The extreme left with column head, so it is rebuilt over head+1..width-1: slot
                // head+1 is the seed and ScanTail covers the rest.
                if (alphaIndex == head)
                {
                    alpha = alphas[head + 1];
                    alphaIndex = head + 1;
                    ScanTail(head, width, ref sampleAlpha, alphas, ref alpha, ref alphaIndex);
                }
                else
                {
                    alpha = alphas[alphaIndex];
                }
                if (redIndex == head)
                {
                    red = reds[head + 1];
                    redIndex = head + 1;
                    ScanTail(head, width, ref sampleRed, reds, ref red, ref redIndex);
                }
                else
                {
                    red = reds[redIndex];
                }
                if (greenIndex == head)
                {
                    green = greens[head + 1];
                    greenIndex = head + 1;
                    ScanTail(head, width, ref sampleGreen, greens, ref green, ref greenIndex);
                }
                else
                {
                    green = greens[greenIndex];
                }
                if (blueIndex == head)
                {
                    blue = blues[head + 1];
                    blueIndex = head + 1;
                    ScanTail(head, width, ref sampleBlue, blues, ref blue, ref blueIndex);
                }
                else
                {
                    blue = blues[blueIndex];
                }
                // Advanced only after all four channels are checked, because each one compares
                // against the same departing column.
                head++;
                BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
            }
        }
    }

    /// <summary>
    /// Vertical counterpart of FilterNarrowRows for images no taller than 2*radiusY, working column
    /// by column with a step of dest.Width per row. It reads and writes dest, filtering the
    /// horizontal result in place, and its loops run over source's width and height.
    /// </summary>
    private void FilterShortColumns(System.Drawing.Bitmap source, System.Drawing.Bitmap dest)
    {
        int head, destIndex, sourceIndex, alpha, red, green, blue;
        int height, sampleAlpha, sampleRed, sampleGreen, sampleBlue;
        int lead, step, pixel, sample, stride;
        int[] alphas, reds, greens, blues;
        int alphaIndex, redIndex, greenIndex, blueIndex;
        int column, offset, row, fill, pad;

        int width = source.Width;
        height = source.Height;
        offset = 0;
        stride = dest.Width;
        sampleAlpha = 0;
        sampleRed = 0;
        sampleGreen = 0;
        sampleBlue = 0;

        // When height <= radiusY, every row's window spans the whole column, so one extreme per
        // column is written to every row. Each column is read completely before any of it is
        // written, which keeps the in-place update correct.
        if (height <= radiusY)
        {
            for (column = 0; column < width; column++)
            {
                destIndex = offset + column;
                sourceIndex = offset + column;
                // Reads dest rather than source, because this pass filters the output of the
                // horizontal pass.
                pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                sourceIndex += stride;

                alpha = (pixel >> 24) & 0xff;
                red = pixel & 0x00ff0000;
                green = pixel & 0x0000ff00;
                blue = pixel & 0x000000ff;

                for (row = 1; row < height; row++)
                {
                    sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                    sourceIndex += stride;

                    sampleAlpha = (sample >> 24) & 0xff;
                    sampleRed = sample & 0x00ff0000;
                    sampleGreen = sample & 0x0000ff00;
                    sampleBlue = sample & 0x000000ff;

                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                    }

                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                    }

                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                    }

                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                    }
                }

                for (fill = 0; fill < height; fill++)
                {
                    BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    destIndex += dest.Width;
                }
            }
            return;
        }

        // Indexed by row number within the current column and reused for every column.
        alphas = new int[height];
        reds = new int[height];
        greens = new int[height];
        blues = new int[height];

        for (column = 0; column < width; column++)
        {
            destIndex = offset + column;
            sourceIndex = offset + column;
            head = 0;
            alphaIndex = 0;
            redIndex = 0;
            greenIndex = 0;
            blueIndex = 0;

            pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
            sourceIndex += stride;

            alpha = (pixel >> 24) & 0xff;
            red = pixel & 0x00ff0000;
            green = pixel & 0x0000ff00;
            blue = pixel & 0x000000ff;

            alphas[0] = alpha;
            reds[0] = red;
            greens[0] = green;
            blues[0] = blue;

            // Reads rows 1..radiusY. No row of this column has been written yet, so these are
            // still the horizontal-pass values.
            for (lead = 1; lead <= radiusY; lead++)
            {
                sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                sourceIndex += stride;

                sampleAlpha = (sample >> 24) & 0xff;
                sampleRed = sample & 0x00ff0000;
                sampleGreen = sample & 0x0000ff00;
                sampleBlue = sample & 0x000000ff;

                alphas[lead] = sampleAlpha;
                reds[lead] = sampleRed;
                greens[lead] = sampleGreen;
                blues[lead] = sampleBlue;

                if (IsBetter(sampleAlpha, alpha, findMaximum))
                {
                    alpha = sampleAlpha;
                    alphaIndex = lead;
                }
                if (IsBetter(sampleRed, red, findMaximum))
                {
                    red = sampleRed;
                    redIndex = lead;
                }
                if (IsBetter(sampleGreen, green, findMaximum))
                {
                    green = sampleGreen;
                    greenIndex = lead;
                }
                if (IsBetter(sampleBlue, blue, findMaximum))
                {
                    blue = sampleBlue;
                    blueIndex = lead;
                }
            }

            // Row 0's window is rows 0..radiusY.
            BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
            destIndex += stride;

            // Reads row step+radiusY and writes row step, so every read lands on a row not yet
            // overwritten in this column.
            for (step = 1; step <= height - radiusY - 1; step++)
            {
                pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                sourceIndex += stride;

                alpha = alphas[alphaIndex];
                sampleAlpha = (pixel >> 24) & 0xff;
                alphas[step + radiusY] = sampleAlpha;
                if (IsBetter(sampleAlpha, alpha, findMaximum))
                {
                    alpha = sampleAlpha;
                    alphaIndex = step + radiusY;
                }

                red = reds[redIndex];
                sampleRed = pixel & 0x00ff0000;
                reds[step + radiusY] = sampleRed;
                if (IsBetter(sampleRed, red, findMaximum))
                {
                    red = sampleRed;
                    redIndex = step + radiusY;
                }

                green = greens[greenIndex];
                sampleGreen = pixel & 0x0000ff00;
                greens[step + radiusY] = sampleGreen;
                if (IsBetter(sampleGreen, green, findMaximum))
                {
                    green = sampleGreen;
                    greenIndex = step + radiusY;
                }

                blue = blues[blueIndex];
                sampleBlue = pixel & 0x000000ff;
                blues[step + radiusY] = sampleBlue;
                if (IsBetter(sampleBlue, blue, findMaximum))
                {
                    blue = sampleBlue;
                    blueIndex = step + radiusY;
                }
                BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                destIndex += stride;
            }

            // Rows height-radiusY through radiusY span the whole column; each copies the
            // already-written row directly above it, at destIndex-dest.Width.
            for (pad = height - radiusY; pad <= radiusY; pad++)
            {
                BitmapPixels.SetPixelAt(ref dest, destIndex, BitmapPixels.GetPixelAt(dest, destIndex - dest.Width));
                destIndex += stride;
            }

            // The last rows only drop row head from the top. Every row of the column is already
            // buffered, so no reads are needed.
            for (row = radiusY + 1; row < height; row++)
            {
                if (alphaIndex == head)
                {
                    alpha = alphas[head + 1];
                    alphaIndex = head + 1;
                    ScanTail(head, height, ref sampleAlpha, alphas, ref alpha, ref alphaIndex);
                }
                else
                {
                    alpha = alphas[alphaIndex];
                }
                if (redIndex == head)
                {
                    red = reds[head + 1];
                    redIndex = head + 1;
                    ScanTail(head, height, ref sampleRed, reds, ref red, ref redIndex);
                }
                else
                {
                    red = reds[redIndex];
                }
                if (greenIndex == head)
                {
                    green = greens[head + 1];
                    greenIndex = head + 1;
                    ScanTail(head, height, ref sampleGreen, greens, ref green, ref greenIndex);
                }
                else
                {
                    green = greens[greenIndex];
                }
                if (blueIndex == head)
                {
                    blue = blues[head + 1];
                    blueIndex = head + 1;
                    ScanTail(head, height, ref sampleBlue, blues, ref blue, ref blueIndex);
                }
                else
                {
                    blue = blues[blueIndex];
                }
                head++;
                BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                destIndex += dest.Width;
            }
        }
    }

    /// <summary>
    /// Runs the horizontal pass from source into dest, then the vertical pass on dest in place, and
    /// returns the same dest instance. Pixels are addressed as row*Width+column on each bitmap, and
    /// all loops run over source's width and height, so dest needs at least that many rows and
    /// columns.
    /// </summary>
    public System.Drawing.Bitmap ApplyFilter(System.Drawing.Bitmap source, System.Drawing.Bitmap dest)
    {
        int head, alpha, red, green, blue, sampleAlpha, sampleRed, sampleGreen, sampleBlue;
        int destIndex, alphaIndex, redIndex, greenIndex, blueIndex, pixel, sourceIndex, lead, step;
        int[] rowAlphas, rowReds, rowGreens, rowBlues;
        int first, sample;
        int[] columnAlphas, columnReds, columnGreens, columnBlues;
        int destStride, slot, remaining, width, height, row, column, scan, previous, next, tail;
        int sourceOffset = 0;
        int destOffset = 0;

        width = source.Width;
        height = source.Height;
        int sourceStride = source.Width;
        destStride = dest.Width;
        // A zero window size, as left on an instance that was never configured, is replaced by the
        // source dimension before the buffers are sized. The new value is stored in the field and
        // stays for later calls.
        if (windowWidth == 0)
        {
            windowWidth = source.Width;
        }
        if (windowHeight == 0)
        {
            windowHeight = source.Height;
        }
        // Zeroed for the by-ref ScanCircular calls, which need definitely assigned variables.
        sampleAlpha = 0;
        sampleRed = 0;
        sampleGreen = 0;
        sampleBlue = 0;

        // The circular path needs at least one column whose window is full, which requires width >
        // 2*radiusX; narrower images go to FilterNarrowRows. Either way, the vertical pass runs
        // next.
        if (width <= 2 * radiusX)
        {
            FilterNarrowRows(source, dest);
        }
        else
        {
            // Circular buffers of windowWidth slots per channel: head marks the slot holding the
            // oldest sample, which the next sample overwrites.
            rowAlphas = new int[windowWidth];
            rowReds = new int[windowWidth];
            rowGreens = new int[windowWidth];
            rowBlues = new int[windowWidth];

            for (row = 0; row < height; row++)
            {
                // Row starts are computed separately because source and dest may have different
                // widths.
                sourceIndex = sourceOffset + (row * sourceStride);
                destIndex = destOffset + (row * destStride);
                head = 0;
                alphaIndex = 0;
                redIndex = 0;
                greenIndex = 0;
                blueIndex = 0;

                // Column 0 fills slot 0 of every channel buffer and seeds its extreme; every index
                // variable starts at slot 0.
                first = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));

                alpha = (first >> 24) & 0xff;
                red = first & 0x00ff0000;
                green = first & 0x0000ff00;
                blue = first & 0x000000ff;

                rowAlphas[0] = alpha;
                rowReds[0] = red;
                rowGreens[0] = green;
                rowBlues[0] = blue;

                // Fills slots 1..radiusX with columns 1..radiusX and tracks each channel's
                // extreme, completing column 0's window.
                for (lead = 1; lead <= radiusX; lead++)
                {
                    sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));

                    sampleAlpha = (sample >> 24) & 0xff;
                    sampleRed = sample & 0x00ff0000;
                    sampleGreen = sample & 0x0000ff00;
                    sampleBlue = sample & 0x000000ff;

                    rowAlphas[lead] = sampleAlpha;
                    rowReds[lead] = sampleRed;
                    rowGreens[lead] = sampleGreen;
                    rowBlues[lead] = sampleBlue;

                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                        alphaIndex = lead;
                    }

                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                        redIndex = lead;
                    }

                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                        greenIndex = lead;
                    }

                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                        blueIndex = lead;
                    }
                }

                if ((alpha <= 255) && ((red >> 16) <= 255) && ((green >> 8) <= 255) && (blue <= 255))
                {
                    BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb(alpha, red >> 16, green >> 8, blue));
                }

                // For columns 1..radiusX, each step reads column step+radiusX into slot
                // step+radiusX while nothing leaves the window. With radiusX 2, step 1 fills slot
                // 3 and step 2 fills slot 4, so all 5 slots are full when the loop ends.
                for (step = 1; step <= radiusX; step++)
                {
                    pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));
                    alpha = rowAlphas[alphaIndex];
                    sampleAlpha = (pixel >> 24) & 0xff;
                    rowAlphas[step + radiusX] = sampleAlpha;

                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                        alphaIndex = step + radiusX;
                    }

                    red = rowReds[redIndex];
                    sampleRed = pixel & 0x00ff0000;
                    rowReds[step + radiusX] = sampleRed;

                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                        redIndex = step + radiusX;
                    }

                    green = rowGreens[greenIndex];
                    sampleGreen = pixel & 0x0000ff00;
                    rowGreens[step + radiusX] = sampleGreen;

                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                        greenIndex = step + radiusX;
                    }

                    blue = rowBlues[blueIndex];
                    sampleBlue = pixel & 0x000000ff;
                    rowBlues[step + radiusX] = sampleBlue;

                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                        blueIndex = step + radiusX;
                    }

                    BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                }

                // Full-window columns: each reads column column+radiusX into slot head, replacing
                // the sample of column column-radiusX-1, which has just left. With radiusX 1,
                // column 2 reads column 3 into slot 0 and evicts column 0, leaving columns 1..3.
                for (column = radiusX + 1; column <= width - 1 - radiusX; column++)
                {
                    pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, sourceIndex++));

                    sampleAlpha = (pixel >> 24) & 0xff;
                    sampleRed = pixel & 0x00ff0000;
                    sampleGreen = pixel & 0x0000ff00;
                    sampleBlue = pixel & 0x000000ff;

                    // The new sample overwrites slot head before the checks below. A channel whose
                    // extreme sat in that slot has therefore lost it and must rescan.
                    rowAlphas[head] = sampleAlpha;
                    rowReds[head] = sampleRed;
                    rowGreens[head] = sampleGreen;
                    rowBlues[head] = sampleBlue;

                    // Rescans all windowWidth slots, which now hold exactly the current window,
                    // starting from slot 0.
                    if (alphaIndex == head)
                    {
                        alpha = rowAlphas[0];
                        alphaIndex = 0;
                        for (scan = 1; scan < windowWidth; scan++)
                        {
                            sampleAlpha = rowAlphas[scan];
                            if (IsBetter(sampleAlpha, alpha, findMaximum))
                            {
                                alpha = sampleAlpha;
                                alphaIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        // The old extreme is still in the window, so only the new sample can beat
                        // it.
                        alpha = rowAlphas[alphaIndex];
                        if (IsBetter(sampleAlpha, alpha, findMaximum))
                        {
                            alpha = sampleAlpha;
                            alphaIndex = head;
                        }
                    }

                    if (redIndex == head)
                    {
                        red = rowReds[0];
                        redIndex = 0;
                        for (scan = 1; scan < windowWidth; scan++)
                        {
                            sampleRed = rowReds[scan];
                            if (IsBetter(sampleRed, red, findMaximum))
                            {
                                red = sampleRed;
                                redIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        red = rowReds[redIndex];
                        if (IsBetter(sampleRed, red, findMaximum))
                        {
                            red = sampleRed;
                            redIndex = head;
                        }
                    }

                    if (greenIndex == head)
                    {
                        green = rowGreens[0];
                        greenIndex = 0;
                        for (scan = 1; scan < windowWidth; scan++)
                        {
                            sampleGreen = rowGreens[scan];
                            if (IsBetter(sampleGreen, green, findMaximum))
                            {
                                green = sampleGreen;
                                greenIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        green = rowGreens[greenIndex];
                        if (IsBetter(sampleGreen, green, findMaximum))
                        {
                            green = sampleGreen;
                            greenIndex = head;
                        }
                    }

                    if (blueIndex == head)
                    {
                        blue = rowBlues[0];
                        blueIndex = 0;
                        for (scan = 1; scan < windowWidth; scan++)
                        {
                            sampleBlue = rowBlues[scan];
                            if (IsBetter(sampleBlue, blue, findMaximum))
                            {
                                blue = sampleBlue;
                                blueIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        blue = rowBlues[blueIndex];
                        if (IsBetter(sampleBlue, blue, findMaximum))
                        {
                            blue = sampleBlue;
                            blueIndex = head;
                        }
                    }

                    BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    // head now points at the next oldest slot; after the middle loop it is where
                    // the tail loop starts evicting.
                    head = (head + 1) % windowWidth;
                }

                // Slot of the newest sample read; it stays fixed because the tail loop reads
                // nothing new.
                previous = head == 0 ? windowWidth - 1 : head - 1;
                // Window size after the first tail eviction, reduced by one per tail column;
                // ScanCircular uses it to visit only the slots still in the window.
                remaining = windowWidth - 1;

                // The last radiusX columns each drop slot head and add nothing, so the window
                // shrinks from 2*radiusX samples to radiusX+1.
                for (tail = width - radiusX; tail < width; tail++)
                {
                    // The rescan runs from the slot after the evicted one up to the slot before
                    // previous, with previous used as the seed.
                    next = (head + 1) % windowWidth;
                    // If the extreme is leaving, the newest sample seeds the rescan over the older
                    // ones; otherwise alpha still holds the extreme from the previous column.
                    if (alphaIndex == head)
                    {
                        alpha = rowAlphas[previous];
                        int alphaStart = next;
                        ScanCircular(remaining, ref sampleAlpha, ref rowAlphas, ref alphaStart, ref alpha, ref alphaIndex, windowWidth);
                    }

                    if (redIndex == head)
                    {
                        red = rowReds[previous];
                        int redStart = next;
                        ScanCircular(remaining, ref sampleRed, ref rowReds, ref redStart, ref red, ref redIndex, windowWidth);
                    }

                    if (greenIndex == head)
                    {
                        green = rowGreens[previous];
                        int greenStart = next;
                        ScanCircular(remaining, ref sampleGreen, ref rowGreens, ref greenStart, ref green, ref greenIndex, windowWidth);
                    }

                    if (blueIndex == head)
                    {
                        blue = rowBlues[previous];
                        int blueStart = next;
                        ScanCircular(remaining, ref sampleBlue, ref rowBlues, ref blueStart, ref blue, ref blueIndex, windowWidth);
                    }

                    BitmapPixels.SetPixelAt(ref dest, destIndex++, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    head = (head + 1) % windowWidth;
                    // One fewer sample remains in the window for the next column.
                    remaining--;
                }
            }
        }

        // Vertical pass: images no taller than 2*radiusY go to FilterShortColumns; otherwise the
        // circular path below mirrors the horizontal one, column by column.
        if (height <= 2 * radiusY)
        {
            FilterShortColumns(source, dest);
        }
        else
        {
            columnAlphas = new int[windowHeight];
            columnReds = new int[windowHeight];
            columnGreens = new int[windowHeight];
            columnBlues = new int[windowHeight];

            for (column = 0; column < width; column++)
            {
                destIndex = destOffset + column;
                // Reads come from dest at the same positions as the writes, so the horizontal
                // result is filtered in place. Within a column, reads run radiusY rows ahead of
                // writes, so no read sees an already-filtered value.
                sourceIndex = destOffset + column;
                head = 0;
                alphaIndex = 0;
                redIndex = 0;
                greenIndex = 0;
                blueIndex = 0;

                // Row 0 of this column, taken from the horizontal result, seeds slot 0.
                first = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                sourceIndex += destStride;
                alpha = (first >> 24) & 0xff;
                red = first & 0x00ff0000;
                green = first & 0x0000ff00;
                blue = first & 0x000000ff;
                columnAlphas[0] = alpha;
                columnReds[0] = red;
                columnGreens[0] = green;
                columnBlues[0] = blue;

                for (lead = 1; lead <= radiusY; lead++)
                {
                    sample = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                    sourceIndex += destStride;
                    sampleAlpha = (sample >> 24) & 0xff;
                    sampleRed = sample & 0x00ff0000;
                    sampleGreen = sample & 0x0000ff00;
                    sampleBlue = sample & 0x000000ff;
                    columnAlphas[lead] = sampleAlpha;
                    columnReds[lead] = sampleRed;
                    columnGreens[lead] = sampleGreen;
                    columnBlues[lead] = sampleBlue;
                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                        alphaIndex = lead;
                    }
                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                        redIndex = lead;
                    }
                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                        greenIndex = lead;
                    }
                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                        blueIndex = lead;
                    }
                }
                if (alpha <= 255 && (red >> 16) <= 255 && (green >> 8) <= 255 && blue <= 255)
                {
                    BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb(alpha, red >> 16, green >> 8, blue));
                }
                destIndex += dest.Width;
                // Rows 1..radiusY grow the window downward; slot step+radiusY receives the row
                // just read.
                for (step = 1; step <= radiusY; step++)
                {
                    slot = step + radiusY;
                    pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                    sourceIndex += destStride;
                    alpha = columnAlphas[alphaIndex];
                    sampleAlpha = (pixel >> 24) & 0xff;
                    columnAlphas[slot] = sampleAlpha;
                    if (IsBetter(sampleAlpha, alpha, findMaximum))
                    {
                        alpha = sampleAlpha;
                        alphaIndex = slot;
                    }
                    red = columnReds[redIndex];
                    sampleRed = pixel & 0x00ff0000;
                    columnReds[slot] = sampleRed;
                    if (IsBetter(sampleRed, red, findMaximum))
                    {
                        red = sampleRed;
                        redIndex = slot;
                    }
                    green = columnGreens[greenIndex];
                    sampleGreen = pixel & 0x0000ff00;
                    columnGreens[slot] = sampleGreen;
                    if (IsBetter(sampleGreen, green, findMaximum))
                    {
                        green = sampleGreen;
                        greenIndex = slot;
                    }
                    blue = columnBlues[blueIndex];
                    sampleBlue = pixel & 0x000000ff;
                    columnBlues[slot] = sampleBlue;
                    if (IsBetter(sampleBlue, blue, findMaximum))
                    {
                        blue = sampleBlue;
                        blueIndex = slot;
                    }
                    BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    destIndex += destStride;
                }
                // Full-window rows: row row+radiusY overwrites slot head, which held row
                // row-radiusY-1.
                for (row = radiusY + 1; row <= height - 1 - radiusY; row++)
                {
                    pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(dest, sourceIndex));
                    sourceIndex += destStride;
                    sampleAlpha = (pixel >> 24) & 0xff;
                    sampleRed = pixel & 0x00ff0000;
                    sampleGreen = pixel & 0x0000ff00;
                    sampleBlue = pixel & 0x000000ff;
                    columnAlphas[head] = sampleAlpha;
                    columnReds[head] = sampleRed;
                    columnGreens[head] = sampleGreen;
                    columnBlues[head] = sampleBlue;
                    if (alphaIndex == head)
                    {
                        alpha = columnAlphas[0];
                        alphaIndex = 0;
                        // scan <= 2*radiusY visits slots 1..windowHeight-1 when windowHeight is
                        // 2*radiusY+1, as Configure sets it.
                        for (scan = 1; scan <= 2 * radiusY; scan++)
                        {
                            sampleAlpha = columnAlphas[scan];
                            if (IsBetter(sampleAlpha, alpha, findMaximum))
                            {
                                alpha = sampleAlpha;
                                alphaIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        alpha = columnAlphas[alphaIndex];
                        if (IsBetter(sampleAlpha, alpha, findMaximum))
                        {
                            alpha = sampleAlpha;
                            alphaIndex = head;
                        }
                    }
                    if (redIndex == head)
                    {
                        red = columnReds[0];
                        redIndex = 0;
                        for (scan = 1; scan <= 2 * radiusY; scan++)
                        {
                            sampleRed = columnReds[scan];
                            if (IsBetter(sampleRed, red, findMaximum))
                            {
                                red = sampleRed;
                                redIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        red = columnReds[redIndex];
                        if (IsBetter(sampleRed, red, findMaximum))
                        {
                            red = sampleRed;
                            redIndex = head;
                        }
                    }
                    if (greenIndex == head)
                    {
                        green = columnGreens[0];
                        greenIndex = 0;
                        for (scan = 1; scan <= 2 * radiusY; scan++)
                        {
                            sampleGreen = columnGreens[scan];
                            if (IsBetter(sampleGreen, green, findMaximum))
                            {
                                green = sampleGreen;
                                greenIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        green = columnGreens[greenIndex];
                        if (IsBetter(sampleGreen, green, findMaximum))
                        {
                            green = sampleGreen;
                            greenIndex = head;
                        }
                    }
                    if (blueIndex == head)
                    {
                        blue = columnBlues[0];
                        blueIndex = 0;
                        for (scan = 1; scan <= 2 * radiusY; scan++)
                        {
                            sampleBlue = columnBlues[scan];
                            if (IsBetter(sampleBlue, blue, findMaximum))
                            {
                                blue = sampleBlue;
                                blueIndex = scan;
                            }
                        }
                    }
                    else
                    {
                        blue = columnBlues[blueIndex];
                        if (IsBetter(sampleBlue, blue, findMaximum))
                        {
                            blue = sampleBlue;
                            blueIndex = head;
                        }
                    }
                    BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    destIndex += destStride;
                    // head cycles through windowHeight slots, always naming the oldest row in the
                    // buffer.
                    head = (head + 1) % windowHeight;
                }
                // Slot of the newest row read; 2*radiusY is the last slot index when the window
                // was set by Configure.
                previous = head == 0 ? 2 * radiusY : head - 1;
                remaining = windowHeight - 1;
                // The bottom radiusY rows shrink the window the same way the horizontal tail does.
                for (tail = height - radiusY; tail < height; tail++)
                {
                    next = (head + 1) % windowHeight;
                    if (alphaIndex == head)
                    {
                        alpha = columnAlphas[previous];
                        int alphaStart = next;
                        ScanCircular(remaining, ref sampleAlpha, ref columnAlphas, ref alphaStart, ref alpha, ref alphaIndex, windowHeight);
                    }
                    if (redIndex == head)
                    {
                        red = columnReds[previous];
                        int redStart = next;
                        ScanCircular(remaining, ref sampleRed, ref columnReds, ref redStart, ref red, ref redIndex, windowHeight);
                    }
                    if (greenIndex == head)
                    {
                        green = columnGreens[previous];
                        int greenStart = next;
                        ScanCircular(remaining, ref sampleGreen, ref columnGreens, ref greenStart, ref green, ref greenIndex, windowHeight);
                    }
                    if (blueIndex == head)
                    {
                        blue = columnBlues[previous];
                        int blueStart = next;
                        ScanCircular(remaining, ref sampleBlue, ref columnBlues, ref blueStart, ref blue, ref blueIndex, windowHeight);
                    }
                    BitmapPixels.SetPixelAt(ref dest, destIndex, Color.FromArgb((byte)alpha, (byte)(red >> 16), (byte)(green >> 8), (byte)blue));
                    destIndex += destStride;
                    head = (head + 1) % windowHeight;
                    remaining--;
                }
            }
        }
        // The caller's dest object is returned, now holding the result of both passes.
        return dest;
    }
}

/// <summary>
/// Holds page width, height, orientation and a margins list, set either through the setters or from
/// binary records by TryApplySprm, and exposes them as named values through GetSheets.
/// </summary>
internal sealed class PageSetupProperties : IStyleCatalog
{
    /// <summary>
    /// Backing values are 1, 2 and 3. TryApplySprm casts a raw byte straight to this type, so any
    /// other byte value yields an unnamed enum value.
    /// </summary>
    internal enum WpageOrientationValue : int
    {
        [System.ComponentModel.Description("portrait")]
        Portrait = 1,

        [System.ComponentModel.Description("landscape")]
        Landscape = 2,

        [System.ComponentModel.Description("null value")]
        NullValue = 3
    }

    /// <summary>
    /// Filled from record operands by TryApplySprm or by the setters; WriteProperties divides their
    /// fsug() values by 1440.
    /// </summary>
    private EastAsianLayoutProperty pageWidth;
    private EastAsianLayoutProperty pageHeight;
    /// <summary>
    /// NullValue until a setter or an orientation record changes it.
    /// </summary>
    private WpageOrientationValue orientation;
    /// <summary>
    /// Set only through SetPageMargins; TryApplySprm never changes it.
    /// </summary>
    private ExtensionList pageMargins;

    public PageSetupProperties()
    {
        orientation = WpageOrientationValue.NullValue;
    }

    public EastAsianLayoutProperty GetPageWidth()
    {
        return pageWidth;
    }

    public void SetPageWidth(EastAsianLayoutProperty value)
    {
        pageWidth = value;
    }

    public EastAsianLayoutProperty GetPageHeight()
    {
        return pageHeight;
    }

    public void SetPageHeight(EastAsianLayoutProperty value)
    {
        pageHeight = value;
    }

    public WpageOrientationValue GetOrientation()
    {
        return orientation;
    }

    public void SetOrientation(WpageOrientationValue value)
    {
        orientation = value;
    }

    public ExtensionList GetPageMargins()
    {
        return pageMargins;
    }

    public void SetPageMargins(ExtensionList value)
    {
        pageMargins = value;
    }

    /// <summary>
    /// Applies one record if its code is orientation, page width or page height, taking the operand
    /// bytes from item.cide(). Returns true when a field was set. For any other code it returns
    /// false and changes nothing.
    /// </summary>
    internal bool TryApplySprm(BlockItem item)
    {
        bool result = true;
        SprmCode code = (SprmCode)item.cidc().ezvn();
        if (code != SprmCode.sprmSBOrientation)
        {
            switch (code)
            {
                case SprmCode.sprmSXaPage:
                    // Width and height take the first two operand bytes as an unsigned 16-bit
                    // value in the machine's byte order, giving 0..65535. ToUInt16 throws if fewer
                    // than two bytes are present.
                    pageWidth = new EastAsianLayoutProperty((uint)System.BitConverter.ToUInt16(item.cide(), 0));
                    break;
                case SprmCode.sprmSYaPage:
                    pageHeight = new EastAsianLayoutProperty((uint)System.BitConverter.ToUInt16(item.cide(), 0));
                    break;
                default:
                    result = false;
                    break;
            }
        }
        else
        {
            // Orientation uses only the first operand byte.
            orientation = (WpageOrientationValue)item.cide()[0];
        }
        return result;
    }

    /// <summary>
    /// Returns four pairs in a fixed order: width, height, orientation and margins, each named
    /// through a StringTable5 lookup. A new array is built on every call.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        return new System.Collections.Generic.List<NameValuePair2>
        {
            new NameValuePair2(StringTable5.Lookup(-844726934), (IValueHolder)this.pageWidth),
            new NameValuePair2(StringTable5.Lookup(-844726521), (IValueHolder)this.pageHeight),
            NameValuePair2.fbvt<WpageOrientationValue>(StringTable5.Lookup(-844726237), this.orientation),
            new NameValuePair2(StringTable5.Lookup(-844726218), (IValueHolder)this.pageMargins)
        }.ToArray();
    }

    /// <summary>
    /// This catalog has no child rules; a new empty array is returned on each call.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }

    /// <summary>
    /// Writes page width and height as two attributes, each the fsug() value divided by 1440 and
    /// passed to NumberFormatting.FormatWithUnit; for fsug() equal to 12240 the value is 8.5 before
    /// formatting. Orientation and margins are not written, and context is not read.
    /// </summary>
    internal void WriteProperties(global::ContentWriter writer, global::DocumentContext3 context)
    {
        writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844726213), NumberFormatting.FormatWithUnit((float)this.pageWidth.fsug() / 1440f)));
        writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844726070), NumberFormatting.FormatWithUnit((float)this.pageHeight.fsug() / 1440f)));
    }
}

/// <summary>
/// Factory whose Create builds a new ObjectReferenceResolver for the given session and context on
/// every call.
/// </summary>
internal sealed class ObjectFactory6 : ObjectFactoryBase2
{
    public ICancellableRunner Create(IRenderingSession session, IRenderContext3 context)
    {
        return new ObjectReferenceResolver(session, context);
    }

    /// <summary>
    /// Has no effect; this class declares no fields to reset.
    /// </summary>
    public void Reset()
    {
    }
}
