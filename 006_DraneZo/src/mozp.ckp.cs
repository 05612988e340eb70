/*
 * Exposes four string attributes of a MetaElement as read-write script properties.
 * RegisterBindings passes the registrar a resource-string key, ValueKind.ReadWrite and a
 * getter/setter pair for each one. Every getter hands the element's string to the base class's
 * elfy. Every setter converts the CssValue's ajoz result to a string before storing it.
 */
using System;

internal sealed class MetaElementBinder : StylePropertyGroupBase<MetaElement>
{
    public override string BindingName() => 
        ResourceStrings.yfi(990678905);

    public override string BindingKind() => 
        ResourceStrings.yfi(990690106);

    protected override void RegisterBindings(PropertyCollectionBase<MetaElement>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990439680), ValueKind.ReadWrite, new PropertyGetter<MetaElement, CssValue>(this.GetContent), new PropertySetter<MetaElement, CssValue>(this.SetContent));
        registrar.elgc(ResourceStrings.yfi(990678871), ValueKind.ReadWrite, new PropertyGetter<MetaElement, CssValue>(this.GetHttpEquiv), new PropertySetter<MetaElement, CssValue>(this.SetHttpEquiv));
        // This key uses the same resource id as the name property that InputElementBinder
        // registers.
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<MetaElement, CssValue>(this.GetName), new PropertySetter<MetaElement, CssValue>(this.SetName));
        registrar.elgc(ResourceStrings.yfi(990678855), ValueKind.ReadWrite, new PropertyGetter<MetaElement, CssValue>(this.GetScheme), new PropertySetter<MetaElement, CssValue>(this.SetScheme));
    }

    private CssValue GetContent(MetaElement mathElement) => 
        base.elfy(mathElement.Content);

    private void SetContent(MetaElement mathElement, CssValue opst)
    {
        // Convert.ChangeType leaves null as null, returns a string unchanged and turns other
        // IConvertible values into their string form; anything else throws InvalidCastException.
        // The other three setters behave the same way.
        mathElement.Content = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetHttpEquiv(MetaElement html) => 
        base.elfy(html.HttpEquiv);

    private void SetHttpEquiv(MetaElement html, CssValue opst)
    {
        html.HttpEquiv = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetName(MetaElement html) => 
        base.elfy(html.Name);

    private void SetName(MetaElement html, CssValue opst)
    {
        html.Name = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetScheme(MetaElement html) => 
        base.elfy(html.Scheme);

    private void SetScheme(MetaElement html, CssValue opst)
    {
        html.Scheme = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }
}
