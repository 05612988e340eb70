sealed partial class BooleanPrototype : BaseFieldMapping
{
    /// <summary>
    /// Maps BooleanSource objects to script members: the static constructor fixes the target type,
    /// InitializeMembers registers four read-write properties by table key, and ParentType chains
    /// lookups to the ProxyObject mapping in ObjectPrototype2.
    /// </summary>
    static BooleanPrototype()
    {
        booleanType = typeof(BooleanSource);
    }

    public override void
    InitializeMembers ()
    {
        {
            RegisterProperty(StringTable.Get(619596896), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910474), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
        }
    }

    public override System.Type
    TargetType () =>
    booleanType;

    override protected System.Type
    ParentType () =>
    ObjectPrototype2.ObjectType;
}
