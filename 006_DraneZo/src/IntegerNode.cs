/// <summary>
/// Binds a PclParameter to one int value under an attribute type chosen by the caller. The value is
/// writable through both the field and the accessors.
/// </summary>
internal sealed class IntegerNode : NodeBinding2
{
    internal int Value;

    public IntegerNode(AttributeType type, PclParameter parameter, int value) : base(type)
    {
        link = parameter;
        Value = value;
    }

    public int GetValue()
    {
        return Value;
    }

    public void SetValue(int value)
    {
        Value = value;
    }
}
