/// <summary>
/// Mutable int holder; GetValue returns 0 until SetValue is called.
/// </summary>
internal sealed class ValueHolder6
{
    private int storedValue;

    public int GetValue()
    {
        return storedValue;
    }

    public void SetValue(int value)
    {
        storedValue = value;
    }
}
