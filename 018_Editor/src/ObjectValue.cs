/// <summary>
/// Value wrapper that holds an arbitrary object.
/// </summary>
internal sealed class ObjectValue : ValueWrapper
{
    private object storedValue;

    public ObjectValue() : base(8)
    {
    }

    public object GetStoredValue()
    {
        return storedValue;
    }

    public void SetStoredValue(object value)
    {
        storedValue = value;
    }

    public override object GetValue5()
    {
        return GetStoredValue();
    }

    public override void SetValue2(object value)
    {
        SetStoredValue(value);
    }

    public override ValueWrapper Merge(ValueWrapper other)
    {
        SetValueType(other.GetValueType());
        SetStoredValue(other.GetValue5());
        return this;
    }

    public override ValueWrapper Clone()
    {
        ObjectValue copy = new ObjectValue();
        copy.SetStoredValue(storedValue);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
