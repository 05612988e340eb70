/// <summary>
/// Holds a provider node, a prefix, a suffix and a separator string, plus a shared default width
/// and height of 500.
/// </summary>
internal sealed class StyleOptions
{
	public ElementNode7 Provider;

	public string Prefix = string.Empty;

	public string Suffix = string.Empty;

	public string Separator = string.Empty;

	public static float DefaultWidth = 500f;

	public static float DefaultHeight = 500f;
}
