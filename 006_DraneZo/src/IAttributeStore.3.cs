/// <summary>
/// Object-keyed get/set store, plus a get/set pair for an IFileSource cache.
/// </summary>
internal interface IAttributeStore
{
    object GetValue(object key);

    void SetValue(object key, object value);

    IFileSource GetCache();

    void SetCache(IFileSource cache);
}
