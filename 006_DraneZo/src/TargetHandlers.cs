/*
 * Holds a target value together with its enter and exit callbacks, all fixed at construction
 * because the setters are private. GetParts returns all three in one call through out parameters.
 */
using System;

internal sealed class TargetHandlers
{
    private ScriptValue2 target;
    private Action<ScriptValue2> onEnter;
    private Action<ScriptValue2> onExit;

    /// <summary>
    /// Values, including nulls, are stored as given without checks, so callers of GetOnEnter or
    /// GetOnExit must handle null themselves.
    /// </summary>
    public TargetHandlers(ScriptValue2 target, Action<ScriptValue2> onEnter, Action<ScriptValue2> onExit)
    {
        SetTarget(target);
        SetOnEnter(onEnter);
        SetOnExit(onExit);
    }

    internal ScriptValue2 GetTarget()
    {
        return target;
    }

    private void SetTarget(ScriptValue2 value)
    {
        target = value;
    }

    internal Action<ScriptValue2> GetOnEnter()
    {
        return onEnter;
    }

    private void SetOnEnter(Action<ScriptValue2> value)
    {
        onEnter = value;
    }

    internal Action<ScriptValue2> GetOnExit()
    {
        return onExit;
    }

    private void SetOnExit(Action<ScriptValue2> value)
    {
        onExit = value;
    }

    public void GetParts(out ScriptValue2 target, out Action<ScriptValue2> onEnter, out Action<ScriptValue2> onExit)
    {
        target = GetTarget();
        onEnter = GetOnEnter();
        onExit = GetOnExit();
    }
}
