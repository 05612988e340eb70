/// <summary>
/// Exposes two static readonly arrays: ChannalraRex defaults and a char array of separators.
/// </summary>
internal static class DefaultTables
{
	public static readonly ChannalraRex[] Defaults;

	internal static readonly char[] Separators;
}
