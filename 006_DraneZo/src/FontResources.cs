/// <summary>
/// Plain mutable holder: one PartKey, one zhy value and three ScriptValue2 slots, each with a
/// matching get and set pair. Nothing validates or links the fields, and each one keeps its default
/// until set, so callers must set every field they later read.
/// </summary>
internal sealed class FontResources
{
    private PartKey primary;
    private zhy secondary;

    private ScriptValue2 first;
    private ScriptValue2 second;
    private ScriptValue2 third;

    internal PartKey GetPrimary()
    {
        return this.primary;
    }
    internal void SetPrimary(PartKey value)
    {
        this.primary = value;
    }
    internal zhy GetSecondary()
    {
        return this.secondary;
    }
    internal void SetSecondary(zhy value)
    {
        this.secondary = value;
    }
    internal ScriptValue2 GetFirst()
    {
        return this.first;
    }
    internal void SetFirst(ScriptValue2 value)
    {
        this.first = value;
    }
    internal ScriptValue2 GetSecond()
    {
        return this.second;
    }
    internal void SetSecond(ScriptValue2 value)
    {
        this.second = value;
    }

    internal ScriptValue2 GetThird()
    {
        return this.third;
    }
    internal void SetThird(ScriptValue2 value)
    {
        this.third = value;
    }
}
