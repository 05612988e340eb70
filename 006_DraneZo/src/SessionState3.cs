/// <summary>
/// Holds a ScriptValue2 and a ScriptEvaluator, each set separately through plain accessors. Both
/// start null, and neither is checked.
/// </summary>
internal sealed class SessionState3
{
    private ScriptValue2 primary;

    private ScriptEvaluator secondary;

    internal ScriptValue2 GetPrimary()
    {
        var ret = this.primary;

        return ret;
    }

    internal void SetPrimary(ScriptValue2 mfn)
    {
        this.primary = mfn;
    }

    internal ScriptEvaluator GetSecondary()
    {
        var ret = this.secondary;

        return ret;
    }

    internal void SetSecondary(ScriptEvaluator ygs)
    {
        this.secondary = ygs;
    }
}
