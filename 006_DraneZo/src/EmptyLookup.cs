/// <summary>
/// Implements IMatcher as a matcher that never matches: each Try method returns false, the out
/// results are set to ScriptValue2.dpwy, TryUpdateReference leaves its ref value untouched, Accepts
/// rejects every value, and one shared Instance serves all callers.
/// </summary>
internal sealed class EmptyLookup : IMatcher
{
    /// <summary>
    /// Shared instance.
    /// </summary>
    public static readonly EmptyLookup Instance = new EmptyLookup();

    public bool TryMatchReference(Context6 context, Reference reference, out ScriptValue2 value)
    {
        value = ScriptValue2.dpwy;
        return false;
    }

    public bool TryUpdateReference(Context6 context, Reference reference, ref ScriptValue2 value)
    {
        return false;
    }

    public bool TryMatchObject(Context6 context, object target, out ScriptValue2 value)
    {
        value = ScriptValue2.dpwy;
        return false;
    }

    public bool Accepts(ScriptValue2 value) => false;
}
