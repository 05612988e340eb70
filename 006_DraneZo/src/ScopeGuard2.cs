/*
 * Applies a value for the life of a using block and undoes it on Dispose. One constructor calls
 * apply at once and calls restore with the same value on disposal. The other sets the new value
 * only when it differs from the getter's current value, and puts the old value back on disposal.
 */
using System;

internal class ScopeGuard2<T0> : IDisposable
{
    private IDisposable scope;

    public ScopeGuard2(System.Action<T0> apply, Action<T0> restore, T0 value)
    {
        scope = Disposables.Empty();
        ScopeGuard2<T0>.ActionCapture capture = new ScopeGuard2<T0>.ActionCapture();
        capture.action = restore;
        capture.value = value;
        apply(capture.value);
        scope = Disposables.CreateScope(new System.Action(capture.Run));
    }

    public ScopeGuard2(System.Func<T0> getter, System.Action<T0> setter, T0 value)
    {
        scope = Disposables.Empty();
        ScopeGuard2<T0>.ChangeCapture capture = new ScopeGuard2<T0>.ChangeCapture();
        capture.setter = setter;
        capture.previousValue = getter();
        // Equals is called on value, so a null reference value throws here. When the two values
        // are equal nothing is set, and the empty scope makes disposal do nothing.
        if (!value.Equals(capture.previousValue))
        {
            capture.setter(value);
            scope = Disposables.CreateScope(new System.Action(capture.Notify));
        }
    }

    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        if (scope != null)
        {
            scope.Dispose();
        }

        // Clearing the field makes a second Dispose a no-op.
        scope = null;
    }

    private sealed class ChangeCapture
    {
        public System.Action<T0> setter;

        public T0 previousValue;

        internal void Notify()
        {
            setter(previousValue);
        }
    }

    private sealed class ActionCapture
    {
        public System.Action<T0> action;

        public T0 value;

        internal void Run()
        {
            action(value);
        }
    }
}
