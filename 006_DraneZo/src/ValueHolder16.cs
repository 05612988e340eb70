/// <summary>
/// Holds an int that can be read and set, plus a ByteQuad created once and returned as the same
/// instance.
/// </summary>
internal sealed class ValueHolder16
{
    private int storedValue;
    private ByteQuad inner;

    public ValueHolder16()
    {
        inner = new ByteQuad();
    }

    public int GetStoredValue()
    {
        return storedValue;
    }

    public void SetStoredValue(int value)
    {
        storedValue = value;
    }

    public ByteQuad GetInner()
    {
        return inner;
    }
}
