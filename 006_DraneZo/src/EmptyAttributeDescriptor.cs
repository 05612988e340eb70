/// <summary>
/// Binding for an empty element that supplies only a name and a category. DefineProperties
/// registers nothing, so scripts see no members beyond those the base binding adds.
/// </summary>
internal sealed class EmptyAttributeDescriptor : ElementBinding<EmptyElement> {
    public EmptyAttributeDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880894368);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-880875790);
    }
    protected override void DefineProperties(AttributeRegistry<EmptyElement>.Builder builder) {
    }
}
