/*
 * Holds a single boxed value type, or null, as a value node of kind 0x19.
 */
using System;

internal sealed class ObjectValueNode : ValueBase
{
    private object value;

    public ObjectValueNode(object aValue) : base(0x19)
    {
        // Reference types are rejected with ArgumentException, both here and in SetValue, so the
        // node holds only a boxed value type or null.
        if ((aValue != null) && !(aValue is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = aValue;
    }

    public object GetValue()
    {
        return this.value;
    }

    public void SetValue(object newValue)
    {
        if ((newValue != null) && !(newValue is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = newValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object ReadValue()
    {
        return this.GetValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void WriteValue(object newValue)
    {
        this.SetValue(newValue);
    }

    /// <summary>
    /// Excludes two generic type names in one namespace, both taken from the string table, from the
    /// field-by-field copy in Merge. Every other type returns true.
    /// </summary>
    private static bool IsCopyableType(Type type)
    {
        if (type.IsGenericType && (type.Namespace == StringTable2.fmp(1901581918)))
        {
            string name = type.Name;
            if ((name == StringTable2.fmp(1901581901)) || (name == StringTable2.fmp(1901581944)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A kind-7 source supplies its value through ReadValue. A source of this same kind can have
    /// its fields copied into the current box. Any other kind replaces the value with
    /// aFrom.ReadValue().
    /// </summary>
    public override ValueBase Merge(ValueBase aFrom)
    {
        this.byl(aFrom.mzk());
        switch (aFrom.byl())
        {
            case 7:
                this.SetValue(((ValueNode) aFrom).ReadValue());
                return this;

            case 0x19:
            {
                object otherValue = ((ObjectValueNode) aFrom).GetValue();
                object currentValue = this.GetValue();
                if ((currentValue != null) && (otherValue != null))
                {
                    Type type = currentValue.GetType();
                    // When both values are of the same non-primitive, non-enum type, every public
                    // and non-public instance field is copied into the existing boxed object, so
                    // the node keeps the same box. In every other case the reference is replaced.
                    if (!type.IsPrimitive && !type.IsEnum && (type == otherValue.GetType()) && ObjectValueNode.IsCopyableType(type))
                    {
                        foreach (System.Reflection.FieldInfo info in type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                        {
                            info.SetValue(currentValue, info.GetValue(otherValue));
                        }
                        return this;
                    }
                }
                this.SetValue(otherValue);
                return this;
            }
        }
        this.SetValue(aFrom.ReadValue());
        return this;
    }

    public override ValueBase Clone()
    {
        // The new node holds the same boxed reference and carries over this node's mzk value.
        ObjectValueNode copy = new ObjectValueNode(this.value);
        copy.byl(this.mzk());
        return copy;
    }
}
