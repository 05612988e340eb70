internal interface IShortSetter
{
	/// <summary>
	/// A short holds -32768 to 32767, so wider values must be range-checked before the cast.
	/// </summary>
	void SetValue(short p0);
}
