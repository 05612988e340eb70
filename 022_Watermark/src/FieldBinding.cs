/*
 * Binds a FieldInfo to a target object and an optional parent ie. The three-argument constructor
 * runs the two-argument one before passing parent to bqy.
 */
using System.Reflection;

internal sealed partial class FieldBinding : ie
{
    private object target;
    private FieldInfo field;
    private ie parent;

    public FieldBinding(FieldInfo field, object target) : this()
    {
        bqy(field);
        bqy(target);
    }

    public FieldBinding(FieldInfo field, object target, ie parent) : this(field, target)
    {
        bqy(parent);
    }
}
