/*
 * Registers eleven attributes of an AppletElement, each as a getter/setter pair under a
 * resource-string key, in the same shape as IFrameMap. Nine of them are strings that pass through
 * unchanged apart from Convert.ChangeType's culture-dependent string conversion. Hspace and Vspace
 * are Int32 values: they are boxed before elfy and converted back with Convert.ChangeType, which
 * can round or throw. Keys shared with IFrameMap, including the namespace, use the same resource
 * ids.
 */
using System;

internal sealed class AppletMap : StylePropertyGroupBase<AppletElement>
{
    public override string TagName
    {
        get { return ResourceStrings.yfi(990690218); }
    }

    public override string NamespaceUri
    {
        // This is the same resource id as IFrameMap.NamespaceUri; the two maps differ only by
        // TagName.
        get { return ResourceStrings.yfi(990690106); }
    }

    protected override void MapAttributes(PropertyCollectionBase<AppletElement>.PropertyRegistrar registrar)
    {
        // Align, Height, Name and Width reuse the resource ids from IFrameMap's registrations;
        // Alt, Archive, Code, CodeBase, Hspace, Object and Vspace use ids of their own.
        registrar.elgc(ResourceStrings.yfi(990690178), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetAlign), new PropertySetter<AppletElement, CssValue>(SetAlign));
        registrar.elgc(ResourceStrings.yfi(990463528), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetAlt), new PropertySetter<AppletElement, CssValue>(SetAlt));
        registrar.elgc(ResourceStrings.yfi(990690294), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetArchive), new PropertySetter<AppletElement, CssValue>(SetArchive));
        registrar.elgc(ResourceStrings.yfi(990435059), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetCode), new PropertySetter<AppletElement, CssValue>(SetCode));
        registrar.elgc(ResourceStrings.yfi(990690276), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetCodeBase), new PropertySetter<AppletElement, CssValue>(SetCodeBase));
        registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetHeight), new PropertySetter<AppletElement, CssValue>(SetHeight));
        registrar.elgc(ResourceStrings.yfi(990690283), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetHspace), new PropertySetter<AppletElement, CssValue>(SetHspace));
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetName), new PropertySetter<AppletElement, CssValue>(SetName));
        registrar.elgc(ResourceStrings.yfi(990690264), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetObject), new PropertySetter<AppletElement, CssValue>(SetObject));
        registrar.elgc(ResourceStrings.yfi(990690253), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetVspace), new PropertySetter<AppletElement, CssValue>(SetVspace));
        registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.Attribute, new PropertyGetter<AppletElement, CssValue>(GetWidth), new PropertySetter<AppletElement, CssValue>(SetWidth));
    }

    private CssValue GetAlign(AppletElement element)
    {
        return elfy(element.Align);
    }

    private void SetAlign(AppletElement element, CssValue value)
    {
        element.Align = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetAlt(AppletElement element)
    {
        return elfy(element.Alt);
    }

    private void SetAlt(AppletElement element, CssValue value)
    {
        element.Alt = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetArchive(AppletElement element)
    {
        return elfy(element.Archive);
    }

    private void SetArchive(AppletElement element, CssValue value)
    {
        element.Archive = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetCode(AppletElement element)
    {
        return elfy(element.Code);
    }

    private void SetCode(AppletElement element, CssValue value)
    {
        // Code, CodeBase and Archive are plain strings, so they are stored without being split,
        // resolved or checked for existence.
        element.Code = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetCodeBase(AppletElement element)
    {
        return elfy(element.CodeBase);
    }

    private void SetCodeBase(AppletElement element, CssValue value)
    {
        element.CodeBase = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetHeight(AppletElement element)
    {
        return elfy(element.Height);
    }

    private void SetHeight(AppletElement element, CssValue value)
    {
        element.Height = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetHspace(AppletElement element)
    {
        // Hspace is an Int32, so it is boxed to object before elfy, just as the float fields are
        // in PathArcMap.
        return elfy((object)element.Hspace);
    }

    private void SetHspace(AppletElement element, CssValue value)
    {
        // Converting to Int32 rounds a floating value to the nearest integer, with ties going to
        // even (2.5 gives 2 and 3.5 gives 4). It throws OverflowException outside the Int32 range.
        // It throws FormatException for a non-integer string such as "10px" or "2.5", and
        // InvalidCastException for null.
        element.Hspace = (Int32)Convert.ChangeType(value.ajoz(), typeof(Int32));
    }

    private CssValue GetName(AppletElement element)
    {
        return elfy(element.Name);
    }

    private void SetName(AppletElement element, CssValue value)
    {
        element.Name = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetObject(AppletElement element)
    {
        // Object is a string property, read and written the same way as the other string
        // attributes.
        return elfy(element.Object);
    }

    private void SetObject(AppletElement element, CssValue value)
    {
        element.Object = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }

    private CssValue GetVspace(AppletElement element)
    {
        return elfy((object)element.Vspace);
    }

    private void SetVspace(AppletElement element, CssValue value)
    {
        // Same conversion as SetHspace: "4" becomes 4, 4.5 becomes 4, and "4.5" throws
        // FormatException.
        element.Vspace = (Int32)Convert.ChangeType(value.ajoz(), typeof(Int32));
    }

    private CssValue GetWidth(AppletElement element)
    {
        return elfy(element.Width);
    }

    private void SetWidth(AppletElement element, CssValue value)
    {
        // Width stays a string, like Height and unlike Hspace and Vspace, so "100%" is accepted
        // here but would throw in the Int32 setters.
        element.Width = (String)Convert.ChangeType(value.ajoz(), typeof(String));
    }
}
