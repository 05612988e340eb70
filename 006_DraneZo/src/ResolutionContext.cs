/// <summary>
/// Holds a parse context and an Element6 scope. Both are fixed at construction in readonly fields
/// and returned unchanged by the getters.
/// </summary>
internal sealed class ResolutionContext
{
	private readonly ParseContext context;

	private readonly Element6 scope;

	public ResolutionContext(ParseContext context, Element6 scope)
	{
		this.context = context;
		this.scope = scope;
	}

	internal ParseContext GetContext()
	{
		return context;
	}

	internal Element6 GetScope()
	{
		return scope;
	}
}
