/// <summary>
/// Static helpers that test string equality with culture-sensitive string.Compare, either over
/// ranges of equal length or over whole strings ignoring case.
/// </summary>
internal sealed class StringHelper {
	private StringHelper()
	{
	}

	public static bool EqualsRange(string first, int firstIndex, string second, int secondIndex, int length)
	{
		return string.Compare(first, firstIndex, second, secondIndex, length) == 0;
	}

	public static bool EqualsIgnoreCase(string first, string second)
	{
		return string.Compare(first, second, ignoreCase: true) == 0;
	}
}
