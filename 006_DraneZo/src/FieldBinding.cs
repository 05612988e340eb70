/*
 * Holds a reflected field, the object it belongs to and a tracked flag, all set once by the
 * constructor and then only read through getters.
 */
using System.Reflection;

internal sealed class FieldBinding
{
    private readonly FieldInfo field;
    private readonly object target;
    private readonly bool tracked;
    public FieldBinding(FieldInfo field, object target, bool tracked)
    {
        this.field = field;
        this.target = target;
        this.tracked = tracked;
    }

    public FieldInfo GetField()
    {
        return this.field;
    }

    public object GetTarget()
    {
        return this.target;
    }

    public bool IsTracked()
    {
        return this.tracked;
    }
}
