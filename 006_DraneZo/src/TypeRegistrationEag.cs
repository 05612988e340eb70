/*
 * Registers four string-table names as properties for elements of type ElementBase and reports
 * FunctionRegistry.ObjectType as its fallback type. The static constructor sets ElementType before
 * any instance or static member is used.
 */
using System;

internal sealed partial class TypeRegistrationEag : TypeRegistrationBase
{
    static TypeRegistrationEag() {
        ElementType = typeof(ElementBase);
    }

    public override void RegisterDefinitions()
    {
        Register(StringTable.GetString(-74585255), RegistrationKind.Property);
        Register(StringTable.GetString(-75355198), RegistrationKind.Property);
        Register(StringTable.GetString(-74710698), RegistrationKind.Property);
        Register(StringTable.GetString(-75355184), RegistrationKind.Property);
    }

    public override Type GetElementType()
    {
        return ElementType;
    }

    protected override Type GetFallbackType()
    {
        return FunctionRegistry.ObjectType;
    }
}
