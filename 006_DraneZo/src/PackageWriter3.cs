/*
 * Pairs a VersionedResourceName built from the given name with an in-memory stream that callers
 * fill through GetBuffer. Dispose releases the stream and nulls the field, so GetBuffer then
 * returns null while GetArchive still works.
 */
using System;
using System.IO;

/// <summary>
/// Writes a named package into an in-memory buffer.
/// </summary>
internal sealed class PackageWriter3 : IDisposable
{
    private readonly VersionedResourceName archive;
    private Stream buffer;

    internal PackageWriter3(string name)
    {
        this.archive = new VersionedResourceName(name);
        this.buffer = new MemoryStream();
    }

    internal VersionedResourceName GetArchive()
    {
        return this.archive;
    }

    internal Stream GetBuffer()
    {
        return this.buffer;
    }

    public void Dispose()
    {
        if (this.buffer != null)
        {
            this.buffer.Dispose();
        }

        this.buffer = null;
    }
}
