/*
 * Evaluates a function defined by a grid of samples, interpolating multilinearly between the 2^n
 * grid points around each input. The constructor first runs LoadTable, which reads grid sizes, a
 * bit width and packed integers from the host's data and scales them into a table. Scale then maps
 * each input onto grid coordinates through the input bounds and blends the corner samples one
 * dimension at a time. It maps the blend through the output bounds and clamps it to the range from
 * GetWeights. Sizes, bounds and counts come from named host entries, with defaults where an entry
 * is absent.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class MultilinearLookupTable : RangedCurve
{
    private double[] outputBounds;
    private double[] inputBounds;
    private int[] sizes;
    private int inputCount;
    private int outputCount;
    private bool inputCountRead;
    private bool outputCountRead;
    /// <summary>
    /// Row 0 holds the floor and row 1 the ceiling of each dimension's grid position. The 8 columns
    /// cap inputs at eight dimensions, matching the 256 = 2^8 slots in corners and reduced.
    /// </summary>
    private int[,] cornerIndices;
    private double[] fractions;
    /// <summary>
    /// corners and reduced are scratch buffers reused by every Scale call, so calls on one instance
    /// must not overlap.
    /// </summary>
    private double[] corners;
    private double[] reduced;
    private int inputDimension;
    private int outputDimension;
    /// <summary>
    /// Samples are laid out with the output index varying fastest, then dimension 0, then each
    /// higher dimension, in the same order LoadTable reads them.
    /// </summary>
    private double[] table;

    public MultilinearLookupTable(IFlowNode node)
        : base(node)
    {
        // The table is loaded before the buffers are sized and the dimensions checked; LoadTable
        // fetches sizes and counts itself.
        LoadTable();
        cornerIndices = new int[2, 8];
        fractions = new double[8];
        corners = new double[256];
        reduced = new double[256];
        // The domain and range arrays hold a lower and an upper value per dimension, so halving
        // their lengths gives the number of inputs and outputs.
        inputDimension = GetValues().Length / 2;
        outputDimension = GetWeights().Length / 2;
        // Rejects more than eight inputs, fewer grid sizes than inputs, and more outputs than
        // GetCount() reports; any of these would index past the buffers or the table.
        if (inputDimension > cornerIndices.GetLength(1) || GetSizes().Length < inputDimension || outputDimension > GetCount())
        {
            throw new FormatException();
        }
    }

    [SpecialName]
    public override FunctionKind2 __n42eedf40d67b2168d7015fc7()
    {
        return FunctionKind2.Sampled;
    }

    /// <summary>
    /// Each of these arrays stores pairs, where bound 0 is the lower value and bound 1 the upper
    /// value for the given dimension or output.
    /// </summary>
    private double ValueAt(int index, int bound)
    {
        return GetValues()[index * 2 + bound];
    }

    private double OutputBoundAt(int index, int bound)
    {
        return GetOutputBounds()[index * 2 + bound];
    }

    private double InputBoundAt(int index, int bound)
    {
        return GetInputBounds()[index * 2 + bound];
    }

    private double WeightAt(int index, int bound)
    {
        return GetWeights()[index * 2 + bound];
    }

    public override double[] Scale(double[] input)
    {
        double[] result = new double[GetCount()];
        int i;
        for (i = 0; i < inputDimension; i++)
        {
            // Linear map from the domain interval onto the input bounds. For example, with sizes
            // {5}, domain [0,1] and default bounds [0,4], an input of 0.3 gives position 1.2.
            double position = (input[i] - ValueAt(i, 0)) / (ValueAt(i, 1) - ValueAt(i, 0)) * (InputBoundAt(i, 1) - InputBoundAt(i, 0)) + InputBoundAt(i, 0);
            // Clamping keeps both the floor and the ceiling inside the grid. At an exact grid
            // point the floor equals the ceiling and the fraction is 0. Position 1.2 gives indices
            // 1 and 2 with fraction 0.2.
            if (position < 0.0)
            {
                position = 0.0;
            }
            else if (position > (double)(sizes[i] - 1))
            {
                position = sizes[i] - 1;
            }

            cornerIndices[0, i] = (int)Math.Floor(position);
            cornerIndices[1, i] = (int)Math.Ceiling(position);
            fractions[i] = position - (double)cornerIndices[0, i];
        }

        for (i = 0; i < outputDimension; i++)
        {
            // Bit k of corner number j picks the floor (0) or ceiling (1) index in dimension k, so
            // the 2^n corners cover the cell around the input.
            for (int j = 0; j < 1 << inputDimension; j++)
            {
                // The row-major index is built from the highest dimension down, so dimension 0
                // varies fastest. Multiplying by outputDimension and adding i then selects output
                // i at that grid point.
                int index = cornerIndices[(j >> (inputDimension - 1)) & 1, inputDimension - 1];
                for (int k = inputDimension - 2; k >= 0; k--)
                {
                    index = index * sizes[k] + cornerIndices[(j >> k) & 1, k];
                }

                index = index * outputDimension + i;
                corners[j] = table[index];
            }

            // Each pass blends neighbouring pairs that differ only in the lowest remaining
            // dimension bit, halving the count. After n passes corners[0] holds the result; in the
            // example it is 0.8 of sample 1 plus 0.2 of sample 2.
            for (int j = 0; j < inputDimension; j++)
            {
                for (int k = 0; k < 1 << inputDimension - j; k += 2)
                {
                    reduced[k >> 1] = (1.0 - fractions[j]) * corners[k] + fractions[j] * corners[k + 1];
                }

                Array.Copy(reduced, corners, 1 << inputDimension - j - 1);
            }

            // Maps the blended sample onto the output bounds, then clamps it to the lower and
            // upper values from GetWeights.
            result[i] = corners[0] * (OutputBoundAt(i, 1) - OutputBoundAt(i, 0)) + OutputBoundAt(i, 0);
            if (result[i] < WeightAt(i, 0))
            {
                result[i] = WeightAt(i, 0);
            }
            else if (result[i] > WeightAt(i, 1))
            {
                result[i] = WeightAt(i, 1);
            }
        }

        return result;
    }

    /// <summary>
    /// Single-value form of the array overload: the same domain mapping, clamping, corner lookup
    /// and pair blending, applied to dimension 0 and output 0.
    /// </summary>
    public override double Scale(double inValue)
    {
        double position = (inValue - ValueAt(0, 0)) / (ValueAt(0, 1) - ValueAt(0, 0)) * (InputBoundAt(0, 1) - InputBoundAt(0, 0)) + InputBoundAt(0, 0);
        if (position < 0.0)
        {
            position = 0.0;
        }
        else if (position > (double)(sizes[0] - 1))
        {
            position = sizes[0] - 1;
        }

        cornerIndices[0, 0] = (int)Math.Floor(position);
        cornerIndices[1, 0] = (int)Math.Ceiling(position);
        fractions[0] = position - (double)cornerIndices[0, 0];
        for (int i = 0; i < 1 << inputDimension; i++)
        {
            int index = cornerIndices[i & 1, inputDimension - 1];
            for (int k = inputDimension - 2; k >= 0; k--)
            {
                index = index * sizes[k] + cornerIndices[(i >> k) & 1, k];
            }

            index *= outputDimension;
            corners[i] = table[index];
        }

        for (int i = 0; i < inputDimension; i++)
        {
            for (int k = 0; k < 1 << inputDimension - i; k += 2)
            {
                reduced[k >> 1] = (1.0 - fractions[i]) * corners[k] + fractions[i] * corners[k + 1];
            }

            Array.Copy(reduced, corners, 1 << inputDimension - i - 1);
        }

        position = corners[0] * (OutputBoundAt(0, 1) - OutputBoundAt(0, 0)) + OutputBoundAt(0, 0);
        if (position < WeightAt(0, 0))
        {
            position = WeightAt(0, 0);
        }
        else if (position > WeightAt(0, 1))
        {
            position = WeightAt(0, 1);
        }

        return position;
    }

    protected double ClampToLimit(double value, int index)
    {
        return Math.Min(Math.Max(value, 0.0), GetSizes()[index]);
    }

    internal double[] GetTable()
    {
        return table;
    }

    public int ReadInputCount()
    {
        // Read once and cached behind the flag. A missing or non-numeric entry gives 1.
        if (!inputCountRead)
        {
            object obj = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033693));
            INumericValue numericValue = obj as INumericValue;
            if (numericValue == null)
            {
                inputCount = 1;
            }
            else
            {
                inputCount = numericValue.GetInt();
            }

            inputCountRead = true;
        }

        return inputCount;
    }

    public int[] GetSizes()
    {
        if (inputBounds == null && GetHost().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-844739591)))
        {
            IItemList3 items = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-844739591)).__n11a3872c28fcfe6b207b95d2();
            sizes = new int[items.Count()];
            int position = 0;
            {
                IEnumerator enumerator = items.GetEnumerator();
                try
                {
                    // Each keyframe's integer becomes one grid size, in list order.
                    while (enumerator.MoveNext())
                    {
                        object current = enumerator.Current;
                        sizes[position++] = ((Keyframe)current).__n7cd3014c58b48086f2484ecf().GetInt();
                    }
                }
                finally
                {
                    if (enumerator is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        return sizes;
    }

    public int ReadOutputCount()
    {
        // Read once and cached behind the flag, defaulting to 1. LoadTable uses this value as the
        // bit width of each packed sample.
        if (!outputCountRead)
        {
            object obj = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033705));
            INumericValue numericValue = obj as INumericValue;
            if (numericValue == null)
            {
                outputCount = 1;
            }
            else
            {
                outputCount = numericValue.GetInt();
            }

            outputCountRead = true;
        }

        return outputCount;
    }

    public double[] GetInputBounds()
    {
        if (inputBounds == null)
        {
            // An explicit entry supplies one double per keyframe, in list order.
            if (GetHost().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845033673)))
            {
                IItemList3 items = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033673)).__n11a3872c28fcfe6b207b95d2();
                inputBounds = new double[items.Count()];
                int position = 0;
                {
                    IEnumerator enumerator = items.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            object current = enumerator.Current;
                            inputBounds[position++] = ((Keyframe)current).__n7cd3014c58b48086f2484ecf().GetDouble();
                        }
                    }
                    finally
                    {
                        if (enumerator is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Without an entry, each dimension gets [0, size-1], so the domain maps onto the
                // full grid; for example, sizes {5, 3} give {0, 4, 0, 2}.
                double[] bounds = new double[GetSizes().Length * 2];
                int position = 0;
                int[] sizeArray = GetSizes();
                foreach (int size in sizeArray)
                {
                    bounds[position++] = 0.0;
                    bounds[position++] = size - 1;
                }

                inputBounds = bounds;
            }
        }

        return inputBounds;
    }

    public double[] GetOutputBounds()
    {
        if (outputBounds == null)
        {
            if (GetHost().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845037291)))
            {
                IItemList3 items = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845037291)).__n11a3872c28fcfe6b207b95d2();
                outputBounds = new double[items.Count()];
                int position = 0;
                {
                    IEnumerator enumerator = items.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            object current = enumerator.Current;
                            outputBounds[position++] = ((Keyframe)current).__n7cd3014c58b48086f2484ecf().GetDouble();
                        }
                    }
                    finally
                    {
                        if (enumerator is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Without an entry, the output bounds copy the GetWeights pairs, so a blend of 0
                // maps to each output's lower value and 1 to its upper value.
                outputBounds = new double[GetWeights().Length];
                int position = 0;
                double[] weights = GetWeights();
                foreach (double weight in weights)
                {
                    outputBounds[position++] = weight;
                }
            }
        }

        return outputBounds;
    }

    private void LoadTable()
    {
        // The sample count is GetCount() times the product of the grid sizes. For example, 3 and
        // sizes {5, 4} give 60 samples. A negative count or a size of 0 or less throws
        // FormatException.
        int count = GetCount();
        if (count < 0)
        {
            throw new FormatException();
        }

        int[] sizeArray = GetSizes();
        foreach (int size in sizeArray)
        {
            if (size <= 0)
            {
                throw new FormatException();
            }

            // Checked arithmetic turns an oversized table into an OverflowException instead of a
            // wrapped count.
            count = checked(count * size);
        }

        table = new double[count];
        int bits = ReadOutputCount();
        // With this unit, the largest value of the bit width maps to 1.0; 8 bits give 1/255.
        double unit = 1.0 / ((1L << bits) - 1);
        IPackageWriter writer = __n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988();
        try
        {
            // The entry stream and the bit reader are both rewound, so reading starts at the first
            // sample.
            writer.OpenEntryStream().Position = 0L;
            npx bitReader = new npx(writer.OpenEntryStream());
            try
            {
                bitReader.Seek(0L, SeekOrigin.Begin);
                for (int j = 0; j < count; j++)
                {
                    byte[] bytes = bitReader.Pb6fWRspcwV2(bits);
                    int sample;
                    switch (bits <= 32 ? 1 : 0)
                    {
                        case 1:
                            // Widths up to 32 combine the returned bytes most significant first,
                            // one byte per started 8 bits; for example, 12 bits use two bytes and
                            // 20 bits use three.
                            if (bits <= 8)
                            {
                                sample = bytes[0];
                                break;
                            }

                            if (bits <= 16)
                            {
                                sample = bytes[0];
                                sample = (sample << 8) + bytes[1];
                                break;
                            }

                            if (bits <= 24)
                            {
                                sample = bytes[0];
                                sample = (sample << 8) + bytes[1];
                                sample = (sample << 8) + bytes[2];
                                break;
                            }

                            sample = bytes[0];
                            sample = (sample << 8) + bytes[1];
                            sample = (sample << 8) + bytes[2];
                            sample = (sample << 8) + bytes[3];
                            break;
                        default:
                            {
                                int readBits = 0;
                                uint accumulator = 0u;
                                int byteIndex = 0;
                                uint mask = (1u << bits) - 1u;
                                while (readBits < bits)
                                {
                                    ulong shifted = accumulator << 8;
                                    byte[] source = bytes;
                                    int current = byteIndex++;
                                    accumulator = (uint)((long)shifted | ((long)source[current] & 0xFFL));
                                    readBits += 8;
                                }

                                sample = (int)(accumulator >> (readBits - bits)) & (int)mask;
                                break;
                            }
                    }

                    // Each stored value is the integer sample times unit; with 8 bits, a sample of
                    // 51 becomes 0.2.
                    table[j] = unit * (double)sample;
                }
            }
            finally
            {
                // The reader, and then the writer, are disposed in finally blocks, so a failed
                // read still releases both.
                if (bitReader != null)
                {
                    ((IDisposable)bitReader).Dispose();
                }
            }
        }
        finally
        {
            if (writer != null)
            {
                writer.Dispose();
            }
        }
    }
}
