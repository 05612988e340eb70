/// <summary>
/// Hands out a file-system resolver, a data provider and a cache provider. Each default
/// implementation is created on its first request, and the same object is returned afterwards.
/// </summary>
internal sealed class ServiceContainer : ServiceBase
{
    private PathResolver _fileSystem;
    private FileSourceFactory _dataProvider;
    private CacheProvider _provider;

    public ServiceContainer()
    {
    }

    public PathResolver GetFileSystem()
    {
        if (this._fileSystem == null)
            this._fileSystem = new DirectoryProvider();
        return this._fileSystem;
    }

    public IFileResolver GetDataProvider()
    {
        if (this._dataProvider == null)
            this._dataProvider = new FileSourceFactory();
        return this._dataProvider;
    }

    public CacheProvider GetCacheProvider()
    {
        if (this._provider == null)
            this._provider = new DefaultCacheProvider();
        return this._provider;
    }
}
