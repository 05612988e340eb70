/// <summary>
/// Binds EmptyElement2 under a fixed attribute and element name from StringTable but defines no
/// attributes: DefineAttributes leaves the builder untouched.
/// </summary>
internal sealed class EmptyAttributeMap : BindingBase<EmptyElement2> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74616156);
        }
    }
    public override string ElementName {
        get {
            return StringTable.xmn(-74616130);
        }
    }
    protected override void DefineAttributes(BindingContext<EmptyElement2>.PropertyBuilder builder) {
    }
}
