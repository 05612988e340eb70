/// <summary>
/// Holds two values of independent types, which the constructor sets and which can be read or
/// replaced through the two properties.
/// </summary>
internal sealed class ListAccumulator<T0, T1>
{
    private T0 _value0;
    private T1 _value1;

    internal ListAccumulator(T0 value0, T1 value1)
    {
        Value0 = value0;
        Value1 = value1;
    }

    public T0 Value0
    {
        get { return _value0; }
        set { _value0 = value; }
    }

    public T1 Value1
    {
        get { return _value1; }
        set { _value1 = value; }
    }
}
