/// <summary>
/// Numeric value holder that can be read as long or int arrays, as raw or boxed objects, or as long
/// or decimal, and set from long or decimal with an optional check.
/// </summary>
interface IVariantReader
{
    long[] GetLongArray();

    long[] GetLongArrayAlt();

    int[] GetIntArray();

    object GetRawValue();

    object GetBoxedValue();

    void SetDecimal(decimal value);

    void SetLong(long value);

    void SetLongChecked(long value, bool check);

    void SetDecimalChecked(decimal value, bool check);

    decimal GetDecimal();

    long GetLong();
}
