/// <summary>
/// Reconstructs small pixel blocks for a block-based decoder. It inverse-transforms 4x4 coefficient
/// blocks and adds the result onto predicted pixels. It also builds predicted blocks from a
/// reference buffer, either by copying or by sub-pixel interpolation. The interpolation routines
/// are reached only through two three-level tables of InterpolationKernel delegates, both built in
/// the constructor: one of tap-filter kernels and one of bilinear kernels, each indexed by block
/// width, then vertical filter choice, then horizontal filter choice. Tap filters take coefficients
/// from CodeTables2.FilterTaps and map rounded sums through CodeTables2.CodeTable01, while bilinear
/// kernels use weights out of 8; both transform paths clear the coefficients they consume.
/// </summary>
internal sealed class BlockWriter3 {
	/// <summary>
	/// Shared signature of every table entry: fill height rows of a fixed width at dst[dptr] (row
	/// pitch dstStride) from src[sptr] (pitch srcStride). mx and my are either bilinear weights out
	/// of 8 or, for tap filters, select FilterTaps rows mx-1 and my-1. Entries that do not filter
	/// in a direction ignore that value.
	/// </summary>
	internal delegate void InterpolationKernel(
			IBinaryBuffer dst, int dptr, int dstStride,
			IBinaryBuffer src, int sptr, int srcStride, int height, int mx,
			int my);

	/// <summary>
	/// Indexed [width][vertical][horizontal], where width index 0, 1, 2 means 16, 8, 4 pixels. In
	/// the primary table the other two indices mean 0 for no filtering, 1 for four taps and 2 for
	/// six taps; in the secondary table 1 and 2 pick the same bilinear kernel.
	/// </summary>
	private InterpolationKernel[][][] primaryHandlers, secondaryHandlers;

	/// <summary>
	/// Fills both tables before the object is used; the setters can replace them afterwards.
	/// </summary>
	public BlockWriter3()
	{
		InitPrimaryHandlers();
		InitSecondaryHandlers();
	}

	internal InterpolationKernel[][][] GetPrimaryHandlers() {
		return this.primaryHandlers;
	}

	internal void SetPrimaryHandlers(InterpolationKernel[][][] value) {
		this.primaryHandlers = value;
	}

	internal InterpolationKernel[][][] GetSecondaryHandlers() {
		return this.secondaryHandlers;
	}

	internal void SetSecondaryHandlers(InterpolationKernel[][][] value) {
		this.secondaryHandlers = value;
	}

	// Applies the inverse transform to the coefficients and adds the result to the destination block
	public void ApplyInverseDct(IBinaryBuffer dst, int putptr, short[] src, int stride) {
		// Row-major 4x4 scratch holding the first pass's output.
		short[] tmp = new short[16];
		/* First 1-D IDCT pass. */
		for (int i = 0; i < 4; ++i) {
			// Pass one reads column i of the row-major input (elements i, 4+i, 8+i, 12+i) and
			// writes row i of tmp, so the second pass, which again reads columns, works across the
			// other direction.
			int z0 = src[i] + src[8 + i];
			int z3 = src[i] - src[8 + i];
			// z0 and z3 are the sum and difference of the first and third inputs; z1 and z2 mix
			// the second and fourth through the two fixed-point multipliers at the end of the
			// class.
			int z1 = MultiplySin(src[4 + i]) - MultiplyCos(src[12 + i]);
			int z2 = MultiplyCos(src[4 + i]) + MultiplySin(src[12 + i]);

			// Clearing each coefficient as it is read leaves src all zero on return, so the same
			// buffer can take the next block's coefficients without a reset.
			src[i] = 0;
			src[4 + i] = 0;
			src[8 + i] = 0;
			src[12 + i] = 0;

			tmp[i * 4] = (short)(z0 + z2);
			tmp[i * 4 + 1] = (short)(z3 + z1);
			tmp[i * 4 + 2] = (short)(z3 - z1);
			tmp[i * 4 + 3] = (short)(z0 - z2);
		}

		/* Second 1-D IDCT pass. */
		for (int i = 0; i < 4; ++i) {
			// Pass two reads column i of tmp, which gathers element i of every first-pass row,
			// writes output row i at putptr, then advances putptr by stride.
			int z0 = tmp[i] + tmp[8 + i];
			int z3 = tmp[i] - tmp[8 + i];
			int z1 = MultiplySin(tmp[4 + i]) - MultiplyCos(tmp[12 + i]);
			int z2 = MultiplyCos(tmp[4 + i]) + MultiplySin(tmp[12 + i]);

			/* Round, shift right by 3 and add to the prediction. */
			dst[putptr] = ByteConversions.ClampToByte(dst[putptr] + ((z0 + z2 + 4) >> 3));
			// Adding 4 before the arithmetic shift by 3 rounds to nearest with ties upward: 12
			// gives 16 >> 3 = 2, and -5 gives -1 >> 3 = -1.
			dst[putptr + 1] = ByteConversions.ClampToByte(dst[putptr + 1] + ((z3 + z1 + 4) >> 3));
			dst[putptr + 2] = ByteConversions.ClampToByte(dst[putptr + 2] + ((z3 - z1 + 4) >> 3));
			dst[putptr + 3] = ByteConversions.ClampToByte(dst[putptr + 3] + ((z0 - z2 + 4) >> 3));
			putptr += stride;
		}
	}

	// Adds the rounded DC coefficient to a 4x4 block
	public void AddDcOnly(IBinaryBuffer dst, int putptr, short[] src, int stride) {
		// Rounds the DC term the same way as the full transform: src[0] = 20 gives (20 + 4) >> 3 =
		// 3, which is added to all 16 pixels.
		int dc = (src[0] + 4) >> 3;
		src[0] = 0;

		for (int i = 0; i < 4; ++i) {
			dst[putptr] = ByteConversions.ClampToByte(dst[putptr] + dc);
			dst[putptr + 1] = ByteConversions.ClampToByte(dst[putptr + 1] + dc);
			dst[putptr + 2] = ByteConversions.ClampToByte(dst[putptr + 2] + dc);
			dst[putptr + 3] = ByteConversions.ClampToByte(dst[putptr + 3] + dc);
			putptr += stride;
		}
	}

	/// <summary>
	/// Treats four DC-only 4x4 blocks as one 8x8 area: src[0] top-left, src[1] top-right, and
	/// src[2] and src[3] the bottom pair four rows down.
	/// </summary>
	public void AddDcOnly8x8(IBinaryBuffer dst, int putptr, short[][] src, int stride) {
		AddDcOnly(dst, putptr, src[0], stride);
		AddDcOnly(dst, putptr + 4, src[1], stride);
		AddDcOnly(dst, putptr + stride * 4, src[2], stride);
		AddDcOnly(dst, putptr + stride * 4 + 4, src[3], stride);
	}

	/// <summary>
	/// Lays four DC-only blocks side by side along one four-row strip, at columns 0, 4, 8 and 12.
	/// </summary>
	public void AddDcOnly16x4(IBinaryBuffer dst, int putptr, short[][] src, int stride) {
		AddDcOnly(dst, putptr, src[0], stride);
		AddDcOnly(dst, putptr + 4, src[1], stride);
		AddDcOnly(dst, putptr + 8, src[2], stride);
		AddDcOnly(dst, putptr + 12, src[3], stride);
	}

	/// <summary>
	/// Weights positions -1, 0, +1 and +2 steps from index with taps[1] to taps[4], subtracting the
	/// outer two; taps[0] and taps[5] are not read. The sum is rounded by 128 with (sum + 64)
	/// &gt;&gt; 7 and added to tableOffset to index table, so with offset 1024 rounded sums down to
	/// -1024 still give a valid index. A step of 1 walks along a row; a stride walks down a column.
	/// </summary>
	private byte FourTap(IBinaryBuffer src, int srcOffset, byte[] table, int tableOffset, byte[] taps,
	int step, int index) {

		return table[tableOffset + ((((((taps[2] * src[srcOffset + index]) - (taps[1] * src[srcOffset + index - step])) + (taps[3] * src[srcOffset + index + step])) - (taps[4] * src[srcOffset + index + (step * 2)])) + 0x40) >> 7)];
	}

	/// <summary>
	/// Extends the four-tap form with taps[0] at -2 steps and taps[5] at +3 steps, giving signs + -
	/// + + - + for offsets -2 to +3. Source reads therefore span two positions before index to
	/// three after.
	/// </summary>
	private byte SixTap(IBinaryBuffer src, int srcOffset, byte[] table, int tableOffset, byte[] taps,
	int step, int index) {

		return table[tableOffset + (((((((taps[2] * src[srcOffset + index]) - (taps[1] * src[srcOffset + index - step])) + (taps[0] * src[srcOffset + index - (step * 2)])) + (taps[3] * src[srcOffset + index + step])) - (taps[4] * src[srcOffset + index + (step * 2)])) + (taps[5] * src[srcOffset + index + (step * 3)]) + 0x40) >> 7)];
	}

	/// <summary>
	/// Uses FourTap for a count of 4 and SixTap for every other count; the table is always indexed
	/// from 1024.
	/// </summary>
	private byte ApplyTaps(int tapCount, IBinaryBuffer src, int srcOffset, byte[] table, int tableOffset, byte[] taps,
	int step, int index) {

		switch (tapCount) {
			case 4:
				return FourTap(src, srcOffset, table, 1024, taps, step, index);
			case 6:
				return SixTap(src, srcOffset, table, 1024, taps, step, index);
			default:
				return SixTap(src, srcOffset, table, 1024, taps, step, index);
		}
	}

	private void BilinearHorizontal16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearHorizontal(16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void BilinearHorizontal4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearHorizontal(4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void BilinearHorizontal8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearHorizontal(8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	/// <summary>
	/// Blends each pixel with its right neighbour using weights 8 - mx and mx. For mx = 3 with
	/// pixels 10 and 18: (5*10 + 3*18 + 4) &gt;&gt; 3 = 13. Each source row is read to width + 1
	/// bytes, and my is ignored.
	/// </summary>
	private static void BilinearHorizontal(
	int width, IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height,
	int mx, int my)
	{
		int weight0 = 8 - mx;
		int weight1 = mx;
		for (int y = 0; y < height; ++y) {
			for (int x = 0; x < width; ++x) {
				dst[dptr + x] = (byte)((weight0 * src[sptr + x] + weight1 * src[sptr + x + 1] + 4) >> 3);
			}

			dptr += dstStride;
			sptr += srcStride;
		}
	}

	/// <summary>
	/// Filters along each row with the FilterTaps row for mx, so mx must be at least 1. Reads reach
	/// one byte before sptr for 4 taps or two for 6, and up to offset width + 1 or width + 2 after.
	/// </summary>
	private void SubpelHorizontal(
	int tapCount, int width,
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride,
	int height, int mx, int my)
	{
		byte[] taps = CodeTables2.FilterTaps[mx - 1];
		byte[] table = CodeTables2.CodeTable01;

		for (int y = 0; y < height; ++y) {
			for (int x = 0; x < width; ++x) {
				switch (tapCount) {
					case 4:
						dst[dptr + x] = FourTap(src, sptr, table, 1024, taps, 1, x);
						break;
					case 6:
						dst[dptr + x] = SixTap(src, sptr, table, 1024, taps, 1, x);
						break;
				}
			}

			dptr += dstStride;
			sptr += srcStride;
		}
	}

	/// <summary>
	/// Two passes: height + 1 rows are blended horizontally into temp, then each output row blends
	/// temp rows y and y + 1 with weights 8 - my and my. temp holds (2 * width + 1) * width bytes,
	/// so it fits only while height is at most 2 * width; for example, 16 rows at width 8 use
	/// exactly 17 * 8 = 136 bytes.
	/// </summary>
	private void Bilinear2D(
	int width, IBinaryBuffer dst, int dptr,
	int dstStride, IBinaryBuffer src, int sptr,
	int srcStride, int height, int mx,
	int my)
	{
		int offset;
		int x;
		int y;
		byte[] temp;
		int weightX0 = 8 - mx;
		int weightX1 = mx;
		int weightY0 = 8 - my;
		int weightY1 = my;
		temp = new byte[(2 * width + 1) * width];
		offset = 0;
		for (y = 0; y < height + 1; ++y) {
			for (x = 0; x < width; ++x) {
				temp[offset + x] = (byte)((weightX0 * src[sptr + x] + weightX1
						* src[sptr + x + 1] + 4) >> 3);
			}

			offset += width;
			sptr += srcStride;
		}

		offset = 0;
		for (y = 0; y < height; ++y) {
			for (x = 0; x < width; ++x) {
				dst[dptr + x] = (byte)((weightY0 * temp[offset
						+ x] + weightY1 * temp[offset + x + width] + 4) >> 3);
			}

			dptr += dstStride;
			offset += width;
		}
	}

	private void Bilinear2D16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		Bilinear2D(16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void Bilinear2D4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		Bilinear2D(4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void Bilinear2D8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my) {

		Bilinear2D(8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	/// <summary>
	/// Runs the horizontal filter (row mx) into a packed temporary buffer with vTaps - 1 extra
	/// rows, then runs the vertical filter (row my) down that buffer into dst, so both mx and my
	/// must be at least 1.
	/// </summary>
	private void SubpelBoth(
	int hTaps, int vTaps, int width, IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		byte[] taps;
		MemoryBuffer temp, filtered;
		int x, y;
		byte[] table;
		taps = CodeTables2.FilterTaps[mx - 1];
		table = CodeTables2.CodeTable01;
		// Holds height + vTaps - 1 rows of width bytes, which fits while height is at most 2 *
		// width.
		temp = new MemoryBuffer(
				(long)(((2 * width) + (vTaps - 1)) * width));
		filtered = temp;
		int offset = 0;
		// Starts two rows above the block for a 6-tap vertical pass and one row above for 4 taps.
		// With height + vTaps - 1 rows, that leaves three rows below for 6 taps (offsets -2 to +3)
		// and two for 4 taps (-1 to +2).
		sptr -= (2 - (System.Convert.ToInt32(vTaps == 4))) * srcStride;
		for (y = 0; y < height + vTaps - 1; ++y) {
			for (x = 0; x < width; ++x) {
				filtered[offset + x] = ApplyTaps(hTaps, src,
					sptr, table, 1024,
					taps, 1, x);
			}

			offset += width;
			sptr += srcStride;
		}

		// Keeps the leading rows, so the vertical taps can reach above the block's first row,
		// which starts at the offset below.
		filtered = new MemoryBuffer(
				(long)temp.GetLength());
		// One row of width bytes per leading row: with 6 vertical taps and width 8, the block's
		// first row starts at byte 16.
		offset = (2 - (System.Convert.ToInt32(vTaps == 4))) * width;
		MemoryBuffer.CopyBlock(temp,
				0L,
				filtered, 0L, (long)filtered.GetLength());
		for (y = 0; y < height; ++y) {
			for (x = 0; x < width; ++x) {
				// The vertical step is width because the temporary rows are packed with no
				// padding.
				dst[dptr + x] = ApplyTaps(vTaps, filtered, offset,
					table, 1024,
					CodeTables2.FilterTaps[my - 1], width, x);
			}

			dptr += dstStride;
			offset += width;
		}
	}

	/// <summary>
	/// Bilinear counterpart of the primary table: index 0 copies, and indices 1 and 2 in either
	/// direction give the same kernel, so only whether a direction is filtered matters.
	/// </summary>
	private void InitSecondaryHandlers() {
		SetSecondaryHandlers(new InterpolationKernel[][][] {
			new InterpolationKernel[][] {
				new InterpolationKernel[] { CopyRows16, BilinearHorizontal16,
					BilinearHorizontal16 },
				new InterpolationKernel[] { BilinearVertical16, Bilinear2D16, Bilinear2D16 },
				new InterpolationKernel[] { BilinearVertical16, Bilinear2D16, Bilinear2D16 } },
			new InterpolationKernel[][] {
				new InterpolationKernel[] { CopyRows8, BilinearHorizontal8, BilinearHorizontal8 },
				new InterpolationKernel[] { BilinearVertical8, Bilinear2D8, Bilinear2D8 },
				new InterpolationKernel[] { BilinearVertical8, Bilinear2D8, Bilinear2D8 } },
			new InterpolationKernel[][] {
				new InterpolationKernel[] { CopyRows4, BilinearHorizontal4, BilinearHorizontal4 },
				new InterpolationKernel[] { BilinearVertical4, Bilinear2D4, Bilinear2D4 },
				new InterpolationKernel[] { BilinearVertical4, Bilinear2D4, Bilinear2D4 } }});
	}

	/// <summary>
	/// Entry [w][v][h] filters horizontally with h = 1 for 4 taps and 2 for 6, and vertically
	/// likewise with v. For example, [1][2][1] is 8 wide with 4 horizontal and 6 vertical taps, and
	/// [w][0][0] is a plain copy.
	/// </summary>
	private void InitPrimaryHandlers() {
		SetPrimaryHandlers(new InterpolationKernel[][][] {
			new InterpolationKernel[][] {
				new InterpolationKernel[] {
					CopyRows16,
					HorizontalFour16,
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelHorizontal(6, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					} },
				new InterpolationKernel[] {
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelVertical(4, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					},
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelBoth(4, 4, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					},
					SubpelSixFour16 },
				new InterpolationKernel[] { VerticalSix16, SubpelFourSix16, SubpelSixSix16 } },
			new InterpolationKernel[][] {
				new InterpolationKernel[] { CopyRows8, HorizontalFour8, HorizontalSix8 },
				new InterpolationKernel[] { VerticalFour8, SubpelFourFour8,
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelBoth(6, 4, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					} },
				new InterpolationKernel[] { VerticalSix8,
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelBoth(4, 6, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					}, SubpelSixSix8 } },
			new InterpolationKernel[][] {
				new InterpolationKernel[] { CopyRows4,
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelHorizontal(4, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					},
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelHorizontal(6, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					} },
				new InterpolationKernel[] { VerticalFour4,
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelBoth(4, 4, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					}, SubpelSixFour4 },
				new InterpolationKernel[] {
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelVertical(6, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					},
					(dst, dptr, dstStride, src, sptr, srcStride, height, mx, my) => {
						SubpelBoth(4, 6, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
					}, SubpelSixSix4 } }});
	}

	private void HorizontalFour16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelHorizontal(4, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void HorizontalFour8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelHorizontal(4, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelFourFour8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(4, 4, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelFourSix16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(4, 6, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void HorizontalSix8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelHorizontal(6, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelSixFour16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(6, 4, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelSixFour4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(6, 4, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelSixSix16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(6, 6, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelSixSix4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(6, 6, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void SubpelSixSix8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelBoth(6, 6, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void VerticalFour4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelVertical(4, 4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void VerticalFour8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelVertical(4, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void VerticalSix16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelVertical(6, 16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void VerticalSix8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		SubpelVertical(6, 8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	/// <summary>
	/// Copies height rows of width bytes each with no filtering; mx and my are unused.
	/// </summary>
	private void CopyRows(
	int width, IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx,
	int my) {
		int y;
		for (y = 0; y < height; ++y) {
			MemoryBuffer.CopyBlock(src, (long)sptr, dst, (long)dptr, (long)width);
			dptr += dstStride;
			sptr += srcStride;
		}
	}

	private void CopyRows16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		CopyRows(16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void CopyRows4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		CopyRows(4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void CopyRows8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		CopyRows(8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	/// <summary>
	/// Blends each pixel with the one srcStride below, using weights 8 - my and my, so height + 1
	/// source rows are read; mx is ignored.
	/// </summary>
	private void BilinearVertical(
	int width, IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my) {

		int weight0 = 8 - my;
		int weight1 = my;
		int x;
		int y;
		for (y = 0; y < height; ++y) {
			for (x = 0; x < width; ++x) {
				dst[dptr + x] = (byte)((weight0
						* src[sptr + x] + weight1
						* src[sptr + x + srcStride] + 4) >> 3);
			}

			dptr += dstStride;
			sptr += srcStride;
		}
	}

	private void BilinearVertical16(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearVertical(16, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void BilinearVertical4(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearVertical(4, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	private void BilinearVertical8(
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride, int height, int mx, int my)
	{
		BilinearVertical(8, dst, dptr, dstStride, src, sptr, srcStride, height, mx, my);
	}

	/// <summary>
	/// Uses srcStride as the tap step so the filter runs down each column with the FilterTaps row
	/// for my (my at least 1). It reads one or two rows above the block and two or three below, for
	/// 4 or 6 taps.
	/// </summary>
	private void SubpelVertical(
	int tapCount, int width,
	IBinaryBuffer dst, int dptr, int dstStride,
	IBinaryBuffer src, int sptr, int srcStride,
	int height, int mx, int my)
	{
		byte[] taps;
		byte[] table;
		int x, y;
		taps = CodeTables2.FilterTaps[my - 1];
		table = CodeTables2.CodeTable01;
		for (y = 0; y < height; ++y) {
			for (x = 0; x < width; ++x) {
				dst[dptr + x] = ApplyTaps(tapCount,
						src, sptr,
						table, 1024, taps,
						srcStride, x);
			}

			dptr += dstStride;
			sptr += srcStride;
		}
	}

	/// <summary>
	/// Fixed-point multiply giving x plus x * 20091 / 65536; for example, 100 gives 100 + (2009100
	/// &gt;&gt; 16) = 100 + 30 = 130.
	/// </summary>
	private int MultiplyCos(int x) {
		int product = x * 20091;
		product >>= 16;
		return product + x;
	}

	/// <summary>
	/// Fixed-point multiply by 35468 / 65536, truncated toward minus infinity by the shift; for
	/// example, 100 gives 3546800 &gt;&gt; 16 = 54.
	/// </summary>
	private int MultiplySin(int x) {

		return (x * 35468) >> 16;
	}
}
