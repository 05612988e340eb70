/// <summary>
/// Resolves a token whose character getter returns '#' by looking up its text in the subclass
/// table, throwing on a miss. Other tokens go to the base resolver.
/// </summary>
internal abstract class CssKeywordResolverBase : cjs
{
	public abstract Registry2<CssValue> LookupTable();

	public override CssValue ResolveValue(Token4 token, ParseContext context)
	{
		if (token.__n8122039cc8f56f8135d1af73() == '#')
		{
			CssValue value = LookupTable().guzd(token.__nbdf3de18be5b39524ca52f8e());
			if (value != (CssValue)null)
			{
				return value;
			}
			throw ErrorFactory.dwyi(token.__nbdf3de18be5b39524ca52f8e());
		}
		return base.ResolveValue(token, context);
	}
}
