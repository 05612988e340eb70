/// <summary>
/// Exposes comment nodes to script under a fixed entity name and path, with two read-only
/// properties that wrap the node's NodeName and NodeType.
/// </summary>
internal sealed class CommentDescriptor : ElementBinding<CommentNode>
{
    public CommentDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-881247895);
    public override string GetEntityPath() => StringTable.GetString(-881185318);
    protected override void DefineMembers(AttributeRegistry<CommentNode>.Builder builder)
    {
        // Passing null as the setter leaves these properties with no write path.
        builder.AddProperty(StringTable.GetString(-881248030), MemberKind.ReadOnly, GetNodeName, null);
        builder.AddProperty(StringTable.GetString(-881248077), MemberKind.ReadOnly, GetNodeType, null);
    }
    private ScriptValue2 GetNodeName(CommentNode element)
    {
        return Wrap(element.NodeName);
    }
    private ScriptValue2 GetNodeType(CommentNode element)
    {
        return Wrap((object)element.NodeType);
    }
}
