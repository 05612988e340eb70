/// <summary>
/// Three independent fields that all start at zero. Setting one leaves the other two unchanged.
/// </summary>
internal sealed class ValueBox
{
    private byte byteValue;
    private short shortValue;
    private uint uintValue;

    internal byte GetByteValue()
    {
        return byteValue;
    }

    internal void SetByteValue(byte value)
    {
        byteValue = value;
    }

    internal short GetShortValue()
    {
        return shortValue;
    }

    internal void SetShortValue(short value)
    {
        shortValue = value;
    }

    internal uint GetUIntValue()
    {
        return uintValue;
    }

    internal void SetUIntValue(uint value)
    {
        uintValue = value;
    }
}
