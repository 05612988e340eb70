/// <summary>
/// Maps an area element for scripts through one read-only property and one read-write string
/// property. Reads of the first return null for an absent value and otherwise wrap it with the
/// current context. Writes to the name go through the setter, which coerces the script value to a
/// string first.
/// </summary>
internal sealed class AreaMapper : StylePropertyGroupBase<AreaElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990678818);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990690106);
    }
    protected override void RegisterProperties(PropertyCollectionBase<AreaElement>.PropertyRegistrar registrar) {
        registrar.AddProperty(ResourceStrings.GetString(990678815), ValueKind.ReadOnly, new PropertyGetter<AreaElement, CssValue>(this.GetAreas), (PropertySetter<AreaElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990426436), ValueKind.ReadWrite, new PropertyGetter<AreaElement, CssValue>(this.GetName), new PropertySetter<AreaElement, CssValue>(this.SetName));
    }
    private CssValue GetAreas(AreaElement element) {
        FormInfo value = element.Areas;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetName(AreaElement element) {
        return this.CreateValue(element.Name);
    }
    private void SetName(AreaElement element, CssValue value) {
        // Convert.ChangeType without a provider uses the current culture, so a number 1.5 is
        // stored as "1.5" or "1,5"; a null primitive value stores a null name.
        element.Name = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
}
