/// <summary>
/// Reads a value as a long, a decimal, int or long arrays, or a boxed object. SetLong and
/// SetDecimal each also have an overload with an added bool.
/// </summary>
internal interface ValueAccessor
{
	long[] LongValues();
	long[] LongSamples();
	int[] IntValues();
	object BoxedValue();

	object RawValue();

	void SetDecimal(decimal p0);

	void SetLong(long p0);

	void SetLong(long p0, bool p1);

	void SetDecimal(decimal p0, bool p1);

	decimal DecimalValue();

	long LongValue();
}
