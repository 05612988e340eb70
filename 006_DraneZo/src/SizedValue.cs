/// <summary>
/// Wraps one integer and passes the fixed pair 5 and 1 to its base constructor.
/// </summary>
internal sealed class SizedValue : Pair6
{
    private int value;
    public SizedValue(int a)
        : base(5, 1)
    {
        value = a;
    }
    public int GetValue()
    {
        return value;
    }
}
