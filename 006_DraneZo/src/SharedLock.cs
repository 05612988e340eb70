/// <summary>
/// Wraps a Mutex that starts unowned and exposes it through the dynamic-member hooks. One key reads
/// or replaces the mutex. Two other keys give method bindings in GetFlags and run Acquire or
/// Release in Invoke, and unknown keys go on to the base class.
/// </summary>
internal sealed class SharedLock : DynamicMemberBase {
    public System.Threading.Mutex Lock;
    public SharedLock() {
        SharedLock.InitializeLock(this);
    }
    protected static void InitializeLock(SharedLock _) {
        _.Lock = new System.Threading.Mutex(false);
    }
    public void Acquire() {
        bool _ = Lock.WaitOne();
    }
    public void Release() {
        // ReleaseMutex throws ApplicationException if the calling thread does not own the mutex,
        // so call it on the thread that ran Acquire.
        Lock.ReleaseMutex();
    }
    public override object SetValue(string name, int key, object value, bool ignoreCase) {
        if (key == 572311959) {
            // The value is cast to Mutex, so any other type throws InvalidCastException.
            return Lock = (System.Threading.Mutex)value;
        }
        return base.SetValue(name, key, value, ignoreCase);
    }
    public override object GetFlags(string name, int key, bool flagA, bool flagB, bool flagC) {
        if (key == 572311959) {
            return Lock;
        }
        if (key == 887376854) {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579372665), 887376854);
        }
        if (key == 1491961287) {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579328385), 1491961287);
        }
        return base.GetFlags(name, key, flagA, flagB, flagC);
    }
    public override object Invoke(string name, int key, object[] args) {
        if (key == 887376854) {
            Acquire();
            return null;
        }
        if (key == 1491961287) {
            Release();
            return null;
        }
        return base.Invoke(name, key, args);
    }
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1580880620));
        base.SetHandler(names);
    }
}
