/// <summary>
/// Numeric value holder with getters for long and decimal values, long and int arrays, and boxed
/// objects. Its setters take a long or a decimal, and each setter has an overload that adds a
/// boolean flag.
/// </summary>
internal interface IValueSet
{
    long[] GetLongValues();
    long[] GetLongArray();
    int[] GetIntArray();
    object GetObject();
    object GetValue();
    void SetDecimal(decimal p0);
    void SetLong(long p0);
    void SetLong(long p0, bool p1);
    void SetDecimal(decimal p0, bool p1);
    decimal GetDecimal();
    long GetLong();
}
