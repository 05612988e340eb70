/*
 * Registers seven string-table names as properties for RegisteredObjectType and reports
 * FunctionRegistry.ObjectType as its fallback type. The static constructor sets TargetType before
 * any instance or static member is used. The last two names are also registered by
 * TypeRegistrationEag.
 */
using System;

internal sealed partial class TypeRegistrationOca : TypeRegistrationBase
{
    static TypeRegistrationOca() {
        TargetType = typeof(RegisteredObjectType);
    }

    public override void RegisterDefinitions()
    {
        Register(StringTable.GetString(-74894089), RegistrationKind.Property);
        Register(StringTable.GetString(-75354844), RegistrationKind.Property);
        // Uses the same string-table key as the property that EventPropertyBinder reads through
        // GetTarget.
        Register(StringTable.GetString(-74626393), RegistrationKind.Property);
        Register(StringTable.GetString(-75354793), RegistrationKind.Property);
        Register(StringTable.GetString(-74874223), RegistrationKind.Property);
        Register(StringTable.GetString(-74710698), RegistrationKind.Property);
        Register(StringTable.GetString(-75355184), RegistrationKind.Property);
    }

    public override Type GetTargetType()
    {
        return TargetType;
    }

    protected override Type GetFallbackType()
    {
        return FunctionRegistry.ObjectType;
    }
}
