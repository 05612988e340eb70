/// <summary>
/// Plain holder of a key, index and text; defaultLabel starts as "unknown".
/// </summary>
internal sealed class DocumentInfo
{
	internal string key;
	internal int index;
	internal string defaultLabel = "unknown";
	internal string text;

	public DocumentInfo()
	{
	}
}
