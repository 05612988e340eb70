/// <summary>
/// Supplies four differently typed sources: primary, secondary, cache and fallback.
/// </summary>
internal interface IDataSourceProvider
{
        jfb GetPrimary();
        vwg GetSecondary();
        zsu GetCache();
        hfn GetFallback();
}
