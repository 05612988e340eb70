/*
 * Abstract reader deriving from ErrorMessages that exposes its input holder, current position and
 * total size as read-only properties.
 */
using System.Security.Permissions;

internal abstract class ReaderBase : ErrorMessages
{
    public abstract ITextStreamHolder Input
    {
        get;
    }

    public abstract int Position
    {
        get;
    }

    public abstract int TotalSize
    {
        get;
    }
}
