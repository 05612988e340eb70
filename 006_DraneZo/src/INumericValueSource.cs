/// <summary>
/// Holds a numeric value that can be read as decimal or long and set from either, optionally with a
/// check flag. It also exposes four long arrays, an int array and four object values.
/// </summary>
internal interface INumericValueSource
{
    long[] GetLongArray();

    long[] GetLongArrayAlt();

    int[] GetIntArray();

    long[] GetLongArrayThird();

    object GetObjectValue();

    object GetObjectValueAlt();

    object GetObjectValueThird();

    long[] GetLongArrayFourth();

    object GetObjectValueFourth();

    void SetDecimalValue(decimal value);

    void SetLongValue(long value);

    void SetLongValueChecked(long value, bool check);

    void SetDecimalValueChecked(decimal value, bool check);

    decimal GetDecimalValue();

    long GetLongValue();
}
