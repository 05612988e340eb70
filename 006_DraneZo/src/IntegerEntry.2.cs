/// <summary>
/// Stores an integer value under one fixed dictionary key.
/// </summary>
internal sealed class IntegerEntry : DictionaryObject
{
	public void SetIntegerValue(int value)
	{
		Set(StringTable2.GetString(936633304), value);
	}
}
