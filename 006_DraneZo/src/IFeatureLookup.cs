/// <summary>
/// Finds a filter writer by GPOS or GSUB table and by index.
/// </summary>
internal interface IFeatureLookup
{
    IFilterWriter FindFeature(FontTableKind table, int index);
}
