/// <summary>
/// Holds a single integer on a ContextHolder3, read and written through a plain getter and setter.
/// </summary>
internal sealed class NumericState : ContextHolder3
{
    private int numericValue;

    public int GetNumericValue()
    {
        return numericValue;
    }

    public void SetNumericValue(int value)
    {
        numericValue = value;
    }
}
