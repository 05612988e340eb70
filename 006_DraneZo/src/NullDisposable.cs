/*
 * Provides a shared do-nothing IDisposable. Dispose runs the empty overridable hook and suppresses
 * finalization, so repeated calls have no effect.
 */
using System;

internal class NullDisposable : IDisposable
{
    public static readonly IDisposable Instance = new NullDisposable();

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
    }
}
