/// <summary>
/// A process-wide flag that is false until Set is called; Reset turns it on, and GetName returns a
/// resource text.
/// </summary>
internal sealed class ToggleState2
{
	private static bool enabled;

	public static string GetName()
	{
		return Resources2.Base64Strings.GetQuinaryText();
	}

	internal static void Reset()
	{
		Set(true);
	}

	internal static void Set(bool value)
	{
		enabled = value;
	}

	internal static bool Get()
	{
		return enabled;
	}
}
