/// <summary>
/// Binds a PclParameter to a float array under the REAL32_ARRAY attribute type. The array is stored
/// by reference, not copied.
/// </summary>
internal sealed class FloatArrayNode : NodeBinding2
{
    internal float[] Values;

    public FloatArrayNode(PclParameter parameter, float[] values) : base(AttributeType.REAL32_ARRAY)
    {
        link = parameter;
        Values = values;
    }

    public float[] GetValues()
    {
        return Values;
    }

    public void SetValues(float[] values)
    {
        Values = values;
    }
}
