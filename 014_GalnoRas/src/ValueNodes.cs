/*
 * Holds value nodes that are tagged by a kind number. ArrayElementReference, kind 24, reads and
 * writes one array slot. ObjectValueNode, kind 25, holds null or a boxed value type. Each node
 * copies state through CopyFrom, which branches on the source kind, and through Clone, and both
 * carry the flags across.
 */
using System;
using System.Reflection;

internal sealed class ArrayElementReference : ValueBase
{
    private Array array;
    private long index;

    public ArrayElementReference() : base(24) { }

    public Array GetArray()
    {
        return array;
    }

    public void SetArray(Array value)
    {
        array = value;
    }

    public long GetIndex()
    {
        return index;
    }

    public void SetIndex(long value)
    {
        index = value;
    }

    public override object Value
    {
        get { return array.GetValue(index); }
        set { array.SetValue(value, index); }
    }

    /// <summary>
    /// Flags are copied before the kind check. A source of any kind other than 24 therefore still
    /// leaves its flags on this node before ArgumentOutOfRangeException is thrown.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        SetFlags(source.GetFlags());
        if (source.GetKind() == 24)
        {
            ArrayElementReference other = (ArrayElementReference)source;
            SetArray(other.GetArray());
            SetIndex(other.GetIndex());
            SetContext(other.GetContext());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override ValueBase2 Clone()
    {
        ArrayElementReference copy = new ArrayElementReference();
        copy.SetArray(array);
        copy.SetIndex(index);
        copy.SetContext(GetContext());
        copy.SetFlags(GetFlags());
        return copy;
    }

    /// <summary>
    /// other must be an ArrayElementReference, or the cast throws InvalidCastException. Arrays are
    /// compared by reference, so two nodes are equal only when they point at the same index of the
    /// very same array.
    /// </summary>
    public override bool IsEqualTo(ValueBase other)
    {
        ArrayElementReference reference = (ArrayElementReference)other;
        return GetIndex() == reference.GetIndex() && GetArray() == reference.GetArray();
    }
}

internal abstract class ReferenceNodeBase : ValueBase2
{
    public ReferenceNodeBase(int kind) : base(kind) { }
}

internal sealed class ObjectValueNode : ValueBase2
{
    private object boxedValue;

    public ObjectValueNode(object value) : base(25)
    {
        // Only null or a value type is accepted: a boxed int passes, and a string throws
        // ArgumentException.
        if (value != null && !(value is ValueType))
            throw new ArgumentException();
        boxedValue = value;
    }

    public object Value2()
    {
        return boxedValue;
    }

    public void Value2(object value)
    {
        if (value != null && !(value is ValueType))
            throw new ArgumentException();
        boxedValue = value;
    }

    public override object Value
    {
        get { return Value2(); }
        set { Value2(value); }
    }

    private static bool IsCopyableType(Type type)
    {
        if (type.IsGenericType && type.Namespace == ResourceStrings.GetString(1061112794))
        {
            string name = type.Name;
            if (name == ResourceStrings.GetString(1061112777) || name == ResourceStrings.GetString(1061112828))
                return false;
        }
        return true;
    }

    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        SetFlags(source.GetFlags());
        int kind = source.GetKind();
        if (kind == 7)
        {
            Value2(((AngleOption)source).GetValue());
        }
        else if (kind == 25)
        {
            object sourceValue = ((ObjectValueNode)source).Value2();
            object targetValue = Value2();
            // If both sides hold the same type, and that type is not primitive, not an enum and
            // allowed by IsCopyableType, every instance field is copied into the existing box.
            // Otherwise the box is replaced. For example, a struct holding 1, 2 copied onto one
            // holding 0, 0 is updated in place, while an int is simply swapped.
            if (targetValue != null && sourceValue != null)
            {
                Type type = targetValue.GetType();
                if (!type.IsPrimitive && !type.IsEnum && type == sourceValue.GetType() && IsCopyableType(type))
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        field.SetValue(targetValue, field.GetValue(sourceValue));
                    return this;
                }
            }
            Value2(sourceValue);
        }
        else
        {
            Value2(source.Value);
        }
        return this;
    }

    public override ValueBase2 Clone()
    {
        // The clone holds the same boxed object, so an in-place field copy made through either
        // node is seen by both.
        ObjectValueNode copy = new ObjectValueNode(boxedValue);
        copy.SetFlags(GetFlags());
        return copy;
    }
}
