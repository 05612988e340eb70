using System;
internal sealed partial class StyleAttributeRegistry : TypeRegistrationBase
{
    static StyleAttributeRegistry()
    {
        BindingType = typeof(DefaultAttributeType);
    }

    public override void RegisterFunctions()
    {
        // Each name registered here is read-write; two of them are also registered by
        // ColorProfileRegistry.
        this.eyvu(StringTable.xmn(-75309778), RegistrationKind.ReadWrite);
        this.eyvu(StringTable.xmn(-75309729), RegistrationKind.ReadWrite);
        this.eyvu(StringTable.xmn(-75309746), RegistrationKind.ReadWrite);
        this.eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        this.eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }

    public override Type GetObjectType()
    {
        return StyleAttributeRegistry.BindingType;
    }

    protected override Type GetClassType()
    {
        // Both registries report the same class type.
        return FunctionRegistry.ebgj;
    }
}
