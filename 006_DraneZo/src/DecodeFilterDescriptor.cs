/*
 * Describes DecodeFilterType to the member registry by registering five StringTable names as field
 * mappings, with MemberRegistry.aqxv reported as the parent type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DecodeFilterDescriptor : CodecDescriptorBase
{
    private static readonly Type objectType;

    static DecodeFilterDescriptor()
    {
        // The type is cached once here and returned by ObjectType.
        DecodeFilterDescriptor.objectType = typeof(DecodeFilterType);
    }

    public override void RegisterMembers()
    {
        // The first three names differ from ColorTransformDescriptor's, while the last two are
        // shared with it.
        this.acje(StringTable.ypf(1422762704), MappingKind.Field);
        this.acje(StringTable.ypf(1422310659), MappingKind.Field);
        this.acje(StringTable.ypf(1422283422), MappingKind.Field);
        this.acje(StringTable.ypf(1422079549), MappingKind.Field);
        this.acje(StringTable.ypf(1422763933), MappingKind.Field);
    }

    [SpecialName]
    public override Type ObjectType()
    {
        return DecodeFilterDescriptor.objectType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return MemberRegistry.aqxv;
    }
}
