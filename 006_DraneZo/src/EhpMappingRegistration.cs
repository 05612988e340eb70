/*
 * Describes the ehp type for member mapping: the static constructor stores typeof(ehp) as the
 * source type, RegisterMappings registers three names as properties through acje, and the target
 * type is MemberRegistry.aqxv.
 */
using System;

/// <exclude/>
internal sealed partial class EhpMappingRegistration : CodecDescriptorBase
{
    /// <exclude/>
    static EhpMappingRegistration()
    {
        awdd = typeof(ehp);
    }

    /// <exclude/>
    public override void RegisterMappings()
    {
        acje(StringTable.ypf(1421984598), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    /// <exclude/>
    public override Type GetSourceType()
    {
        return awdd;
    }

    /// <exclude/>
    protected override Type GetTargetType()
    {
        return MemberRegistry.aqxv;
    }
}
