/// <summary>
/// GetEmptyText returns an empty string for any node, null included.
/// </summary>
internal sealed class TextProviderStub : TextProviderBase
{
	public string GetEmptyText(BaseNode node)
	{
		return string.Empty;
	}
}
