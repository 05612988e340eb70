/// <summary>
/// Exposes attribute nodes to script under a fixed entity name and path, and registers no script
/// members of its own.
/// </summary>
internal sealed class AttributeDescriptor : ElementBinding<AttributeNode>
{
    public AttributeDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880899852);
    public override string GetEntityPath() => StringTable.GetString(-880900055);
    protected override void DefineMembers(AttributeRegistry<AttributeNode>.Builder builder)
    {
    }
}
