/// <summary>
/// Factory that wraps each given text in a new StringSource; Reset does nothing.
/// </summary>
internal sealed class StringSourceFactory : INodeLookup
{
	public IRenderer4 Create(string text)
	{
		return new StringSource(text);
	}
	public void Reset()
	{
	}
}
