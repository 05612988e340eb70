/// <summary>
/// Binds TwoEntryItem objects to the script layer with only the properties 243639394 and 244007587,
/// the pair the Accessor, Triple, Fourteen and PropertyAccess registries also register.
/// </summary>
internal sealed class TwoEntryRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static TwoEntryRegistry()
    {
        itemType = typeof(TwoEntryItem);
    }

    public override void RegisterMembers()
    {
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
