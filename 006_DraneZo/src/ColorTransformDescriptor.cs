/*
 * Describes ColorTransformType to the member registry. RegisterMembers registers five StringTable
 * names as field mappings, and the type and its parent type come from static fields.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ColorTransformDescriptor : CodecDescriptorBase
{
    private static readonly Type objectType;

    static ColorTransformDescriptor()
    {
        ColorTransformDescriptor.objectType = typeof(ColorTransformType);
    }

    public override void RegisterMembers()
    {
        // The last two names are the same string ids that the other descriptors register.
        this.acje(StringTable.ypf(1422762090), MappingKind.Field);
        this.acje(StringTable.ypf(1422721086), MappingKind.Field);
        this.acje(StringTable.ypf(1422762588), MappingKind.Field);
        this.acje(StringTable.ypf(1422079549), MappingKind.Field);
        this.acje(StringTable.ypf(1422763933), MappingKind.Field);
    }

    [SpecialName]
    public override Type ObjectType()
    {
        return ColorTransformDescriptor.objectType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return MemberRegistry.aqxv;
    }
}
