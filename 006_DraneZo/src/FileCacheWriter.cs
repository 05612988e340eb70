/*
 * Cache writer that uses gedb to choose, for each request, between writing the request into a file
 * whose path is derived from the request's pattern and passing it straight to the context. Any
 * other action throws.
 */
using System;
using System.IO;

/// <summary>
/// Writes cached content to files.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class FileCacheWriter : CacheWriterBase
{
    private IPattern cachePath;

    public FileCacheWriter(IPattern path)
    {
        CachePath = path;
    }

    internal IPattern CachePath
    {
        get
        {
            return cachePath;
        }
        private set
        {
            cachePath = value;
        }
    }

    public override void Write(CacheContext context, CacheRequest request)
    {
        // The action is decided by the base gedb from the context and the request's hght value.
        CacheAction action = gedb(context, request.hght);
        if (action == CacheAction.File)
        {
            WriteToFile(context, request);
            return;
        }
        if (action == CacheAction.PassThrough)
        {
            WriteThrough(context, request);
            return;
        }
        // The exception message includes the context's fxwi value.
        throw new InvalidOperationException(string.Format(StringTable.bjbg(391194450), context.fxwi()));
    }

    private void WriteThrough(CacheContext context, CacheRequest request)
    {
        context.fxwq(request);
    }

    private void WriteToFile(CacheContext context, CacheRequest request)
    {
        IPattern pattern = request.hghu.etzf(context.fxwi(), context.fxwe());
        string fileName = request.hghu.etyx().__n58eb3242ed2e8cd3c092d91d(PathUtil.dkgz(pattern));
        // Paths over 250 characters are cut to their first 230, so a 300-character path loses its
        // last 70 characters, extension included.
        if (fileName.Length > 250)
        {
            fileName = fileName.Substring(0, 230);
        }
        string directory = Path.GetDirectoryName(fileName);
        // The folder is created first because File.Create fails when the directory does not exist.
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        // File.Create overwrites any existing file. The stream is disposed after fxwp has written
        // the request.
        using (FileStream stream = File.Create(fileName))
        {
            context.fxwr(new IPattern(fileName)).fxwp(stream, request);
        }
    }
}
