/*
 * Describes ColorValue to its CodecDescriptorBase base. The static constructor stores the type in
 * esgw, and DefineProperties passes four StringTable names to acje as ReadWrite. TargetType and
 * ContextType return esgw and MemberRegistry.aqxv.
 */
using System;

internal sealed partial class ColorElementMetadata : CodecDescriptorBase
{
    static ColorElementMetadata()
    {
        esgw = typeof(ColorValue);
    }

    public override void DefineProperties()
    {
        acje(StringTable.ypf(1422763952), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422258457), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422079549), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422763933), MappingKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return esgw;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ContextType()
    {
        return MemberRegistry.aqxv;
    }
}
