/// <summary>
/// Warps a source bitmap by a displacement map. For each output pixel it reads channel bytes from
/// the map, turns them into signed shifts of up to about half the scale in each direction, and
/// samples the source at the shifted position. Source pixels come from RenderTile as per-tile pixel
/// arrays, located through ScanlineTable arrays that map a coordinate to a tile index and an offset
/// inside that tile. BlendWarp and BlendWarpAlternate interpolate bilinearly in 15-bit fixed point,
/// and the second one premultiplies colour by alpha. BlendRows picks the nearest pixel, and
/// useNearestSampling decides which path RenderTile takes.
/// </summary>
internal sealed class MorphRenderer
{
    /// <summary>
    /// Selects which byte of a displacement pixel drives the horizontal shift; its code times eight
    /// is the bit shift used in BlendWarpAlternate and BlendRows.
    /// </summary>
    private LevelKind horizontalChannel;

    private LevelKind verticalChannel;

    private System.Drawing.Bitmap sourceImage;

    private System.Drawing.Bitmap displacementMap;

    /// <summary>
    /// Static, so one setting is shared by every instance; when true, RenderTile runs BlendRows
    /// instead of the bilinear warp.
    /// </summary>
    private static bool useNearestSampling;

    /// <summary>
    /// Full horizontal displacement range in pixels; a channel byte of 0 or 255 moves about half of
    /// it left or right.
    /// </summary>
    private float scaleX;

    private float scaleY;

    /// <summary>
    /// Padding each side needs for the largest shift, ceil(scaleX / 2): a scale of 10 gives 5 and a
    /// scale of 3 gives 2. The blend loops start their coordinates at this margin.
    /// </summary>
    private int marginX;

    private int marginY;

    /// <summary>
    /// Both tables start empty in the constructor.
    /// </summary>
    private MorphRenderer.ScanlineTable[] columnTables;

    private MorphRenderer.ScanlineTable[] rowTables;

    public MorphRenderer(System.Drawing.Bitmap source, System.Drawing.Bitmap displacementMap, LevelKind horizontalChannel, LevelKind verticalChannel, float scaleX, float scaleY)
    {
        this.sourceImage = source;
        this.displacementMap = displacementMap;
        this.scaleX = scaleX;
        this.scaleY = scaleY;
        this.horizontalChannel = horizontalChannel;
        this.verticalChannel = verticalChannel;
        // Rounding up keeps the margin at least as large as the biggest shift, e.g. scaleX 7 gives
        // 3.5 and so a margin of 4.
        marginX = (int)System.Math.Ceiling((double)(scaleX / 2f));
        marginY = (int)System.Math.Ceiling((double)(scaleY / 2f));
        System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, ((System.Drawing.Image)source).Width, ((System.Drawing.Image)source).Height);
        System.Drawing.Rectangle paddedBounds = new System.Drawing.Rectangle(0, 0, ((System.Drawing.Image)source).Width, ((System.Drawing.Image)source).Height);
        paddedBounds.X -= marginX;
        paddedBounds.Width += 2 * marginX;
        paddedBounds.Y -= marginY;
        paddedBounds.Height += 2 * marginY;
        columnTables = new MorphRenderer.ScanlineTable[0];
        rowTables = new MorphRenderer.ScanlineTable[0];
    }

    /// <summary>
    /// Returns the ARGB pixels of the area cut from source at the given origin, after one of the
    /// blends has run over it using a fresh clone of the displacement map. A null source is
    /// replaced by a blank size-by-size bitmap that this call creates and disposes.
    /// </summary>
    public int[] RenderTile(System.Drawing.Bitmap source, int column, int row, int size)
    {
        // Ownership is recorded before source is reassigned, so only a bitmap made here is
        // disposed at the end.
        bool ownsSource = (object)source == null;
        if ((object)source == null)
        {
            source = new System.Drawing.Bitmap(size, size);
        }
        // The clone rectangle uses column for its x origin and row for its y origin and shrinks
        // by those amounts from size.
        System.Drawing.Bitmap tile = source.Clone(new System.Drawing.Rectangle(column, row, size - column, size - row), ((System.Drawing.Image)source).PixelFormat);
        System.Drawing.Rectangle tileBounds = new System.Drawing.Rectangle(0, 0, ((System.Drawing.Image)tile).Width, ((System.Drawing.Image)tile).Height);
        // The map is cloned so the blend reads its own copy, which is disposed after the call.
        System.Drawing.Bitmap map = displacementMap.Clone(new System.Drawing.Rectangle(0, 0, ((System.Drawing.Image)displacementMap).Width, ((System.Drawing.Image)displacementMap).Height), ((System.Drawing.Image)displacementMap).PixelFormat);
        MorphRenderer.ScanlineTable columns = FindColumnSpan(column);
        MorphRenderer.ScanlineTable rows = FindRowSpan(row);
        // The bilinear branch runs only when both span tables are non-null; otherwise the tile is
        // returned unwarped.
        if (useNearestSampling)
        {
            BlendRows(map, tile, columns.Starts, columns.Offsets, rows.Starts, rows.Offsets);
        }
        else if (columns != null && rows != null)
        {
            BlendWarpAlternate(map, tile, columns.Starts, columns.Offsets, rows.Starts, rows.Offsets);
        }
        // The pixels returned come from tile, so the warped result is in this array.
        int[] pixels = BitmapHelper.ToPixelArray(tile);
        // The pixels are already in an int array, so both clones can be released before returning.
        tile.Dispose();
        map.Dispose();
        if (ownsSource)
        {
            source.Dispose();
        }
        return pixels;
    }

    /// <summary>
    /// Returns null for any column, and FindRowSpan does the same for any row.
    /// </summary>
    public MorphRenderer.ScanlineTable FindColumnSpan(int column)
    {
        return null;
    }

    public MorphRenderer.ScanlineTable FindRowSpan(int row)
    {
        return null;
    }

    /// <summary>
    /// Bilinear warp that reads the low byte of each displacement pixel for both axes, so both axes
    /// move by the same fraction of their own scale. The horizontal and vertical channel settings
    /// are not used here.
    /// </summary>
    public void BlendWarp(System.Drawing.Bitmap displacement, System.Drawing.Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        int width = ((System.Drawing.Image)target).Width;
        int height = ((System.Drawing.Image)target).Height;
        // Loop coordinates start at the margin, so negative shifts of up to about the margin still
        // index the tile tables at zero or above.
        int startX = marginX;
        int startY = marginY;
        int endX = startX + width;
        int endY = startY + height;
        int displacementWidth = ((System.Drawing.Image)displacement).Width;
        int targetWidth = ((System.Drawing.Image)target).Width;
        // This skip is zero because width is the target's own width; the source skip steps over
        // displacement columns beyond the target width.
        int targetRowSkip = targetWidth - width;
        int sourceRowSkip = displacementWidth - width;
        int targetIndex = 0;
        int sourceIndex = 0;
        // Converts the scale per channel step to Q15 fixed point: scaleX 10 gives round(10 / 255 *
        // 32768) = 1285.
        int scaleXFixed = (int)(scaleX / 255d * 32768d + 0.5);
        // Centres the byte range on 127.5 so low bytes shift left and high bytes shift right. With
        // 1285 the offset is -163838: byte 0 gives -163838 (whole part -5, fraction 2) and byte
        // 255 gives 163837 (whole part 4, fraction 32765).
        int offsetXFixed = (int)(-127.5 * scaleXFixed - 0.5);
        int scaleYFixed = (int)(scaleY / 255d * 32768d + 0.5);
        int offsetYFixed = (int)(-127.5 * scaleYFixed - 0.5);
        // These start at zero and are overwritten only when the neighbour lookup below runs.
        int bottomLeft = 0;
        int topRight = 0;
        int bottomRight = 0;
        // This is one less than the first table entry. With non-decreasing tables such as
        // ScanlineTable builds, the first cache test therefore misses and loads a tile.
        int columnTile = columnTiles[0] - 1;
        int rowTile = rowTiles[0] - 1;
        int[] tile = null;
        for (int row = startY; row < endY; row++)
        {
            for (int column = startX; column < endX; column++)
            {
                // sourceIndex walks the displacement map in step with targetIndex and adds the
                // source skip at each row end.
                int rgb = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(displacement, sourceIndex));
                int displacementX = scaleXFixed * (rgb & 0xFF) + offsetXFixed;
                int displacementY = scaleYFixed * (rgb & 0xFF) + offsetYFixed;
                // The arithmetic shift floors, so negative displacements round toward minus
                // infinity and the masked fraction below is the non-negative distance past that
                // whole pixel.
                int sampleX = column + (displacementX >> 15);
                int sampleY = row + (displacementY >> 15);
                // Reloads the tile only when the sampled position falls into a different tile than
                // the cached one, because RenderTile clones bitmaps on every call.
                if (columnTile != columnTiles[sampleX] || rowTile != rowTiles[sampleY])
                {
                    columnTile = columnTiles[sampleX];
                    rowTile = rowTiles[sampleY];
                    tile = RenderTile(sourceImage, columnTile, rowTile, 10);
                }
                // Column and row offsets are added directly, so row offsets must already include
                // the tile's row stride.
                int topLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY]];
                // Right and lower neighbours are read only when both tables have an entry past the
                // sample; otherwise the values from the previous pixel are reused.
                if (columnTiles.Length > sampleX + 1 && rowTiles.Length > sampleY + 1)
                {
                    int nextColumnTile = columnTiles[sampleX + 1];
                    int nextRowTile = rowTiles[sampleY + 1];
                    // Each branch fetches whichever neighbouring tiles the 2-by-2 block spans.
                    // Each one leaves tile, columnTile and rowTile naming the same tile, so the
                    // cache test on the next pixel stays consistent.
                    if (rowTile == nextRowTile)
                    {
                        if (columnTile == nextColumnTile)
                        {
                            topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                            bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                            bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        }
                        else
                        {
                            bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                            tile = RenderTile(sourceImage, nextColumnTile, rowTile, 10);
                            topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                            bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                            columnTile = nextColumnTile;
                        }
                    }
                    else if (columnTile == nextColumnTile)
                    {
                        topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                        tile = RenderTile(sourceImage, columnTile, nextRowTile, 10);
                        bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                        bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        rowTile = nextRowTile;
                    }
                    else
                    {
                        // The block spans four tiles. Three fetches load the lower-left,
                        // lower-right and upper-right tiles, and the last fetch leaves the
                        // upper-right tile cached, which matches columnTile = nextColumnTile with
                        // rowTile unchanged.
                        tile = RenderTile(sourceImage, columnTile, nextRowTile, 10);
                        bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                        tile = RenderTile(sourceImage, nextColumnTile, nextRowTile, 10);
                        bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        tile = RenderTile(sourceImage, nextColumnTile, rowTile, 10);
                        topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                        columnTile = nextColumnTile;
                    }
                }
                // The low 15 bits are the sub-pixel weights, 0 to 32767 out of 32768.
                int fractionX = displacementX & 0x7FFF;
                int fractionY = displacementY & 0x7FFF;
                // First channel: the top byte of each ARGB value is moved to bits 8 to 15, giving
                // an 8.8 fixed-point value.
                int low = topLeft >>> 16 & 0xFF00;
                int high = topRight >>> 16 & 0xFF00;
                // Horizontal lerp with rounding: low 0x1000, high 0x3000 and fraction 16384 give
                // 0x1000 + 0x1000 = 0x2000.
                int top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = bottomLeft >>> 16 & 0xFF00;
                high = bottomRight >>> 16 & 0xFF00;
                int bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                // Vertical lerp in 8.23 fixed point. The sum is a weighted average of top and
                // bottom, so it stays at or below 0x7F800000 plus the half-unit 4194304 and cannot
                // overflow. The mask keeps the rounded byte in bits 23 to 30, and the shift moves
                // it to bits 24 to 31.
                int color = ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) << 1;
                // The remaining three passes repeat the same lerps for red, green and blue, taken
                // from bits 16, 8 and 0. Each result is placed back by shifting it down 7, 15 or
                // 23.
                low = topLeft >> 8 & 0xFF00;
                high = topRight >> 8 & 0xFF00;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = bottomLeft >> 8 & 0xFF00;
                high = bottomRight >> 8 & 0xFF00;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 7;
                low = topLeft & 0xFF00;
                high = topRight & 0xFF00;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = bottomLeft & 0xFF00;
                high = bottomRight & 0xFF00;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 15;
                low = topLeft << 8 & 0xFF00;
                high = topRight << 8 & 0xFF00;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = bottomLeft << 8 & 0xFF00;
                high = bottomRight << 8 & 0xFF00;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 23;
                // Color.FromArgb reads bits 24 to 31 as alpha and the lower bytes as red, green
                // and blue, matching the packing above.
                BitmapHelper.SetPixelAt(ref target, targetIndex, System.Drawing.Color.FromArgb(color));
                targetIndex++;
                sourceIndex++;
            }
            targetIndex += targetRowSkip;
            sourceIndex += sourceRowSkip;
        }
    }

    /// <summary>
    /// Same bilinear warp, but the shifts come from the bytes chosen by horizontalChannel and
    /// verticalChannel. Red, green and blue are multiplied by alpha before interpolation, while
    /// alpha itself is interpolated unchanged.
    /// </summary>
    public void BlendWarpAlternate(System.Drawing.Bitmap displacement, System.Drawing.Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        int width = ((System.Drawing.Image)target).Width;
        int height = ((System.Drawing.Image)target).Height;
        int startX = marginX;
        int startY = marginY;
        int endX = startX + width;
        int endY = startY + height;
        // Each row step skips what is left of the row past width, so the indices move on to the
        // next row.
        int targetRowStep = ((System.Drawing.Image)target).Width - width;
        int sourceRowStep = ((System.Drawing.Image)displacement).Width - width;
        // GetCode times eight is the bit position of the chosen byte, e.g. a code of 2 selects
        // bits 16 to 23.
        int horizontalShift = horizontalChannel.GetCode() * 8;
        int verticalShift = verticalChannel.GetCode() * 8;
        int targetIndex = 0;
        int sourceIndex = 0;
        int scaleXFixed = (int)(scaleX / 255d * 32768d + 0.5);
        int offsetXFixed = (int)(-127.5 * scaleXFixed - 0.5);
        int scaleYFixed = (int)(scaleY / 255d * 32768d + 0.5);
        int offsetYFixed = (int)(-127.5 * scaleYFixed - 0.5);
        int bottomLeft = 0;
        int topRight = 0;
        int bottomRight = 0;
        // This is 0x10101. A byte times this, rounded and shifted down 8, gives alpha on a scale
        // where 255 maps to 65536.
        int alphaScale = 65793;
        int columnTile = columnTiles[0] - 1;
        int rowTile = rowTiles[0] - 1;
        int[] tile = null;
        for (int row = startY; row < endY; row++)
        {
            for (int column = startX; column < endX; column++)
            {
                int rgb = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(displacement, sourceIndex));
                int displacementX = scaleXFixed * (rgb >> horizontalShift & 0xFF) + offsetXFixed;
                int displacementY = scaleYFixed * (rgb >> verticalShift & 0xFF) + offsetYFixed;
                int sampleX = column + (displacementX >> 15);
                int sampleY = row + (displacementY >> 15);
                if (columnTile != columnTiles[sampleX] || rowTile != rowTiles[sampleY])
                {
                    columnTile = columnTiles[sampleX];
                    rowTile = rowTiles[sampleY];
                    tile = RenderTile(sourceImage, columnTile, rowTile, 10);
                }
                int topLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY]];
                if (columnTiles.Length > sampleX + 1 && rowTiles.Length > sampleY + 1)
                {
                    int nextColumnTile = columnTiles[sampleX + 1];
                    int nextRowTile = rowTiles[sampleY + 1];
                    if (rowTile == nextRowTile)
                    {
                        if (columnTile == nextColumnTile)
                        {
                            topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                            bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                            bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        }
                        else
                        {
                            bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                            tile = RenderTile(sourceImage, nextColumnTile, rowTile, 10);
                            topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                            bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                            columnTile = nextColumnTile;
                        }
                    }
                    else if (columnTile == nextColumnTile)
                    {
                        topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                        tile = RenderTile(sourceImage, columnTile, nextRowTile, 10);
                        bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                        bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        rowTile = nextRowTile;
                    }
                    else
                    {
                        tile = RenderTile(sourceImage, columnTile, nextRowTile, 10);
                        bottomLeft = tile[columnOffsets[sampleX] + rowOffsets[sampleY + 1]];
                        tile = RenderTile(sourceImage, nextColumnTile, nextRowTile, 10);
                        bottomRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY + 1]];
                        tile = RenderTile(sourceImage, nextColumnTile, rowTile, 10);
                        topRight = tile[columnOffsets[sampleX + 1] + rowOffsets[sampleY]];
                        columnTile = nextColumnTile;
                    }
                }
                int fractionX = displacementX & 0x7FFF;
                int fractionY = displacementY & 0x7FFF;
                int low = topLeft >>> 16 & 0xFF00;
                int high = topRight >>> 16 & 0xFF00;
                int top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                // Taken while low and high still hold the alpha bytes: alpha 255 gives 65536 and
                // alpha 128 gives 32897.
                int topLeftAlpha = (low >> 8) * alphaScale + 128 >> 8;
                int topRightAlpha = (high >> 8) * alphaScale + 128 >> 8;
                low = bottomLeft >>> 16 & 0xFF00;
                high = bottomRight >>> 16 & 0xFF00;
                int bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                int bottomLeftAlpha = (low >> 8) * alphaScale + 128 >> 8;
                int bottomRightAlpha = (high >> 8) * alphaScale + 128 >> 8;
                int color = ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) << 1;
                // Premultiplies each colour byte into 8.8 form: 200 at alpha 255 gives 51200
                // (200.0), and 200 at alpha 128 gives 25700, about 100.4.
                low = (topLeft >> 16 & 0xFF) * topLeftAlpha + 128 >> 8;
                high = (topRight >> 16 & 0xFF) * topRightAlpha + 128 >> 8;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = (bottomLeft >> 16 & 0xFF) * bottomLeftAlpha + 128 >> 8;
                high = (bottomRight >> 16 & 0xFF) * bottomRightAlpha + 128 >> 8;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 7;
                low = (topLeft >> 8 & 0xFF) * topLeftAlpha + 128 >> 8;
                high = (topRight >> 8 & 0xFF) * topRightAlpha + 128 >> 8;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = (bottomLeft >> 8 & 0xFF) * bottomLeftAlpha + 128 >> 8;
                high = (bottomRight >> 8 & 0xFF) * bottomRightAlpha + 128 >> 8;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 15;
                low = (topLeft & 0xFF) * topLeftAlpha + 128 >> 8;
                high = (topRight & 0xFF) * topRightAlpha + 128 >> 8;
                top = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                low = (bottomLeft & 0xFF) * bottomLeftAlpha + 128 >> 8;
                high = (bottomRight & 0xFF) * bottomRightAlpha + 128 >> 8;
                bottom = low + ((high - low) * fractionX + 16384 >> 15) & 0xFFFF;
                color |= ((top << 15) + (bottom - top) * fractionY + 4194304 & 0x7F800000) >>> 23;
                BitmapHelper.SetPixelAt(ref target, targetIndex, System.Drawing.Color.FromArgb(color));
                targetIndex++;
                sourceIndex++;
            }
            targetIndex += targetRowStep;
            sourceIndex += sourceRowStep;
        }
    }

    /// <summary>
    /// Nearest-neighbour warp with the same channel selection as BlendWarpAlternate. Each output
    /// pixel copies one source pixel, without neighbours or fractions.
    /// </summary>
    public void BlendRows(System.Drawing.Bitmap displacement, System.Drawing.Bitmap target, int[] columnTiles, int[] columnOffsets, int[] rowTiles, int[] rowOffsets)
    {
        int width = ((System.Drawing.Image)target).Width;
        int height = ((System.Drawing.Image)target).Height;
        int startX = marginX;
        int startY = marginY;
        int endX = startX + width;
        int endY = startY + height;
        int targetWidth = ((System.Drawing.Image)target).Width;
        // The source skip uses the width of the displacementMap field rather than the displacement
        // argument; RenderTile passes a full-size clone of that field, so both widths match there.
        int mapWidth = ((System.Drawing.Image)displacementMap).Width;
        int targetRowSkip = targetWidth - width;
        int sourceRowSkip = mapWidth - width;
        int horizontalShift = horizontalChannel.GetCode() * 8;
        int verticalShift = verticalChannel.GetCode() * 8;
        int scaleXFixed = (int)(scaleX / 255d * 32768d + 0.5);
        int scaleYFixed = (int)(scaleY / 255d * 32768d + 0.5);
        // Adding 16384, half a pixel in Q15, turns the flooring shift below into rounding. With
        // scaleX 10, byte 0 gives -147454 (whole part -5) and byte 255 gives 180221 (whole part
        // 5).
        int offsetXFixed = (int)(-127.5 * scaleXFixed - 0.5) + 16384;
        int offsetYFixed = (int)(-127.5 * scaleYFixed - 0.5) + 16384;
        int targetIndex = 0;
        int sourceIndex = 0;
        int columnTile = columnTiles[0] - 1;
        int rowTile = rowTiles[0] - 1;
        int[] tile = null;
        for (int row = startY; row < endY; row++)
        {
            for (int column = startX; column < endX; column++)
            {
                int rgb = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(displacement, sourceIndex));
                int displacementX = scaleXFixed * (rgb >> horizontalShift & 0xFF) + offsetXFixed;
                int displacementY = scaleYFixed * (rgb >> verticalShift & 0xFF) + offsetYFixed;
                int sampleX = column + (displacementX >> 15);
                int sampleY = row + (displacementY >> 15);
                if (columnTile != columnTiles[sampleX] || rowTile != rowTiles[sampleY])
                {
                    columnTile = columnTiles[sampleX];
                    rowTile = rowTiles[sampleY];
                    tile = RenderTile(sourceImage, columnTile, rowTile, 10);
                }
                BitmapHelper.SetPixelAt(ref target, targetIndex, System.Drawing.Color.FromArgb(tile[columnOffsets[sampleX] + rowOffsets[sampleY]]));
                targetIndex++;
                sourceIndex++;
            }
            targetIndex += targetRowSkip;
            sourceIndex += sourceRowSkip;
        }
    }

    /// <summary>
    /// Per-coordinate lookup tables: Starts holds the tile a coordinate falls in, and Offsets holds
    /// its position inside that tile's pixel array.
    /// </summary>
    internal sealed class ScanlineTable
    {
        internal int[] Starts;

        internal int[] Offsets;

        /// <summary>
        /// Walks count coordinates starting at position index in tile, moving to the next tile
        /// after tileLength positions; the tile equal to lastTile is shortened by reduction. For
        /// example, count 5, baseOffset 0, stride 1, index 0, tileLength 2, reduction 0 and tile 0
        /// give Starts 0,0,1,1,2,2 and Offsets 0,1,0,1,0,0.
        /// </summary>
        public ScanlineTable(int count, int baseOffset, int stride, int index, int tileLength, int reduction, int tile, int lastTile)
        {
            // One extra slot keeps a lookup at coordinate + 1 for the last coordinate in bounds.
            Starts = new int[count + 1];
            Offsets = new int[count + 1];
            if (tile == lastTile)
            {
                // The starting tile may itself be the last one, so the shortening is applied
                // before the loop as well as when that tile is reached.
                tileLength -= reduction;
            }
            for (int i = 0; i < count; i++)
            {
                Starts[i] = tile;
                // Offsets are pre-multiplied by stride, so a row table built with the row width
                // can be added straight to a column table's offset.
                Offsets[i] = baseOffset + index * stride;
                index++;
                if (index == tileLength)
                {
                    index = 0;
                    tile++;
                    if (tile == lastTile)
                    {
                        tileLength -= reduction;
                    }
                }
            }
            // Copies the last real entry into the extra slot; a count of zero makes count - 1
            // negative, and this access throws IndexOutOfRangeException.
            Starts[count] = Starts[count - 1];
            Offsets[count] = Offsets[count - 1];
        }
    }
}
