/// <summary>
/// Wraps one mutable byte with get and set calls, and a Clone that returns another IByteValue.
/// </summary>
internal interface IByteValue
{
	byte GetValue();

	void SetValue(byte value);

	IByteValue Clone();
}
