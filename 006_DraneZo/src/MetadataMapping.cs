using System;

/// <summary>
/// Describes the Metadata type for the codec registry, with fourteen string attributes and the
/// registry root as its base type.
/// </summary>
internal sealed class MetadataMapping : CodecDescriptorBase
{
    private static readonly Type clrType;

    /// <summary>
    /// The CLR type is fixed once in the static constructor.
    /// </summary>
    static MetadataMapping() { clrType = typeof(Metadata); }

    public override void RegisterProperties()
    {
        // Every attribute, including the dates, the rating and the URL, is registered with
        // MappingKind.String.
        AddAttribute("Rights", MappingKind.String);
        AddAttribute("Owner", MappingKind.String);
        AddAttribute("BackupDate", MappingKind.String);
        AddAttribute("CreationDate", MappingKind.String);
        AddAttribute("CreateTool", MappingKind.String);
        AddAttribute("ModificationDate", MappingKind.String);
        AddAttribute("MetadataDate", MappingKind.String);
        AddAttribute("Rating", MappingKind.String);
        AddAttribute("Label", MappingKind.String);
        AddAttribute("Reference", MappingKind.String);
        AddAttribute("BaseURL", MappingKind.String);
        AddAttribute("Producer", MappingKind.String);
        AddAttribute("ModifyDate", MappingKind.String);
        AddAttribute("Template", MappingKind.String);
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
