/// <summary>
/// PDF Tag handler for Parts grouping tag.
/// </summary>
/// <remarks>PDF Tag handler for Parts grouping tag.</remarks>
internal sealed class ObjectTypeDescriptor : ValueTokenParser
{
    private static Registry2<CssValue> registry;

    static ObjectTypeDescriptor()
    {
        // Keys are the child tags accepted for BTag tokens in ParseToken; a tag not added here
        // makes parsing throw.
        registry = new Registry2<CssValue>();
        // This first entry matches ElementTypeDescriptor's only entry and the value
        // GetDefaultValue returns.
        registry.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
        registry.guzc(StringTable5.Lookup(-844989553), Registry6.Defaults.enjj);
        registry.guzc(StringTable5.Lookup(-845008034), Registry6.Defaults.enjk);
        registry.guzc(StringTable5.Lookup(-844725256), Registry6.Defaults.enjl);
        registry.guzc(StringTable5.Lookup(-844863555), Registry6.Defaults.eney);
        registry.guzc(StringTable5.Lookup(-844989550), Registry6.Defaults.enjm);
        registry.guzc(StringTable5.Lookup(-844989522), Registry6.Defaults.enjn);
        registry.guzc(StringTable5.Lookup(-844989505), Registry6.Defaults.enjo);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844951699);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Category()
    {
        return ValueKind3.Part;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        return true;
    }

    /// <summary>
    /// Gets the node role.
    /// </summary>
    /// <returns>The node role.</returns>
    /// <remarks>Returns mapped standard structure type.</remarks>
    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emys;
    }

    /// <summary>
    /// Gets a dictionary with child tags according to PDF 32000-1:2008.
    /// </summary>
    public override Registry2<CssValue> GetRegistry()
    {
        // Shared static instance; entries added through it affect every descriptor of this type.
        return registry;
    }

    /// <summary>
    /// Maps standard structure type.
    /// </summary>
    /// <param name="a">PDF structure element tag.</param>
    /// <param name="b">Parse context.</param>
    /// <returns>Mapped standard structure type.</returns>
    public override CssValue ParseToken(Token4 a, ParseContext b)
    {
        CssValue role = null;
        switch (a.__n8122039cc8f56f8135d1af73())
        {
            case ttu.BTag:
                // The token's name must be registered; otherwise dwyi is thrown with that name.
                role = GetRegistry().guzd(a.__nbdf3de18be5b39524ca52f8e());
                if (role == null)
                {
                    throw ErrorFactory.dwyi(a.__nbdf3de18be5b39524ca52f8e());
                }

                return role;
            case ttu.BDCTag:
                // BDC tags bypass the registry, so any name becomes a text value.
                return CssTextValue.Create(a.__nbdf3de18be5b39524ca52f8e());
        }
        // Any other token kind throws dwyj with the kind.
        throw ErrorFactory.dwyj(a.__n8122039cc8f56f8135d1af73());
    }
}
