/*
 * Exposes an AnchorElement's link attributes to the script engine as read-write properties, plus
 * two callable methods. DefineFields registers each getter and setter pair under a ResourceStrings
 * name. Getters hand the element's current value to elfy. Setters unwrap the script value with
 * ajoz and coerce it with Convert.ChangeType, to int for TabIndex and to string for the rest. The
 * two methods ignore their arguments and forward to fcun and fcuo on the element. No state is kept
 * between calls; every accessor works only on the element it is passed.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data.Common;

internal sealed class AnchorElementMapping : StylePropertyGroupBase<AnchorElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TableName() {
        return ResourceStrings.yfi(990690068);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string KeyName() {
        return ResourceStrings.yfi(990690106);
    }
    protected override void DefineFields(PropertyCollectionBase<AnchorElement>.PropertyRegistrar registrar) {
        // Each entry binds a name to a getter and a setter on this instance. ValueKind.ReadWrite
        // together with a non-null setter is what makes the attribute assignable from script.
        registrar.elgc(ResourceStrings.yfi(990690060), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetAccessKey), new PropertySetter<AnchorElement, CssValue>(SetAccessKey));
        registrar.elgc(ResourceStrings.yfi(990439713), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetCharset), new PropertySetter<AnchorElement, CssValue>(SetCharset));
        registrar.elgc(ResourceStrings.yfi(990690172), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetCoords), new PropertySetter<AnchorElement, CssValue>(SetCoords));
        registrar.elgc(ResourceStrings.yfi(990479774), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetHref), new PropertySetter<AnchorElement, CssValue>(SetHref));
        registrar.elgc(ResourceStrings.yfi(990690145), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetHreflang), new PropertySetter<AnchorElement, CssValue>(SetHreflang));
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetName), new PropertySetter<AnchorElement, CssValue>(SetName));
        registrar.elgc(ResourceStrings.yfi(990690128), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetRel), new PropertySetter<AnchorElement, CssValue>(SetRel));
        registrar.elgc(ResourceStrings.yfi(990690138), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetRev), new PropertySetter<AnchorElement, CssValue>(SetRev));
        registrar.elgc(ResourceStrings.yfi(990434615), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetShape), new PropertySetter<AnchorElement, CssValue>(SetShape));
        registrar.elgc(ResourceStrings.yfi(990690124), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetTabIndex), new PropertySetter<AnchorElement, CssValue>(SetTabIndex));
        registrar.elgc(ResourceStrings.yfi(990690313), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetTarget), new PropertySetter<AnchorElement, CssValue>(SetTarget));
        // This name id is the same one AssetTypeMapping uses for FileAsset.Type, so both tables
        // expose a property with the same name that maps to a different member.
        registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadWrite, new PropertyGetter<AnchorElement, CssValue>(GetLinkType), new PropertySetter<AnchorElement, CssValue>(SetLinkType));
        // The methods are registered with elgb and a delegate that returns nothing, unlike
        // FindForm in AssetTypeMapping, which returns a wrapped value.
        registrar.elgb(ResourceStrings.yfi(990690227), new PropertySetter<AnchorElement, CssValue[]>(CallBlur));
        registrar.elgb(ResourceStrings.yfi(990690214), new PropertySetter<AnchorElement, CssValue[]>(CallFocus));
    }
    private CssValue GetAccessKey(AnchorElement element) {
        return elfy(element.AccessKey);
    }
    private void SetAccessKey(AnchorElement element, CssValue value) {
        // ChangeType returns null for a null value when the target is string, so a null script
        // value clears the attribute. A number such as 3 becomes the text "3".
        element.AccessKey = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetCharset(AnchorElement element) {
        return elfy(element.Charset);
    }
    private void SetCharset(AnchorElement element, CssValue value) {
        element.Charset = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetCoords(AnchorElement element) {
        return elfy(element.Coords);
    }
    private void SetCoords(AnchorElement element, CssValue value) {
        element.Coords = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetHref(AnchorElement element) {
        return elfy(element.Href);
    }
    private void SetHref(AnchorElement element, CssValue value) {
        // Href is stored as the converted text with no checks here.
        element.Href = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetHreflang(AnchorElement element) {
        return elfy(element.Hreflang);
    }
    private void SetHreflang(AnchorElement element, CssValue value) {
        element.Hreflang = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetName(AnchorElement element) {
        return elfy(element.Name);
    }
    private void SetName(AnchorElement element, CssValue value) {
        element.Name = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetRel(AnchorElement element) {
        return elfy(element.Rel);
    }
    private void SetRel(AnchorElement element, CssValue value) {
        element.Rel = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetRev(AnchorElement element) {
        return elfy(element.Rev);
    }
    private void SetRev(AnchorElement element, CssValue value) {
        element.Rev = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetShape(AnchorElement element) {
        return elfy(element.Shape);
    }
    private void SetShape(AnchorElement element, CssValue value) {
        element.Shape = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetTabIndex(AnchorElement element) {
        // The cast to object selects elfy's object overload for the int value.
        return elfy((object)element.TabIndex);
    }
    private void SetTabIndex(AnchorElement element, CssValue value) {
        // Unlike the string setters, a null value throws InvalidCastException here. The text "5"
        // becomes 5, text that is not an integer throws FormatException, and a double is rounded
        // to the nearest integer with ties to even, so 2.7 gives 3 and 2.5 gives 2.
        element.TabIndex = (int)System.Convert.ChangeType(value.ajoz(), typeof(int));
    }
    private CssValue GetTarget(AnchorElement element) {
        return elfy(element.Target);
    }
    private void SetTarget(AnchorElement element, CssValue value) {
        element.Target = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetLinkType(AnchorElement element) {
        return elfy(element.Type);
    }
    private void SetLinkType(AnchorElement element, CssValue value) {
        // Type uses the same string coercion as the other text attributes.
        element.Type = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private void CallBlur(AnchorElement element, CssValue[] arguments) {
        // The arguments array is never read, so any number of script arguments is accepted.
        element.fcun();
    }
    private void CallFocus(AnchorElement element, CssValue[] arguments) {
        // As with CallBlur, the call goes straight to the element with no argument checks.
        element.fcuo();
    }
}
