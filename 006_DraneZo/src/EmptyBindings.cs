/// <summary>
/// Binds an element type under a name and namespace from the string table but registers no
/// properties or methods, so it exposes none.
/// </summary>
internal sealed class EmptyBindings : BindingBase<ElementBase2> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-74616170);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return StringTable.Get(-74616130);
    }
    protected override void RegisterMappings(BindingContext<ElementBase2>.PropertyBuilder builder) {
    }
}
