/// <summary>
/// Holds two 16-bit unsigned values that are set through the constructor or the setters and read
/// back through the getters, as a TableSpec.
/// </summary>
internal sealed class UInt16Pair : TableSpec
{
    private ushort first;
    private ushort second;
    public UInt16Pair(ushort firstValue, ushort secondValue)
    {
        SetFirst(firstValue);
        SetSecond(secondValue);
    }
    public ushort GetFirst()
    {
        return first;
    }
    public void SetFirst(ushort value)
    {
        first = value;
    }
    public ushort GetSecond()
    {
        return second;
    }
    public void SetSecond(ushort value)
    {
        second = value;
    }
}
