/// <summary>
/// Exposes a filter object of type opu to the binding layer: BuildAttributes hands the builder
/// seven named numeric constants and seven read-only properties, and each property getter reads a
/// DomNode2 from the filter when it is asked for. Every property follows one pattern: it returns
/// null when the node is missing, and otherwise passes the node and bybm() to ValueConverter.cill
/// and returns cilj() of the result. No property is given a setter, so these values can be read but
/// not assigned through this binding. The tag name and namespace come from the string table.
/// </summary>
internal sealed class ArithmeticFilterBinding : BindingBase<opu>
{
    public override string TagName()
    {
        return StringTable.xmn(-74617442);
    }

    public override string NamespaceUri()
    {
        return StringTable.xmn(-74615675);
    }
    
    protected override void BuildAttributes(BindingContext<opu>.PropertyBuilder builder)
    {
        // The seven constants pair string-table names with bokn(0d) through bokn(6d), one whole
        // number each in increasing order, so reordering these lines changes which name carries
        // which number.
        builder.fazj(StringTable.xmn(-74617414), bokn(0d));
        builder.fazj(StringTable.xmn(-74617379), bokn(1d));
        builder.fazj(StringTable.xmn(-74617359), bokn(2d));
        builder.fazj(StringTable.xmn(-74617577), bokn(3d));
        builder.fazj(StringTable.xmn(-74617558), bokn(4d));
        builder.fazj(StringTable.xmn(-74617522), bokn(5d));
        builder.fazj(StringTable.xmn(-74617491), bokn(6d));

        // Passing null as the setter leaves In1 and In2 without write access, which matches
        // ValueKind.ReadOnly.
        builder.fazh(StringTable.xmn(-74618040), ValueKind.ReadOnly, GetIn1, null);
        builder.fazh(StringTable.xmn(-74618042), ValueKind.ReadOnly, GetIn2, null);

        builder.fazh(StringTable.xmn(-74953746), ValueKind.ReadOnly, GetOperator, null);
        // K1, K2 and K4 use inline lambdas with the same null check and conversion as the named
        // getters, while Operator and K3 go through GetOperator and GetK3.
        builder.fazh(StringTable.xmn(-74617669), ValueKind.ReadOnly, item =>
        {
            DomNode2 node = item.K1;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }, null);
        builder.fazh(StringTable.xmn(-74617680), ValueKind.ReadOnly, item =>
        {
            DomNode2 node = item.K2;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }, null);
        builder.fazh(StringTable.xmn(-74617687), ValueKind.ReadOnly, GetK3, null);
        builder.fazh(StringTable.xmn(-74617690), ValueKind.ReadOnly, item =>
        {
            DomNode2 node = item.K4;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }, null);
    }

    /// <summary>
    /// A missing In1 yields null instead of a converted value, so callers must handle null.
    /// </summary>
    private BindingValue GetIn1(opu filter)
    {
        DomNode2 node = filter.In1;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetIn2(opu filter)
    {
        DomNode2 node = filter.In2;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetOperator(opu filter)
    {
        DomNode2 node = filter.Operator;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetK1(opu filter)
    {
        DomNode2 node = filter.K1;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetK2(opu filter)
    {
        DomNode2 node = filter.K2;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetK3(opu filter)
    {
        DomNode2 node = filter.K3;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetK4(opu filter)
    {
        DomNode2 node = filter.K4;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
}
