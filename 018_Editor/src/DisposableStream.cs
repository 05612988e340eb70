/*
 * Base for stream-backed sources whose Dispose runs at most once. It closes the stream only when
 * owned, clears the references and then raises the disposed event.
 */
using System;
using GalnoRas.Editor;

internal abstract class DisposableStream : ResourceBase, FileSourceBase, IDisposableResource, System.IDisposable, System.IEquatable<FileSourceBase>, IPageSource
{
    protected string fileName;
    protected long length;
    protected System.IO.Stream stream;
    protected string sourcePath;
    protected bool disposed;
    protected GridSize loadOptions;
    protected readonly bool ownsStream;
    private System.EventHandler disposedHandler;

    protected DisposableStream(bool ownsStream) { this.ownsStream = ownsStream; }

    public bool Equals(FileSourceBase other) { return this == other; }

    public virtual void Dispose()
    {
        if (disposed) { return; }
        if (ownsStream && stream != null) { stream.Dispose(); }
        stream = null;
        sourcePath = null;
        disposed = true;

        // Copying the delegate first means an unsubscribe on another thread cannot null it between
        // the check and the call.
        System.EventHandler handler = disposedHandler;
        if (handler != null) { handler(this, System.EventArgs.Empty); }
    }
}
