/// <summary>
/// Reads its value as long, decimal, arrays or object, and sets it as long or decimal, with
/// overloads that take a notify flag.
/// </summary>
internal interface INumericBuffer
{
    long[] GetLongs();
    long[] GetLongValues();
    int[] GetInts();
    object GetObject();
    object GetRawValue();
    void SetDecimal(decimal value);
    void SetLong(long value);
    void SetLong(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetLong();
}
