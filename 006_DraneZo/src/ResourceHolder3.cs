/*
 * Creates the ListenerCollection lazily on the first EnsureResources call, while GetResources may
 * return null; Dispose calls the overridable Release(true) and suppresses finalization.
 */
using System;

internal class ResourceHolder3 : IDisposable
{
    private ListenerCollection _resources;
    internal ListenerCollection GetResources() { return _resources; }
    internal ListenerCollection EnsureResources()
    {
        if (_resources == null)
        {
            this._resources = new ListenerCollection();
        }
        return _resources;
    }
    protected virtual void Release(bool disposing) { }
    public void Dispose()
    {
        this.Release(true);
        GC.SuppressFinalize(this);
    }
}
