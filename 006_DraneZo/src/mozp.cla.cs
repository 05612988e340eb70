/*
 * Exposes seven properties of an InputElement2 to script. RegisterBindings supplies a getter for
 * each and a setter for all but the form, which is registered read-only with a null setter.
 * Getters pass the element's field through the base class's elfy. Setters convert the CssValue's
 * ajoz result with Convert.ChangeType to the field's type, so that type decides which inputs
 * throw.
 */
using System;

internal sealed class InputElementBinder : StylePropertyGroupBase<InputElement2>
{
    public override string BindingName() => 
        ResourceStrings.yfi(990689949);

    public override string BindingKind() => 
        ResourceStrings.yfi(990690106);

    protected override void RegisterBindings(PropertyCollectionBase<InputElement2>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990690037), ValueKind.ReadOnly, new PropertyGetter<InputElement2, CssValue>(this.GetForm), null);
        registrar.elgc(ResourceStrings.yfi(990690060), ValueKind.ReadWrite, new PropertyGetter<InputElement2, CssValue>(this.GetAccessKey), new PropertySetter<InputElement2, CssValue>(this.SetAccessKey));
        registrar.elgc(ResourceStrings.yfi(990690040), ValueKind.ReadWrite, new PropertyGetter<InputElement2, CssValue>(this.GetDisabled), new PropertySetter<InputElement2, CssValue>(this.SetDisabled));
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<InputElement2, CssValue>(this.GetName), new PropertySetter<InputElement2, CssValue>(this.SetName));
        // The int is boxed before elfy. In the setter, Convert.ChangeType throws
        // InvalidCastException on null and FormatException on a non-numeric string; for example,
        // "5" sets TabIndex to 5.
        registrar.elgc(ResourceStrings.yfi(990690124), ValueKind.ReadWrite, h => base.elfy((object) h.TabIndex), (h, u) => h.TabIndex = (int) Convert.ChangeType(u.ajoz(), typeof(int)));
        registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadWrite, new PropertyGetter<InputElement2, CssValue>(this.GetType), new PropertySetter<InputElement2, CssValue>(this.SetType));
        // Only Value pairs a named getter with an inline lambda setter.
        registrar.elgc(ResourceStrings.yfi(990425675), ValueKind.ReadWrite, new PropertyGetter<InputElement2, CssValue>(this.GetValue), (element, value) => element.Value = (string) Convert.ChangeType(value.ajoz(), typeof(string)));
    }

    private CssValue GetForm(InputElement2 opval)
    {
        FormInfo form = opval.Form;
        if (form == null)
        {
            // Without an owning form the property reads as null instead of a wrapped object.
            return null;
        }
        // The form is wrapped together with the base class's eeiq() result, and script sees the
        // wrapper's eyxn() value.
        return CollectionWrapperFactory.eyxp(form, base.eeiq()).eyxn();
    }

    private CssValue GetAccessKey(InputElement2 html) => 
        base.elfy(html.AccessKey);

    private void SetAccessKey(InputElement2 html, CssValue opst)
    {
        html.AccessKey = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetDisabled(InputElement2 html) => 
        base.elfy((object) html.Disabled);

    private void SetDisabled(InputElement2 html, CssValue opst)
    {
        // Converting to bool accepts "true" or "false" in any letter case and maps any nonzero
        // number to true; other strings throw FormatException.
        html.Disabled = (bool) Convert.ChangeType(opst.ajoz(), typeof(bool));
    }

    private CssValue GetName(InputElement2 obj) => 
        base.elfy(obj.Name);

    private void SetName(InputElement2 html, CssValue opst)
    {
        html.Name = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetType(InputElement2 html) => 
        base.elfy(html.Type);

    private void SetType(InputElement2 html, CssValue opst)
    {
        html.Type = (string) Convert.ChangeType(opst.ajoz(), typeof(string));
    }

    private CssValue GetValue(InputElement2 html) => 
        base.elfy(html.Value);
}
