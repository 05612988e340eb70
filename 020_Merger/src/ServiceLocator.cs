/// <summary>
/// Hands out one directory provider, one file source factory and one file path provider, creating
/// each the first time its property is read and caching it in a field. Later reads return that same
/// instance. The empty constructor creates nothing, so an object that is never requested is never
/// built.
/// </summary>
internal sealed class ServiceLocator : IServiceLocator {
    private DirectoryProviderBase directoryProvider;
    private FileSourceFactory fileSourceFactory;
    private FilePathProviderBase filePathProvider;

    public ServiceLocator() {
    }

    public DirectoryProviderBase DirectoryProvider {
        get {
            if (directoryProvider == null) {
                directoryProvider = new DirectoryProvider();
            }
            return directoryProvider;
        }
    }

    public FileSourceFactoryBase FileSourceFactory {
        get {
            if (fileSourceFactory == null) {
                fileSourceFactory = new FileSourceFactory();
            }
            return fileSourceFactory;
        }
    }

    public FilePathProviderBase FilePathProvider {
        get {
            if (filePathProvider == null) {
                filePathProvider = new FilePathProvider();
            }
            return filePathProvider;
        }
    }
}
