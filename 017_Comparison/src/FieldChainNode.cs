/*
 * Node that links a reflected field to its target object and, optionally, to a parent node. Every
 * public path runs base(18) first, then stores the field and target, and the three-argument form
 * stores the parent last.
 */
using System.Reflection;
using GalnoRas.Comparison.Common.Exceptions;
internal sealed partial class FieldChainNode : ValueBase
{
    private object target;
    private FieldInfo field;
    private ValueBase parent;
    public FieldChainNode(FieldInfo field, object target) : this()
    {
        this.Assign(field);
        this.Assign(target);
    }
    public FieldChainNode(FieldInfo field, object target, ValueBase parent) : this(field, target)
    {
        this.Assign(parent);
    }
    private FieldChainNode() : base(18)
    {
    }
}
