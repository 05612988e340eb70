internal interface ICatalogLookup
{
    /// <summary>
    /// Because the result is a reference type, null is a legal return for a key.
    /// </summary>
    IWidthMeasurer Lookup(string key);
}
