using System;
using System.Reflection;

#pragma warning disable
internal sealed class FieldValueNode : CopyableBase
{
    private object value;

    private FieldInfo fieldInfo;

    private CopyableBase next;

    public FieldValueNode(FieldInfo fieldInfo, object value)
    {
        SetFieldInfo(fieldInfo);
        SetValue(value);
    }

    public FieldValueNode(FieldInfo fieldInfo, object value, CopyableBase next) : this(fieldInfo, value)
    {
        SetNext(next);
    }

    private FieldValueNode()
    {
    }

    public object GetValue()
    {
        return value;
    }

    private void SetValue(object newValue)
    {
        value = newValue;
    }

    public FieldInfo GetFieldInfo()
    {
        return fieldInfo;
    }

    private void SetFieldInfo(FieldInfo newFieldInfo)
    {
        fieldInfo = newFieldInfo;
    }

    public CopyableBase GetNext()
    {
        return next;
    }

    private void SetNext(CopyableBase newNext)
    {
        next = newNext;
    }

    public override int ValueKind
    {
        get
        {
            return 15;
        }
    }

    public override ValueBase CopyFrom(ValueBase other)
    {
        SetValueType(other.GetValueType());
        var kind = other.ValueKind;
        if (kind == 15)
        {
            var node = (FieldValueNode) other;
            SetValue(node.GetValue());
            SetFieldInfo(node.GetFieldInfo());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    public override ValueBase Clone()
    {
        var copy = new FieldValueNode();
        copy.SetValue(GetValue());
        copy.SetFieldInfo(GetFieldInfo());
        copy.SetNext(GetNext());
        copy.SetValueType(GetValueType());
        return copy;
    }
}
