/// <summary>
/// Selects the OpenType GPOS table as zero or the GSUB table as one.
/// </summary>
internal enum FontTableKind
{
    GPOS,
    GSUB
}
