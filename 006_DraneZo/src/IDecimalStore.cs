/// <summary>
/// Stores a number that is set as a decimal or long, with overloads taking an extra flag, and read
/// back as decimal, long, arrays or boxed objects.
/// </summary>
internal interface IDecimalStore
{
    long[] GetLongValues();

    long[] GetTicks();

    int[] GetIntValues();

    object GetBoxed();

    object GetCached();

    void SetDecimal(decimal p0);

    void SetLong(long p0);

    void SetLong(long p0, bool p1);

    void SetDecimal(decimal p0, bool p1);

    decimal GetDecimal();

    long GetLong();
}
