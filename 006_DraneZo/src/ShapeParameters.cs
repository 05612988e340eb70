/// <summary>
/// Holds shape settings and offers three ways to build them: from all values directly, as a copy of
/// another instance, or as a copy scaled by a factor. The plain copy shares the source's Samples
/// array. The scaled copy clones that array and multiplies each sample, plus Scale, Start, End,
/// Spacing, Offset, Gain and Limit, by the factor, leaving Count, Weight and Mode unchanged. Both
/// copies recompute NegativeScale as -Scale and Tail as Limit instead of copying them, so factor 2
/// on Scale 1.5 gives 3 and -3.
/// </summary>
internal sealed class ShapeParameters
{
    internal float Weight;

    internal int Mode;

    internal float Spacing;

    internal float Scale;

    internal int Count;

    internal float[] Samples;

    internal float Start;

    internal float End;

    internal float Offset;

    internal float Gain;

    internal float Limit;

    internal float NegativeScale;

    internal float Tail;

    public ShapeParameters(ShapeParameters source)
    {
        Scale = source.GetScale();
        Count = source.GetCount();
        Samples = source.GetSamples();
        Start = source.GetStart();
        End = source.GetEnd();
        Weight = source.GetWeight();
        Mode = source.GetMode();
        Spacing = source.GetSpacing();
        Offset = source.GetOffset();
        Gain = source.GetGain();
        Limit = source.GetLimit();
        NegativeScale = 0f - Scale;
        Tail = Limit;
    }

    public ShapeParameters(ShapeParameters source, float factor)
    {
        Scale = source.GetScale() * factor;
        Count = source.GetCount();
        Samples = (float[])source.GetSamples().Clone();
        for (int i = 0; i < Samples.Length; i++)
        {
            Samples[i] *= factor;
        }
        Start = source.GetStart() * factor;
        End = source.GetEnd() * factor;
        Weight = source.GetWeight();
        Mode = source.GetMode();
        Spacing = source.GetSpacing() * factor;
        Offset = source.GetOffset() * factor;
        Gain = source.GetGain() * factor;
        Limit = source.GetLimit() * factor;
        NegativeScale = 0f - Scale;
        Tail = Limit;
    }

    public ShapeParameters(float scale, int count, float[] samples, float start, float end, float weight, int mode, float spacing, float offset, float gain, float limit, float negativeScale, float tail)
    {
        Scale = scale;
        Count = count;
        Samples = samples;
        Start = start;
        End = end;
        Weight = weight;
        Mode = mode;
        Spacing = spacing;
        Offset = offset;
        Gain = gain;
        Limit = limit;
        NegativeScale = negativeScale;
        Tail = tail;
    }

    public float GetScale()
    {
        return Scale;
    }

    public int GetCount()
    {
        return Count;
    }

    public float[] GetSamples()
    {
        return Samples;
    }

    public float GetStart()
    {
        return Start;
    }

    public float GetEnd()
    {
        return End;
    }

    public float GetGain()
    {
        return Gain;
    }

    public float GetLimit()
    {
        return Limit;
    }

    public float GetNegativeScale()
    {
        return NegativeScale;
    }

    public float GetTail()
    {
        return Tail;
    }

    public float GetWeight()
    {
        return Weight;
    }

    public int GetMode()
    {
        return Mode;
    }

    public float GetSpacing()
    {
        return Spacing;
    }

    public float GetOffset()
    {
        return Offset;
    }
}
