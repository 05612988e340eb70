/*
 * A reference node that carries a reflected field, a constant value and an optional parent node,
 * tagged as node type 18 through the base constructor. CopyFrom takes the field and constant from
 * another type-18 node. Clone builds a new node through the private constructor and copies all
 * three values plus the state.
 */
using System;
using System.Reflection;

/// <summary>
/// Field reference node.
/// </summary>
internal sealed class FieldReferenceNode : ReferenceNodeBase
{
    private object constantValue;
    private FieldInfo fieldInfo;
    private ReferenceNodeBase parentNode;

    public FieldReferenceNode(FieldInfo fieldInfo, object constantValue) : this()
    {
        this.SetFieldInfo(fieldInfo);
        this.SetConstantValue(constantValue);
    }

    public FieldReferenceNode(FieldInfo fieldInfo, object constantValue, ReferenceNodeBase parentNode) : this(fieldInfo, constantValue)
    {
        this.SetParentNode(parentNode);
    }

    /// <summary>
    /// Clone is the only direct caller. The public constructors chain here, so every instance is
    /// created with type 18.
    /// </summary>
    private FieldReferenceNode() : base(18)
    {
    }

    public object GetConstantValue()
    {
        return this.constantValue;
    }

    private void SetConstantValue(object value)
    {
        this.constantValue = value;
    }

    public FieldInfo GetFieldInfo()
    {
        return this.fieldInfo;
    }

    private void SetFieldInfo(FieldInfo value)
    {
        this.fieldInfo = value;
    }

    public ReferenceNodeBase GetParentNode()
    {
        return this.parentNode;
    }

    private void SetParentNode(ReferenceNodeBase value)
    {
        this.parentNode = value;
    }

    /// <summary>
    /// Copies only state, constant and field; the parent node is left as it was. A node of any
    /// other type throws ArgumentOutOfRangeException, but only after its state has already been
    /// copied.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 other)
    {
        this.SetState(other.GetState());
        if (other.GetNodeType() == 18)
        {
            var node = (FieldReferenceNode)other;
            this.SetConstantValue(node.GetConstantValue());
            this.SetFieldInfo(node.GetFieldInfo());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    public override ValueBase2 Clone()
    {
        var clone = new FieldReferenceNode();
        clone.SetConstantValue(this.GetConstantValue());
        clone.SetFieldInfo(this.GetFieldInfo());
        clone.SetParentNode(this.GetParentNode());
        clone.SetState(this.GetState());
        return clone;
    }
}
