/// <summary>
/// Binds TripleItem objects to the script layer with three properties by encoded name and the
/// shared script object type as parent. Two of them, 243639394 and 244007587, are the pair
/// TwoEntryRegistry registers, and there is no InvokeMember override.
/// </summary>
internal sealed class TripleEntryRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static TripleEntryRegistry()
    {
        itemType = typeof(TripleItem);
    }

    public override void RegisterMembers()
    {
        RegisterMember(StringTable.Decode(243334458), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243639394), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244007587), ComponentKind.Property);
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
