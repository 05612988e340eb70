/*
 * File-system output sink rooted at a base path; each named output is created, or truncated if it
 * exists, under that path for writing.
 */
using System;
using System.IO;

internal sealed class FileSink : Diagnostics3, IResourceSource3, IConnectionFactory, IDisposable
{
    private string _basePath;

    public FileSink(string path)
        : base(path)
    {
        _basePath = path;
    }

    public StreamEntry OpenOutputFile(string name)
    {
        string path = Path.Combine(_basePath, name);
        try
        {
            return new StreamEntry(File.Open(path, FileMode.Create, FileAccess.Write), path);
        }
        catch (Exception)
        {
            // Any open failure yields an entry with a null stream but the intended path, so
            // callers must check the stream rather than catch an exception.
            return new StreamEntry(null, path);
        }
    }

    internal override bool IsTemporary()
    {
        return false;
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
