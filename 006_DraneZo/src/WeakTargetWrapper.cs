/*
 * Holds a script value only weakly, so the wrapper does not keep it alive; ResolveTarget returns
 * the live value, or ScriptValue2.dpwy once the value has been collected.
 */
using System;
internal sealed class WeakTargetWrapper : ArrayObject
{
    private readonly WeakReference<ScriptValue2> reference;
    public WeakTargetWrapper(Context6 context, ScriptValue2 value) : base(context)
    {
        reference = new WeakReference<ScriptValue2>(value);
    }
    public ScriptValue2 ResolveTarget()
    {
        if (reference.TryGetTarget(out var target))
        {
            fkmi.fiuz(target);
            return target;
        }
        return ScriptValue2.dpwy;
    }
}
