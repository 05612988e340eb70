/*
 * Describes DefaultElement to its CodecDescriptorBase base. Two StringTable names go to acje as
 * ReadWrite, and TargetType and ContextType return the cached type and MemberRegistry.aqxv.
 */
using System;

internal sealed partial class DefaultMetadata : CodecDescriptorBase
{
    static DefaultMetadata()
    {
        elementType = typeof(DefaultElement);
    }

    public override void DefineProperties()
    {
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
