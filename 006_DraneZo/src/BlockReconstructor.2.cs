/// <summary>
/// Rebuilds pixel blocks in two ways. It adds inverse-transformed residual coefficients onto 4x4
/// pixel areas. It also fills blocks of width 16, 8 or 4 from a reference buffer by copying, by
/// bilinear filtering or by four- and six-tap filtering. The constructor builds two three-level
/// delegate tables, a tap-filter set and a bilinear set, and callers can read or replace either
/// through the get and set methods. Every tap path takes coefficients from
/// CodecTables.CodecByteJaggedTable08 and maps each rounded sum through
/// CodecTables.CodecByteTable01 at offset 1024. The transform methods clear the coefficient entries
/// they read.
/// </summary>
internal sealed class BlockReconstructor
{
    /// <summary>
    /// Shared signature of every table entry: height rows are written, and each row advances dest
    /// and src by their own strides. In the bilinear paths mx and my act as weights out of 8. In
    /// the tap paths they select coefficient row mx - 1 or my - 1.
    /// </summary>
    internal delegate void BlockPredictor(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my);

    /// <summary>
    /// Tap-filter table. The outer index picks width 16, 8 or 4. The next picks no, four-tap or
    /// six-tap vertical filtering, and the last does the same horizontally, so [0][0][0] is a
    /// 16-wide copy and [1][2][1] is EpelH4V6W8.
    /// </summary>
    private BlockPredictor[][][] primaryFilters;
    /// <summary>
    /// Bilinear table with the same shape; the four-tap and six-tap positions hold the same
    /// bilinear routine, so indices 1 and 2 behave alike on each axis.
    /// </summary>
    private BlockPredictor[][][] secondaryFilters;

    public BlockReconstructor()
    {
        InitPrimaryFilters();
        InitSecondaryFilters();
    }

    internal BlockPredictor[][][] GetPrimaryFilters() => primaryFilters;
    internal void SetPrimaryFilters(BlockPredictor[][][] filters) => primaryFilters = filters;

    internal BlockPredictor[][][] GetSecondaryFilters() => secondaryFilters;
    internal void SetSecondaryFilters(BlockPredictor[][][] filters) => secondaryFilters = filters;

    /// <summary>
    /// Adds a 4x4 inverse transform of the 16 coefficients to the pixels at offset, one row per
    /// stride. The first loop runs a butterfly over entries column, column + 4, column + 8 and
    /// column + 12 and stores the four results transposed in temp. The second loop runs the same
    /// butterfly over temp and writes one destination row per pass.
    /// </summary>
    public void InverseTransform(IBinaryBuffer dest, int offset, short[] coefficients, int stride)
    {
        short[] temp = new short[16];
        int column;
        for (column = 0; column < 4; column++)
        {
            int even0 = coefficients[column] + coefficients[column + 8];
            int even1 = coefficients[column] - coefficients[column + 8];
            // The odd part mixes entries 4 and 12 through the two fixed-point scalers: with entry
            // 4 = 100 and entry 12 = 0, odd0 = 54 and odd1 = 130.
            int odd0 = ScaleBySin(coefficients[column + 4]) - ScaleByCos(coefficients[column + 12]);
            int odd1 = ScaleByCos(coefficients[column + 4]) + ScaleBySin(coefficients[column + 12]);
            // Zeroing each entry as it is read leaves all 16 coefficients at zero once the first
            // loop ends, so the caller gets a cleared array back.
            coefficients[column] = 0;
            coefficients[column + 8] = 0;
            coefficients[column + 4] = 0;
            coefficients[column + 12] = 0;
            // Results go in transposed at column * 4 + k, which lets the second loop read temp
            // with the same column, +4, +8, +12 pattern.
            temp[column * 4 + 0] = (short)(even0 + odd1);
            temp[column * 4 + 1] = (short)(even1 + odd0);
            temp[column * 4 + 2] = (short)(even1 - odd0);
            temp[column * 4 + 3] = (short)(even0 - odd1);
        }

        for (column = 0; column < 4; column++)
        {
            int even0 = temp[column] + temp[column + 8];
            int even1 = temp[column] - temp[column + 8];
            int odd0 = ScaleBySin(temp[column + 4]) - ScaleByCos(temp[column + 12]);
            int odd1 = ScaleByCos(temp[column + 4]) + ScaleBySin(temp[column + 12]);
            // (sum + 4) >> 3 is the sum divided by 8 with rounding: 20 adds 3 and -20 adds -2 to
            // the pixel, and the total then passes through PixelMath.fynd.
            dest[offset + 0] = PixelMath.fynd(dest[offset + 0] + ((even0 + odd1 + 4) >> 3));
            dest[offset + 1] = PixelMath.fynd(dest[offset + 1] + ((even1 + odd0 + 4) >> 3));
            dest[offset + 2] = PixelMath.fynd(dest[offset + 2] + ((even1 - odd0 + 4) >> 3));
            dest[offset + 3] = PixelMath.fynd(dest[offset + 3] + ((even0 - odd1 + 4) >> 3));
            offset += stride;
        }
    }

    /// <summary>
    /// Shortcut that reads and clears only coefficients[0], rounds it divided by 8 and adds that
    /// one value to all 16 pixels. A value of 20 gives (20 + 4) &gt;&gt; 3 = 3 added to every
    /// pixel; entries 1 to 15 are neither read nor cleared.
    /// </summary>
    public void AddDcOnly(IBinaryBuffer dest, int offset, short[] coefficients, int stride)
    {
        int dc = (coefficients[0] + 4) >> 3;
        coefficients[0] = 0;
        for (int row = 0; row < 4; row++)
        {
            dest[offset + 0] = PixelMath.fynd(dest[offset + 0] + dc);
            dest[offset + 1] = PixelMath.fynd(dest[offset + 1] + dc);
            dest[offset + 2] = PixelMath.fynd(dest[offset + 2] + dc);
            dest[offset + 3] = PixelMath.fynd(dest[offset + 3] + dc);
            offset += stride;
        }
    }

    /// <summary>
    /// Treats the four arrays as the quadrants of an 8x8 area in the order top-left, top-right,
    /// bottom-left, bottom-right and hands each to AddDcOnly. offset + stride * 4 starts the lower
    /// half four rows down.
    /// </summary>
    public void AddTransformBlock8x8(IBinaryBuffer dest, int offset, short[][] blocks, int stride)
    {
        AddDcOnly(dest, offset, blocks[0], stride);
        AddDcOnly(dest, offset + 4, blocks[1], stride);
        AddDcOnly(dest, offset + stride * 4, blocks[2], stride);
        AddDcOnly(dest, offset + stride * 4 + 4, blocks[3], stride);
    }

    /// <summary>
    /// Places the four arrays side by side in one 4-row strip 16 pixels wide, at column offsets 0,
    /// 4, 8 and 12, each through AddDcOnly.
    /// </summary>
    public void AddTransformRow16(IBinaryBuffer dest, int offset, short[][] blocks, int stride)
    {
        AddDcOnly(dest, offset, blocks[0], stride);
        AddDcOnly(dest, offset + 4, blocks[1], stride);
        AddDcOnly(dest, offset + 8, blocks[2], stride);
        AddDcOnly(dest, offset + 12, blocks[3], stride);
    }

    private byte FourTap(IBinaryBuffer vec, int x, byte[] left, int o1, byte[] filterCoeffs, int stride, int xi)
    {
        // Taps sit at -1, 0, +1 and +2 steps of stride and use coefficients 1 to 4. Coefficients
        // are unsigned bytes, and taps 1 and 4 get their minus sign here. With o1 = 1024 the table
        // index is the rounded sum/128 plus 1024: a sum of 1000 gives 1024 + ((1000 + 64) >> 7) =
        // 1032.
        return left[o1 + ((filterCoeffs[2] * vec[x + xi] - filterCoeffs[1] * vec[x + xi - stride] + filterCoeffs[3] * vec[x + xi + stride] - filterCoeffs[4] * vec[x + xi + 2 * stride] + 64) >> 7)];
    }

    /// <summary>
    /// Six-tap variant: taps at -2 to +3 steps of stride use coefficients 0 to 5, with minus signs
    /// on taps 1 and 4. The rounded sum divided by 128 indexes left from o1. A sum of -200 gives
    /// (-200 + 64) &gt;&gt; 7 = -2 because the shift floors, so the index is o1 - 2.
    /// </summary>
    private byte SixTap(IBinaryBuffer vec, int x, byte[] left, int o1, byte[] filterCoeffs, int stride, int xi)
    {
        return left[o1 + ((filterCoeffs[2] * vec[x + xi] - filterCoeffs[1] * vec[x + xi - stride] + filterCoeffs[0] * vec[x + xi - 2 * stride] + filterCoeffs[3] * vec[x + xi + stride] - filterCoeffs[4] * vec[x + xi + 2 * stride] + filterCoeffs[5] * vec[x + xi + 3 * stride] + 64) >> 7)];
    }

    /// <summary>
    /// A type of 4 goes to FourTap; every other value, including 6, goes to SixTap.
    /// </summary>
    private byte ApplyFilter(int type, IBinaryBuffer vec, int x, byte[] leftVal, int o1, byte[] filterCoeffs, int stride, int xi)
    {
        switch (type)
        {
            case 4:
                return FourTap(vec, x, leftVal, o1, filterCoeffs, stride, xi);
            case 6:
                return SixTap(vec, x, leftVal, o1, filterCoeffs, stride, xi);
            default:
                return SixTap(vec, x, leftVal, o1, filterCoeffs, stride, xi);
        }
    }

    private void BilinearH16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearHorizontal(16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearH4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearHorizontal(4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearH8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearHorizontal(8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    /// <summary>
    /// Blends each pixel with its right neighbour using weights 8 - mx and mx, so each row reads
    /// width + 1 source bytes. With mx = 3 and neighbours 10 and 18, the result is (5 * 10 + 3 * 18
    /// + 4) &gt;&gt; 3 = 13. With mx = 0 the left pixel comes back unchanged.
    /// </summary>
    private static void BilinearHorizontal(int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        int leftWeight = 8 - mx;
        int rightWeight = mx;
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                dest[destOffset + x] = (byte)((leftWeight * src[srcOffset + x] + rightWeight * src[srcOffset + x + 1] + 4) >> 3);
            }

            destOffset += destStride;
            srcOffset += srcStride;
        }
    }

    /// <summary>
    /// Horizontal-only tap filter. Stride 1 makes the taps neighbouring bytes of the same row: one
    /// byte left and two right of each output for four taps, or two left and three right for six.
    /// mx selects coefficient row mx - 1, so mx must be at least 1. A taps value other than 4 or 6
    /// writes nothing to dest.
    /// </summary>
    private void EpelHorizontal(int taps, int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        byte[] filterCoeffs = CodecTables.CodecByteJaggedTable08[mx - 1];
        byte[] table = CodecTables.CodecByteTable01;
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                switch (taps)
                {
                    case 4:
                        dest[destOffset + x] = FourTap(src, srcOffset, table, 1024, filterCoeffs, 1, x);
                        break;
                    case 6:
                        dest[destOffset + x] = SixTap(src, srcOffset, table, 1024, filterCoeffs, 1, x);
                        break;
                }
            }

            destOffset += destStride;
            srcOffset += srcStride;
        }
    }

    /// <summary>
    /// Two-pass bilinear filter. The first loop filters height + 1 source rows horizontally into a
    /// byte array with row pitch width. The second blends each stored row with the one below it
    /// using 8 - my and my. The array holds 2 * width + 1 rows, so height may be at most 2 * width;
    /// width 8 with height 8 uses 9 of its 17 rows.
    /// </summary>
    private void Bilinear2D(int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        int leftWeight = 8 - mx;
        int rightWeight = mx;
        int topWeight = 8 - my;
        int bottomWeight = my;
        byte[] buffer = new byte[(2 * width + 1) * width];
        byte[] temp = buffer;
        int pos = 0;
        for (int row = 0; row < height + 1; row++)
        {
            for (int x = 0; x < width; x++)
            {
                // With mx from 0 to 8 each value is a weighted average of bytes, so it stays
                // within 0 to 255 and survives the byte cast.
                temp[pos + x] = (byte)((leftWeight * src[srcOffset + x] + rightWeight * src[srcOffset + x + 1] + 4) >> 3);
            }

            pos += width;
            srcOffset += srcStride;
        }

        temp = buffer;
        pos = 0;
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                // temp[pos + x + width] is the same column one stored row down, which is why the
                // first pass produced one extra row.
                dest[destOffset + x] = (byte)((topWeight * temp[pos + x] + bottomWeight * temp[pos + x + width] + 4) >> 3);
            }

            destOffset += destStride;
            pos += width;
        }
    }

    private void BilinearHV16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        Bilinear2D(16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearHV4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        Bilinear2D(4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearHV8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        Bilinear2D(8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    /// <summary>
    /// Separable tap filter. A horizontal pass with coefficient row mx - 1 fills an intermediate
    /// buffer, then a vertical pass with row my - 1 and stride width writes dest. The vertical taps
    /// need rows above and below each output, so the first pass starts margin rows up and covers
    /// height + verticalTaps - 1 rows. For six vertical taps and height 8 that is 13 rows: 2 above,
    /// 8, then 3 below.
    /// </summary>
    private void EpelBoth(int horizontalTaps, int verticalTaps, int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        byte[] filterCoeffs = CodecTables.CodecByteJaggedTable08[mx - 1];
        byte[] table = CodecTables.CodecByteTable01;
        int margin = verticalTaps == 4 ? 1 : 2;
        // Room for 2 * width + verticalTaps - 1 rows of pitch width, so height may be at most 2 *
        // width.
        IBinaryBuffer buffer = new BufferArray((2 * width + verticalTaps - 1) * width);
        IBinaryBuffer temp = buffer;
        int pos = 0;
        srcOffset -= margin * srcStride;
        for (int row = 0; row < height + verticalTaps - 1; row++)
        {
            for (int x = 0; x < width; x++)
            {
                temp[pos + x] = ApplyFilter(horizontalTaps, src, srcOffset, table, 1024, filterCoeffs, 1, x);
            }

            pos += width;
            srcOffset += srcStride;
        }

        // The margin rows are kept, so position margin * width of temp is the first output row's
        // horizontal result.
        temp = new BufferArray(buffer.__n64eb089132e564ee1e3fe61e());
        pos = margin * width;
        BufferArray.evqj(buffer, 0, temp, 0, temp.__n64eb089132e564ee1e3fe61e());
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                // Stride width puts the taps on the same column of neighbouring stored rows, so
                // output row r reads stored rows r to r + verticalTaps - 1.
                dest[destOffset + x] = ApplyFilter(verticalTaps, temp, pos, table, 1024, CodecTables.CodecByteJaggedTable08[my - 1], width, x);
            }

            destOffset += destStride;
            pos += width;
        }
    }

    /// <summary>
    /// In each size group every entry except [0][0] is the horizontal, vertical or two-pass
    /// bilinear routine, so the tap-count positions only decide which axes are filtered.
    /// </summary>
    private void InitSecondaryFilters()
    {
        SetSecondaryFilters(new BlockPredictor[][][]
        {
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy16, BilinearH16, BilinearH16 },
                new BlockPredictor[] { BilinearV16, BilinearHV16, BilinearHV16 },
                new BlockPredictor[] { BilinearV16, BilinearHV16, BilinearHV16 }
            },
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy8, BilinearH8, BilinearH8 },
                new BlockPredictor[] { BilinearV8, BilinearHV8, BilinearHV8 },
                new BlockPredictor[] { BilinearV8, BilinearHV8, BilinearHV8 }
            },
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy4, BilinearH4, BilinearH4 },
                new BlockPredictor[] { BilinearV4, BilinearHV4, BilinearHV4 },
                new BlockPredictor[] { BilinearV4, BilinearHV4, BilinearHV4 }
            }
        });
    }

    /// <summary>
    /// In each size group [0][0] copies, row 0 runs EpelHorizontal, column 0 runs EpelVertical, and
    /// any entry with both indices non-zero runs EpelBoth.
    /// </summary>
    private void InitPrimaryFilters()
    {
        SetPrimaryFilters(new BlockPredictor[][][]
        {
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy16, EpelH4W16, EpelH6W16 },
                new BlockPredictor[] { EpelV4W16, EpelH4V4W16, EpelH6V4W16 },
                new BlockPredictor[] { EpelV6W16, EpelH4V6W16, EpelH6V6W16 }
            },
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy8, EpelH4W8, EpelH6W8 },
                new BlockPredictor[] { EpelV4W8, EpelH4V4W8, EpelH6V4W8 },
                new BlockPredictor[] { EpelV6W8, EpelH4V6W8, EpelH6V6W8 }
            },
            new BlockPredictor[][]
            {
                new BlockPredictor[] { Copy4, EpelH4W4, EpelH6W4 },
                new BlockPredictor[] { EpelV4W4, EpelH4V4W4, EpelH6V4W4 },
                new BlockPredictor[] { EpelV6W4, EpelH4V6W4, EpelH6V6W4 }
            }
        });
    }

    /// <summary>
    /// Wrappers like this one fix the taps and width so that each fits the BlockPredictor
    /// signature.
    /// </summary>
    private void EpelH4W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(4, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(4, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(4, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(6, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(6, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelHorizontal(6, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V4W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 4, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V4W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 4, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V4W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 4, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V6W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 6, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V6W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 6, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH4V6W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(4, 6, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V4W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 4, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V4W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 4, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V4W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 4, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V6W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 6, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V6W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 6, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelH6V6W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelBoth(6, 6, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV4W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(4, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV4W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(4, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV4W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(4, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV6W16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(6, 16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV6W4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(6, 4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void EpelV6W8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        EpelVertical(6, 8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    /// <summary>
    /// Calls BufferArray.evqj once per row for width bytes, advancing source and destination by
    /// their own strides.
    /// </summary>
    private void CopyBlock(int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        for (int row = 0; row < height; row++)
        {
            BufferArray.evqj(src, srcOffset, dest, destOffset, width);
            destOffset += destStride;
            srcOffset += srcStride;
        }
    }

    private void Copy16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        CopyBlock(16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void Copy4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        CopyBlock(4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void Copy8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        CopyBlock(8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    /// <summary>
    /// Blends each pixel with the one a srcStride below it using 8 - my and my, so height + 1
    /// source rows are read. With my = 8 the result is (8 * below + 4) &gt;&gt; 3, the lower pixel
    /// alone.
    /// </summary>
    private void BilinearVertical(int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        int topWeight = 8 - my;
        int bottomWeight = my;
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                dest[destOffset + x] = (byte)((topWeight * src[srcOffset + x] + bottomWeight * src[srcOffset + x + srcStride] + 4) >> 3);
            }

            destOffset += destStride;
            srcOffset += srcStride;
        }
    }

    private void BilinearV16(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearVertical(16, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearV4(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearVertical(4, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    private void BilinearV8(IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        BilinearVertical(8, dest, destOffset, destStride, src, srcOffset, srcStride, height, mx, my);
    }

    /// <summary>
    /// Vertical-only tap filter. Passing srcStride as the tap stride keeps the taps in one column,
    /// using coefficient row my - 1. Four taps read one row above and two below; six taps read two
    /// above and three below.
    /// </summary>
    private void EpelVertical(int taps, int width, IBinaryBuffer dest, int destOffset, int destStride, IBinaryBuffer src, int srcOffset, int srcStride, int height, int mx, int my)
    {
        byte[] filterCoeffs = CodecTables.CodecByteJaggedTable08[my - 1];
        byte[] table = CodecTables.CodecByteTable01;
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                dest[destOffset + x] = ApplyFilter(taps, src, srcOffset, table, 1024, filterCoeffs, srcStride, x);
            }

            destOffset += destStride;
            srcOffset += srcStride;
        }
    }

    /// <summary>
    /// Fixed-point scaling: (value * 20091) &gt;&gt; 16, plus value, so 100 gives 30 + 100 = 130.
    /// </summary>
    private int ScaleByCos(int value)
    {
        return ((value * 20091) >> 16) + value;
    }

    /// <summary>
    /// 100 gives (100 * 35468) &gt;&gt; 16 = 54, and -100 gives -55 because the arithmetic shift
    /// rounds toward minus infinity.
    /// </summary>
    private int ScaleBySin(int value)
    {
        return (value * 35468) >> 16;
    }
}
