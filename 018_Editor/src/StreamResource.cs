/*
 * Abstract stream-backed resource holding source, length, content stream, file name, parent,
 * context and open state. leaveOpen is fixed at construction, and equality with another
 * FileSourceBase is by reference.
 */
using System;
using System.IO;

internal abstract class StreamResource : ResourceBase, FileSourceBase, IDisposableResource, IDisposable, IEquatable<FileSourceBase>, IPageSource {
    protected string source;

    protected long length;

    protected Stream content;

    protected string fileName;

    protected ResourceContainer parent;

    protected GridSize context;

    protected bool isOpen;

    protected readonly bool isLeaveOpen;

    private EventHandler changed;

    public abstract string GetIdentifier();

    public abstract void SetIdentifier(string identifier);

    public abstract void Dispose();

    protected StreamResource(bool leaveOpen) {
        isLeaveOpen = leaveOpen;
    }

    public bool Equals(FileSourceBase other) {
        return (object)this == (object)other;
    }
}
