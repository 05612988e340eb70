/// <summary>
/// Binding for a placeholder element that supplies only a name and a category. DefineProperties
/// adds no members, so scripts get nothing beyond the base binding's own.
/// </summary>
internal sealed class PlaceholderDescriptor : ElementBinding<PlaceholderElement> {
    public PlaceholderDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880901356);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-880876343);
    }
    protected override void DefineProperties(AttributeRegistry<PlaceholderElement>.Builder builder) {
    }
}
