/*
 * Describes ImageFilterType to the member registry by registering three StringTable names as field
 * mappings and reporting MemberRegistry.aqxv as its parent type.
 */
using System;
using System.Runtime.CompilerServices;
using DraneZo.Text;

internal sealed class ImageFilterDescriptor : CodecDescriptorBase
{
    private static readonly Type objectType;

    static ImageFilterDescriptor()
    {
        ImageFilterDescriptor.objectType = typeof(ImageFilterType);
    }

    public override void RegisterMembers()
    {
        // These are the same three ids that EncodeFilterDescriptor registers.
        this.acje(StringTable.ypf(1422267456), MappingKind.Field);
        this.acje(StringTable.ypf(1422079549), MappingKind.Field);
        this.acje(StringTable.ypf(1422763933), MappingKind.Field);
    }

    [SpecialName]
    public override Type ObjectType()
    {
        return ImageFilterDescriptor.objectType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return MemberRegistry.aqxv;
    }
}
