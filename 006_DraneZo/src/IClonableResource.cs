/*
 * A disposable, cloneable event source that reports read-only and disposed status. Besides
 * ICloneable.Clone, it offers four copying calls that each return IClonableResource.
 */
using System;
using System.Resources;
using System.Drawing.Drawing2D;

internal interface IClonableResource : IEventSource2, System.ICloneable, System.IDisposable
{
    bool IsReadOnly();
    bool IsDisposed();
    IClonableResource Copy();
    IClonableResource Duplicate();
    IClonableResource Snapshot();
    IClonableResource Detach();
}
