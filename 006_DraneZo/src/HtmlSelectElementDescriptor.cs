/// <summary>
/// Describes the script-visible properties of a select element. RegisterProperties registers eleven
/// names: type, form and options are read-only with no setter. The rest are read-write, and their
/// inline lambdas unwrap the incoming CssValue and coerce it with Convert.ChangeType to int, string
/// or bool. Scalar getters pass the element's field through CreateValue. Form and options are
/// instead wrapped as collection objects through CollectionWrapperFactory with the descriptor's
/// context, so script sees them as objects rather than plain values. A missing form or options
/// object yields null instead of a wrapped value.
/// </summary>
internal sealed class HtmlSelectElementDescriptor : StylePropertyGroupBase<HtmlSelectElement>
{
    public override string TagName
    {
        get
        {
            // The tag name comes from its own resource id; the schema id matches the one the area
            // descriptor returns.
            return ResourceStrings.GetString(990678272);
        }
    }

    public override string SchemaName
    {
        get
        {
            return ResourceStrings.GetString(990690106);
        }
    }

    protected override void RegisterProperties(PropertyCollectionBase<HtmlSelectElement>.PropertyRegistrar registrar)
    {
        // Type is registered read-only with a null setter, so this descriptor gives it no write
        // path.
        registrar.Register(ResourceStrings.GetString(990416495), ValueKind.ReadOnly, new PropertyGetter<HtmlSelectElement, CssValue>(this.GetSelectType), null);
        // The selected index setter coerces to int. ChangeType rounds fractional numbers to even,
        // so 1.5 becomes 2 and 2.5 also becomes 2. Null input throws, because int cannot hold it.
        registrar.Register(ResourceStrings.GetString(990678392), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>(GetSelectedIndex), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.SelectedIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int)); }));
        registrar.Register(ResourceStrings.GetString(990425675), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetSelectValue(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Value = (string)System.Convert.ChangeType(value.GetValue(), typeof(string)); }));
        // Length is registered read-write, and the coerced integer goes straight into
        // element.Length with no range check in this descriptor, so negative or very large values
        // reach the element unchanged.
        registrar.Register(ResourceStrings.GetString(990444809), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetLength(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Length = (int)System.Convert.ChangeType(value.GetValue(), typeof(int)); }));
        // Form and options are read-only object properties; their getters return wrapped
        // collections, not scalar values.
        registrar.Register(ResourceStrings.GetString(990690037), ValueKind.ReadOnly, new PropertyGetter<HtmlSelectElement, CssValue>(this.GetForm), null);
        registrar.Register(ResourceStrings.GetString(990689612), ValueKind.ReadOnly, new PropertyGetter<HtmlSelectElement, CssValue>(GetOptions), null);
        // Both bool properties go through ChangeType to bool, which accepts true/false, numbers
        // (zero is false) and the strings "True" or "False" in any case; "1" or "yes" throws a
        // FormatException.
        registrar.Register(ResourceStrings.GetString(990690040), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetDisabled(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Disabled = (bool)System.Convert.ChangeType(value.GetValue(), typeof(bool)); }));
        registrar.Register(ResourceStrings.GetString(990678356), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetMultiple(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Multiple = (bool)System.Convert.ChangeType(value.GetValue(), typeof(bool)); }));
        // The name setter turns numbers into text, so 7 becomes "7", and keeps null as null.
        registrar.Register(ResourceStrings.GetString(990426436), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetName(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Name = (string)System.Convert.ChangeType(value.GetValue(), typeof(string)); }));
        registrar.Register(ResourceStrings.GetString(990431720), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetSize(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.Size = (int)System.Convert.ChangeType(value.GetValue(), typeof(int)); }));
        registrar.Register(ResourceStrings.GetString(990690124), ValueKind.ReadWrite, new PropertyGetter<HtmlSelectElement, CssValue>((HtmlSelectElement element) => this.GetTabIndex(element)), new PropertySetter<HtmlSelectElement, CssValue>((HtmlSelectElement target, CssValue input) => { HtmlSelectElement element = target; CssValue value = input; element.TabIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int)); }));
    }

    private CssValue GetSelectType(HtmlSelectElement element)
    {
        return this.CreateValue(element.Type);
    }

    /// <summary>
    /// Value-type fields are boxed to object so the object overload of CreateValue is the one
    /// called; string fields pass straight through.
    /// </summary>
    private CssValue GetSelectedIndex(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.SelectedIndex);
    }

    private void SetSelectedIndex(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.SelectedIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int));
    }

    private CssValue GetSelectValue(HtmlSelectElement element)
    {
        return CreateValue(element.Value);
    }

    private void SetSelectValue(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Value = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetLength(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.Length);
    }

    private void SetLength(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Length = (int)System.Convert.ChangeType(value.GetValue(), typeof(int));
    }

    private CssValue GetForm(HtmlSelectElement element)
    {
        // When the element has no form, the getter returns null rather than a wrapper, so callers
        // must check the result before using it.
        FormInfo form = element.Form;
        if (form == null)
        {
            return null;
        }
        // The wrapper is created with the descriptor's current context from GetContext and then
        // turned into a CssValue with ToCssValue.
        return CollectionWrapperFactory.Create(form, GetContext()).ToCssValue();
    }

    private CssValue GetOptions(HtmlSelectElement element)
    {
        // The options object is cast with as, so anything that is not a FormInfo, as well as null,
        // ends in the null return below instead of an exception.
        FormInfo options = (object)element.Options as FormInfo;
        FormInfo result = options;
        if (result == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).ToCssValue();
    }

    private CssValue GetDisabled(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.Disabled);
    }

    private void SetDisabled(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Disabled = (bool)System.Convert.ChangeType(value.GetValue(), typeof(bool));
    }

    private CssValue GetMultiple(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.Multiple);
    }

    private void SetMultiple(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Multiple = (bool)System.Convert.ChangeType(value.GetValue(), typeof(bool));
    }

    private CssValue GetName(HtmlSelectElement element)
    {
        return this.CreateValue(element.Name);
    }

    private void SetName(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Name = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetSize(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.Size);
    }

    private void SetSize(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.Size = (int)System.Convert.ChangeType(value.GetValue(), typeof(int));
    }

    private CssValue GetTabIndex(HtmlSelectElement element)
    {
        return this.CreateValue((object)element.TabIndex);
    }

    private void SetTabIndex(HtmlSelectElement target, CssValue input)
    {
        HtmlSelectElement element = target;
        CssValue value = input;
        element.TabIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int));
    }
}
