internal sealed partial class PlaceholderProxy : FunctionMapping
{
    /// <summary>
    /// Registers no members at all; this proxy only maps SourceType.
    /// </summary>
    public override void RegisterMembers()
    {
    }

    static PlaceholderProxy() => SourceType = typeof(mly);

    public override System.Type ObjectType() => SourceType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
