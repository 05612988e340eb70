/// <summary>
/// Handles the descriptors of a counter style rule.
/// </summary>
internal sealed class CounterStyleRule : IAnnotationWriter
{
    /// <summary>
    /// Receives every accepted descriptor; it is set only by the constructor.
    /// </summary>
    private CompareOperation _context;
    /// <summary>
    /// Shared by all instances and filled once by the static constructor with six guzc
    /// registrations. SetProperty looks values up here for two of its branches.
    /// </summary>
    private static Registry2<CssValue> descriptorValues;

    static CounterStyleRule()
    {
        CounterStyleRule.descriptorValues = new Registry2<CssValue>();
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844989724), Registry6.Defaults.enio);
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844989708), Registry6.Defaults.enip);
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844991098), Registry6.Defaults.enae);
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844989818), Registry6.Defaults.eniq);
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844989801), Registry6.Defaults.enir);
        CounterStyleRule.descriptorValues.guzc(StringTable5.Lookup(-844989800), Registry6.Defaults.enis);
    }

    public CounterStyleRule(CompareOperation ctx)
    {
        this._context = ctx;
    }

    /// <summary>
    /// Matches the lower-cased name, so descriptor names are case-insensitive, and checks the token
    /// before writing to _context. A token with an unexpected code, or a keyword missing from
    /// descriptorValues, throws. An unrecognised name only raises an event and leaves _context
    /// unchanged.
    /// </summary>
    public void SetProperty(string name, Token4 contentItem, bool important)
    {
        string propName = name.ToLowerInvariant();
        if (propName == StringTable5.Lookup(-844747364))
        {
            // This branch accepts only a token whose __n8122039cc8f56f8135d1af73() is 35; every
            // other branch requires 36. The token's text must also be registered, otherwise fapb
            // throws with that text.
            if (contentItem.__n8122039cc8f56f8135d1af73() != 35)
            {
                throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
            }

            CssValue contentValue = CounterStyleRule.descriptorValues.guzd(contentItem.__nbdf3de18be5b39524ca52f8e());
            if (contentValue == null)
            {
                throw ParseErrors.fapb(contentItem.__nbdf3de18be5b39524ca52f8e());
            }

            // The cast to PrimitiveValue throws for any other entry type. The stored value is the
            // registered value's string, not the token text.
            this._context.CounterType = ((PrimitiveValue)contentValue).GetStringValue();
        }
        else if (propName == StringTable5.Lookup(-844948468))
        {
            if (contentItem.__n8122039cc8f56f8135d1af73() != 36)
            {
                throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
            }

            // Suffix and Prefix store the token text unchanged with no lookup, and only this first
            // token is read.
            this._context.Suffix = contentItem.__nbdf3de18be5b39524ca52f8e();
        }
        else if (propName == StringTable5.Lookup(-845011092))
        {
            if (contentItem.__n8122039cc8f56f8135d1af73() != 36)
            {
                throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
            }

            this._context.Prefix = contentItem.__nbdf3de18be5b39524ca52f8e();
        }
        else if (propName == StringTable5.Lookup(-844948449))
        {
            // Follows the chain from __n9974b8eb284b77717ada0960 until it returns null, adding
            // each token's text to the list from cvsi(). If a later token has the wrong code, it
            // throws after the earlier texts were already added.
            do
            {
                if (contentItem.__n8122039cc8f56f8135d1af73() != 36)
                {
                    throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
                }

                this._context.cvsi().Add(contentItem.__nbdf3de18be5b39524ca52f8e());
                contentItem = contentItem.__n9974b8eb284b77717ada0960();
            }
            while (contentItem != null);
        }
        else if (propName == StringTable5.Lookup(-844948446))
        {
            if (contentItem.__n8122039cc8f56f8135d1af73() != 36)
            {
                throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
            }

            // Same registry lookup and cast as the first branch, but the token code must be 36
            // instead of 35.
            CssValue val = CounterStyleRule.descriptorValues.guzd(contentItem.__nbdf3de18be5b39524ca52f8e());
            if (val == null)
            {
                throw ParseErrors.fapb(contentItem.__nbdf3de18be5b39524ca52f8e());
            }

            this._context.Fallback = ((PrimitiveValue)val).GetStringValue();
        }
        else
        {
            // Unknown property name, treated as recoverable error, ignore declaration.
            this._context.ealt().cvvw().eafp().__nfa87606038274011e8ca1eb3(new Event2(string.Format(StringTable5.Lookup(-844950755), name)));
        }
    }
}
