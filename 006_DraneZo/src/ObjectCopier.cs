/// <summary>
/// Clones a ScriptValue2 by casting the value's ToString text back to ScriptValue2.
/// </summary>
internal sealed class ObjectCopier
{
    private readonly Query2.maw context;

    internal ObjectCopier(Query2.maw context)
    {
        this.context = context;
    }

    public ScriptValue2 CloneValue(ScriptValue2 value)
    {
        return (ScriptValue2) value.ToString();
    }
}
