/// <summary>
/// Holds two shared message formatters, with codes 1 and 2, for errors about variation axes and the
/// outline points they share.
/// </summary>
internal static class BasicErrorDescriptors
{
	public static MessageFormatter ErrorOne = new MessageFormatter(1u, "required variation axis");

	public static MessageFormatter ErrorTwo = new MessageFormatter(2u, "there are no common outline points for variation axis");
}
