using System;

/// <summary>
/// Describes the ImageSettings type for the codec registry, with two string attributes and the
/// registry root as its base type.
/// </summary>
internal sealed class ShapeMapping : CodecDescriptorBase
{
    private static readonly Type clrType;

    static ShapeMapping() { clrType = typeof(ImageSettings); }

    public override void RegisterProperties()
    {
        AddAttribute("PersonInImage", MappingKind.String);
        AddAttribute("ActivitySport", MappingKind.String);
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
