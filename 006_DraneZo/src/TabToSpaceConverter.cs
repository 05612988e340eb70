/// <summary>
/// Replaces each tab with a single space, so the string length stays the same.
/// </summary>
internal sealed class TabToSpaceConverter
{
	public static string ReplaceTabs(string text)
	{
		return text.Replace('\t', ' ');
	}
}
