/*
 * Registers ozi as the element type, which the static constructor assigns once. It adds two
 * string-table names with RegistrationKind.Default and reports FunctionRegistry.ebgj as its target
 * type.
 */
using System;

internal sealed partial class DefaultStyleBinding : TypeRegistrationBase
{
    static DefaultStyleBinding()
    {
        elementType = typeof(ozi);
    }

    public override Type ElementType()
    {
        return elementType;
    }

    public override void RegisterDefaults()
    {
        eyvu(StringTable.xmn(-74710698), RegistrationKind.Default);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.Default);
    }

    protected override Type TargetType()
    {
        return FunctionRegistry.ebgj;
    }
}
