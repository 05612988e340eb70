/*
 * Gives NodeTypeKind script objects one method that looks up a string by name through bcdt and
 * returns it wrapped by cxub.
 */
using System;

internal sealed class ReferenceLookupMapper : ElementBinding<NodeTypeKind>
{
    // Constructors
    public ReferenceLookupMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-880896675);
    }

    protected override void RegisterMethods(AttributeRegistry<NodeTypeKind>.Builder builder)
    {
        builder.cxug(StringTable.zlf(-880874954), new Func<NodeTypeKind, ScriptValue2[], ScriptValue2>(this.GetPropertyValue));
    }


    private ScriptValue2 GetPropertyValue(NodeTypeKind node, ScriptValue2[] args)
    {
        // args[0] is cast straight to string. A missing argument throws IndexOutOfRangeException,
        // and a non-string value throws InvalidCastException.
        string name = (string)args[0].zoz();
        string value = node.bcdt(name);
        return this.cxub(value);
    }
}
