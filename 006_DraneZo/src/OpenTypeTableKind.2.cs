/// <summary>
/// Selects one of the two OpenType layout tables, GPOS or GSUB.
/// </summary>
internal enum OpenTypeTableKind
{
    GPOS = 0,
    GSUB = 1
}
