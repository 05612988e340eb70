/// <summary>
/// Maps the three XMP array kinds, alternative, ordered and unordered, to their names from the
/// string table.
/// </summary>
internal static class SecurityArrayTypes
{
    public static string GetArrayTypeName(GalnoRas.Metadata.Standards.Xmp.XmpArrayType arrayType)
    {
        switch (arrayType)
        {
            case GalnoRas.Metadata.Standards.Xmp.XmpArrayType.Alternative:
                return StringTable.GetTagName(-510146729);
            case GalnoRas.Metadata.Standards.Xmp.XmpArrayType.Ordered:
                return StringTable.GetTagName(-510146783);
            case GalnoRas.Metadata.Standards.Xmp.XmpArrayType.Unordered:
                return StringTable.GetTagName(-510146765);
            // Any other enum value, including an undefined cast, throws instead of returning a
            // name.
            default:
                throw new System.InvalidOperationException(StringTable.GetTagName(-510146669));
        }
    }
}
