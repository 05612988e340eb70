/*
 * Registers ten string attributes of an IFrameElement under resource-string keys. Each getter
 * hands the element's current string to elfy, and each setter converts value.ajoz() back to a
 * string with Convert.ChangeType. Nothing is parsed or range-checked, so sizes, margins and
 * sources are stored as text. The namespace key and the keys for Align, Height, Name and Width use
 * the same resource ids that AppletMap passes, so both maps look up identical strings for them.
 */
using System;

internal sealed class IFrameMap : StylePropertyGroupBase<IFrameElement>
{
    public override string TagName
    {
        get { return ResourceStrings.yfi(990687741); }
    }

    public override string NamespaceUri
    {
        // This is the same resource id as AppletMap.NamespaceUri, so both maps report one
        // namespace string and differ only by TagName.
        get { return ResourceStrings.yfi(990690106); }
    }

    protected override void MapAttributes(PropertyCollectionBase<IFrameElement>.PropertyRegistrar registrar)
    {
        // Every entry below uses ValueKind.Attribute, and each getter and setter delegate is bound
        // to this map instance.
        registrar.elgc(ResourceStrings.yfi(990690178), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetAlign), new PropertySetter<IFrameElement, CssValue>(SetAlign));
        registrar.elgc(ResourceStrings.yfi(990687872), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetFrameBorder), new PropertySetter<IFrameElement, CssValue>(SetFrameBorder));
        registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetHeight), new PropertySetter<IFrameElement, CssValue>(SetHeight));
        registrar.elgc(ResourceStrings.yfi(990687986), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetLongDesc), new PropertySetter<IFrameElement, CssValue>(SetLongDesc));
        registrar.elgc(ResourceStrings.yfi(990687969), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetMarginHeight), new PropertySetter<IFrameElement, CssValue>(SetMarginHeight));
        registrar.elgc(ResourceStrings.yfi(990687964), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetMarginWidth), new PropertySetter<IFrameElement, CssValue>(SetMarginWidth));
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetName), new PropertySetter<IFrameElement, CssValue>(SetName));
        registrar.elgc(ResourceStrings.yfi(990687549), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetScrolling), new PropertySetter<IFrameElement, CssValue>(SetScrolling));
        registrar.elgc(ResourceStrings.yfi(990431140), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetSrc), new PropertySetter<IFrameElement, CssValue>(SetSrc));
        registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.Attribute, new PropertyGetter<IFrameElement, CssValue>(GetWidth), new PropertySetter<IFrameElement, CssValue>(SetWidth));
    }

    private CssValue GetAlign(IFrameElement element)
    {
        // There is no object cast here because the property is already a reference type, so an
        // unset attribute reaches elfy as null.
        return elfy(element.Align);
    }

    private void SetAlign(IFrameElement element, CssValue value)
    {
        // For a string target, Convert.ChangeType returns null when ajoz() yields null. Otherwise
        // it uses the value's IConvertible string conversion under the current culture, so the
        // number 2.5 becomes "2.5" or "2,5" depending on culture. A value that is not IConvertible
        // throws InvalidCastException.
        element.Align = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetFrameBorder(IFrameElement element)
    {
        return elfy(element.FrameBorder);
    }

    private void SetFrameBorder(IFrameElement element, CssValue value)
    {
        element.FrameBorder = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetHeight(IFrameElement element)
    {
        return elfy(element.Height);
    }

    private void SetHeight(IFrameElement element, CssValue value)
    {
        // Height is kept as a string, so a value such as "50%" or "120" passes through without
        // numeric parsing or bounds checks.
        element.Height = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetLongDesc(IFrameElement element)
    {
        return elfy(element.LongDesc);
    }

    private void SetLongDesc(IFrameElement element, CssValue value)
    {
        element.LongDesc = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetMarginHeight(IFrameElement element)
    {
        return elfy(element.MarginHeight);
    }

    private void SetMarginHeight(IFrameElement element, CssValue value)
    {
        // MarginHeight and MarginWidth are strings as well, so "0" and "5px" are both stored
        // exactly as converted.
        element.MarginHeight = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetMarginWidth(IFrameElement element)
    {
        return elfy(element.MarginWidth);
    }

    private void SetMarginWidth(IFrameElement element, CssValue value)
    {
        element.MarginWidth = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetName(IFrameElement element)
    {
        return elfy(element.Name);
    }

    private void SetName(IFrameElement element, CssValue value)
    {
        element.Name = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetScrolling(IFrameElement element)
    {
        return elfy(element.Scrolling);
    }

    private void SetScrolling(IFrameElement element, CssValue value)
    {
        // Any string is accepted here; this setter does not limit the value to a fixed set of
        // keywords.
        element.Scrolling = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetSrc(IFrameElement element)
    {
        return elfy(element.Src);
    }

    private void SetSrc(IFrameElement element, CssValue value)
    {
        // The string is stored as given; this setter does not parse or resolve the URI.
        element.Src = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetWidth(IFrameElement element)
    {
        return elfy(element.Width);
    }

    private void SetWidth(IFrameElement element, CssValue value)
    {
        // Same string pass-through as SetHeight, so width and height can hold different unit
        // formats.
        element.Width = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }
}
