/*
 * Registers six members of Contract as properties by passing StringTable names to eyvu with
 * RegistrationKind.Property. The static constructor caches the type once for ContractType, and
 * BaseType returns FunctionRegistry.ebgj.
 */
using System;

internal sealed class ContractMapping : TypeRegistrationBase
{
    private static readonly Type contractType;

    static ContractMapping()
    {
        contractType = typeof(Contract);
    }

    public override void RegisterMembers()
    {
        eyvu(StringTable.xmn(-75355261), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355244), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355214), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355229), RegistrationKind.Property);
        // These last two names use the same StringTable keys that ImplementationMapping registers.
        eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
    }

    public override Type ContractType
    {
        get { return contractType; }
    }

    protected override Type BaseType
    {
        get { return FunctionRegistry.ebgj; }
    }
}
