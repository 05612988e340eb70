/// <summary>
/// Mutable pair of a string name and a string value.
/// </summary>
internal sealed class NameValuePair
{
	public string Value;
	public string Name;
}
