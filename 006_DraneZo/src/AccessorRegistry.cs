/// <summary>
/// Connects AccessorItem objects to the script binding layer. RegisterMembers declares four
/// properties by encoded name, and ItemType and ParentType tell BindingBase which item type is
/// bound and where inherited members come from. InvokeMember answers one getter and one setter and
/// passes every other name on.
/// </summary>
internal sealed class AccessorRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static AccessorRegistry()
    {
        itemType = typeof(AccessorItem);
    }

    public override void RegisterMembers()
    {
        RegisterMember(StringTable.Decode(244289743), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243639394), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244007587), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243331403), ComponentKind.Property);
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

    protected override ActionResult InvokeMember(string name, 
        ActionResult target, 
        ActionResult[] args)
    {
        // Throws InvalidCastException if the target is not an AccessorItem.
        AccessorItem item = (AccessorItem)target.GetTarget();
        if (name == StringTable.Decode(244289759) || name == StringTable.Decode(243756964))
        {
            return FromValue(item.GetValue());
        }

        if (name == StringTable.Decode(244289763) || name == StringTable.Decode(243756980))
        {
            // Only args[0] is read, as text, so an empty argument array throws
            // IndexOutOfRangeException.
            item.SetValue(args[0].ToString());
            return EmptyValue();
        }

        return base.InvokeMember(name, target, args);
    }
}
