/*
 * Abstract FileStorage base; a FileInfo converts implicitly into it by being wrapped in a
 * FileInfoSource.
 */
using System.IO;

internal abstract class FileSourceBase : FileStorage
{
    protected FileSourceBase()
    {
    }

    public static implicit operator FileSourceBase(FileInfo info)
    {
        return new FileInfoSource(info);
    }
}
