/// <summary>
/// Holds a name and a value, both starting as empty strings rather than null.
/// </summary>
internal class NameOptions
{
	internal string name = string.Empty;

	internal string value = string.Empty;
}
