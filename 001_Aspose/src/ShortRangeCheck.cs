/// <summary>
/// IsSmallRange accepts exactly the values 0, 1 and 2.
/// </summary>
internal abstract class ShortRangeCheck
{
    protected ShortRangeCheck()
    {
    }
    public static bool IsSmallRange(short value)
    {
        return value >= 0 && !(value > 2);
    }
}
