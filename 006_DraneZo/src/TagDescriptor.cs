/// <summary>
/// Exposes tag nodes to script under a fixed entity name and path, and registers no script members
/// of its own.
/// </summary>
internal sealed class TagDescriptor : ElementBinding<TagNode>
{
    public TagDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880871161);
    public override string GetEntityPath() => StringTable.GetString(-880877363);
    protected override void DefineMembers(AttributeRegistry<TagNode>.Builder builder)
    {
    }
}
