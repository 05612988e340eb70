/// <summary>
/// Numeric holder that can be read as long or int arrays, a single long or decimal, or an object,
/// with snapshot getters alongside the live ones; setters take a long or a decimal, optionally with
/// a bool flag.
/// </summary>
internal interface INumericBuffer
{
    long[] LongValues();

    long[] LongValuesSnapshot();

    int[] IntValues();

    object ObjectValue();

    object ObjectSnapshot();

    void SetDecimal(decimal value);

    void SetLong(long value);

    void SetLong(long value, bool flag);

    void SetDecimal(decimal value, bool flag);

    decimal DecimalValue();

    long LongValue();
}
