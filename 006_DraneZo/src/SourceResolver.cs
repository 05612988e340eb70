/// <summary>
/// Base class for resolvers of T. Subclasses implement Resolve over a GrammarParser2, and the
/// string overload builds that parser by chaining TextScanner2, TokenScanner and TokenPatternReader
/// over the text.
/// </summary>
internal abstract class SourceResolver<T> : IResolver4<T>, ISourceResolver
{
	public abstract ValueHolder25<T> CreateBuilder(DocumentSession2 conv);

	public abstract T Resolve(DocumentSession2 conv, GrammarParser2 parser);

	protected static GrammarParser2 CreateSource(string text)
	{
		return new GrammarParser2(new TokenPatternReader(new TokenScanner(new TextScanner2(text))));
	}

	public virtual T Resolve(DocumentSession2 conv, string text)
	{
		return Resolve(conv, SourceResolver<T>.CreateSource(text));
	}
}
