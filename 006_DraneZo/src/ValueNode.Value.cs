/*
 * A node holding a single writable expression value, reported as a variable and never as dynamic;
 * new nodes start visible, writable and enabled.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed partial class ValueNode : NodeBase
{
    private Expression value;

    public ValueNode(FunctionName name, string description)
      : base(name, description)
    {
        this.SetVisible(true);
        this.SetWritable(true);
        this.SetEnabled(true);
    }

    [SpecialName]
    public override bool IsDynamic()
    {
        return false;
    }

    /// <summary>
    /// The value reference is passed to the new node, and the three flags are copied afterwards so
    /// the copy matches this node's current visible, enabled and writable state.
    /// </summary>
    public override NodeBase Clone()
    {
        FunctionName name = this.GetName();
        string description = this.GetDescription();
        ValueNode node = this;
        ValueNode copy = new ValueNode(name, description, node.value);
        copy.SetVisible(this.IsVisible());
        copy.SetEnabled(this.IsEnabled());
        copy.SetWritable(this.IsWritable());
        return copy;
    }

    /// <summary>
    /// The name argument is ignored, and an unset value reads as Expressions.Null rather than null.
    /// </summary>
    public override Expression GetValue(FunctionName name)
    {
        return this.value ?? Expressions.Null;
    }

    public override void SetValue(FunctionName name, Expression value)
    {
        if (!this.IsWritable())
            throw new ReadOnlyValueException(StringTable.GetString(391877225));
        this.value = value;
    }

    [SpecialName]
    internal override ValueKind Kind()
    {
        return ValueKind.Variable;
    }
}
