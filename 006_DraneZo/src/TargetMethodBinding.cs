/*
 * Binds a target object, method name and slot, forwarding each Invoke and its arguments to
 * StringOps.ahgk.
 */
using System;

internal sealed class TargetMethodBinding : ArgumentPaddingInvoker
{
    public Object Target;

    public String MethodName;
    public int Slot;

    public TargetMethodBinding(Object target, String methodName, int slot) : base(-1, -1)
    {
        Target = target;
        MethodName = methodName;
        Slot = slot;
    }

    public override object Invoke(object[] args)
    {
        return StringOps.ahgk(Target, MethodName, Slot, args);
    }

    /// <summary>
    /// Slot does not affect equality; Target is compared via StringOps.ahgm and MethodName by
    /// string equality.
    /// </summary>
    public override bool Equals(object obj)
    {
        var q = obj as TargetMethodBinding;
        if (q == null)
            return false;

        return StringOps.ahgm(q.Target, Target) && q.MethodName == MethodName;
    }

    public override int GetHashCode()
    {
        // Throws when Target or MethodName is null.
        return Target.GetHashCode() ^ MethodName.GetHashCode();
    }
}
