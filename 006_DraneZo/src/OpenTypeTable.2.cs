/// <summary>
/// Selects the OpenType layout table, GPOS (0) or GSUB (1).
/// </summary>
internal enum OpenTypeTable
{
    GPOS = 0,
    GSUB = 1,
}
