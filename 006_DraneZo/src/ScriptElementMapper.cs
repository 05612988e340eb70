/// <summary>
/// Exposes a script element's six attributes to scripts as read-write properties. Each getter
/// passes the current attribute value to CreateValue. Each setter takes the script-side primitive
/// value, converts it with Convert.ChangeType to the attribute's type and assigns it back to the
/// element. Five of the properties are strings; Defer alone is a bool, so its conversion follows
/// different rules.
/// </summary>
internal sealed class ScriptElementMapper : StylePropertyGroupBase<ScriptElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990678320);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990690106);
    }
    protected override void RegisterProperties(PropertyCollectionBase<ScriptElement>.PropertyRegistrar registrar) {
        // Every property here passes both a getter and a setter with ValueKind.ReadWrite, unlike
        // the read-only mappers that pass a null setter.
        registrar.AddProperty(ResourceStrings.GetString(990478717), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetText), new PropertySetter<ScriptElement, CssValue>(this.SetText));
        registrar.AddProperty(ResourceStrings.GetString(990678312), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetEvent), new PropertySetter<ScriptElement, CssValue>(this.SetEvent));
        registrar.AddProperty(ResourceStrings.GetString(990439713), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetCharset), new PropertySetter<ScriptElement, CssValue>(this.SetCharset));
        registrar.AddProperty(ResourceStrings.GetString(990678300), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetDefer), new PropertySetter<ScriptElement, CssValue>(this.SetDefer));
        registrar.AddProperty(ResourceStrings.GetString(990431140), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetSrc), new PropertySetter<ScriptElement, CssValue>(this.SetSrc));
        // Uses the same looked-up key as the turbulence filter's type property, but is writable
        // here.
        registrar.AddProperty(ResourceStrings.GetString(990416495), ValueKind.ReadWrite, new PropertyGetter<ScriptElement, CssValue>(this.GetTypeValue), new PropertySetter<ScriptElement, CssValue>(this.SetTypeValue));
    }
    private CssValue GetText(ScriptElement element) {
        return this.CreateValue(element.Text);
    }
    private void SetText(ScriptElement element, CssValue value) {
        // Convert.ChangeType without a provider uses the current culture, so the number 2.5
        // becomes "2.5" or "2,5"; a null primitive value stores null. The other string setters
        // follow the same rules.
        element.Text = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
    private CssValue GetEvent(ScriptElement element) {
        return this.CreateValue(element.Event);
    }
    private void SetEvent(ScriptElement element, CssValue value) {
        element.Event = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
    private CssValue GetCharset(ScriptElement element) {
        return this.CreateValue(element.Charset);
    }
    private void SetCharset(ScriptElement element, CssValue value) {
        element.Charset = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
    private CssValue GetDefer(ScriptElement element) {
        return this.CreateValue((object)element.Defer);
    }
    private void SetDefer(ScriptElement element, CssValue value) {
        // ChangeType to bool accepts a bool, a number (1.0 gives true, 0 gives false) or
        // "True"/"False" in any case. Other text throws FormatException, and a null primitive
        // value throws InvalidCastException.
        element.Defer = (bool)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(bool));
    }
    private CssValue GetSrc(ScriptElement element) {
        return this.CreateValue(element.Src);
    }
    private void SetSrc(ScriptElement element, CssValue value) {
        element.Src = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
    private CssValue GetTypeValue(ScriptElement element) {
        return this.CreateValue(element.Type);
    }
    private void SetTypeValue(ScriptElement element, CssValue value) {
        element.Type = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
}
