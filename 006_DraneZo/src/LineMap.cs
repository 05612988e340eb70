/// <summary>
/// Exposes a LineNode's two endpoints, X1/Y1 and X2/Y2, as four read-only bound fields under its
/// own name and namespace. Each getter converts that coordinate's DomNode2 through ValueConverter
/// with the binding's context.
/// </summary>
internal sealed class LineMap : BindingBase<LineNode>
{
    public override string ElementName => StringTable.GetString(-74619343);
    public override string NamespaceUri => StringTable.GetString(-74615765);

    protected override void RegisterFields(BindingContext<LineNode>.PropertyBuilder registry)
    {
        // Read-only registrations carry a null setter, so no write handler is registered for any
        // of these fields.
        registry.Function(StringTable.GetString(-74619302), ValueKind.ReadOnly, GetX1, null);
        registry.Function(StringTable.GetString(-74619309), ValueKind.ReadOnly, GetY1, null);
        registry.Function(StringTable.GetString(-74890032), ValueKind.ReadOnly, GetX2, null);
        registry.Function(StringTable.GetString(-74619320), ValueKind.ReadOnly, GetY2, null);
    }

    /// <summary>
    /// Returns null for an absent coordinate instead of converting it. GetY1, GetX2 and GetY2
    /// repeat this with their own property, so an unset endpoint reads as null.
    /// </summary>
    private BindingValue GetX1(LineNode s)
    {
        DomNode2 value = s.X1;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetY1(LineNode s)
    {
        DomNode2 value = s.Y1;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetX2(LineNode s)
    {
        DomNode2 value = s.X2;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetY2(LineNode s)
    {
        DomNode2 value = s.Y2;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }
}
