/// <summary>
/// Stores numbers as long or decimal, with checked setters that take a withExponent flag. It reads
/// them back as long or int arrays, as objects or as scalars.
/// </summary>
internal interface IValueStore
{
	long[] GetLongs();

	long[] GetLongValues();

	int[] GetInts();

	object GetObject();

	object GetValue();

	void SetDecimal(decimal value);

	void SetLong(long value);

	void SetLongChecked(long value, bool withExponent);

	void SetDecimalChecked(decimal value, bool withExponent);

	decimal GetDecimal();

	long GetLong();
}
