/*
 * Abstract file source that exposes a name and a path. Its stream openers take either no
 * arguments, mode and access, or mode, access and share.
 */
using System.IO;

internal abstract class IFileSource
{
    public abstract string GetName();
    public abstract string GetPath();
    public abstract ContentStream OpenRead();
    public abstract ContentStream OpenStream(FileMode p0, FileAccess p1);
    public abstract ContentStream OpenStreamShared(FileMode p0, FileAccess p1, FileShare p2);
    public abstract ForwardingStream OpenForwardingStream(FileMode p0, FileAccess p1);
}
