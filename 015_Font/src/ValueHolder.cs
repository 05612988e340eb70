/// <summary>
/// Mutable holder for one int, starting at 0, read and replaced through its two accessors.
/// </summary>
internal sealed class ValueHolder
{
    private int value;

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }
}
