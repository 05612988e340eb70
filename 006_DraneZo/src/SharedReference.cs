/*
 * Wraps a shareable value and replaces it on demand. GetUnique swaps in a clone, Intern swaps in
 * the pool's canonical instance, and disposal drops the value. Each of them calls GetSecondId on
 * the value being dropped.
 */
using System;

internal sealed class SharedReference<T> : ScopedResource2<T>, IDisposable
where T : class, IShareable<T>
{
    private bool interned;

    public T GetUnique()
    {
        // Cloning happens only when GetThirdId exceeds 1. The clone receives AddReference and
        // loses the interned mark, so a later Intern call runs again.
        if (((IIdentifiers)this.GetWrapped()).GetThirdId() > 1)
        {
            ((IIdentifiers)this.GetWrapped()).GetSecondId();
            this.SetWrapped(((ICopyable2<T>)this.GetWrapped()).Clone());
            ((IIdentifiers)this.GetWrapped()).AddReference();
            this.interned = false;
        }
        return this.GetWrapped();
    }

    public void Intern()
    {
        // Intern runs once until GetUnique clears the flag. A flushable value is flushed before it
        // is handed to CanonicalPool.
        if (this.interned)
            return;
        var flushable = this.GetWrapped() as IFlushable3;
        if (flushable != null)
            flushable.Flush();
        var current = this.GetWrapped();
        var canonical = CanonicalPool<T>.Instance.Canonicalize(current);
        if (!ReferenceEquals(canonical, current))
        {
            ((IIdentifiers)current).GetSecondId();
            ((IIdentifiers)canonical).AddReference();
            this.SetWrapped(canonical);
        }
        this.interned = true;
    }

    protected override void ReleaseResources(bool disposing)
    {
        if (disposing && this.GetWrapped() != null)
        {
            ((IIdentifiers)this.GetWrapped()).GetSecondId();
            this.SetWrapped(default(T));
        }
    }
}
