/// <summary>
/// For values whose ToInt16 is 35, finds the serialized text in the subclass's GetLookup table and
/// throws if it is absent; all other values go to the base resolver.
/// </summary>
internal abstract class ElementResolver : ResolverBase2
{
	public override CssValue Resolve(IScriptValue a, IPropertyRegistry b)
	{
		if (a.ToInt16() == 35)
		{
			Lookup<CssValue> lookup = GetLookup();
			return lookup.anpk(a.Serialize()) ?? throw ErrorFactory.bluc(a.Serialize());
		}
		return base.Resolve(a, b);
	}

	public abstract Lookup<CssValue> GetLookup();
}
