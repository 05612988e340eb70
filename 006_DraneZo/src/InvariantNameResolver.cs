/*
 * Resolves tokens of type code 35 through a subclass's lookup table, keyed by invariant-lowercased
 * text, and passes other tokens and lookup misses to the base resolver.
 */
using System;

internal abstract class InvariantNameResolver : RunBase
{
    protected abstract Registry2<CssValue> GetLookupTable();

    public override CssValue Resolve(Token4 a, ParseContext b)
    {
        if (a.GetTokenType() == 35)
        {
            CssValue value = this.GetLookupTable().Find(a.GetText().ToLowerInvariant());
            if (value != null)
            {
                return value;
            }
        }
        return base.Resolve(a, b);
    }
}
