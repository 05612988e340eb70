/*
 * Maps SourceEntity by registering two names, resolved through Names.dait, in read-write mode. It
 * reports SourceEntity as its target type and Types.gcse as its provider type.
 */
using System;

internal sealed partial class SimpleMapping : MappingBase
{
    static SimpleMapping()
    {
        targetType = typeof(SourceEntity);
    }

    public override void __nf74a5b6d0609a0dbeec2baf2()
    {
        // These are the same two names that ExtendedMapping and ReferenceMapping register last.
        beco(Names.dait(329147997), MappingMode.ReadWrite);
        beco(Names.dait(328709727), MappingMode.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ProviderType()
    {
        return Types.gcse;
    }
}
