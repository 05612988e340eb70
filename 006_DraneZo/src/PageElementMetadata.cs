/*
 * Describes FixedElement to its CodecDescriptorBase base. The static constructor stores the type
 * in esbf, and DefineProperties passes six StringTable names to acje as ReadWrite. TargetType and
 * ContextType return esbf and MemberRegistry.aqxv.
 */
using System;

internal sealed partial class PageElementMetadata : CodecDescriptorBase
{
    static PageElementMetadata()
    {
        esbf = typeof(FixedElement);
    }

    public override void DefineProperties()
    {
        acje(StringTable.ypf(1422232178), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422231276), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422232188), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422231267), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422079549), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422763933), MappingKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return esbf;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ContextType()
    {
        return MemberRegistry.aqxv;
    }
}
