/*
 * Describes EncodeFilterType to the member registry by registering three StringTable names as
 * field mappings. These are the same three ids that ImageFilterDescriptor registers.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EncodeFilterDescriptor : CodecDescriptorBase
{
    private static readonly Type objectType;

    static EncodeFilterDescriptor()
    {
        EncodeFilterDescriptor.objectType = typeof(EncodeFilterType);
    }

    public override void RegisterMembers()
    {
        this.acje(StringTable.ypf(1422267456), MappingKind.Field);
        this.acje(StringTable.ypf(1422079549), MappingKind.Field);
        this.acje(StringTable.ypf(1422763933), MappingKind.Field);
    }

    [SpecialName]
    public override Type ObjectType()
    {
        return EncodeFilterDescriptor.objectType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        // This parent type is shared with the other descriptors here.
        return MemberRegistry.aqxv;
    }
}
