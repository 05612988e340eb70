using DraneZo;

/// <summary>
/// Builds a keyed store from a GlyphSource.
/// </summary>
internal interface IKeyedStoreFactory
{
    IKeyedStore2 Create(GlyphSource p0);
}
