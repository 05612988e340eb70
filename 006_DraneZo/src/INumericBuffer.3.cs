/// <summary>
/// Holds a numeric value that is set or read as decimal or long, with setter variants taking a
/// check flag, plus arrays of long values, long counts and ints, and boxed and raw forms.
/// </summary>
internal interface INumericBuffer
{
    long[] GetLongValues();
    long[] GetLongCounts();
    int[] GetIntValues();
    object GetBoxedValue();
    object GetRawValue();
    void SetDecimal(decimal value);
    void SetLong(long value);
    void SetLongChecked(long value, bool check);
    void SetDecimalChecked(decimal value, bool check);
    decimal GetDecimal();
    long GetLong();
}
