/*
 * Scales a by 72 over b to get points, and gives a Dispose pattern with an overridable release
 * hook.
 */
using System;

internal class PointScaler : FilterPrimitive, IDisposable
{
    protected float ToPoints(float a, int b)
    {
        // Float division: 150 at b 300 gives 36, and b of 0 yields infinity or NaN rather than
        // throwing.
        return a * 72f / b;
    }

    protected virtual void ReleaseResources(bool disposing)
    {
    }

    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
}
