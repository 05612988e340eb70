/// <summary>
/// Two count/offset pairs with int counts and long offsets, all zero until assigned.
/// </summary>
internal class RangeRecord
{
    public int FirstCount;
    public long FirstOffset;
    public int SecondCount;
    public long SecondOffset;
}
