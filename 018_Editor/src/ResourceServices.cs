/// <summary>
/// Provides lazily created services for resolving directories, entries and paths.
/// </summary>
internal sealed class ResourceServices : IResourceServices
{
    /// <summary>
    /// Each service is created on first access through its property and returned as the same
    /// instance afterwards. None of them is created until asked for, and creation is not locked.
    /// </summary>
    private DirectoryResolverBase directoryResolver;
    private FileEntryLoader entryLoader;
    private IPathService pathService;

    public DirectoryResolverBase DirectoryResolver
    {
        get
        {
            if (directoryResolver == null)
            {
                // The file-system provider is the only resolver this class ever creates.
                directoryResolver = new FileSystemDirectoryProvider();
            }
            return directoryResolver;
        }
    }

    public ILookup EntryLoader
    {
        get
        {
            if (entryLoader == null)
            {
                entryLoader = new FileEntryLoader();
            }
            return entryLoader;
        }
    }

    public IPathService Paths
    {
        get
        {
            if (pathService == null)
            {
                pathService = new PathService();
            }
            return pathService;
        }
    }
}
