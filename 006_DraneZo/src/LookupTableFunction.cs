/*
 * Builds a sampled function from rows laid out as inputs followed by outputs. Create takes each
 * column's minimum and maximum as the domain for input columns and the range for output columns.
 * Resample then rewrites unevenly spaced single-input data as 256 evenly spaced rows using clamped
 * linear interpolation. OnPrepare writes the sample count and 8 bits per sample, and Render
 * quantizes each output column to a byte over its range.
 */
using System;

internal sealed class LookupTableFunction : RangeTable5
{
    private readonly float[][] samples;

    private readonly int sampleCount;

    private readonly int bitsPerSample = 8;

    private LookupTableFunction(RenderContext4 context, int inputCount, int outputCount, int count, float[][] values, float[] domain, float[] range)
        : base(context, inputCount, outputCount, domain, range)
    {
        samples = values;
        sampleCount = count;
    }

    internal static LookupTableFunction Create(RenderContext4 context, float[][] values, int count, int inputCount, int outputCount)
    {
        // Bounds start at +/- infinity so the first row sets both of them; with zero rows, every
        // bound stays infinite.
        int total = inputCount + outputCount;
        float[] minimums = new float[total];
        float[] maximums = new float[total];
        int j;
        for (j = 0; j < total; j++)
        {
            minimums[j] = float.PositiveInfinity;
            maximums[j] = float.NegativeInfinity;
        }
        for (int k = 0; k < count; k++)
        {
            for (int l = 0; l < total; l++)
            {
                if (minimums[l] > values[k][l])
                {
                    minimums[l] = values[k][l];
                }
                if (maximums[l] < values[k][l])
                {
                    maximums[l] = values[k][l];
                }
            }
        }
        // Bounds are stored as min,max pairs. For one input and two outputs, column 0 fills
        // domain[0..1], and columns 1 and 2 fill range[0..1] and range[2..3].
        float[] domain = new float[inputCount * 2];
        float[] range = new float[outputCount * 2];
        for (int m = 0; m < total; m++)
        {
            if (m < inputCount)
            {
                domain[m * 2] = minimums[m];
                domain[m * 2 + 1] = maximums[m];
            }
            else
            {
                range[(m - inputCount) * 2] = minimums[m];
                range[(m - inputCount) * 2 + 1] = maximums[m];
            }
        }
        // A one-element array lets Resample hand back the new row count.
        int[] p = new int[1] { count };
        values = Resample(values, domain, range, p, inputCount, outputCount);
        count = p[0];
        return new LookupTableFunction(context, inputCount, outputCount, count, values, domain, range);
    }

    private static float[][] Resample(float[][] values, float[] domain, float[] range, int[] count, int inputCount, int outputCount)
    {
        // Only single-input tables are supported; any other count throws NotImplementedException.
        if (inputCount != 1)
        {
            throw new NotImplementedException(StringDecoder2.GetString(1580246864));
        }
        float[][] result = values;
        float[] steps = new float[inputCount];
        // Evenly spaced data is returned unchanged with its original count.
        if (HasUnevenSpacing(values, count[0], inputCount, steps))
        {
            steps[0] = (domain[1] - domain[0]) / 256f;
            result = new float[256][];
            for (int k = 0; k < 256; k++)
            {
                result[k] = new float[inputCount + outputCount];
            }
            int previous = -1;
            int current = 0;
            int row;
            for (row = 0; row < 256; row++)
            {
                // Sample x values are domain[0] + row*step. For example, a domain of 0..1 gives a
                // step of 1/256, so row 128 has x = 0.5.
                result[row][0] = domain[0] + row * steps[0];
                // Advances current to the first sample whose x is not below the row's x, or to the
                // last sample, with previous one step behind. Before the first sample, previous is
                // -1 and the missing point counts as (0, 0).
                while (current < count[0] - 1 && result[row][0] > values[current][0])
                {
                    current++;
                    previous++;
                }
                float currentX = values[current][0];
                float previousX = ((previous >= 0) ? values[previous][0] : 0f);
                for (int l = inputCount; l < outputCount + inputCount; l++)
                {
                    float currentY = values[current][l];
                    float previousY = ((previous >= 0) ? values[previous][l] : 0f);
                    if (currentX - previousX != 0f)
                    {
                        float deltaY = currentY - previousY;
                        float deltaX = currentX - previousX;
                        float distance = result[row][0] - previousX;
                        // For example, previous (0, 0), current (2, 10) and x 0.5 give 10 / 2 *
                        // 0.5 + 0 = 2.5, which is then clamped to the output's range.
                        result[row][l] = deltaY / deltaX * distance + previousY;
                        if (result[row][l] < range[(l - inputCount) * 2])
                        {
                            result[row][l] = range[(l - inputCount) * 2];
                        }
                        if (result[row][l] > range[(l - inputCount) * 2 + 1])
                        {
                            result[row][l] = range[(l - inputCount) * 2 + 1];
                        }
                    }
                    else
                    {
                        // Two samples at the same x would divide by zero, so the current y is used
                        // without clamping.
                        result[row][l] = currentY;
                    }
                }
            }
            count[0] = 256;
        }
        return result;
    }

    /// <summary>
    /// Records the smallest step for each input column in steps and returns true once any step
    /// differs from the smallest seen so far, using exact float comparison. For x values 0, 1, 2, 4
    /// the steps are 1, 1, 2, so the 2 makes the spacing uneven.
    /// </summary>
    private static bool HasUnevenSpacing(float[][] values, int count, int inputCount, float[] steps)
    {
        bool result = false;
        for (int i = 0; i < inputCount; i++)
        {
            steps[i] = float.PositiveInfinity;
        }

        int j;
        for (j = 1; j < count; j++)
        {
            for (int k = 0; k < inputCount; k++)
            {
                float step = values[j][k] - values[j - 1][k];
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

    internal override void OnPrepare(StreamTableWriter writer)
    {
        base.OnPrepare(writer);
        writer.WriteNameArray(StringDecoder2.GetString(1580246814), new int[1]
        {
                sampleCount
        });
        writer.WriteNameInteger(StringDecoder2.GetString(1580246802), bitsPerSample);
    }
    public override void Render(StreamTableWriter writer)
    {
        if (bitsPerSample != 8)
        {
            throw new NotImplementedException(StringDecoder2.GetString(1580246841));
        }
        byte[][] encoded = new byte[sampleCount][];
        for (int i = 0; i < sampleCount; i++)
        {
            // Each row gets one byte per input column and per output column.
            encoded[i] = new byte[GetDimensions() + GetComponents()];
        }
        int j;
        for (j = 0; j < GetDimensions() + GetComponents(); j++)
        {
            double low;
            double high;
            // Input columns take their low and high from GetMinimums pairs, and output columns
            // take them from GetMaximums pairs.
            if (j < GetDimensions())
            {
                low = GetMinimums()[j * 2];
                high = GetMinimums()[j * 2 + 1];
            }
            else
            {
                low = GetMaximums()[(j - GetDimensions()) * 2];
                high = GetMaximums()[(j - GetDimensions()) * 2 + 1];
            }
            // Maps low..high onto 0..255, using a scale of 1 when the span is zero. For example,
            // with range 0..2, a value of 0.5 gives 0.5 * 127.5 = 63.75, which rounds to 64.
            double scale = ((high - low != 0.0) ? (((double)byte.MaxValue) / (high - low)) : 1.0);
            for (int k = 0; k < sampleCount; k++)
            {
                double value = samples[k][j];
                encoded[k][j] = (byte)Math.Round((value - low) * scale);
            }
        }
        // Only the output bytes are written, row by row, before the base class renders.
        for (int l = 0; l < sampleCount; l++)
        {
            for (int m = GetDimensions(); m < GetDimensions() + GetComponents(); m++)
            {
                WriteRawByte(encoded[l][m]);
            }
        }
        base.Render(writer);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetKindCode()
    {
        return 0;
    }
}
