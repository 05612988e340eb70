internal sealed partial class ClassRegistry : TypeRegistrationBase
{
    static ClassRegistry()
    {
        // Runs once before the class is first used. ManagedType returns whatever this assigns, so
        // changing the type here changes the managed type the registry reports.
        ViewType = typeof(ViewObject);
    }

    public override void RegisterDefaults()
    {
        // All seven members are registered as methods. The last two ids are the same ones
        // ContextBinding registers.
        RegisterMember(StringTable.Get(-75310872), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74653919), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74679678), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74654043), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-75311074), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74710698), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-75355184), RegistrationKind.Method);
    }

    public override System.Type ManagedType()
    {
        return ViewType;
    }

    protected override System.Type ProxyType()
    {
        return FunctionRegistry.DefaultProxyType;
    }
}
