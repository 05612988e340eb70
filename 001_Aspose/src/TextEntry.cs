/// <summary>
/// Groups a name, a value and a fresh Options instance for each entry.
/// </summary>
internal sealed class TextEntry
{
	public string name;

	public string value;

	public Options options = new Options();
}
