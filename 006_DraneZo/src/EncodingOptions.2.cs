/// <summary>
/// Holds a key, two flags and a label. All four are set once by the constructor, and the private
/// setters leave them read-only after that.
/// </summary>
internal sealed class EncodingOptions
{
	private string key;

	private bool allowEmpty;

	private bool strict;

	private string label;

	/// <summary>
	/// Values are stored as given, with no null checks.
	/// </summary>
	public EncodingOptions(string key, bool allowEmpty, bool strict, string label)
	{
		SetKey(key);
		SetAllowEmpty(allowEmpty);
		SetStrict(strict);
		SetLabel(label);
	}

	internal string GetKey()
	{
		return key;
	}

	private void SetKey(string value)
	{
		key = value;
	}

	internal bool GetAllowEmpty()
	{
		return allowEmpty;
	}

	private void SetAllowEmpty(bool value)
	{
		allowEmpty = value;
	}

	internal bool GetStrict()
	{
		return strict;
	}

	private void SetStrict(bool value)
	{
		strict = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}
}
