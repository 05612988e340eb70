/*
 * Stores a reflected field, a value for it and a link to a following FieldReference, so nodes can
 * form a chain. The getters are public, but the setters are private, so only the constructors,
 * AssignFrom and Clone change a node. Both AssignFrom and Clone recognise instances by the node
 * type code handed to the base class.
 */
using System;
using System.Reflection;

/// <summary>
/// Holds a field, its value and the reference that follows it.
/// </summary>
internal sealed class FieldReferenceNode : FieldReference
{
    /// <summary>
    /// Type code passed to the base constructor; AssignFrom compares against it and accepts only
    /// sources of this same node kind.
    /// </summary>
    private const int NodeType = 18;

    private object value;
    private FieldInfo field;
    private FieldReference next;

    public FieldReferenceNode(FieldInfo field, object value)
        : this()
    {
        SetField(field);
        SetValue(value);
    }

    public FieldReferenceNode(FieldInfo field, object value, FieldReference next)
        : this(field, value)
    {
        SetNext(next);
    }

    /// <summary>
    /// Every public constructor chains to this one, and Clone calls it too, so the type code is
    /// always fixed here first.
    /// </summary>
    private FieldReferenceNode()
        : base(NodeType)
    {
    }

    public object GetValue()
    {
        return value;
    }

    private void SetValue(object value)
    {
        this.value = value;
    }

    public FieldInfo GetField()
    {
        return field;
    }

    private void SetField(FieldInfo field)
    {
        this.field = field;
    }

    public FieldReference GetNext()
    {
        return next;
    }

    private void SetNext(FieldReference next)
    {
        this.next = next;
    }

    /// <summary>
    /// Copies the tag, value and field from a node with the same type code and returns this; a
    /// source of any other kind raises ArgumentOutOfRangeException.
    /// </summary>
    public override ValueBase AssignFrom(ValueBase other)
    {
        SetTag(other.GetTag());
        if (other.GetNodeType() == NodeType)
        {
            FieldReferenceNode node = (FieldReferenceNode)other;
            SetValue(node.GetValue());
            SetField(node.GetField());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// All four parts are copied by reference, so the clone shares its value, field and next
    /// objects with the original.
    /// </summary>
    public override ValueBase Clone()
    {
        FieldReferenceNode node = new FieldReferenceNode();

        node.SetValue(GetValue());
        node.SetField(GetField());
        node.SetNext(GetNext());
        node.SetTag(GetTag());

        return node;
    }
}
