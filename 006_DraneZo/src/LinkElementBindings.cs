/// <summary>
/// Exposes nine read-write properties of an ldx link element to script. Each one is registered
/// under a resource-string name with a getter that passes the element's current value to elfy and a
/// setter that converts the incoming CssValue with Convert.ChangeType before assigning it. Disabled
/// is the only boolean; the rest are strings.
/// </summary>
internal sealed class LinkElementBindings : StylePropertyGroupBase<ldx>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990678836); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990690106); }
    }

    protected override void BuildBindings(PropertyCollectionBase<ldx>.PropertyRegistrar registrar)
    {
        // Every entry is ValueKind.ReadWrite and passes both delegates, so a new link property
        // needs a matching getter, setter and registration line here.
        registrar.elgc(ResourceStrings.yfi(990690040), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetDisabled), new PropertySetter<ldx, CssValue>(SetDisabled));
        registrar.elgc(ResourceStrings.yfi(990439713), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetCharset), new PropertySetter<ldx, CssValue>(SetCharset));
        registrar.elgc(ResourceStrings.yfi(990479774), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetHref), new PropertySetter<ldx, CssValue>(SetHref));
        registrar.elgc(ResourceStrings.yfi(990690145), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetHreflang), new PropertySetter<ldx, CssValue>(SetHreflang));
        registrar.elgc(ResourceStrings.yfi(990597385), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetMedia), new PropertySetter<ldx, CssValue>(SetMedia));
        registrar.elgc(ResourceStrings.yfi(990690128), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetRel), new PropertySetter<ldx, CssValue>(SetRel));
        registrar.elgc(ResourceStrings.yfi(990690138), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetRev), new PropertySetter<ldx, CssValue>(SetRev));
        registrar.elgc(ResourceStrings.yfi(990690313), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetTarget), new PropertySetter<ldx, CssValue>(SetTarget));
        registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadWrite, new PropertyGetter<ldx, CssValue>(GetTypeValue), new PropertySetter<ldx, CssValue>(SetTypeValue));
    }

    private CssValue GetDisabled(ldx link)
    {
        return elfy(link.Disabled);
    }

    private void SetDisabled(ldx link, CssValue value)
    {
        // ajoz yields the raw value, which Convert.ChangeType turns into a bool: 1 becomes true, 0
        // false and the string "True" true, while null throws InvalidCastException and a string
        // such as "yes" throws FormatException.
        link.Disabled = (bool)System.Convert.ChangeType(value.ajoz(), typeof(bool));
    }

    private CssValue GetCharset(ldx link)
    {
        return elfy(link.Charset);
    }

    private void SetCharset(ldx link, CssValue value)
    {
        // Converting to string keeps null as null and turns other IConvertible values into their
        // text, so the number 5 becomes "5"; a value that is not IConvertible throws
        // InvalidCastException.
        link.Charset = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetHref(ldx link)
    {
        return elfy(link.Href);
    }

    private void SetHref(ldx link, CssValue value)
    {
        // Href, like the other string setters below, assigns the converted text unchanged; no
        // resolution or validation happens in this class.
        link.Href = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetHreflang(ldx link)
    {
        return elfy(link.Hreflang);
    }

    private void SetHreflang(ldx link, CssValue value)
    {
        link.Hreflang = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetMedia(ldx link)
    {
        return elfy(link.Media);
    }

    private void SetMedia(ldx link, CssValue value)
    {
        link.Media = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetRel(ldx link)
    {
        return elfy(link.Rel);
    }

    private void SetRel(ldx link, CssValue value)
    {
        link.Rel = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetRev(ldx link)
    {
        return elfy(link.Rev);
    }

    private void SetRev(ldx link, CssValue value)
    {
        link.Rev = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetTarget(ldx link)
    {
        return elfy(link.Target);
    }

    private void SetTarget(ldx link, CssValue value)
    {
        link.Target = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetTypeValue(ldx link)
    {
        // The getter hands Type to elfy as it stands, so a null string reaches elfy as null.
        return elfy(link.Type);
    }

    private void SetTypeValue(ldx link, CssValue value)
    {
        link.Type = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
}
