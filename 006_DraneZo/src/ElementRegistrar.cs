/*
 * Registers three read-write entries through eyvu. The static constructor sets bfwe to typeof(vzr)
 * before first use, and GetElementType returns it; the schema type comes from
 * FunctionRegistry.ebgj.
 */
using System;
using DraneZo;

internal sealed partial class ElementRegistrar : TypeRegistrationBase
{
    static ElementRegistrar()
    {
        bfwe = typeof(vzr);
    }

    public override void RegisterElements()
    {
        eyvu(StringTable.xmn(-74876735), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }

    public override Type GetElementType() => bfwe;
    protected override Type GetSchemaType() => FunctionRegistry.ebgj;
}
