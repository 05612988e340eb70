/// <summary>
/// Describes a param element for script: five named numeric constants, 0 through 4, and three
/// read-only object properties. Each getter reads a FormInfo from the element. If one is present,
/// it is wrapped through CollectionWrapperFactory with the descriptor's context and turned into a
/// CssValue; an absent value returns null.
/// </summary>
internal sealed class HtmlParamElementDescriptor : StylePropertyGroupBase<HtmlParamElement>
{
    public override string TagName
    {
        get
        {
            return ResourceStrings.GetString(990682565);
        }
    }

    public override string SchemaName
    {
        get
        {
            return ResourceStrings.GetString(990675499);
        }
    }

    protected override void RegisterProperties(PropertyCollectionBase<HtmlParamElement>.PropertyRegistrar registrar)
    {
        // The constants are registered as fixed numbers rather than as element properties, so they
        // read the same on every element.
        registrar.RegisterConstant(ResourceStrings.GetString(990682171), CreateNumber(0d));
        registrar.RegisterConstant(ResourceStrings.GetString(990682112), CreateNumber(1d));
        registrar.RegisterConstant(ResourceStrings.GetString(990682220), CreateNumber(2d));
        registrar.RegisterConstant(ResourceStrings.GetString(990682186), CreateNumber(3d));
        registrar.RegisterConstant(ResourceStrings.GetString(990682257), CreateNumber(4d));
        // The typed null setter keeps each call on the getter/setter overload while giving these
        // names no write path.
        registrar.Register(ResourceStrings.GetString(990682598), ValueKind.ReadOnly, new PropertyGetter<HtmlParamElement, CssValue>(GetIn1), (PropertySetter<HtmlParamElement, CssValue>)null);
        registrar.Register(ResourceStrings.GetString(990416495), ValueKind.ReadOnly, new PropertyGetter<HtmlParamElement, CssValue>(GetParamType), (PropertySetter<HtmlParamElement, CssValue>)null);
        registrar.Register(ResourceStrings.GetString(990682343), ValueKind.ReadOnly, new PropertyGetter<HtmlParamElement, CssValue>(GetValues), (PropertySetter<HtmlParamElement, CssValue>)null);
    }

    private CssValue GetIn1(HtmlParamElement element)
    {
        FormInfo value = element.In1;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetParamType(HtmlParamElement element)
    {
        // The type property is also a FormInfo here, wrapped like the others rather than returned
        // as text.
        FormInfo value = element.Type;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetValues(HtmlParamElement element)
    {
        FormInfo value = element.Values;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }
}
