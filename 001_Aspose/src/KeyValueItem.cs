/// <summary>
/// Holds three strings. The first two are set by either constructor and read or replaced through
/// paired getter and setter methods; the third is a public field that only the three-argument
/// constructor fills.
/// </summary>
internal sealed class KeyValueItem
{
	private string firstValue;

	private string secondValue;

	internal string ThirdValue;

	internal KeyValueItem(string name, string refersTo)
	{
		firstValue = name;
		secondValue = refersTo;
	}

	internal KeyValueItem(string name, string refersTo, string comment)
	{
		firstValue = name;
		secondValue = refersTo;
		ThirdValue = comment;
	}

	public string FirstValue()
	{
		return firstValue;
	}

	public void FirstValue(string name)
	{
		firstValue = name;
	}

	public string SecondValue()
	{
		return secondValue;
	}

	public void SecondValue(string refersTo)
	{
		secondValue = refersTo;
	}
}
