/// <summary>
/// Exposes NodeElement objects to script under a fixed entity name and path, with two read-only
/// properties that wrap NodeName and NodeType.
/// </summary>
internal sealed class NodeDescriptor : ElementBinding<NodeElement>
{
    public NodeDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880884550);
    public override string GetEntityPath() => StringTable.GetString(-881248172);
    protected override void DefineMembers(AttributeRegistry<NodeElement>.Builder builder)
    {
        // The property name keys match CommentDescriptor's, so both node kinds show the same two
        // names to script.
        builder.AddProperty(StringTable.GetString(-881248030), MemberKind.ReadOnly, GetNodeName, null);
        builder.AddProperty(StringTable.GetString(-881248077), MemberKind.ReadOnly, GetNodeType, null);
    }
    private ScriptValue2 GetNodeName(NodeElement element)
    {
        return Wrap(element.NodeName);
    }
    private ScriptValue2 GetNodeType(NodeElement element)
    {
        return Wrap((object)element.NodeType);
    }
}
