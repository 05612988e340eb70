/// <summary>
/// Selects the GPOS or GSUB table; GPOS is zero and is therefore the default.
/// </summary>
internal enum OpenTypeTable
{
    GPOS = 0,

    GSUB = 1
}
