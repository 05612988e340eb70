/*
 * Buffer contract exposing data as long and int arrays and as boxed objects, with long and decimal
 * setters, each also overloaded with a bool flag.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IDataBuffer
{
	long[] GetLongData();
	long[] GetLongRange();
	int[] GetIntData();
	long[] GetLongCache();
	object GetValue();
	object GetBoxedValue();
	object GetRawValue();
	long[] GetLongValues();
	object GetTag();
	void SetDecimal(decimal value);
	void SetLong(long value);
	void SetLong(long value, bool flag);
	void SetDecimal(decimal value, bool flag);
	decimal GetDecimal();
	long GetLong();
}

#pragma warning restore 1591
