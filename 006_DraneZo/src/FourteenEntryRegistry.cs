/// <summary>
/// Binds FourteenEntryItem objects to the script layer by registering fourteen properties by
/// encoded name, with the shared script object type as parent. There is no InvokeMember override
/// here, so member calls are handled by BindingBase.
/// </summary>
internal sealed class FourteenEntryRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static FourteenEntryRegistry()
    {
        itemType = typeof(FourteenEntryItem);
    }

    /// <summary>
    /// Properties are registered in call order. The ids 243639394 and 244007587 are also registered
    /// by the Accessor, PropertyAccess, Triple and TwoEntry registries, so changing their
    /// StringTable entries affects all of them.
    /// </summary>
    public override void RegisterMembers()
    {
        RegisterMember(StringTable.Decode(244019893), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243586177), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243586328), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243586407), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243306268), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244020038), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244020052), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244020069), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244019978), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244019995), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243586927), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243639394), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244007587), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243291128), ComponentKind.Property);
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
