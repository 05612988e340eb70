/// <summary>
/// Binding for the shadow root mode type that supplies only a name. It overrides no Category and
/// defines no properties.
/// </summary>
internal sealed class ShadowRootModeDescriptor : ElementBinding<Aspose.Html.Dom.ShadowRootMode> {
    public ShadowRootModeDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880895770);
    }
    protected override void DefineProperties(AttributeRegistry<Aspose.Html.Dom.ShadowRootMode>.Builder builder) {
    }
}
