/// <summary>
/// Binds QueryResult objects to the script layer. RegisterMembers declares properties by encoded
/// name, ParentType makes the shared script object type the parent, and InvokeMember handles one
/// getter and one setter itself and passes other names to BindingBase. It mirrors AccessorRegistry
/// and shares one getter name and one setter name with it, but it maps a null value to NullValue.
/// </summary>
internal sealed class PropertyAccessRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static PropertyAccessRegistry()
    {
        itemType = typeof(QueryResult);
    }

    public override void RegisterMembers()
    {
        // There are twenty-one calls: 244289886 is passed twice, as the twelfth and the last, and
        // 244289743 is also the first property of AccessorRegistry.
        RegisterMember(StringTable.Decode(244289743), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010722), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243478320), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243313838), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244019893), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010901), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010918), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244010941), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244009032), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244009031), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244044165), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244289886), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244007613), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243479832), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243639394), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244007587), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243291128), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243311259), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243314023), ComponentKind.Property);
        RegisterMember(StringTable.Decode(243313928), ComponentKind.Property);
        RegisterMember(StringTable.Decode(244289886), ComponentKind.Property);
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
        // Throws InvalidCastException if the target is not a QueryResult.
        QueryResult result = (QueryResult)target.GetTarget();
        if (name == StringTable.Decode(244289759) || name == StringTable.Decode(244289897))
        {
            // A null value becomes NullValue instead of going to FromValue.
            if (result.GetValue() != null)
            {
                return FromValue(result.GetValue());
            }

            return NullValue();
        }

        if (name == StringTable.Decode(244289763) || name == StringTable.Decode(244289916))
        {
            // Only args[0] is used, converted with ToString. An empty argument array throws
            // IndexOutOfRangeException, and a null first argument throws NullReferenceException.
            result.SetValue(args[0].ToString());
            return EmptyValue();
        }

        return base.InvokeMember(name, target, args);
    }
}
