/// <summary>
/// Binds ListItem with only its type name and base type name and registers no members of its own.
/// </summary>
internal sealed class ListHandler : BindingBase<ListItem>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74642153);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74615675);
    }

    protected override void RegisterElementProperties(BindingContext<ListItem>.PropertyBuilder builder)
    {
    }
}
