/// <summary>
/// Gives DocumentNode a script name and a script type name but registers no members, so scripts see
/// the type with nothing on it.
/// </summary>
internal sealed class PlaceholderBindings : BindingBase<DocumentNode> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ScriptName() {
        return StringTable.xmn(-74618547);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ScriptTypeName() {
        return StringTable.xmn(-74615675);
    }
    protected override void RegisterMembers(BindingContext<DocumentNode>.PropertyBuilder builder) {
    }
}
