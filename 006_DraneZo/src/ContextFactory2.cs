/// <summary>
/// Creates a new SymbolHandle on every call; subclasses can override CreateContext.
/// </summary>
internal class ContextFactory2
{
	public virtual SymbolHandle CreateContext()
	{
		return new SymbolHandle();
	}
}
