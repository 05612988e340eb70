/*
 * Registers two members of Implementation as properties through eyvu, using the same StringTable
 * keys as the last two ContractMapping entries. ContractType returns the statically cached type,
 * and BaseType returns FunctionRegistry.ebgj, as in ContractMapping.
 */
using System;

internal sealed class ImplementationMapping : TypeRegistrationBase
{
    private static readonly Type implementationType;

    static ImplementationMapping()
    {
        implementationType = typeof(Implementation);
    }

    public override void RegisterMembers()
    {
        eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
    }

    public override Type ContractType
    {
        get { return implementationType; }
    }

    protected override Type BaseType
    {
        get { return FunctionRegistry.ebgj; }
    }
}
