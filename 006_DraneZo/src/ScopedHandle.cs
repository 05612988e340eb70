/*
 * Holds a reference-counted resource for a scope. The constructor calls AddRef. Dispose calls
 * ReleaseResource, which disposes the resource only when GetSecondIndex reports zero and then
 * clears the reference.
 */
using System;

internal class ScopedHandle<T> : IDisposable where T : class, ICounterSet
{
    protected T resource;

    public ScopedHandle(T v)
    {
        this.resource = v;
        this.resource.AddRef();
    }
    
    public T GetResource()
    {
        return this.resource;
    }

    protected void SetResource(T t)
    {
        this.resource = t;
    }

    protected virtual void ReleaseResource(bool disposing)
    {
        if (disposing && (object)this.resource != null)
        {
            if (this.resource.GetSecondIndex() == 0)
            {
                IDisposable ret = this.resource as IDisposable;
                if (ret != null)
                {
                    ret.Dispose();
                }
            }
            // Clearing the reference makes a second Dispose call do nothing.
            this.resource = null;
        }
    }

    public void Dispose()
    {
        this.ReleaseResource(true);
        GC.SuppressFinalize(this);
    }
}
