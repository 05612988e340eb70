/*
 * Applies PNG row prediction filters to a raw sample stream and writes each row as one filter-type
 * byte followed by the filtered bytes. The constructor accepts 1 to 4 colors and 1, 2, 4 or 8 bits
 * per component. Encode derives the row geometry, reads one row at a time into currentRow and
 * picks a filter for it. Each byte is then filtered against its left neighbour in currentRow and
 * the byte above it in previousRow. Encode sets the row buffers and bytesPerPixel, so the filter
 * methods work only while it runs.
 */
using System;
using System.IO;

internal sealed class PngFilterEncoder
{
	private int rowLength;

	private int bytesPerPixel;

	private byte[] currentRow;

	private byte[] previousRow;

	private int colors;

	private int columns;

	private int bitsPerComponent;

	private CompressionLevel3 filter;

	private CompressionLevel3 activeFilter;

	public PngFilterEncoder(CompressionLevel3 filter, int colors, int columns, int bitsPerComponent)
	{
		ValidateParameters(colors, bitsPerComponent);
		this.colors = colors;
		this.columns = columns;
		this.bitsPerComponent = bitsPerComponent;
		this.filter = filter;
	}

	public MemoryStream Encode(MemoryStream input)
	{
		// Capacity guess: the input length plus one byte per colors*columns input bytes. For
		// example, 300 bytes with 3 colors and 100 columns give 301.
		MemoryStream output = new MemoryStream((int)(input.Length + Math.Round((double)input.Length / (double)(colors * columns))));
		input.Position = 0L;
		output.Position = 0L;
		// Bytes per pixel rounds colors*bitsPerComponent/8 up, with a minimum of 1, so 8 bits gives
		// colors; for example 3 colors at 8 bits give 3 bytes per pixel.
		bytesPerPixel = Math.Max(1, (colors * bitsPerComponent + 7) / 8);
		// Row length in bytes, rounded up: 3 colors, 8 bits and 100 columns give 300; 1 color, 1
		// bit and 10 columns give (10+7)/8 = 2.
		rowLength = (colors * bitsPerComponent * columns + 7) / 8;
		currentRow = new byte[rowLength];
		previousRow = new byte[rowLength];
		// previousRow starts as zeros, so Up, Average and Paeth predict the first row from zero.
		for (int i = 0; i < bytesPerPixel; i++)
		{
			previousRow[i] = 0;
		}
		byte[] filtered = new byte[rowLength];
		while (input.Position < input.Length)
		{
			for (int i = 0; i < rowLength; i++)
			{
				int value = input.ReadByte();
				if (value == -1)
				{
					break;
				}
				currentRow[i] = (byte)value;
			}
			// PngOptimum is never written itself; it is replaced by the best-scoring concrete
			// filter for this row.
			activeFilter = filter == CompressionLevel3.PngOptimum ? SelectOptimalFilter() : filter;
			for (int j = 0; j < rowLength; j++)
			{
				// Results go to a separate buffer because the filters read unfiltered left
				// neighbours from currentRow; filtering in place would predict from values that
				// are already filtered.
				filtered[j] = ApplyFilter(activeFilter, currentRow[j], j);
			}
			// The copy happens only after filtering, so the next row's Up, Average and Paeth see
			// this row's raw bytes.
			for (int j = 0; j < rowLength; j++)
			{
				previousRow[j] = currentRow[j];
			}
			output.WriteByte(GetFilterTypeByte(activeFilter));
			output.Write(filtered, 0, rowLength);
		}
		return output;
	}

	private static byte GetFilterTypeByte(CompressionLevel3 filterType)
	{
		// Default is written as the Average filter type, matching ApplyFilter.
		if (filterType == CompressionLevel3.Default)
		{
			return 3;
		}
		switch (filterType)
		{
		case CompressionLevel3.PngNone:
			return 0;
		case CompressionLevel3.PngSub:
			return 1;
		case CompressionLevel3.PngUp:
			return 2;
		case CompressionLevel3.PngAverage:
			return 3;
		case CompressionLevel3.PngPaeth:
			return 4;
		default:
			throw new ArgumentException(StringDecoder2.DecodeString(1580293480));
		}
	}

	private CompressionLevel3 SelectOptimalFilter()
	{
		CompressionLevel3 result = CompressionLevel3.Default;
		double best = double.PositiveInfinity;
		byte[] array = new byte[rowLength];
		// Tries each enum value from PngNone up to but not including PngOptimum, so it depends on
		// the concrete filters being declared consecutively in that range.
		for (CompressionLevel3 candidate = CompressionLevel3.PngNone; candidate != CompressionLevel3.PngOptimum; candidate++)
		{
			for (int i = 0; i < rowLength; i++)
			{
				array[i] = currentRow[i];
			}
			for (int j = 0; j < rowLength; j++)
			{
				array[j] = ApplyFilter(candidate, array[j], j);
			}
			// The score is the mean of the filtered bytes read as unsigned values, so a small
			// negative difference such as -1 wraps to 255 and scores badly. The strict < keeps the
			// earlier filter on a tie.
			double sum = 0.0;
			for (int k = 0; k < rowLength; k++)
			{
				sum += array[k];
			}
			sum /= rowLength;
			if (sum < best)
			{
				result = candidate;
				best = sum;
			}
		}
		return result;
	}

	private byte ApplyFilter(CompressionLevel3 filterType, int value, int index)
	{
		if (filterType == CompressionLevel3.Default)
		{
			return FilterAverage(value, index);
		}
		switch (filterType)
		{
		case CompressionLevel3.PngNone:
			return (byte)value;
		case CompressionLevel3.PngSub:
			return FilterSub(value, index);
		case CompressionLevel3.PngUp:
			return FilterUp(value, index);
		case CompressionLevel3.PngAverage:
			return FilterAverage(value, index);
		case CompressionLevel3.PngPaeth:
			return FilterPaeth(value, index);
		default:
			throw new InvalidOperationException(StringDecoder2.DecodeString(1580670703));
		}
	}

	private byte FilterSub(int value, int index)
	{
		int left = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
		// The byte cast wraps the difference into 0..255: value 10 with left 20 gives -10, which
		// is stored as 246.
		return (byte)((value - left) % 256);
	}

	private byte FilterUp(int value, int index)
	{
		int up = previousRow[index];
		return (byte)((value - up) % 256);
	}

	private byte FilterAverage(int value, int index)
	{
		int average = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
		// Integer division floors the mean of these non-negative bytes: left 5 and up 6 predict 5.
		average = (average + previousRow[index]) / 2;
		return (byte)((int)Math.Floor((double)(value - average)) % 256);
	}

	private byte FilterPaeth(int value, int index)
	{
		int left = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
		int upperLeft = ((index - bytesPerPixel >= 0) ? previousRow[index - bytesPerPixel] : 0);
		int up = previousRow[index];
		return (byte)((value - PaethPredictor(left, up, upperLeft)) % 256);
	}

	private static int PaethPredictor(int left, int up, int upperLeft)
	{
		// Picks whichever of left, up and upper-left is nearest to left+up-upperLeft, with ties
		// going to left and then to up. For example, left 10, up 20 and upperLeft 15 give an
		// estimate of 15 and distances 5, 5 and 0, so upperLeft wins.
		int estimate = left + up - upperLeft;
		int distanceLeft = Math.Abs(estimate - left);
		int distanceUp = Math.Abs(estimate - up);
		int distanceUpperLeft = Math.Abs(estimate - upperLeft);
		int result;
		if (distanceLeft <= distanceUp && distanceLeft <= distanceUpperLeft)
		{
			result = left;
		}
		else if (distanceUp <= distanceUpperLeft)
		{
			result = up;
		}
		else
		{
			result = upperLeft;
		}
		return result;
	}

	private static void ValidateParameters(int colors, int bitsPerComponent)
	{
		if (colors > 4 || colors < 1)
		{
			throw new ArgumentException(StringDecoder2.DecodeString(1580293387));
		}
		if (bitsPerComponent != 1 && bitsPerComponent != 2 && bitsPerComponent != 4 && bitsPerComponent != 8)
		{
			throw new ArgumentException(StringDecoder2.DecodeString(1580293398));
		}
	}
}
