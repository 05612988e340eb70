/// <summary>
/// Exposes the eight properties of an area element to script as read-write values.
/// RegisterProperties pairs each property name, resolved from the resource table, with a getter and
/// a setter. Every getter passes the element's current field through CreateValue. Every setter
/// unwraps the incoming CssValue with GetValue and coerces it with Convert.ChangeType to the
/// field's type (string, bool or int) before assigning it. The descriptor keeps no state of its
/// own, so the order of registration only sets the order in which the names are listed.
/// </summary>
internal sealed class HtmlAreaElementDescriptor : StylePropertyGroupBase<HtmlAreaElement>
{
    /// <summary>
    /// The tag and schema names are looked up in the resource table by numeric id; the schema id is
    /// the same one the select descriptor uses.
    /// </summary>
    public override string TagName
    {
        get
        {
            return ResourceStrings.GetString(990689842);
        }
    }

    public override string SchemaName
    {
        get
        {
            return ResourceStrings.GetString(990690106);
        }
    }

    protected override void RegisterProperties(PropertyCollectionBase<HtmlAreaElement>.PropertyRegistrar registrar)
    {
        registrar.Register(ResourceStrings.GetString(990690060), ValueKind.ReadWrite, GetAccessKey, SetAccessKey);
        registrar.Register(ResourceStrings.GetString(990463528), ValueKind.ReadWrite, GetAlt, SetAlt);
        // Coords and tab index are registered through lambdas and explicit delegate wrappers
        // rather than method groups, which yields the same getter/setter pair as the other
        // entries.
        registrar.Register(ResourceStrings.GetString(990690172), ValueKind.ReadWrite, (HtmlAreaElement element) => this.GetCoords(element), new PropertySetter<HtmlAreaElement, CssValue>(this.SetCoords));
        registrar.Register(ResourceStrings.GetString(990479774), ValueKind.ReadWrite, GetHref, SetHref);
        registrar.Register(ResourceStrings.GetString(990689832), ValueKind.ReadWrite, GetNoHref, SetNoHref);
        registrar.Register(ResourceStrings.GetString(990434615), ValueKind.ReadWrite, GetShape, SetShape);
        registrar.Register(ResourceStrings.GetString(990690124), ValueKind.ReadWrite, (HtmlAreaElement element) => this.GetTabIndex(element), new PropertySetter<HtmlAreaElement, CssValue>((HtmlAreaElement target, CssValue input) => { HtmlAreaElement element = target; CssValue value = input; element.TabIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int)); }));
        registrar.Register(ResourceStrings.GetString(990690313), ValueKind.ReadWrite, GetTarget, SetTarget);
    }

    private CssValue GetAccessKey(HtmlAreaElement element)
    {
        return CreateValue(element.AccessKey);
    }

    private void SetAccessKey(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        // Convert.ChangeType to string turns any convertible value into its text, so the number 5
        // becomes "5", and a null value stays null.
        element.AccessKey = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetAlt(HtmlAreaElement element)
    {
        return this.CreateValue(element.Alt);
    }

    private void SetAlt(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        element.Alt = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetCoords(HtmlAreaElement element)
    {
        return CreateValue(element.Coords);
    }

    private void SetCoords(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        element.Coords = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetHref(HtmlAreaElement element)
    {
        return CreateValue(element.Href);
    }

    private void SetHref(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        element.Href = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetNoHref(HtmlAreaElement element)
    {
        // Booleans and integers are boxed to object before CreateValue, so the object overload is
        // the one called.
        return this.CreateValue((object)element.NoHref);
    }

    private void SetNoHref(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        // Coercing to bool accepts booleans, numbers (0 is false, anything else true) and the
        // strings "True" or "False" in any case; a string such as "1", or a null value, makes
        // ChangeType throw.
        element.NoHref = (bool)System.Convert.ChangeType(value.GetValue(), typeof(bool));
    }

    private CssValue GetShape(HtmlAreaElement element)
    {
        return CreateValue(element.Shape);
    }

    private void SetShape(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        element.Shape = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetTabIndex(HtmlAreaElement element)
    {
        return CreateValue((object)element.TabIndex);
    }

    private void SetTabIndex(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        // Integer coercion rounds fractional input to even, so 2.5 becomes 2 and 3.5 becomes 4; a
        // string must parse as an integer or a FormatException is raised.
        element.TabIndex = (int)System.Convert.ChangeType(value.GetValue(), typeof(int));
    }

    private CssValue GetTarget(HtmlAreaElement element)
    {
        return CreateValue(element.Target);
    }

    private void SetTarget(HtmlAreaElement target, CssValue input)
    {
        HtmlAreaElement element = target;
        CssValue value = input;
        element.Target = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }
}
