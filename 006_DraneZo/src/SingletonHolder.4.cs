/// <summary>
/// One instance is created at type initialization, and every GetInstance call returns it.
/// </summary>
internal sealed class SingletonHolder : SingletonBase<ImageCacheEntry> {
    private static readonly SingletonHolder instance = new SingletonHolder();
    public static SingletonHolder GetInstance() {
        return instance;
    }
}
