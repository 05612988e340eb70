/// <summary>
/// Holds two ScaledCoordinate values, both starting at ScaledCoordinate(0.0), with plain getters
/// and setters. Clone returns a new pair carrying what the two getters return.
/// </summary>
internal sealed class ValuePair
{
    private ScaledCoordinate first = new ScaledCoordinate(0.0);

    private ScaledCoordinate second = new ScaledCoordinate(0.0);

    public ValuePair()
    {
    }

    public ScaledCoordinate GetFirst()
    {
        return first;
    }

    public void SetFirst(ScaledCoordinate value)
    {
        first = value;
    }

    public ScaledCoordinate GetSecond()
    {
        return second;
    }

    public void SetSecond(ScaledCoordinate value)
    {
        second = value;
    }

    public ValuePair Clone()
    {
        ValuePair obj = new ValuePair();
        obj.SetSecond(GetSecond());
        obj.SetFirst(GetFirst());
        return obj;
    }
}
