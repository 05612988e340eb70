internal sealed class FloatArrayValue : AttributeValueBase
{
    internal float[] samples;

    /// <summary>
    /// Stores the given array without copying it, and tags the value as REAL32_ARRAY through the
    /// base constructor.
    /// </summary>
    public FloatArrayValue(Aspose.Pcl.Creader.Attr.AttrName attrName, float[] samples) : base(BinaryValueType.REAL32_ARRAY)
    {
        this.cobc = attrName;
        this.samples = samples;
    }

    public float[] GetSamples()
    {
        // Hands out the stored array itself, so caller edits change this value.
        return this.samples;
    }

    public void SetSamples(float[] samples)
    {
        this.samples = samples;
    }
}

internal class FloatArrayDescriptor : ValueDescriptorBase
{
    protected override BinaryRecord CreateHandler()
    {
        // Each call builds a fresh reader.
        return new ValueReader();
    }

    protected override ushort GetTag()
    {
        return 8;
    }
}
