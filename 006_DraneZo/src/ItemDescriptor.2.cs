/// <summary>
/// Exposes item nodes to script under a fixed entity name and path, and registers no script members
/// of its own.
/// </summary>
internal sealed class ItemDescriptor : ElementBinding<ItemNode>
{
    public ItemDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880901225);
    public override string GetEntityPath() => StringTable.GetString(-880894851);
    protected override void DefineMembers(AttributeRegistry<ItemNode>.Builder builder)
    {
    }
}
