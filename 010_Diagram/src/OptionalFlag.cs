/// <summary>
/// Boolean that records whether it was ever set: SetValue marks hasValue, and GetValue returns
/// false while the flag is unset.
/// </summary>
internal sealed class OptionalFlag
{
	private bool value;
	private bool hasValue;
	public OptionalFlag()
	{
	}

	public bool GetValue()
	{
			return value;
	}

	public void SetValue(bool newValue)
	{
			hasValue = true;
			value = newValue;
	}

	internal bool HasValue()
	{
			return hasValue;
	}
}
