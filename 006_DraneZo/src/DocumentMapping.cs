using System;

/// <summary>
/// Describes the Page2 type for the codec registry, with two string attributes and the registry
/// root as its base type.
/// </summary>
internal sealed class DocumentMapping : CodecDescriptorBase
{
    private static readonly Type clrType;

    static DocumentMapping() { clrType = typeof(Page2); }

    public override void RegisterProperties()
    {
        AddAttribute("AgentName", MappingKind.String);
        AddAttribute("Action", MappingKind.String);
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
