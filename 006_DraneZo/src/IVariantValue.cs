/// <summary>
/// Value that can be read as a long, a decimal, an object or arrays. It can be set as a long or a
/// decimal, with an optional notify flag.
/// </summary>
internal interface IVariantValue
{
  long[] GetLongArray();
  long[] GetLongArrayValues();
  int[] GetIntArray();
  object GetObjectValue();
  object GetRawValue();
  void SetDecimal(decimal value);
  void SetLong(long value);
  void SetLong(long value, bool notify);
  void SetDecimal(decimal value, bool notify);
  decimal GetDecimal();
  long GetLong();
}
