/*
 * Holds a reflected field, a target object and an optional link to another ValueBase, as a
 * ValueBase with type code 21. Merge and Clone are the only ways these values change or move after
 * construction, because every setter is private.
 */
using System;
using System.Reflection;

internal sealed class FieldReferenceNode : ValueBase
{
    private object tag;
    private FieldInfo fieldInfo;
    private ValueBase next;

    public FieldReferenceNode(FieldInfo fieldInfo, object tag) : this()
    {
        SetFieldInfo(fieldInfo);
        SetTarget(tag);
    }

    public FieldReferenceNode(FieldInfo fieldInfo, object tag, ValueBase debugIndenter) : this(fieldInfo, tag)
    {
        SetNext(debugIndenter);
    }

    /// <summary>
    /// Passes type code 21 to the base; Merge checks for this same code to recognize another
    /// FieldReferenceNode.
    /// </summary>
    private FieldReferenceNode() : base(21)
    {
    }

    public object GetTarget()
    {
        return tag;
    }

    private void SetTarget(object value)
    {
        tag = value;
    }

    public FieldInfo GetFieldInfo()
    {
        return fieldInfo;
    }

    private void SetFieldInfo(FieldInfo value)
    {
        fieldInfo = value;
    }

    public ValueBase GetNext()
    {
        return next;
    }

    private void SetNext(ValueBase value)
    {
        next = value;
    }

    /// <summary>
    /// Takes the value type first, then the target and field, but not next; any other type code
    /// throws ArgumentOutOfRangeException after the value type has already been taken.
    /// </summary>
    public override ValueWrapper Merge(ValueWrapper i9t)
    {
        SetValueType(i9t.GetValueType());

        if (i9t.GetTypeCode() == 21)
        {
            var ydFieldSignatureItem = (FieldReferenceNode) i9t;
            SetTarget(ydFieldSignatureItem.GetTarget());
            SetFieldInfo(ydFieldSignatureItem.GetFieldInfo());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Copies the references, so the clone shares the same target object and next node with the
    /// original.
    /// </summary>
    public override ValueWrapper Clone()
    {
        var copy = new FieldReferenceNode();
        copy.SetTarget(GetTarget());
        copy.SetFieldInfo(GetFieldInfo());
        copy.SetNext(GetNext());
        copy.SetValueType(GetValueType());
        return copy;
    }
}
