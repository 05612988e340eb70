/*
 * Builds a sampled-function record from rows of floats, each row holding the input components
 * followed by the output components. Create scans every row for each component's minimum and
 * maximum and stores them as min/max pairs, split into input and output ranges. For a single input
 * whose steps are uneven, it then resamples the rows to 256 evenly spaced rows. WriteData maps
 * each component onto 0..255 across its range and passes the bytes of the components from index
 * GetFirstCount onward to mbv before the base writes its data.
 */
using System;

internal sealed class FloatGridImage : RangeRecord
{
	/// <summary>
	/// One row per sample, inputs first and then outputs; Create swaps in the 256 resampled rows
	/// when it resamples.
	/// </summary>
	private readonly float[][] samples;

	private readonly int sampleCount;

	/// <summary>
	/// Fixed at 8; WriteData throws for any other width.
	/// </summary>
	private readonly int bitsPerSample = 8;

	private FloatGridImage(BlockContext context, int inputCount, int outputCount, int sampleCount, float[][] samples, float[] inputRanges, float[] outputRanges)
		: base(context, inputCount, outputCount, inputRanges, outputRanges)
	{
		this.samples = samples;
		this.sampleCount = sampleCount;
	}

	internal static FloatGridImage Create(BlockContext context, float[][] samples, int sampleCount, int inputCount, int outputCount)
	{
		int total = inputCount + outputCount;
		float[] minimums = new float[total];
		float[] maximums = new float[total];
		// Infinite seeds let the first sample set both the minimum and the maximum; with zero
		// samples they stay at +infinity and -infinity.
		for (int k = 0; k < total; k++)
		{
			minimums[k] = float.PositiveInfinity;
			maximums[k] = float.NegativeInfinity;
		}
		for (int i = 0; i < sampleCount; i++)
		{
			for (int k = 0; k < total; k++)
			{
				if (minimums[k] > samples[i][k])
				{
					minimums[k] = samples[i][k];
				}
				if (maximums[k] < samples[i][k])
				{
					maximums[k] = samples[i][k];
				}
			}
		}
		// Ranges are interleaved min, max per component: with one input and two outputs,
		// inputRanges is [min0, max0] and outputRanges is [min1, max1, min2, max2].
		float[] inputRanges = new float[inputCount * 2];
		float[] outputRanges = new float[outputCount * 2];
		for (int k = 0; k < total; k++)
		{
			if (k < inputCount)
			{
				inputRanges[k * 2] = minimums[k];
				inputRanges[k * 2 + 1] = maximums[k];
			}
			else
			{
				outputRanges[(k - inputCount) * 2] = minimums[k];
				outputRanges[(k - inputCount) * 2 + 1] = maximums[k];
			}
		}
		// A one-element array lets ResampleSamples hand the new row count back to Create.
		int[] countHolder = new int[1] { sampleCount };
		samples = ResampleSamples(samples, inputRanges, outputRanges, countHolder, inputCount, outputCount);
		sampleCount = countHolder[0];
		return new FloatGridImage(context, inputCount, outputCount, sampleCount, samples, inputRanges, outputRanges);
	}

	private static float[][] ResampleSamples(float[][] samples, float[] inputRanges, float[] outputRanges, int[] countHolder, int inputCount, int outputCount)
	{
		// Any input count other than one throws here, even when the samples are already evenly
		// spaced.
		if (inputCount != 1)
		{
			throw new NotImplementedException("NonIndexed image can only have input color components");
		}
		float[][] result = samples;
		float[] steps = new float[inputCount];
		// When the steps are even, the original rows and count come back unchanged.
		if (HasUnevenSteps(samples, countHolder[0], inputCount, steps))
		{
			// A step of (max - min) / 256 starts row 0 at the input minimum.
			// For a range of 0..1 the rows run 0, 1/256, ... 255/256.
			steps[0] = (inputRanges[1] - inputRanges[0]) / 256f;
			result = new float[256][];
			for (int i = 0; i < 256; i++)
			{
				result[i] = new float[inputCount + outputCount];
			}
			int previous = -1;
			int current = 0;
			for (int row = 0; row < 256; row++)
			{
				result[row][0] = inputRanges[0] + (float)row * steps[0];
				float previousX;
				float currentX = samples[current][0];
				// Before the first source point, previous is -1 and the earlier point is taken as
				// x 0, y 0.
				previousX = ((previous < 0) ? 0f : samples[previous][0]);
				for (int col = inputCount; col < outputCount + inputCount; col++)
				{
					float currentY = samples[current][col];
					float previousY = ((previous < 0) ? 0f : samples[previous][col]);
					// Two points with the same x copy the current output and skip the division by
					// zero.
					if (currentX - previousX != 0f)
					{
						float deltaY = currentY - previousY;
						float deltaX = currentX - previousX;
						float offset = result[row][0] - previousX;
						// Linear interpolation: with previous (0, 0), current (1, 10) and a row at
						// x 0.25, the result is 10 / 1 * 0.25 + 0 = 2.5, then clamped to that
						// output's range from Create.
						result[row][col] = deltaY / deltaX * offset + previousY;
						if (result[row][col] < outputRanges[(col - inputCount) * 2])
						{
							result[row][col] = outputRanges[(col - inputCount) * 2];
						}
						if (result[row][col] > outputRanges[(col - inputCount) * 2 + 1])
						{
							result[row][col] = outputRanges[(col - inputCount) * 2 + 1];
						}
					}
					else
					{
						result[row][col] = currentY;
					}
				}
				// The index moves on past every source point that the next row's x reaches, so
				// that row lies between the previous and current points.
				while (current < countHolder[0] - 1 && inputRanges[0] + (float)(row + 1) * steps[0] >= samples[current][0])
				{
					current++;
					previous++;
				}
			}
			countHolder[0] = 256;
		}
		return result;
	}

	/// <summary>
	/// Returns true when a step between rows differs from the smallest step seen so far, and leaves
	/// that smallest step in steps. Inputs 0, 0.5, 1 give step 0.5 and false; inputs 0, 0.2, 1 give
	/// 0.2 and then 0.8, so true. Two or fewer rows always give false.
	/// </summary>
	private static bool HasUnevenSteps(float[][] samples, int count, int components, float[] steps)
	{
		bool result = false;
		for (int i = 0; i < components; i++)
		{
			steps[i] = float.PositiveInfinity;
		}
		for (int j = 1; j < count; j++)
		{
			for (int k = 0; k < components; k++)
			{
				float step = samples[j][k] - samples[j - 1][k];
				if (step != steps[k] && steps[k] != float.PositiveInfinity)
				{
					result = true;
				}
				if (step < steps[k])
				{
					steps[k] = step;
				}
			}
		}
		return result;
	}

	internal override void WriteRangeData(StringTableWriter writer)
	{
		// The base range data goes first, then the sample count as SamplesPerPixel and the bit
		// width.
		base.WriteRangeData(writer);
		writer.mos("SamplesPerPixel", new int[1] { sampleCount });
		writer.mos("BitsPerSample", bitsPerSample);
	}

	public override void WriteData(StringTableWriter writer)
	{
		if (bitsPerSample != 8)
		{
			throw new NotImplementedException("Only support for 8 bit images");
		}
		byte[][] bytes = new byte[sampleCount][];
		for (int i = 0; i < sampleCount; i++)
		{
			bytes[i] = new byte[GetFirstCount() + GetSecondCount()];
		}
		// The first GetFirstCount components take their low and high values from GetMinValues, and
		// the rest from GetMaxValues, in pairs.
		for (int j = 0; j < GetFirstCount() + GetSecondCount(); j++)
		{
			double low;
			double high;
			if (j < GetFirstCount())
			{
				low = GetMinValues()[j * 2];
				high = GetMinValues()[j * 2 + 1];
			}
			else
			{
				low = GetMaxValues()[(j - GetFirstCount()) * 2];
				high = GetMaxValues()[(j - GetFirstCount()) * 2 + 1];
			}
			// The factor maps low..high onto 0..255: with low 0 and high 2 the factor is 127.5, so
			// a sample of 1 gives Math.Round(127.5) = 128. A zero-width range uses factor 1, so
			// samples equal to low give 0.
			double factor = ((high - low != 0.0) ? (255.0 / (high - low)) : 1.0);
			for (int k = 0; k < sampleCount; k++)
			{
				double sample = samples[k][j];
				bytes[k][j] = (byte)Math.Round((sample - low) * factor);
			}
		}
		for (int l = 0; l < sampleCount; l++)
		{
			// Bytes are passed row by row, and only for the components from index GetFirstCount
			// onward.
			for (int i = GetFirstCount(); i < GetFirstCount() + GetSecondCount(); i++)
			{
				mbv(bytes[l][i]);
			}
		}
		base.WriteData(writer);
	}

	protected override int RecordKind()
	{
		return 0;
	}
}
