/*
 * Reads a grid of packed unsigned samples from a stream and scales each one to 0..1. It then turns
 * input values into output values by interpolating between the grid points that surround each
 * input. The constructor loads the samples once, using grid sizes and a bit depth taken from the
 * owner's entries, then sizes scratch arrays that both Evaluate overloads reuse. Evaluation maps
 * each input into grid coordinates through two bound pairs and gathers the 2^n neighbouring
 * samples. It collapses those samples one dimension at a time, then maps the result through a
 * further pair and clamps it.
 */
using System;
using System.IO;

/// <summary>
/// Evaluates a sampled lookup table by multilinear interpolation.
/// </summary>
internal sealed class MultilinearLookup : BoundedParameterBase
{
    /// <summary>
    /// Lazily built (min, max) pairs, one per output, that stretch an interpolated 0..1 value onto
    /// the output scale.
    /// </summary>
    private double[] outputValues;
    /// <summary>
    /// (min, max) pairs, one per input, giving the grid coordinates that each input's range is
    /// mapped onto.
    /// </summary>
    private double[] bounds;
    /// <summary>
    /// Number of grid points along each input dimension; dimension 0 varies fastest in the sample
    /// table.
    /// </summary>
    private int[] gridSizes;
    private int channelCount;
    private int bitDepth;
    /// <summary>
    /// These flags make sure each value is read only once, even when the default of 1 was used.
    /// </summary>
    private bool channelCountLoaded;
    private bool bitDepthLoaded;
    /// <summary>
    /// Row 0 holds the floor and row 1 the ceiling of each input's grid position. The eight columns
    /// limit the table to eight inputs.
    /// </summary>
    private int[,] cornerIndices;
    private double[] fractions;
    /// <summary>
    /// 256 slots hold the 2^8 corner samples of the largest supported grid. reduced receives each
    /// halved set before it is copied back.
    /// </summary>
    private double[] corners;
    private double[] reduced;
    private int inputCount;
    private int outputCount;
    /// <summary>
    /// All samples, scaled to 0..1. Outputs vary fastest, then dimension 0, then each higher
    /// dimension.
    /// </summary>
    private double[] samples;

    /// <summary>
    /// Samples load first. inputCount and outputCount are half the length of their pair arrays, so
    /// two inputs give a four-entry LowerBounds().
    /// </summary>
    public MultilinearLookup(IChannelState state) : base(state)
    {
        LoadSamples();
        cornerIndices = new int[2, 8];
        fractions = new double[8];
        corners = new double[256];
        reduced = new double[256];
        inputCount = LowerBounds().Length / 2;
        outputCount = UpperBounds().Length / 2;
    }

    public override FunctionSplitKind GetDescriptor()
    {
        return default;
    }

    /// <summary>
    /// All four getters index flat pair arrays: end 0 is the minimum and end 1 the maximum, so pair
    /// 2 sits in slots 4 and 5.
    /// </summary>
    private double GetLowerBound(int index, int end)
    {
        return LowerBounds()[2 * index + end];
    }

    private double GetOutputValue(int index, int end)
    {
        return GetOutputValues()[2 * index + end];
    }

    private double GetBound(int index, int end)
    {
        return GetBounds()[2 * index + end];
    }

    private double GetUpperBound(int index, int end)
    {
        return UpperBounds()[2 * index + end];
    }

    /// <summary>
    /// Evaluates the table for several input values.
    /// </summary>
    public override double[] Evaluate(double[] input)
    {
        double[] result = new double[UpperBoundCount()];

        for (int i = 0; i < inputCount; i++)
        {
            // Example: an input of 0.5 with range [0, 1] and grid bounds [0, 9] gives position
            // 4.5. Values outside the grid are clamped to 0 or to size − 1.
            double position = (input[i] - GetLowerBound(i, 0)) / (GetLowerBound(i, 1) - GetLowerBound(i, 0)) * (GetBound(i, 1) - GetBound(i, 0)) + GetBound(i, 0);
            if (position < 0d)
            {
                position = 0d;
            }
            else if (position > gridSizes[i] - 1)
            {
                position = gridSizes[i] - 1;
            }

            // Floor 4 and ceiling 5 give fraction 0.5. A whole-number position makes both indices
            // equal and the fraction 0.
            cornerIndices[0, i] = (int)Math.Floor(position);
            cornerIndices[1, i] = (int)Math.Ceiling(position);
            fractions[i] = position - cornerIndices[0, i];
        }

        for (int output = 0; output < outputCount; output++)
        {
            for (int corner = 0; corner < 1 << inputCount; corner++)
            {
                // Bit d of corner chooses the floor or ceiling along dimension d. Example: sizes
                // [10, 5], indices 5 and 2, three outputs, output 1 gives (2 × 10 + 5) × 3 + 1 =
                // 76.
                int index = cornerIndices[corner >> (inputCount - 1) & 1, inputCount - 1];
                for (int dimension = inputCount - 2; dimension >= 0; dimension--)
                {
                    index = index * gridSizes[dimension] + cornerIndices[corner >> dimension & 1, dimension];
                }

                index = index * outputCount + output;
                corners[corner] = samples[index];
            }

            // Corners k and k+1 differ only in bit 0, so each pass blends along the current lowest
            // dimension and halves the count. Two inputs go from 4 corners to 2 to 1.
            for (int dimension = 0; dimension < inputCount; dimension++)
            {
                for (int k = 0; k < 1 << inputCount - dimension; k += 2)
                {
                    reduced[k >> 1] = (1d - fractions[dimension]) * corners[k] + fractions[dimension] * corners[k + 1];
                }

                Array.Copy(reduced, corners, 1 << inputCount - dimension - 1);
            }

            // Example: a blended value of 0.25 with pair [0, 100] gives 25. A clamp pair of [0,
            // 20] then lowers it to 20.
            result[output] = corners[0] * (GetOutputValue(output, 1) - GetOutputValue(output, 0)) + GetOutputValue(output, 0);
            if (result[output] < GetUpperBound(output, 0))
            {
                result[output] = GetUpperBound(output, 0);
            }
            else if (result[output] > GetUpperBound(output, 1))
            {
                result[output] = GetUpperBound(output, 1);
            }
        }

        return result;
    }

    /// <summary>
    /// Evaluates the table for a single input value and returns the first output.
    /// </summary>
    public override double Evaluate(double input)
    {
        // This overload uses only input dimension 0. Multiplying by outputCount without adding an
        // offset reads the first output.
        double position = (input - GetLowerBound(0, 0)) / (GetLowerBound(0, 1) - GetLowerBound(0, 0)) * (GetBound(0, 1) - GetBound(0, 0)) + GetBound(0, 0);
        if (position < 0d)
        {
            position = 0d;
        }
        else if (position > gridSizes[0] - 1)
        {
            position = gridSizes[0] - 1;
        }

        cornerIndices[0, 0] = (int)Math.Floor(position);
        cornerIndices[1, 0] = (int)Math.Ceiling(position);
        fractions[0] = position - cornerIndices[0, 0];

        for (int corner = 0; corner < 1 << inputCount; corner++)
        {
            int index = cornerIndices[corner >> (inputCount - 1) & 1, inputCount - 1];
            for (int dimension = inputCount - 2; dimension >= 0; dimension--)
            {
                index = index * gridSizes[dimension] + cornerIndices[corner >> dimension & 1, dimension];
            }

            index *= outputCount;
            corners[corner] = samples[index];
        }

        for (int dimension = 0; dimension < inputCount; dimension++)
        {
            for (int k = 0; k < 1 << inputCount - dimension; k += 2)
            {
                reduced[k >> 1] = (1d - fractions[dimension]) * corners[k] + fractions[dimension] * corners[k + 1];
            }

            Array.Copy(reduced, corners, 1 << inputCount - dimension - 1);
        }

        double result = corners[0] * (GetOutputValue(0, 1) - GetOutputValue(0, 0)) + GetOutputValue(0, 0);
        if (result < GetUpperBound(0, 0))
        {
            result = GetUpperBound(0, 0);
        }
        else if (result > GetUpperBound(0, 1))
        {
            result = GetUpperBound(0, 1);
        }

        return result;
    }

    /// <summary>
    /// Limits the value to the range from 0 up to the full grid size of the dimension.
    /// </summary>
    protected double ClampValue(double value, int dimension)
    {
        return Math.Min(Math.Max(value, 0d), (double)GetGridSizes()[dimension]);
    }

    /// <summary>
    /// Returns the instance's own sample array, not a copy.
    /// </summary>
    internal double[] GetTable()
    {
        return samples;
    }

    public int GetChannelCount()
    {
        // The value is read from the owner once. It defaults to 1 when the entry is missing or not
        // numeric.
        if (!channelCountLoaded)
        {
            INumericValue value = GetOwner().GetValue(StringDecoder2.GetString(1580234158)) as INumericValue;
            if (value != null)
            {
                channelCount = value.IntValue();
            }
            else
            {
                channelCount = 1;
            }

            channelCountLoaded = true;
        }

        return channelCount;
    }

    public int[] GetGridSizes()
    {
        // gridSizes is filled from the owner's list entry when bounds has not been built yet and
        // the entry exists. Otherwise the current array is returned unchanged.
        if (bounds == null && GetOwner().ContainsKey(StringDecoder2.GetString(1580722842)))
        {
            IMutableNodeList list = GetOwner().GetValue(StringDecoder2.GetString(1580722842)).GetSdl();
            gridSizes = new int[list.GetCount()];
            int index = 0;
            foreach (IStreamObject item in list)
            {
                gridSizes[index++] = item.GetSm().IntValue();
            }
        }

        return gridSizes;
    }

    public int GetBitDepth()
    {
        if (!bitDepthLoaded)
        {
            INumericValue value = GetOwner().GetValue(StringDecoder2.GetString(1580234114)) as INumericValue;
            if (value != null)
            {
                bitDepth = value.IntValue();
            }
            else
            {
                bitDepth = 1;
            }

            bitDepthLoaded = true;
        }

        return bitDepth;
    }

    public double[] GetBounds()
    {
        if (bounds == null)
        {
            if (GetOwner().ContainsKey(StringDecoder2.GetString(1580234146)))
            {
                IMutableNodeList list = GetOwner().GetValue(StringDecoder2.GetString(1580234146)).GetSdl();
                bounds = new double[list.GetCount()];
                int index = 0;
                foreach (IStreamObject item in list)
                {
                    bounds[index++] = item.GetSm().DoubleValue();
                }
            }
            else
            {
                // With no entry, each dimension spans its whole grid: sizes [10, 5] give [0, 9, 0,
                // 4].
                double[] defaults = new double[GetGridSizes().Length * 2];
                int index = 0;
                foreach (int size in GetGridSizes())
                {
                    defaults[index++] = 0d;
                    defaults[index++] = size - 1;
                }

                bounds = defaults;
            }
        }

        return bounds;
    }

    public double[] GetOutputValues()
    {
        if (outputValues == null)
        {
            if (GetOwner().ContainsKey(StringDecoder2.GetString(1580232604)))
            {
                IMutableNodeList list = GetOwner().GetValue(StringDecoder2.GetString(1580232604)).GetSdl();
                outputValues = new double[list.GetCount()];
                int index = 0;
                foreach (IStreamObject item in list)
                {
                    outputValues[index++] = item.GetSm().DoubleValue();
                }
            }
            else
            {
                // With no entry, the output pairs are a copy of UpperBounds().
                outputValues = new double[UpperBounds().Length];
                int index = 0;
                foreach (double value in UpperBounds())
                {
                    outputValues[index++] = value;
                }
            }
        }

        return outputValues;
    }

    private void LoadSamples()
    {
        // Table length = UpperBoundCount() times every grid size. A size below 1 throws, and the
        // checked multiply throws OverflowException instead of wrapping.
        int count = UpperBoundCount();
        int[] sizes = GetGridSizes();
        for (int i = 0; i < sizes.Length; i++)
        {
            if (sizes[i] < 1)
            {
                throw new InvalidDataException("Invalid sample table size.");
            }

            count = checked(count * sizes[i]);
        }

        int bits = GetBitDepth();
        if (bits < 1 || bits > 32)
        {
            throw new InvalidDataException("Invalid bits per sample.");
        }

        // A depth of 8 gives 1/255, so the largest raw value scales to exactly 1.
        double scale = 1d / ((1L << bits) - 1);

        using (IStreamSession session = GetAbma().OpenSession())
        {
            // The long arithmetic keeps the product from overflowing. Example: 100 twelve-bit
            // samples need 1200 bits, so the stream must hold at least 150 bytes.
            if ((long)count * bits > session.GetReadStream().Length * 8L)
            {
                throw new InvalidDataException("Sample data is shorter than the sample table.");
            }

            samples = new double[count];
            // The stream is rewound before the reader wraps it, so reading starts at the first
            // sample whatever position the session left.
            session.GetReadStream().Position = 0L;
            using (BitReader3 reader = new BitReader3(session.GetReadStream()))
            {
                reader.Seek(0L, SeekOrigin.Begin);
                for (int i = 0; i < count; i++)
                {
                    byte[] bytes = reader.ReadBits(bits);
                    int value;
                    // The returned bytes are joined with the first byte as the most significant.
                    // The number of bytes joined grows in steps of 8 bits.
                    if (bits <= 8)
                    {
                        value = bytes[0];
                    }
                    else if (bits <= 16)
                    {
                        value = bytes[0];
                        value = (value << 8) + bytes[1];
                    }
                    else if (bits <= 24)
                    {
                        value = bytes[0];
                        value = (value << 8) + bytes[1];
                        value = (value << 8) + bytes[2];
                    }
                    else if (bits <= 32)
                    {
                        value = bytes[0];
                        value = (value << 8) + bytes[1];
                        value = (value << 8) + bytes[2];
                        value = (value << 8) + bytes[3];
                    }
                    else
                    {
                        int shift = 0;
                        uint accumulated = 0u;
                        int byteIndex = 0;
                        uint mask = (1u << bits) - 1u;
                        for (; shift < bits; shift += 8)
                        {
                            accumulated = (accumulated << 8) | (uint)(bytes[byteIndex++] & 255);
                        }

                        value = (int)(accumulated >> (shift - bits)) & (int)mask;
                    }

                    // The uint cast restores 32-bit values that came out negative as int. For
                    // example, all ones gives −1, which becomes 4294967295 and scales to 1.0.
                    samples[i] = scale * (uint)value;
                }
            }
        }
    }
}
