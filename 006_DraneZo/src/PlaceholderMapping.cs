/// <summary>
/// Gives the rvw type a table name and a key name for the script engine. Its DefineNothing override
/// registers nothing, so no properties or methods are exposed.
/// </summary>
internal sealed class PlaceholderMapping : StylePropertyGroupBase<rvw> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TableName() {
        return ResourceStrings.yfi(990707126);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string KeyName() {
        return ResourceStrings.yfi(990707116);
    }
    protected override void DefineNothing(PropertyCollectionBase<rvw>.PropertyRegistrar registrar) {
    }
}
