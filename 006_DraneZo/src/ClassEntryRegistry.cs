/// <summary>
/// Binds ClassItem objects to the script layer with three properties registered by encoded name,
/// using the shared script object type as parent. There is no InvokeMember override, so member
/// calls go to BindingBase.
/// </summary>
internal sealed class ClassEntryRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static ClassEntryRegistry()
    {
        itemType = typeof(ClassItem);
    }

    public override void RegisterMembers()
    {
        RegisterMember(StringTable.Decode(244010185), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010206), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010217), ComponentKind.Property);
    }

    public override System.Type ItemType
    {
        get
        {
            return itemType;
        }
    }

    protected override System.Type ParentType
    {
        get
        {
            return ScriptObjectBinder.SharedType;
        }
    }
}
