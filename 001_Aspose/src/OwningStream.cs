/*
 * Wraps a stream so that disposing it also releases the given owner.
 */
using System;
using System.IO;

internal sealed class OwningStream : StreamWrapper4
{
    private readonly IReleasable owner;
    internal OwningStream(IReleasable owner, Stream stream) : base(stream)
    {
        this.owner = owner ?? throw new ArgumentNullException("owner");
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Runs only on explicit disposal, not the finalizer path.
            owner.Release();
        }
        abed(disposing);
    }
}
