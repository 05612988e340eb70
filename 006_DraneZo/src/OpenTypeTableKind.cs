/// <summary>
/// OpenType layout table kinds: GPOS for positioning, GSUB for substitution.
/// </summary>
internal enum OpenTypeTableKind : int
{
GPOS = 0,
GSUB = 1,
}
