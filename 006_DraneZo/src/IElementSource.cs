/// <summary>
/// Single getter that returns an ITextEncoder source.
/// </summary>
internal interface IElementSource

{

	public abstract ITextEncoder GetSource();
}
