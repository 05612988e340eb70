/*
 * Binds a SourceElement's disabled flag and its two text fields to named script properties, all of
 * them read-write. RegisterProperties supplies the getter and setter pairs; getters go through
 * ToCssValue, and setters coerce the incoming value with Convert.ChangeType. The part-name id is
 * the same one used by the cell and profile bindings.
 */
using System;

internal sealed class SourceElementBindings : StylePropertyGroupBase<SourceElement>
{
    public override string GetDescriptorName() {
        return ResourceStrings.GetString(990678363);
    }

    public override string GetPartName() {
        return ResourceStrings.GetString(990690106);
    }

    protected override void RegisterProperties(PropertyCollectionBase<SourceElement>.PropertyRegistrar registrar)
    {
        registrar.AddProperty(ResourceStrings.GetString(990690040), ValueKind.ReadWrite, new PropertyGetter<SourceElement, CssValue>(GetDisabled), new PropertySetter<SourceElement, CssValue>(SetDisabled));
        registrar.AddProperty(ResourceStrings.GetString(990597385), ValueKind.ReadWrite, new PropertyGetter<SourceElement, CssValue>(GetMedia), new PropertySetter<SourceElement, CssValue>(SetMedia));
        registrar.AddProperty(ResourceStrings.GetString(990416495), ValueKind.ReadWrite, new PropertyGetter<SourceElement, CssValue>(GetType), new PropertySetter<SourceElement, CssValue>(SetType));
    }

    private CssValue GetDisabled(SourceElement element) {
        return ToCssValue(element.Disabled);
    }

    /// <summary>
    /// Convert.ChangeType turns a number into false only when it is zero, and it parses text such
    /// as "True" or "false" without regard to case; other text throws FormatException, and a null
    /// value throws InvalidCastException.
    /// </summary>
    private void SetDisabled(SourceElement element, CssValue value) {
        element.Disabled = (bool)System.Convert.ChangeType(value.ToObject(), typeof(bool));
    }

    private CssValue GetMedia(SourceElement element) {
        return ToCssValue(element.Media);
    }

    /// <summary>
    /// Converting to string keeps null as null, and numbers become their text under the current
    /// culture.
    /// </summary>
    private void SetMedia(SourceElement element, CssValue value) {
        element.Media = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetType(SourceElement element) {
        return ToCssValue(element.Type);
    }

    private void SetType(SourceElement element, CssValue value) {
        element.Type = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
