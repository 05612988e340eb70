/*
 * Maps TargetEntity by registering four names, each resolved through Names.dait, in read-write
 * mode. It reports TargetEntity as its target type and Types.gcse as its provider type.
 */
using System;

internal sealed partial class ExtendedMapping : MappingBase
{
    static ExtendedMapping()
    {
        // The static constructor assigns targetType before any member of this class runs, so
        // TargetType can return it directly.
        targetType = typeof(TargetEntity);
    }

    public override void __nf74a5b6d0609a0dbeec2baf2()
    {
        beco(Names.dait(328615324), MappingMode.ReadWrite);
        beco(Names.dait(328370102), MappingMode.ReadWrite);
        // This name and the next are also registered by ReferenceMapping and SimpleMapping.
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
