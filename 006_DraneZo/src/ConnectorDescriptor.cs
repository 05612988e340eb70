/// <summary>
/// Exposes connector nodes to script under a fixed entity name and path, and registers no script
/// members of its own.
/// </summary>
internal sealed class ConnectorDescriptor : ElementBinding<ConnectorNode>
{
    public ConnectorDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880876367);
    public override string GetEntityPath() => StringTable.GetString(-880876343);
    protected override void DefineMembers(AttributeRegistry<ConnectorNode>.Builder builder)
    {
    }
}
