/// <summary>
/// Creates each of its services lazily on first access and returns that same instance afterwards:
/// DirectoryService, FileSourceFactory and SystemPathProvider. The ServicePool property hands out
/// the FileSourceFactory through the IServicePool type.
/// </summary>
internal sealed class ServiceLocator : ServiceProviderBase {
    private FileSystemAccess fileSystem;
    private FileSourceFactory sourceFactory;
    private PathHelper pathHelper;

    public ServiceLocator() {
    }

    public FileSystemAccess FileSystem {
        get {
            if (fileSystem == null) {
                this.fileSystem = new DirectoryService();
            }
            return fileSystem;
        }
    }

    public IServicePool ServicePool {
        get {
            if (sourceFactory == null) {
                this.sourceFactory = new FileSourceFactory();
            }
            return sourceFactory;
        }
    }

    public PathHelper PathHelper {
        get {
            if (pathHelper == null) {
                this.pathHelper = new SystemPathProvider();
            }
            return pathHelper;
        }
    }
}
