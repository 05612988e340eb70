/// <summary>
/// Maps GlyphKind values to a size and to a name. GetSize indexes the public static sizeTable by
/// the enum's integer value, so the table must be assigned before first use and must have an entry
/// at every index a kind converts to. Otherwise the call throws NullReferenceException or
/// IndexOutOfRangeException. GetTypeName returns the member's own name as text for each kind listed
/// and throws NotSupportedException for any other value, with that value appended to the message.
/// Because sizeTable is a writable public static array, all callers share it, and code in the
/// assembly can replace it or change its entries.
/// </summary>
internal sealed class TagTables
{
    public static int[] sizeTable;

    public static int GetSize(GlyphKind kind)
    {
        return sizeTable[(int)kind];
    }

    public static string GetTypeName(GlyphKind kind)
    {
        switch (kind)
        {
        case GlyphKind.ATTR_UBYTE:
            return "ATTR_UBYTE";
        case GlyphKind.ATTR_UINT16:
            return "ATTR_UINT16";
        case GlyphKind.EMBEDDED_DATA:
            return "EMBEDDED_DATA";
        case GlyphKind.EMBEDDED_DATA_BYTE:
            return "EMBEDDED_DATA_BYTE";
        case GlyphKind.REAL32:
            return "REAL32";
        case GlyphKind.REAL32_ARRAY:
            return "REAL32_ARRAY";
        case GlyphKind.REAL32_BOX:
            return "REAL32_BOX";
        case GlyphKind.REAL32_XY:
            return "REAL32_XY";
        case GlyphKind.SBYTE:
            return "SBYTE";
        case GlyphKind.SINT16:
            return "SINT16";
        case GlyphKind.SINT16_ARRAY:
            return "SINT16_ARRAY";
        case GlyphKind.SINT16_BOX:
            return "SINT16_BOX";
        case GlyphKind.SINT16_XY:
            return "SINT16_XY";
        case GlyphKind.SINT32:
            return "SINT32";
        case GlyphKind.SINT32_ARRAY:
            return "SINT32_ARRAY";
        case GlyphKind.SINT32_BOX:
            return "SINT32_BOX";
        case GlyphKind.SINT32_XY:
            return "SINT32_XY";
        case GlyphKind.UBYTE:
            return "UBYTE";
        case GlyphKind.UBYTE_ARRAY:
            return "UBYTE_ARRAY";
        case GlyphKind.UBYTE_BOX:
            return "UBYTE_BOX";
        case GlyphKind.UBYTE_XY:
            return "UBYTE_XY";
        case GlyphKind.UINT16:
            return "UINT16";
        case GlyphKind.UINT16_ARRAY:
            return "UINT16_ARRAY";
        case GlyphKind.UINT16_BOX:
            return "UINT16_BOX";
        case GlyphKind.UINT16_XY:
            return "UINT16_XY";
        case GlyphKind.UINT32:
            return "UINT32";
        case GlyphKind.UINT32_ARRAY:
            return "UINT32_ARRAY";
        case GlyphKind.UINT32_BOX:
            return "UINT32_BOX";
        case GlyphKind.UINT32_XY:
            return "UINT32_XY";
        default:
            throw new global::System.NotSupportedException("Unknown IL inline operand type." + kind);
        }
    }
}
