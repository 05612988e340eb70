/*
 * A serializable generic wrapper over a WeakReference, so the referent can still be collected.
 * TryGetTarget reports whether the target is still alive. Serialization stores the current target
 * and the resurrection flag, and deserialization rebuilds a fresh weak reference from them.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

[Serializable]
internal sealed class WeakHolder2<T> : ISerializable where T : class
{
    public WeakHolder2(T target, bool trackResurrection)
    {
        this.Initialize(target, trackResurrection);
    }

    internal WeakHolder2(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-843772586));
        }
        // The restored target is wrapped weakly again, with its saved resurrection flag.
        T value = (T)((object)info.GetValue(StringTable5.Lookup(-843772581), typeof(T)));
        bool boolean = info.GetBoolean(StringTable5.Lookup(-843772553));
        this.Initialize(value, boolean);
    }

    public bool TryGetTarget(out T target)
    {
        // Target is read once into a local, so the null test and the returned value agree even if
        // a collection runs in between.
        T t = this.GetTargetCore();
        target = t;
        return t != null;
    }

    public void SetTarget(T target)
    {
        this.SetTargetCore(target);
    }

    [SecuritySafeCritical]
    private T GetTargetCore()
    {
        return (T)((object)this.reference.Target);
    }

    [SecuritySafeCritical]
    private void SetTargetCore(T target)
    {
        this.reference.Target = target;
    }

    [SecurityCritical]
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-843772657));
        }
        // The current target is null here if it has already been collected. It is written under
        // the same key the constructor reads.
        info.AddValue(StringTable5.Lookup(-843772581), this.GetTargetCore(), typeof(T));
        info.AddValue(StringTable5.Lookup(-843772553), this.GetTrackResurrection());
    }

    [SecuritySafeCritical]
    private void Initialize(T target, bool trackResurrection)
    {
        this.reference = new WeakReference(target, trackResurrection);
    }

    [SecuritySafeCritical]
    private bool GetTrackResurrection()
    {
        return this.reference.TrackResurrection;
    }

    internal IntPtr handle;

    private WeakReference reference;
}
