/// <summary>
/// Wraps a CachedBoolean as a script object of Boolean type. Through IPairHolder, it reports the
/// Boolean kind as its first value and the wrapped target as its second.
/// </summary>
internal class TypedValue2 : ArrayObject, IPairHolder
{
    private CachedBoolean _target;

    public TypedValue2(Context6 context, CachedBoolean target)
        : base(context, ScriptValueType.Boolean, ValueKind4.Object)
    {
        SetTarget(target);
    }

    JsValueType IPairHolder.GetFirst()
    {
        return JsValueType.Boolean;
    }

    ScriptValue2 IPairHolder.GetSecond()
    {
        return GetTarget();
    }

    internal CachedBoolean GetTarget()
    {
        return _target;
    }

    private void SetTarget(CachedBoolean target)
    {
        _target = target;
    }
}
