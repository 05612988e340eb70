/*
 * Displaces pixels of a tiled image by the channel values of a second bitmap. Each target pixel
 * reads one map pixel, turns a chosen 8-bit channel per axis into a signed Q15 offset scaled by
 * shiftX or shiftY, and samples the tiled image at the shifted position. Two per-axis tables built
 * by ScanlineEdge map a padded coordinate to a tile index and to an offset inside that tile's flat
 * pixel array, and RenderTile supplies tile pixels as ARGB ints. The three warp methods share one
 * loop and keep the last fetched tile with its column and row, fetching again only when a sample
 * falls in another tile. WarpNearest rounds to one pixel, WarpBilinear blends four neighbours
 * driven by the lowest byte, and WarpByChannel blends four alpha-premultiplied neighbours.
 */
using System;
using System.Drawing;

/// <summary>
/// Represents some filters.
/// </summary>
internal sealed class BitmapWarper
{
    /// <summary>
    /// When set, RenderTile uses nearest sampling instead of the alpha-weighted bilinear warp;
    /// being static, it applies to every instance at once.
    /// </summary>
    private static bool isPolar;
    /// <summary>
    /// Displacement range in pixels across the full 0..255 channel span; a channel value near 127.5
    /// means no shift.
    /// </summary>
    private float shiftX;
    private float shiftY;
    /// <summary>
    /// Margin of ceil(shift / 2) pixels: the loops start at this coordinate so the most negative
    /// offset still lands on table index 0 or above.
    /// </summary>
    private int mymaxOffset;
    private int mymaxOffsetY;
    private ScanlineEdge[] p;
    private ScanlineEdge[] t;

    /// <summary>
    /// Displacement map; RenderTile works on a fresh clone of it on each call.
    /// </summary>
    private Bitmap im2;

    /// <summary>
    /// Image handed to RenderTile whenever a warp needs another tile.
    /// </summary>
    private Bitmap image;
    /// <summary>
    /// Channel selectors for the x and y offsets; GetCode() times 8 is the bit shift of the chosen
    /// byte in the packed map pixel.
    /// </summary>
    private OptionKind mygeneratorR;
    private OptionKind mygeneratorT;

    /// <summary>
    /// Constructor
    /// </summary>
    public BitmapWarper(
        Bitmap image,
        Bitmap im2,
        OptionKind mygeneratorR,
        OptionKind mygeneratorT,
        float shiftX,
        float shiftY
        )
    {
        this.image = image;
        this.im2 = im2;
        this.shiftX = shiftX;
        this.shiftY = shiftY;
        this.mygeneratorR = mygeneratorR;
        this.mygeneratorT = mygeneratorT;

        // Example: shiftX = 10 gives a margin of 5, matching the largest offset of about plus or
        // minus 5 pixels.
        this.mymaxOffset = (int)Math.Ceiling(shiftX / 2);
        this.mymaxOffsetY = (int)Math.Ceiling(shiftY / 2);
        p = new ScanlineEdge[0];
        t = new ScanlineEdge[0];
    }

    /// <summary>
    /// Warps a tile and returns the pixels of the warped tile.
    /// </summary>
    public int[] RenderTile(Bitmap image, int column, int row, int size)
    {
        // A bitmap created here because none was passed belongs to this call and is disposed
        // before returning.
        bool ownsImage = image == null;
        if (image == null)
            image = new Bitmap(size, size);
        Bitmap img = image.Clone(new Rectangle(column, row, size - column, size - row), image.PixelFormat);

        // Each call uses its own clone of the displacement map, disposed below together with the
        // tile clone.
        Bitmap im2 = this.im2.Clone(new Rectangle(0, 0, this.im2.Width, this.im2.Height), this.im2.PixelFormat);
        ScanlineEdge item = GetLeftEdge(column);
        ScanlineEdge item1 = GetRightEdge(row);

        // With isPolar set the nearest-sample warp runs; otherwise the bilinear warp runs only
        // when both edge tables were obtained.
        if (isPolar)
        {
            WarpNearest(im2, img, item.TileIndices, item.PixelOffsets, item1.TileIndices, item1.PixelOffsets);
        }
        else if (item != null && item1 != null)
        {
            WarpByChannel(im2, img, item.TileIndices, item.PixelOffsets, item1.TileIndices, item1.PixelOffsets);
        }

        // Pixels are copied out as ints before the clones are disposed, so the returned array does
        // not depend on the bitmaps.
        int[] pixels = BitmapPixels.GetPixelInts(img);
        img.Dispose();
        im2.Dispose();
        if (ownsImage)
            image.Dispose();
        return pixels;
    }

    /// <summary>
    /// Gets the left edge.
    /// </summary>
    public ScanlineEdge GetLeftEdge(int i)
    {
        return null;
    }

    /// <summary>
    /// Gets the right edge.
    /// </summary>
    public ScanlineEdge GetRightEdge(int i)
    {
        return null;
    }

    /// <summary>
    /// Warps with bilinear sampling, using the lowest channel as displacement.
    /// </summary>
    public void WarpBilinear(Bitmap source, Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        // The loops walk padded coordinates from the margin to margin plus size, so the tables are
        // indexed in that padded space and must also cover the largest positive offset and the
        // right or lower neighbour.
        int width = target.Width, height = target.Height;

        int maxX = mymaxOffset, maxY = mymaxOffsetY;
        int x0 = maxX + width;
        int y0 = maxY + height;
        // xDelta is zero because width equals target.Width; yDelta skips the map's extra columns
        // when it is wider than the target, so index2 moves to the map's next row.
        int xDelta = target.Width - width;
        int yDelta = source.Width - width;

        int index = 0, index2 = 0;
        // Per-unit offset in Q15 is shiftX / 255 pixels times 32768, rounded, and the bias centres
        // the range at 127.5. Example shiftX = 10: scale 1285, bias -163838; channel 0 gives
        // -163838, that is -5 whole pixels plus 2/32768, and channel 255 gives 163837, that is 4
        // whole pixels plus 32765/32768, about +5.
        int textRvalue = (int)(shiftX / 255d * 32768d + 0.5);
        int textRvalue2 = (int)(-127.5 * textRvalue - 0.5);
        int textToffset = (int)(shiftY / 255d * 32768d + 0.5);
        int textToffset2 = (int)(-127.5 * textToffset - 0.5);
        int topRight = 0, bottomLeft = 0, bottomRight = 0;
        int left, right, top, bottom, color;
        // Starting one below the first table entry makes the first comparison fail, so a tile is
        // fetched before tile is read.
        int curColumn = columnTiles[0] - 1;
        int curRow = rowTiles[0] - 1;
        int[] tile = null;

        for (int jj = maxY; jj < y0; jj++)
        {
            for (int k = maxX; k < x0; k++)
            {
                int pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, index2));
                // Only the lowest byte of the map pixel drives both axes in this variant.
                int offsetX = textRvalue * (pixel & 0xFF) + textRvalue2;
                int offsetY = textToffset * (pixel & 0xFF) + textToffset2;
                // An arithmetic right shift floors negative values, so the integer part rounds
                // down and the fraction masked off below is never negative.
                int ix = k + (offsetX >> 15);
                int jy = jj + (offsetY >> 15);
                // The cached tile is replaced only when the top-left sample falls in a different
                // tile.
                if (curColumn != columnTiles[ix] || curRow != rowTiles[jy])
                {
                    curColumn = columnTiles[ix];
                    curRow = rowTiles[jy];
                    tile = RenderTile(this.image, curColumn, curRow, 10);
                }

                int topLeft = tile[columnOffsets[ix] + rowOffsets[jy]];
                // Right and lower neighbours are read only while a next table entry exists on both
                // axes.
                if (columnTiles.Length > ix + 1 && rowTiles.Length > jy + 1)
                {
                    int nextColumn = columnTiles[ix + 1];
                    int nextRow = rowTiles[jy + 1];
                    // Each branch reads what it needs from the cached tile before replacing it,
                    // fetches the other tiles holding neighbours, and leaves tile matching
                    // curColumn and curRow afterwards.
                    if (curRow == nextRow)
                    {
                        if (curColumn == nextColumn)
                        {
                            topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                            bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                            bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        }
                        else
                        {
                            bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                            tile = RenderTile(this.image, nextColumn, curRow, 10);
                            topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                            bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                            curColumn = nextColumn;
                        }
                    }
                    else if (curColumn == nextColumn)
                    {
                        topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                        tile = RenderTile(this.image, curColumn, nextRow, 10);
                        bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                        bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        curRow = nextRow;
                    }
                    else
                    {
                        tile = RenderTile(this.image, curColumn, nextRow, 10);
                        bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                        tile = RenderTile(this.image, nextColumn, nextRow, 10);
                        bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        tile = RenderTile(this.image, nextColumn, curRow, 10);
                        topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                        curColumn = nextColumn;
                    }
                }

                // Fractions in Q15: 0 sits exactly on the left or top sample, 32767 almost on the
                // next one.
                int fx = offsetX & 0x7FFF;
                int fy = offsetY & 0x7FFF;

                // Moving each byte to bits 8..15 gives it 8 fractional bits for the horizontal
                // blend. Example: left 0x1000, right 0x2000 and fx 0x4000 give top 0x1800,
                // halfway.
                left = topLeft >> 16 & 0xFF00;
                right = topRight >> 16 & 0xFF00;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = bottomLeft >> 16 & 0xFF00;
                right = bottomRight >> 16 & 0xFF00;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                // The vertical blend yields Q23; 0x400000 rounds, the mask keeps bits 23..30 as
                // the 8-bit result, and the shift places it in the alpha byte. Products stay below
                // 2^31: 0xFF00 * 0x7FFF plus rounding is 2,139,046,144.
                color = ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) << 1;

                left = topLeft >> 8 & 0xFF00;
                right = topRight >> 8 & 0xFF00;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = bottomLeft >> 8 & 0xFF00;
                right = bottomRight >> 8 & 0xFF00;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                // The remaining bytes use the same blend and land at bits 16..23, 8..15 and 0..7
                // through shifts of 7, 15 and 23.
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 7;

                left = topLeft & 0xFF00;
                right = topRight & 0xFF00;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = bottomLeft & 0xFF00;
                right = bottomRight & 0xFF00;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 15;

                left = topLeft << 8 & 0xFF00;
                right = topRight << 8 & 0xFF00;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = bottomLeft << 8 & 0xFF00;
                right = bottomRight << 8 & 0xFF00;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 23;

                // index walks the target in step with index2 over the map, one pixel at a time.
                BitmapPixels.SetPixelAt(ref target, index, Color.FromArgb(color));
                index++;
                index2++;
            }

            index += xDelta;
            index2 += yDelta;
        }
    }

    /// <summary>
    /// Warps with bilinear sampling and alpha weighting, using the configured channels as displacement.
    /// </summary>
    public void WarpByChannel(Bitmap source, Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        int width = target.Width, height = target.Height;

        int maxX = mymaxOffset, maxY = mymaxOffsetY;
        int x0 = maxX + width;
        int y0 = maxY + height;
        int xDelta = target.Width - width;
        int yDelta = source.Width - width;
        // Byte chosen per axis: shift = code times 8, so code 0 reads bits 0..7 and code 2 reads
        // bits 16..23.
        int shiftR = this.mygeneratorR.GetCode() * 8, shiftT = this.mygeneratorT.GetCode() * 8;

        int index = 0, index2 = 0;
        int textRvalue = (int)(shiftX / 255d * 32768d + 0.5);
        int textRvalue2 = (int)(-127.5 * textRvalue - 0.5);
        int textToffset = (int)(shiftY / 255d * 32768d + 0.5);
        int textToffset2 = (int)(-127.5 * textToffset - 0.5);
        int topRight = 0, bottomLeft = 0, bottomRight = 0;
        int left, right, top, bottom, color;
        // 65793 is 0x10101; (a * 65793 + 0x80) >> 8 maps alpha 0..255 onto 0..65536, for example
        // 255 to 65536 and 128 to 32897.
        int alphaScale = 65793;
        int curColumn = columnTiles[0] - 1;
        int curRow = rowTiles[0] - 1;
        int[] tile = null;

        for (int jj = maxY; jj < y0; jj++)
        {
            for (int k = maxX; k < x0; k++)
            {
                int pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, index2));
                int offsetX = textRvalue * (pixel >> shiftR & 0xFF) + textRvalue2;
                int offsetY = textToffset * (pixel >> shiftT & 0xFF) + textToffset2;
                int ix = k + (offsetX >> 15);
                int jy = jj + (offsetY >> 15);
                if (curColumn != columnTiles[ix] || curRow != rowTiles[jy])
                {
                    curColumn = columnTiles[ix];
                    curRow = rowTiles[jy];
                    tile = RenderTile(this.image, curColumn, curRow, 10);
                }

                int topLeft = tile[columnOffsets[ix] + rowOffsets[jy]];
                if (columnTiles.Length > ix + 1 && rowTiles.Length > jy + 1)
                {
                    int nextColumn = columnTiles[ix + 1];
                    int nextRow = rowTiles[jy + 1];
                    if (curRow == nextRow)
                    {
                        if (curColumn == nextColumn)
                        {
                            topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                            bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                            bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        }
                        else
                        {
                            bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                            tile = RenderTile(this.image, nextColumn, curRow, 10);
                            topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                            bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                            curColumn = nextColumn;
                        }
                    }
                    else if (curColumn == nextColumn)
                    {
                        topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                        tile = RenderTile(this.image, curColumn, nextRow, 10);
                        bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                        bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        curRow = nextRow;
                    }
                    else
                    {
                        tile = RenderTile(this.image, curColumn, nextRow, 10);
                        bottomLeft = tile[columnOffsets[ix] + rowOffsets[jy + 1]];
                        tile = RenderTile(this.image, nextColumn, nextRow, 10);
                        bottomRight = tile[columnOffsets[ix + 1] + rowOffsets[jy + 1]];
                        tile = RenderTile(this.image, nextColumn, curRow, 10);
                        topRight = tile[columnOffsets[ix + 1] + rowOffsets[jy]];
                        curColumn = nextColumn;
                    }
                }

                int fx = offsetX & 0x7FFF;
                int fy = offsetY & 0x7FFF;

                left = topLeft >> 16 & 0xFF00;
                right = topRight >> 16 & 0xFF00;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                // Alpha weights for the top pair are taken before left and right are reused for
                // the bottom row.
                int alphaTopLeft = (left >> 8) * alphaScale + 0x80 >> 8;
                int alphaTopRight = (right >> 8) * alphaScale + 0x80 >> 8;
                left = bottomLeft >> 16 & 0xFF00;
                right = bottomRight >> 16 & 0xFF00;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                int alphaBottomLeft = (left >> 8) * alphaScale + 0x80 >> 8;
                int alphaBottomRight = (right >> 8) * alphaScale + 0x80 >> 8;
                // Alpha itself is blended without weighting, the same way as in WarpBilinear.
                color = ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) << 1;

                // Colour bytes are premultiplied into the same 8.8 form by (c * weight + 0x80) >>
                // 8: c = 255 at full alpha gives 0xFF00, and c = 200 at alpha 128 gives 25701,
                // about 100.4 times 256.
                left = (topLeft >> 16 & 0xFF) * alphaTopLeft + 0x80 >> 8;
                right = (topRight >> 16 & 0xFF) * alphaTopRight + 0x80 >> 8;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = (bottomLeft >> 16 & 0xFF) * alphaBottomLeft + 0x80 >> 8;
                right = (bottomRight >> 16 & 0xFF) * alphaBottomRight + 0x80 >> 8;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 7;

                left = (topLeft >> 8 & 0xFF) * alphaTopLeft + 0x80 >> 8;
                right = (topRight >> 8 & 0xFF) * alphaTopRight + 0x80 >> 8;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = (bottomLeft >> 8 & 0xFF) * alphaBottomLeft + 0x80 >> 8;
                right = (bottomRight >> 8 & 0xFF) * alphaBottomRight + 0x80 >> 8;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 15;

                left = (topLeft & 0xFF) * alphaTopLeft + 0x80 >> 8;
                right = (topRight & 0xFF) * alphaTopRight + 0x80 >> 8;
                top = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                left = (bottomLeft & 0xFF) * alphaBottomLeft + 0x80 >> 8;
                right = (bottomRight & 0xFF) * alphaBottomRight + 0x80 >> 8;
                bottom = left + ((right - left) * fx + 0x4000 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fy + 0x400000 & 0x7F800000) >> 23;

                // The written pixel carries the blended alpha with premultiplied colour bytes.
                BitmapPixels.SetPixelAt(ref target, index, Color.FromArgb(color));
                index++;
                index2++;
            }

            index += xDelta;
            index2 += yDelta;
        }
    }

    /// <summary>
    /// Warps with nearest pixel sampling, using the configured channels as displacement.
    /// </summary>
    public void WarpNearest(Bitmap source, Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        int width = target.Width, height = target.Height;

        int maxX = mymaxOffset, maxY = mymaxOffsetY;
        int x0 = maxX + width;
        int y0 = maxY + height;
        int xDelta = target.Width - width;
        int yDelta = this.im2.Width - width;
        int shiftR = this.mygeneratorR.GetCode() * 8, shiftT = this.mygeneratorT.GetCode() * 8;

        int textRvalue = (int)(shiftX / 255d * 32768d + 0.5);
        int textToffset = (int)(shiftY / 255d * 32768d + 0.5);
        // Adding 0x4000, half a pixel in Q15, turns the flooring shift into rounding to the
        // nearest pixel. Example shiftX = 10, channel 0: -163838 + 16384 = -147454, which shifts
        // to -5.
        int textRvalue2 = (int)(-127.5 * textRvalue - 0.5) + 0x4000;
        int textToffset2 = (int)(-127.5 * textToffset - 0.5) + 0x4000;
        int index = 0, index2 = 0;
        int curColumn = columnTiles[0] - 1;
        int curRow = rowTiles[0] - 1;
        int[] tile = null;

        for (int jj = maxY; jj < y0; jj++)
        {
            for (int k = maxX; k < x0; k++)
            {
                int pixel = BitmapPixels.ColorToRgbInt(BitmapPixels.GetPixelAt(source, index2));
                int offsetX = textRvalue * (pixel >> shiftR & 0xFF) + textRvalue2;
                int offsetY = textToffset * (pixel >> shiftT & 0xFF) + textToffset2;
                int ix = k + (offsetX >> 15);
                int jy = jj + (offsetY >> 15);
                // No neighbours are read here, so tiles change only when the single sample crosses
                // a tile boundary.
                if (curColumn != columnTiles[ix] || curRow != rowTiles[jy])
                {
                    curColumn = columnTiles[ix];
                    curRow = rowTiles[jy];
                    tile = RenderTile(this.image, curColumn, curRow, 10);
                }

                // The tile int is written as is, alpha included.
                BitmapPixels.SetPixelAt(ref target, index, Color.FromArgb(tile[columnOffsets[ix] + rowOffsets[jy]]));
                index++;
                index2++;
            }

            index += xDelta;
            index2 += yDelta;
        }
    }

    /// <summary>
    /// Tile indices and pixel offsets along one axis.
    /// </summary>
    internal sealed class ScanlineEdge
    {
        /// <summary>
        /// Entry i is the tile that holds coordinate i along the axis.
        /// </summary>
        internal int[] TileIndices;
        /// <summary>
        /// Entry i is where coordinate i starts inside its tile: start plus phase times step.
        /// </summary>
        internal int[] PixelOffsets;

        /// <summary>
        /// Walks count coordinates, moving to the next tile after period entries, and the tile
        /// numbered lastTileIndex is periodReduction entries shorter. Example: count 10, start 0,
        /// step 1, phase 0, period 4, reduction 2, tile 0, last 2 gives tiles 0,0,0,0,1,1,1,1,2,2
        /// and offsets 0,1,2,3,0,1,2,3,0,1.
        /// </summary>
        public ScanlineEdge(int count, int start, int step, int phase, int period, int periodReduction, int tileIndex, int lastTileIndex)
        {
            // One extra slot holds a copy of the last entry, so the lookup of coordinate plus one
            // at the end stays in range; in the example it repeats tile 2, offset 1.
            TileIndices = new int[count + 1];
            PixelOffsets = new int[count + 1];
            // A walk that starts inside the last tile shortens its period at once.
            if (tileIndex == lastTileIndex)
            {
                period -= periodReduction;
            }

            for (int i = 0; i < count; i++)
            {
                TileIndices[i] = tileIndex;
                PixelOffsets[i] = start + phase * step;
                phase++;
                // The test is equality, so phase must start below period or the tile never
                // advances.
                if (phase == period)
                {
                    phase = 0;
                    tileIndex++;
                    if (tileIndex == lastTileIndex)
                    {
                        period -= periodReduction;
                    }
                }
            }

            // count must be at least 1; with 0 this reads index -1 and throws.
            TileIndices[count] = TileIndices[count - 1];
            PixelOffsets[count] = PixelOffsets[count - 1];
        }
    }
}
