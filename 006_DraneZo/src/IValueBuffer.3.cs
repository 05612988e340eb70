/// <summary>
/// Numeric value store read as long, raw or int arrays, as objects, or as a single long or decimal;
/// the long and decimal setters have overloads with a notify flag.
/// </summary>
internal interface IValueBuffer {
	long[] GetLongValues();
	long[] GetRawValues();
	int[] GetIntValues();
	object GetObject();
	object GetBoxedValue();
	void SetDecimal(decimal value);
	void SetLong(long value);
	void SetLong(long value, bool notify);
	void SetDecimal(decimal value, bool notify);
	decimal GetDecimal();
	long GetLong();
}
