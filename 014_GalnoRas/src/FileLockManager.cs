/// <summary>
/// Process-wide singleton created by the static constructor; only Instance exposes it, since the
/// constructor is private. Each acquire, release and open call packs this instance and its
/// arguments into an object array. The array goes to the loader from ResourceLoader.AcquireLoader
/// together with ResourceLoader.GetResourceStream(), so the work itself happens in that loader.
/// IsLocked simply returns the verifiyStatus field.
/// </summary>
internal sealed class FileLockManager
{
    private bool verifiyStatus;
    private static readonly object LockFile = new object();
    public static readonly FileLockManager Instance;

    private FileLockManager()
    {
    }

    static FileLockManager()
    {
        Instance = new FileLockManager();
    }

    public bool IsLocked()
    {
        return verifiyStatus;
    }

    public void AcquireFile(string fileName, BuildSource source)
    {
        // The loader receives its arguments by position: this, then the file name, then the
        // source. Changing their order or count changes what it is given.
        object[] arguments = new object[3];
        arguments[0] = this;
        arguments[1] = fileName;
        arguments[2] = source;
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(), "", arguments);
    }

    public void AcquireStream(ReadOnlyStreamWrapper stream, BuildSource source)
    {
        object[] arguments = new object[3];
        arguments[0] = this;
        arguments[1] = stream;
        arguments[2] = source;
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(), "", arguments);
    }

    public void Release(BuildSource source)
    {
        // Release passes only this and the source, two slots instead of three.
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = source;
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(), "", arguments);
    }

    private ReadOnlyStreamWrapper OpenFile(string fileName)
    {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = fileName;
        // The loader's result is cast directly, so any other returned type throws
        // InvalidCastException.
        return (ReadOnlyStreamWrapper)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", arguments);
    }
}
