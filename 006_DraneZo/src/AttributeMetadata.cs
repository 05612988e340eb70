/*
 * Describes ImageElement to its CodecDescriptorBase base. The static constructor stores the type
 * once in elementType, and DefineProperties passes three StringTable names to acje with ReadWrite
 * access. TargetType returns that stored type and ContextType returns MemberRegistry.aqxv.
 */
using System;

internal sealed partial class AttributeMetadata : CodecDescriptorBase
{
    static AttributeMetadata()
    {
        elementType = typeof(ImageElement);
    }

    public override void DefineProperties()
    {
        acje(StringTable.ypf(1422267456), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422079549), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422763933), MappingKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return elementType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ContextType()
    {
        return MemberRegistry.aqxv;
    }
}
