/*
 * Holds a reflected field together with the object it is read from and a flag saying whether it is
 * static; all three are fixed at construction.
 */
using System.Reflection;

internal sealed class FieldReference3
{
    private readonly FieldInfo field;

    private readonly object target;

    private readonly bool isStatic;

    public FieldReference3(FieldInfo field, object target, bool isStatic)
    {
        this.field = field;
        this.target = target;
        this.isStatic = isStatic;
    }

    public FieldInfo GetField()
    {
        return field;
    }

    public object GetTarget()
    {
        return target;
    }

    public bool IsStatic()
    {
        return isStatic;
    }
}
