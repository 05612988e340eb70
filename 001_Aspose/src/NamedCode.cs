/// <summary>
/// Base for entries pairing an int code with a string label, both fixed at construction.
/// GetDescription defaults to one table string.
/// </summary>
internal abstract class NamedCode
{
	private int code;

	private string label;

	internal NamedCode(int uiResId, string key)
	{
		code = uiResId;
		label = key;
	}

	internal int GetCode()
	{
		return code;
	}

	internal virtual string GetDescription()
	{
		return StringTable.GetString(-301244120);
	}

	internal string GetLabel()
	{
		return label;
	}
}
