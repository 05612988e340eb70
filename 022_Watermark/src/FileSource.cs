/*
 * Any FileInfo converts implicitly to a FileSource by being wrapped in a FileInfoSource.
 */
using System.IO;

internal abstract partial class FileSource : IFileSource
{
    public static implicit operator FileSource(FileInfo file)
    {
        return new FileInfoSource(file);
    }
}
