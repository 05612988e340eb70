/// <summary>
/// Binds ReferenceItem with its type name and a base type name shared with several handlers, and
/// registers no members.
/// </summary>
internal sealed class ReferenceHandler : BindingBase<ReferenceItem>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74620439);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74615675);
    }

    protected override void RegisterElementProperties(BindingContext<ReferenceItem>.PropertyBuilder builder)
    {
    }
}
