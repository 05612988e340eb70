/*
 * Converts the encoder's pixel buffer in place into a lossless transform stream. It splits the
 * image into square tiles of 1 << bits pixels, chooses parameters for each tile, rewrites that
 * tile's pixels, and then passes the per-tile parameter image (transformData) to
 * DeflateEncoder2.EncodeBlock. EncodeImage chooses colour-transform bytes for each tile by a
 * greedy search against running histograms. EncodeImageFast chooses one of 14 predictors per tile,
 * or always mode 11, and replaces pixels with residuals computed from the originals kept in
 * rowBuffer. Candidates are scored with Metrics2.efar plus a bonus for values near zero, and
 * values shared with the previous or upper tile are favoured.
 */
using System;

internal sealed class LosslessPredictorEncoder
{
	/// <summary>
	/// Obtained from the source encoder in the constructor, so every header value written here goes
	/// into that encoder's own output.
	/// </summary>
	private readonly BitWriter3 bitWriter;

	private readonly PaletteEncoder encoder;

	/// <summary>
	/// Holds one packed int per tile, row-major with tilesX per row. Entries are colour-transform
	/// bytes from AnalyzeColorTransform or 0xFF000000 | mode &lt;&lt; 8 from ApplyPredictors, so it
	/// needs at least tilesX * tilesY slots.
	/// </summary>
	private readonly int[] transformData;

	/// <summary>
	/// Keeps unmodified pixels for the predictor work. Slots 0..width-1 hold the row just above the
	/// current tile strip, and the strip's rows follow from offset width, so it must hold at least
	/// width * (tile rows + 1) ints.
	/// </summary>
	private readonly int[] rowBuffer;

	public LosslessPredictorEncoder(int transformSize, long bufferSize, PaletteEncoder source)
	{
		rowBuffer = new int[bufferSize];
		transformData = new int[transformSize];
		encoder = source;
		bitWriter = source.GetCoder();
	}

	public void EncodeImage(int width, int height, int quality)
	{
		// The tile side is 1 << bits pixels; the number of tiles along each axis comes from
		// AlignUp.
		int bits = encoder.GetTableBits();
		int tilesX = BitPairTables.AlignUp(width, bits);
		int tilesY = BitPairTables.AlignUp(height, bits);
		// This must run before the header and EncodeBlock, because it fills transformData and
		// rewrites the pixel buffer.
		AnalyzeColorTransform(width, height, bits, quality);
		// Writes 1, then the transform code 1 (EncodeImageFast writes 0 and WriteRawPixels writes
		// 2), then bits - 2, ahead of the tile data.
		bitWriter.WriteBits(1, 1);
		bitWriter.WriteBits(1, 2);
		bitWriter.WriteBits(bits - 2, 3);
		// Encodes transformData as a tilesX by tilesY image with the encoder's model and tables.
		DeflateEncoder2.EncodeBlock(transformData, encoder.GetModel(), encoder.tables, tilesX, tilesY, quality, bitWriter);
	}

	public void EncodeImageFast(int quality, bool fast)
	{
		int bits = encoder.GetTableBits();
		int tilesX = BitPairTables.AlignUp(encoder.GetWidth(), bits);
		int tilesY = BitPairTables.AlignUp(encoder.GetHeight(), bits);
		// Residuals are written into the encoder buffer tile by tile; when fast is set, the
		// 14-mode search is skipped.
		ApplyPredictors(encoder.GetWidth(), encoder.GetHeight(), bits, fast);
		bitWriter.WriteBits(1, 1);
		bitWriter.WriteBits(0, 2);
		bitWriter.WriteBits(bits - 2, 3);
		DeflateEncoder2.EncodeBlock(transformData, encoder.GetModel(), encoder.tables, tilesX, tilesY, quality, bitWriter);
	}

	public void WriteRawPixels()
	{
		bitWriter.WriteBits(1, 1);
		bitWriter.WriteBits(2, 2);
		// Uses the same leading 1 with code 2, then runs efbf over the whole buffer from index 0
		// for width * height pixels; no tile data follows.
		Metrics2.efbf(encoder.GetBuffer().GetStorage(), 0, encoder.GetWidth() * encoder.GetHeight());
	}

	/// <summary>
	/// Visits tiles row-major. Each tile's parameters are searched relative to the previous tile's
	/// result and the stored parameters of the tile above, then stored in transformData and applied
	/// to the tile's pixels. The transformed pixels are then added to the shared red and blue
	/// histograms that score later tiles.
	/// </summary>
	private void AnalyzeColorTransform(int width, int height, int bits, int quality)
	{
		int blockSize = 1 << bits;
		int tilesX = BitPairTables.AlignUp(width, bits);
		int tilesY = BitPairTables.AlignUp(height, bits);
		int[] redHistogram = new int[256];
		int[] blueHistogram = new int[256];
		ColorBytes current = default(ColorBytes);
		ColorBytes above = default(ColorBytes);
		// Both neighbours start reset, so the first tile compares against a reset value and tiles
		// in the top row keep a reset "above".
		current.Reset();
		above.Reset();
		IIndexedValues pixels = encoder.GetBuffer().GetStorage();
		for (int tileY = 0; tileY < tilesY; tileY++)
		{
			for (int tileX = 0; tileX < tilesX; tileX++)
			{
				int startX = tileX * blockSize;
				int startY = tileY * blockSize;
				int endX = MathHelpers.Max(startX + blockSize, width);
				int endY = MathHelpers.Max(startY + blockSize, height);
				int tileIndex = tileY * tilesX + tileX;
				if (tileY > 0)
				{
					// Reads back the already stored parameters of the tile in the same column, one
					// tile row up.
					above.SetFromInt(transformData[tileIndex - tilesX]);
				}
				// current still holds the previous tile in raster order, so the first tile of a
				// row compares against the last tile of the row before.
				current = ComputeColorTransformParams(tileX, tileY, bits, current, above, quality, width, height, redHistogram, blueHistogram);
				transformData[tileIndex] = current.ToInt32();
				// Pixels are transformed before they are counted, so the histograms describe
				// post-transform values.
				ApplyColorTransform(width, height, startX, startY, blockSize, current);
				for (int y = startY; y < endY; y++)
				{
					int index = y * width + startX;
					int end = index + endX - startX;
					while (index < end)
					{
						int pixel = pixels[index];
						// A pixel equal to both preceding flat-index pixels is left out of the
						// histograms, so long runs don't dominate the statistics; the index >= 2
						// test keeps those reads in range.
						if (index >= 2 && pixel == pixels[index - 2] && pixel == pixels[index - 1])
						{
							index++;
							continue;
						}
						// Also skipped: a pixel whose two predecessors and itself equal the three
						// pixels one row up; the index >= width + 2 test keeps those reads in
						// range.
						if (index >= width + 2 && pixels[index - 2] == pixels[index - width - 2] && pixels[index - 1] == pixels[index - width - 1] && pixel == pixels[index - width])
						{
							index++;
							continue;
						}
						// Bits 16-23 go to redHistogram and bits 0-7 to blueHistogram. These
						// counts accumulate over every tile done so far and serve as the reference
						// distributions for later searches.
						redHistogram[pixel >> 16 & 0xFF]++;
						blueHistogram[pixel & 0xFF]++;
						index++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts at startY * width + startX and calls efbg once per row for columns pixels, stepping
	/// by width. Rows and columns come from MathHelpers.Max of the tile size and the remaining
	/// extent.
	/// </summary>
	private void ApplyColorTransform(int width, int height, int startX, int startY, int blockSize, ColorBytes transform)
	{
		int offset = 0;
		int columns = MathHelpers.Max(blockSize, width - startX);
		int rows = MathHelpers.Max(blockSize, height - startY);
		offset += startY * width + startX;
		while (rows-- > 0)
		{
			Metrics2.efbg(transform, encoder.GetBuffer().GetStorage(), offset, columns);
			offset += width;
		}
	}

	/// <summary>
	/// Writes residuals for one tile into the encoder buffer but predicts only from rowBuffer, so
	/// residuals already written never feed later predictions. currentRow starts at width for the
	/// tile's first row and previousRow trails it by width, matching the layout ApplyPredictors
	/// sets up.
	/// </summary>
	private void ApplyPredictor(int width, int height, int tileX, int tileY, int bits, int mode)
	{
		int blockSize = 1 << bits;
		int startX = tileX << bits;
		int startY = tileY << bits;
		int rows = MathHelpers.Max(blockSize, height - startY);
		int columns = MathHelpers.Max(blockSize, width - startX);
		int currentRow = 0;
		ArrayCallback predictor = PixelPredictors.Predictors[mode];
		for (int i = 0; i < rows; i++)
		{
			int y = startY + i;
			int previousRow = currentRow;
			currentRow = previousRow + width;
			for (int j = 0; j < columns; j++)
			{
				int x = startX + j;
				int index = y * width + x;
				int predicted;
				// In the top image row the prediction is the left neighbour, or the constant
				// 0xFF000000 at (0,0). In the left column it is the pixel above. Elsewhere the
				// selected predictor receives the left pixel and the rowBuffer index of the pixel
				// above.
				if (y == 0)
				{
					predicted = ((x != 0) ? rowBuffer[currentRow + x - 1] : (-16777216));
				}
				else if (x == 0)
				{
					predicted = rowBuffer[previousRow + x];
				}
				else
				{
					predicted = predictor(rowBuffer[currentRow + x - 1], rowBuffer, previousRow + x);
				}
				// The residual of the original pixel against the prediction, from
				// BlendAlternateBytes, overwrites the pixel in the encoder buffer.
				encoder.GetBuffer()[index] = BitPairTables.BlendAlternateBytes(rowBuffer[currentRow + x], predicted);
			}
		}
	}

	/// <summary>
	/// Searches blue first, then green and red, with both searches writing into a reset result.
	/// OptimizeBlue takes redHistogram as its reference and OptimizeGreenAndRed takes
	/// blueHistogram.
	/// </summary>
	private ColorBytes ComputeColorTransformParams(int tileX, int tileY, int bits, ColorBytes previous, ColorBytes above, int quality, int width, int height, int[] redHistogram, int[] blueHistogram)
	{
		int blockSize = 1 << bits;
		int startY = tileY * blockSize;
		int startX = tileX * blockSize;
		int endX = MathHelpers.Max(startX + blockSize, width);
		int endY = MathHelpers.Max(startY + blockSize, height);
		int columns = endX - startX;
		int rows = endY - startY;
		int startIndex = startY * width + startX;
		ColorBytes result = default(ColorBytes);
		result.Reset();
		OptimizeBlue(startIndex, width, columns, rows, previous, above, quality, redHistogram, ref result);
		OptimizeGreenAndRed(startIndex, width, columns, rows, previous, above, quality, blueHistogram, ref result);
		return result;
	}

	private void OptimizeGreenAndRed(int startIndex, int stride, int columns, int rows, ColorBytes previous, ColorBytes above, int quality, int[] histogram, ref ColorBytes result)
	{
		// Sets the pass count: 1 below quality 25, every fmxo step above 50, otherwise 4. For
		// example, quality 40 gives 4 passes using fmxo[0..3].
		int passes = ((quality < 25) ? 1 : ((quality > 50) ? StaticTables.fmxo.Length : 4));
		int bestGreen = 0;
		int bestRed = 0;
		// The search starts at (0, 0). Each pass tries every fmxn offset pair, scaled by the pass
		// step, around the current best, and only a strictly lower cost moves the best, so the
		// walk is greedy and depends on order.
		float bestCost = (float)GetGreenRedCost(startIndex, stride, columns, rows, previous, above, bestGreen, bestRed, histogram);
		for (int pass = 0; pass < passes; pass++)
		{
			int step = StaticTables.fmxo[pass];
			for (int k = 0; k < StaticTables.fmxn.Length; k++)
			{
				int green = StaticTables.fmxn[k][0] * step + bestGreen;
				int red = StaticTables.fmxn[k][1] * step + bestRed;
				float cost = (float)GetGreenRedCost(startIndex, stride, columns, rows, previous, above, green, red, histogram);
				if (cost < bestCost)
				{
					bestCost = cost;
					bestGreen = green;
					bestRed = red;
				}
				if (quality < 25 && pass == 4)
				{
					break;
				}
			}
			// Stops early when a pass with step 2 still leaves the best at (0, 0).
			if (step == 2 && bestGreen == 0 && bestRed == 0)
			{
				break;
			}
		}
		// Only the low byte of each winner is stored, so -4 becomes 252.
		result.Green = (byte)bestGreen;
		result.Red = (byte)bestRed;
	}

	private void OptimizeBlue(int startIndex, int stride, int columns, int rows, ColorBytes previous, ColorBytes above, int quality, int[] histogram, ref ColorBytes result)
	{
		// For example, quality 0 gives 4 passes, quality 37 gives 5 (259 >> 8 = 1), and quality
		// 100 gives 6 (700 >> 8 = 2).
		int passes = 4 + (7 * quality >> 8);
		int best = 0;
		double bestCost = GetBlueCost(startIndex, stride, columns, rows, previous, above, best, histogram);
		for (int i = 0; i < passes; i++)
		{
			// The step halves on each pass (32, 16, 8, 4, 2, 1), and the inner loop tries only
			// best - step and best + step.
			int step = 32 >> i;
			for (int delta = -step; delta <= step; delta += 2 * step)
			{
				// Candidates can leave 0..255; the cost casts them to byte, so -32 is scored as
				// 224.
				int candidate = delta + best;
				double cost = GetBlueCost(startIndex, stride, columns, rows, previous, above, candidate, histogram);
				if (cost < bestCost)
				{
					bestCost = cost;
					best = candidate;
				}
			}
		}
		result.Blue = (byte)best;
	}

	/// <summary>
	/// Scores all 14 predictors on one tile using the original pixels in rowBuffer. For each mode
	/// it builds four byte-lane residual histograms, and it returns the mode with the lowest cost.
	/// </summary>
	private int SelectBestPredictor(int width, int height, int tileX, int tileY, int bits, int[][] accumulated)
	{
		int modeCount = 14;
		int startX = tileX << bits;
		int startY = tileY << bits;
		int blockSize = 1 << bits;
		int rows = MathHelpers.Max(blockSize, height - startY);
		int columns = MathHelpers.Max(blockSize, width - startX);
		// Starts at float's largest value, so the first mode wins the first comparison.
		double bestCost = 3.4028234663852886E+38;
		int result = 0;
		for (int mode = 0; mode < modeCount; mode++)
		{
			int currentRow = 0;
			ArrayCallback predictor = PixelPredictors.Predictors[mode];
			// Fresh histograms are made for each mode, so modes never share counts.
			int[][] histograms = new int[4][];
			for (int h = 0; h < histograms.Length; h++)
			{
				histograms[h] = new int[256];
			}
			for (int i = 0; i < rows; i++)
			{
				int y = startY + i;
				int previousRow = currentRow;
				currentRow = previousRow + width;
				for (int j = 0; j < columns; j++)
				{
					int x = startX + j;
					int predicted;
					if (y == 0)
					{
						predicted = ((x != 0) ? rowBuffer[currentRow + x - 1] : (-16777216));
					}
					else if (x == 0)
					{
						predicted = rowBuffer[previousRow + x];
					}
					else
					{
						predicted = predictor(rowBuffer[currentRow + x - 1], rowBuffer, previousRow + x);
					}
					AddToHistograms(histograms, (uint)BitPairTables.BlendAlternateBytes(rowBuffer[currentRow + x], predicted));
				}
			}
			double cost = GetPredictorCost(accumulated, histograms);
			// Both sides are rounded to 6 decimals and compared strictly, so a tie keeps the lower
			// mode number.
			if (Math.Round(cost, 6) < Math.Round(bestCost, 6))
			{
				bestCost = cost;
				result = mode;
			}
		}
		return result;
	}

	/// <summary>
	/// Fills a histogram with efap for the tile and the candidate bytes, then subtracts 3 for each
	/// of six matches: green or red equal to the previous tile's value, equal to the above tile's
	/// value, or zero. For example, a green of 0 that also matches both neighbours earns -9.
	/// </summary>
	private double GetGreenRedCost(int startIndex, int stride, int columns, int rows, ColorBytes previous, ColorBytes above, int green, int red, int[] reference)
	{
		int[] histogram = new int[256];
		Metrics2.efap(encoder.GetBuffer(), startIndex, stride, columns, rows, (byte)green, (byte)red, histogram);
		double cost = GetCombinedCost(reference, histogram);
		if ((byte)green == previous.Green)
		{
			cost -= 3.0;
		}
		if ((byte)green == above.Green)
		{
			cost -= 3.0;
		}
		if ((byte)red == previous.Red)
		{
			cost -= 3.0;
		}
		if ((byte)red == above.Red)
		{
			cost -= 3.0;
		}
		if (green == 0)
		{
			cost -= 3.0;
		}
		if (red == 0)
		{
			cost -= 3.0;
		}
		return cost;
	}

	/// <summary>
	/// Uses the same scoring for a single byte: up to 9 is taken off for matching the previous
	/// tile, matching the above tile, and being zero.
	/// </summary>
	private double GetBlueCost(int startIndex, int stride, int columns, int rows, ColorBytes previous, ColorBytes above, int blue, int[] reference)
	{
		int[] histogram = new int[256];
		Metrics2.efaq(encoder.GetBuffer(), startIndex, stride, columns, rows, (byte)blue, histogram);
		double cost = GetCombinedCost(reference, histogram);
		if ((byte)blue == previous.Blue)
		{
			cost -= 3.0;
		}
		if ((byte)blue == above.Blue)
		{
			cost -= 3.0;
		}
		if (blue == 0)
		{
			cost -= 3.0;
		}
		return cost;
	}

	/// <summary>
	/// efar compares the candidate histogram with the running reference. The small-values bonus,
	/// with zero weight 3 and starting weight 2.4, lowers the cost when counts cluster at 0 and the
	/// nearby wrap-around values.
	/// </summary>
	private double GetCombinedCost(int[] reference, int[] histogram)
	{
		return (double)Metrics2.efar(histogram, reference) + GetSmallValuesBonus(histogram, 3, 2.4);
	}

	/// <summary>
	/// Adds zeroWeight * h[0] and, for distances 1 to 15, weight * (h[i] + h[256 - i]), with weight
	/// shrinking by 0.6 each step. It returns -0.1 times the sum, narrowed to float. With weight
	/// 2.4, distance 1 uses 2.4, distance 2 uses 1.44 and distance 3 uses 0.864.
	/// </summary>
	private double GetSmallValuesBonus(int[] histogram, int zeroWeight, double weight)
	{
		double sum = zeroWeight * histogram[0];
		for (int i = 1; i < 16; i++)
		{
			sum += weight * (double)(histogram[i] + histogram[256 - i]);
			weight *= 0.6;
		}
		return (float)(-0.1 * sum);
	}

	/// <summary>
	/// Sums, over the four byte lanes, the small-values bonus (zero weight 1, weight 0.94) and efar
	/// against that lane's accumulated histogram, then rounds to 6 decimals.
	/// </summary>
	private double GetPredictorCost(int[][] accumulated, int[][] histograms)
	{
		double cost = 0.0;
		for (int i = 0; i < 4; i++)
		{
			cost += GetSmallValuesBonus(histograms[i], 1, 0.94);
			cost += (double)Metrics2.efar(histograms[i], accumulated[i]);
		}
		return Math.Round(cost, 6);
	}

	/// <summary>
	/// Handles one strip of tile rows at a time and copies the strip's original pixels into
	/// rowBuffer. For each tile it picks a mode (always 11 when fast), stores it in transformData
	/// and writes the residuals. It then adds those residuals to the shared histograms that score
	/// later tiles.
	/// </summary>
	private void ApplyPredictors(int width, int height, int bits, bool fast)
	{
		int blockSize = 1 << bits;
		int[][] histograms = new int[4][];
		for (int i = 0; i < histograms.Length; i++)
		{
			histograms[i] = new int[256];
		}
		int tilesX = BitPairTables.AlignUp(width, bits);
		int tilesY = BitPairTables.AlignUp(height, bits);
		int currentOffset = width;
		int fastMode = 11;
		int previousOffset = 0;
		for (int tileY = 0; tileY < tilesY; tileY++)
		{
			int startY = tileY * blockSize;
			int tileRows = ((tileY < tilesY - 1) ? blockSize : (height - startY));
			if (tileY > 0)
			{
				// Before the buffer is refilled, the last row of the previous strip moves to slot
				// 0 to serve as the row above; doing this after the copy below would lose it.
				Array.Copy(rowBuffer, currentOffset + (blockSize - 1) * width, rowBuffer, previousOffset, width);
			}
			// Copies tileRows full rows of original pixels; the last strip takes only height -
			// startY rows.
			LargeArray.CopyTo((IIndexedValues)encoder.GetBuffer(), startY * width, rowBuffer, currentOffset, tileRows * width);
			for (int tileX = 0; tileX < tilesX; tileX++)
			{
				int startX = tileX * blockSize;
				int endX = startX + blockSize;
				if (endX > width)
				{
					endX = width;
				}
				int mode = (fast ? fastMode : SelectBestPredictor(width, height, tileX, tileY, bits, histograms));
				// Packs the mode into bits 8-15 with the top byte set, so mode 11 gives
				// 0xFF000B00.
				transformData[tileY * tilesX + tileX] = (int)(0xFF000000u | (uint)(mode << 8));
				ApplyPredictor(width, height, tileX, tileY, bits, mode);
				// Residuals are counted only after ApplyPredictor has written them, so this tile's
				// counts affect only later tiles.
				for (int row = 0; row < blockSize; row++)
				{
					int y = startY + row;
					if (y >= height)
					{
						break;
					}
					for (int x = startX; x < endX; x++)
					{
						AddToHistograms(histograms, (uint)encoder.GetBuffer()[y * width + x]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits a 32-bit value into its four bytes, highest byte first, one histogram per byte.
	/// </summary>
	private void AddToHistograms(int[][] histograms, uint pixel)
	{
		histograms[0][pixel >> 24]++;
		histograms[1][(int)pixel >> 16 & 0xFF]++;
		histograms[2][(int)pixel >> 8 & 0xFF]++;
		histograms[3][(int)pixel & 0xFF]++;
	}
}
