/// <summary>
/// Returns a drawing sink for the requested OpenType table, either GPOS or GSUB.
/// </summary>
internal interface IGlyphLookup
{
    IDrawingSink GetTable(OpenTypeTable table);
}
