/// <summary>
/// String-keyed object store whose owner and handler can be replaced, with read-only cache, loader
/// and entry accessors.
/// </summary>
internal interface IKeyValueStore
{
    object this[string key] { get; set; }

    StoreOwner GetOwner();

    void SetOwner(StoreOwner value);

    StoreCache GetCache();

    StoreLoader GetLoader();

    StoreHandler GetHandler();

    void SetHandler(StoreHandler value);

    StoreEntries GetEntries();
}
