/// <summary>
/// Holds one integer value and passes the fixed pair 1 and 9 to its base.
/// </summary>
internal sealed class BoundedSetting : Pair6
{
    private int value;

    public BoundedSetting(int value)
        : base(1, 9)
    {
        this.value = value;
    }

    public int GetValue()
    {
        return value;
    }
}
