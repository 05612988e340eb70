/// <summary>
/// Exposes a BoxNode's four sides as read-only bound fields: RegisterFields names each field and
/// pairs it with one getter. Each getter turns that side's DomNode2 into a BindingValue through
/// ValueConverter, using the binding's context.
/// </summary>
internal sealed class BoxMap : BindingBase<BoxNode>
{
    public override string ElementName => StringTable.GetString(-74616750);

    protected override void RegisterFields(BindingContext<BoxNode>.PropertyBuilder registry)
    {
        // Every field is read-only, so the setter slot is null. The four registrations differ only
        // in their name and their getter.
        registry.Function(StringTable.GetString(-74876291), ValueKind.ReadOnly, GetTop, null);
        registry.Function(StringTable.GetString(-74893799), ValueKind.ReadOnly, GetRight, null);
        registry.Function(StringTable.GetString(-74893588), ValueKind.ReadOnly, GetBottom, null);
        registry.Function(StringTable.GetString(-74903172), ValueKind.ReadOnly, GetLeft, null);
    }

    /// <summary>
    /// A missing side yields null, so ValueConverter is only called for a present node. GetRight,
    /// GetBottom and GetLeft follow the same steps for their own side.
    /// </summary>
    private BindingValue GetTop(BoxNode s)
    {
        DomNode2 value = s.Top;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetRight(BoxNode s)
    {
        DomNode2 value = s.Right;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetBottom(BoxNode s)
    {
        DomNode2 value = s.Bottom;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetLeft(BoxNode s)
    {
        DomNode2 value = s.Left;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }
}
