/*
 * Each GetStream call, from either overload, returns a new MemoryStream and also keeps it in one
 * shared list, so GetMemoryStreams can later hand over everything that was written. Dispose closes
 * the listed streams.
 */
using Aspose.Svg.IO;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class MemoryStreamProvider: ICreateStreamProvider, IDisposable
{
    private readonly List<MemoryStream> streams = new List<MemoryStream>();

    public List<MemoryStream> GetMemoryStreams()
    {
        return this.streams;
    }

    public Stream GetStream(string filename, string extension)
    {
        MemoryStream newStream = new MemoryStream();
        this.GetMemoryStreams().Add(newStream);
        return newStream;
    }

    public Stream GetStream(string fileName, string extension, int pageNumber)
    {
        MemoryStream newStream = new MemoryStream();
        this.GetMemoryStreams().Add(newStream);
        return newStream;
    }

    /// <summary>
    /// This does nothing, so released streams stay open and their contents remain readable until
    /// Dispose.
    /// </summary>
    public void ReleaseStream(Stream stream)
    {
    }

    // The Dispose pattern

    protected void Dispose(bool disposing)
    {
        // With disposing false, the streams are left alone.
        if (!disposing)
        {
            return;
        }

        foreach (var stream in this.GetMemoryStreams())
        {
            stream.Dispose();
        }
    }

   public void Dispose()
    {
       this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
