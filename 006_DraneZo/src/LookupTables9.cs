/// <summary>
/// Looks up a Tone's code and name by indexing two static arrays with its numeric value.
/// </summary>
internal sealed class LookupTables9
{
	private static int[] codes;

	private static string[] names;

	public static int GetCode(Tone tone)
	{
		return codes[(int)tone];
	}

	public static string GetName(Tone tone)
	{
		return names[(int)tone];
	}
}
