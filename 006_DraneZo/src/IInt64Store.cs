/// <summary>
/// A store exposing several long and int arrays and boxed objects, and a current value that can be
/// read and written as either a long or a decimal.
/// </summary>
internal interface IInt64Store
{
    long[] GetInt64Values();
    long[] GetInt64Keys();
    int[] GetInt32Values();
    long[] GetInt64Counts();
    object GetBoxedValue();
    object GetBoxedKey();
    object GetBoxedSource();
    long[] GetInt64Indices();
    object GetBoxedTarget();
    void SetDecimal(decimal value);
    void SetInt64(long value);
    void SetInt64(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetInt64();
}
