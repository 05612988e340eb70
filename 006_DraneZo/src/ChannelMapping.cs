using System;

/// <summary>
/// Describes the Channel type for the codec registry, with four string-valued attributes and the
/// registry root as its base type.
/// </summary>
internal sealed class ChannelMapping : CodecDescriptorBase
{
    private static readonly Type clrType;

    /// <summary>
    /// The type is resolved once here and returned by every GetClrType call.
    /// </summary>
    static ChannelMapping() { clrType = typeof(Channel); }

    public override void RegisterProperties()
    {
        AddAttribute("Author", MappingKind.String);
        AddAttribute("Producer", MappingKind.String);
        AddAttribute("ModifyDate", MappingKind.String);
        AddAttribute("City", MappingKind.String);
    }

    public override Type GetClrType()
    {
        return clrType;
    }

    protected override Type GetBaseType()
    {
        return MemberRegistry.RootType;
    }
}
