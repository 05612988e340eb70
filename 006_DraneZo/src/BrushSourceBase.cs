/*
 * Abstract base for brush sources whose float values arrive in fixed-size blocks and may need
 * mapping from one format to another before a brush is built. Initialize must run before
 * ApplyKernelFilter. It sets the output block size from PrimaryFormat, or from SecondaryFormat
 * when PrimaryFormat is one of two alternate formats, and allocates the two scratch buffers.
 * ApplyKernelFilter then returns known-format values unchanged. Otherwise it runs each block
 * through WeightMatrix on the supplied EvalStack and caches the result for each distinct input
 * block. Subclasses produce the TextureBrush.
 */
using System.Drawing;

internal abstract class BrushSourceBase
{
    protected string PrimaryFormat;
    protected string SecondaryFormat;
    /// <summary>
    /// Set by ApplyKernelFilter to the format of the values it returned: PrimaryFormat when they
    /// pass through, SecondaryFormat when they were mapped.
    /// </summary>
    protected string ResolvedFormat;
    /// <summary>
    /// Operations executed on the EvalStack to turn one input block into one output block; it must
    /// be set whenever PrimaryFormat is not a known format, or ApplyKernelFilter throws.
    /// </summary>
    protected ValueList3 WeightMatrix;
    protected string Label;
    protected float[] Coefficients;
    protected float[] Thresholds;
    protected bool IsEnabled;
    /// <summary>
    /// Floats per input block. Initialize sets it only for a known format, so with an alternate
    /// format it keeps whatever SetBlockSize stored.
    /// </summary>
    protected int BlockSize;
    /// <summary>
    /// Scratch buffers sized by Initialize and reused for every block, so their contents hold only
    /// the block currently being processed.
    /// </summary>
    protected float[] InputBuffer;
    protected int OutputBlockSize;
    protected float[] OutputBuffer;

    public abstract TextureBrush CreateBrush(RectangleF bounds, bool clip, EvalStack stack, float scale);

    public abstract TextureBrush CreateBrush(RectangleF bounds, bool clip, float scale, EvalStack stack);

    public string GetPrimaryFormat()
    {
        return PrimaryFormat;
    }

    public void SetPrimaryFormat(string value)
    {
        PrimaryFormat = value;
    }

    public string GetLabel()
    {
        return Label;
    }

    public void SetLabel(string value)
    {
        Label = value;
    }

    public string GetSecondaryFormat()
    {
        return SecondaryFormat;
    }

    public void SetSecondaryFormat(string value)
    {
        SecondaryFormat = value;
    }

    public ValueList3 GetWeightMatrix()
    {
        return WeightMatrix;
    }

    public void SetWeightMatrix(ValueList3 value)
    {
        WeightMatrix = value;
    }

    public float[] GetCoefficients()
    {
        return Coefficients;
    }

    public void SetCoefficients(float[] value)
    {
        Coefficients = value;
    }

    public int GetBlockSize()
    {
        return BlockSize;
    }

    public void SetBlockSize(int value)
    {
        BlockSize = value;
    }

    public float[] GetThresholds()
    {
        return Thresholds;
    }

    /// <summary>
    /// Only the converted float array is stored, not the node itself.
    /// </summary>
    public void LoadThresholds(ArrayNode value)
    {
        Thresholds = value.ToFloatArray();
    }

    public bool GetIsEnabled()
    {
        return IsEnabled;
    }

    public void LoadIsEnabled(BoolValue value)
    {
        IsEnabled = value.ToBoolean();
    }

    protected internal void Initialize()
    {
        if (HasKnownFormat())
        {
            // A known format is passed through unchanged, so input and output blocks have the same
            // size.
            BlockSize = ColorConvert.ClassifyToken(PrimaryFormat);
            OutputBlockSize = BlockSize;
        }
        else if (PrimaryFormat.Equals(StringTable5.Lookup(-845035433)) || PrimaryFormat.Equals(StringTable5.Lookup(-845035431)))
        {
            if (HasKnownFormat(SecondaryFormat))
            {
                OutputBlockSize = ColorConvert.ClassifyToken(SecondaryFormat);
            }
            else
            {
                // An alternate primary format paired with an unknown secondary format cannot be
                // mapped, so initialization fails with that format in the message.
                throw new System.Exception(StringTable5.Lookup(-845035416) + SecondaryFormat + StringTable5.Lookup(-845035490));
            }
        }
        else
        {
            throw new System.Exception(StringTable5.Lookup(-845035469) + PrimaryFormat + StringTable5.Lookup(-845035490));
        }

        // Allocated only after both sizes are final; ApplyKernelFilter assumes the lengths are
        // exactly BlockSize and OutputBlockSize.
        InputBuffer = new float[BlockSize];
        OutputBuffer = new float[OutputBlockSize];
    }

    public bool HasKnownFormat()
    {
        return HasKnownFormat(PrimaryFormat);
    }

    /// <summary>
    /// Ordinal comparison against three fixed format strings; a null format makes Equals throw a
    /// NullReferenceException.
    /// </summary>
    private static bool HasKnownFormat(string format)
    {
        if (format.Equals(StringTable5.Lookup(-844685064)) || format.Equals(StringTable5.Lookup(-844685079)) || format.Equals(StringTable5.Lookup(-844685094)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Maps a flat array holding BlockSize floats per block into OutputBlockSize floats per block.
    /// </summary>
    protected float[] ApplyKernelFilter(float[] values, EvalStack stack)
    {
        if (HasKnownFormat())
        {
            // No conversion is needed, so the same array instance is returned.
            ResolvedFormat = PrimaryFormat;
            return values;
        }

        ResolvedFormat = SecondaryFormat;

        if (WeightMatrix == null)
        {
            throw new System.Exception(PrimaryFormat + StringTable5.Lookup(-845035307));
        }

        // The block count uses integer division. Example: BlockSize 4, OutputBlockSize 3 and 10
        // values give 2 blocks and a 6-float result, and the last 2 values are ignored.
        int i = values.Length / BlockSize;
        float[] result = new float[i * OutputBlockSize];
        // Copies WeightMatrix into a list one slot longer and appends an EndMarker, so the
        // executed sequence is terminated without changing the shared WeightMatrix.
        ValueList3 colorMap = new ValueList3(WeightMatrix.Size() + 1, WeightMatrix.IsDirty());
        colorMap.Disable();

        for (int j = 0; j < WeightMatrix.Size(); j++)
        {
            colorMap.Set(j, WeightMatrix.GetItem(j));
        }

        colorMap.Set(WeightMatrix.Size(), new EndMarker());
        // Created per call, so cached results are reused only within this one array.
        BlockSolver blockSolver = new BlockSolver(BlockSize, OutputBlockSize);

        for (int k = 0; k < i; k++)
        {
            // Clearing first keeps values from the previous block out of the cache lookup and the
            // stored output.
            System.Array.Clear(InputBuffer, 0, InputBuffer.Length);
            System.Array.Clear(OutputBuffer, 0, OutputBuffer.Length);

            for (int l = 0; l < BlockSize; l++)
            {
                InputBuffer[l] = values[k * BlockSize + l];
            }

            // On a cache hit OutputBuffer is filled from the cache and the stack is not touched.
            if (!blockSolver.TryGetCached(InputBuffer, OutputBuffer))
            {
                for (int m = 0; m < BlockSize; m++)
                {
                    stack.Push(new DoubleValue(InputBuffer[m]));
                }

                // Blocks with more than one input also get OutputBlockSize zero slots pushed above
                // the inputs; a single-input block gets none.
                if (BlockSize > 1)
                {
                    for (int n = 0; n < OutputBlockSize; n++)
                    {
                        stack.Push(new DoubleValue(0.0));
                    }
                }

                stack.ExecuteOperation(colorMap);

                // The top of the stack holds the last output component, so indices are filled from
                // high to low.
                for (int outIndex = OutputBlockSize - 1; outIndex > -1; outIndex--)
                {
                    float value = stack.PeekAsDoubleValue().ToFloat();
                    result[k * OutputBlockSize + outIndex] = value;
                    OutputBuffer[outIndex] = value;
                }

                // With more than one input, BlockSize further values are read and discarded, the
                // inputs that sat beneath the outputs.
                if (BlockSize > 1)
                {
                    for (int drop = 0; drop < BlockSize; drop++)
                    {
                        stack.PeekAsDoubleValue().ToFloat();
                    }
                }

                // Stores this block's output so later identical blocks skip stack execution.
                blockSolver.AddToCache(InputBuffer, OutputBuffer);
            }
            else
            {
                for (int copy = 0; copy < OutputBlockSize; copy++)
                {
                    result[k * OutputBlockSize + copy] = OutputBuffer[copy];
                }
            }
        }

        return result;
    }
}
