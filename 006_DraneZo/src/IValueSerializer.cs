/// <summary>
/// Value holder read as a long or decimal, as arrays or as objects, and set from a long or decimal
/// with an optional notify flag.
/// </summary>
internal interface IValueSerializer
{
    long[] GetLongValues();
    long[] GetLongBuffer();
    int[] GetIntValues();
    object GetObjectValue();
    object GetRawValue();
    void SetDecimal(decimal value);
    void SetLong(long value);
    void SetLong(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetLong();
}
