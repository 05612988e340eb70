/// <summary>
/// Resolves values whose short code is 35 by looking their label up in the subclass's table; all
/// other values go to the base resolver.
/// </summary>
internal abstract class LookupResolver : ResolverBase {
    public abstract LookupTable<CssValue> GetLookup();

    public override CssValue Resolve(IPropertyValue a, IStyleEngine b) {
        if (a.GetShort() != 35)
        {
            return base.Resolve(a, b);
        }

        CssValue value = this.GetLookup().Find(
            a.GetLabel());
        // An unmatched label throws instead of falling back to the base resolver.
        if (value == null)
        {
            throw ErrorFactory.UnknownValue(a.GetLabel());
        }

        return value;
    }
}
