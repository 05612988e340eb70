/// <summary>
/// Resolves a name as the given session's author value.
/// </summary>
internal sealed class TextExtractor : INameResolver
{
	public TextExtractor()
	{
	}

	public string ResolveName(SessionInfo session)
	{
		return session.GetAuthor();
	}
}
