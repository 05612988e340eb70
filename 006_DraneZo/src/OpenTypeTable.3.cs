/// <summary>
/// Names two OpenType layout tables: GPOS as 0 and GSUB as 1.
/// </summary>
internal enum OpenTypeTable
{
	GPOS,
	GSUB
}
