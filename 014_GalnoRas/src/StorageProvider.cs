/*
 * Abstract storage contract: derived classes supply a name, a location and streams, opened either
 * by default or with an explicit mode and access plus an optional share setting.
 */
using System.IO;

internal abstract class StorageProvider
{
    public abstract string GetName();
    public abstract string GetLocation();
    public abstract ReadOnlyStreamWrapper GetStream();
    public abstract ReadOnlyStreamWrapper Open(FileMode mode, FileAccess access);
    public abstract ReadOnlyStreamWrapper Open(FileMode mode, FileAccess access, FileShare share);
    public abstract BufferedOutputStream OpenRaw(FileMode mode, FileAccess access);
    protected StorageProvider(){}
}
