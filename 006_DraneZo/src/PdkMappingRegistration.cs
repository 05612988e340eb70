/*
 * Describes the pdk type for member mapping like the ehp registration: typeof(pdk) is the source
 * type and MemberRegistry.aqxv the target. Three property names are registered, the last two with
 * the same string ids used for ehp.
 */
using System;

/// <exclude/>
internal sealed partial class PdkMappingRegistration : CodecDescriptorBase
{
    /// <exclude/>
    static PdkMappingRegistration()
    {
        bdmb = typeof(pdk);
    }

    /// <exclude/>
    public override void RegisterMappings()
    {
        acje(StringTable.ypf(1422300500), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    /// <exclude/>
    public override Type GetSourceType()
    {
        return bdmb;
    }

    /// <exclude/>
    protected override Type GetTargetType()
    {
        return MemberRegistry.aqxv;
    }
}
