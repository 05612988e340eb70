/*
 * Holds one value-type object, or null, as a PropertyValue with type id 25; the constructor and
 * SetValue throw ArgumentException for reference types. CopyFrom first takes the source's data
 * type, then branches on the source type id. Id 7 takes an ObjectCarrier payload. Id 25 copies
 * field by field into the existing target when both values are non-null and of the same
 * non-primitive, non-enum type, and otherwise replaces the value. Any other id uses GetValue5.
 * Clone builds a new holder with the same value and data type.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// Value holder for value-type objects.
/// </summary>
internal sealed class ObjectValue : PropertyValue
{
    private Object value;

    public ObjectValue(Object value) : base(25)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = value;
    }

    public Object GetValue()
    {
        return value;
    }

    public void SetValue(Object value)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = value;
    }

    public override Object GetValue5()
    {
        return this.GetValue();
    }

    public override void SetValue3(Object value)
    {
        this.SetValue(value);
    }

    private static bool isPrimitiveClass(Type clazz)
    {
        // Returns false only for generic types in one namespace whose name matches either of two
        // table strings; every other type counts as copyable.
        if (clazz.IsGenericType && clazz.Namespace == StringTable.GetString2(-231418159))
        {
            String name = clazz.Name;
            if (name == StringTable.GetString2(-231418202) || name == StringTable.GetString2(-231418181))
                return false;
        }
        return true;
    }

    public override PropertyValue CopyFrom(PropertyValue type)
    {
        this.SetDataType(type.GetDataType());

        Object sourceObj, targetObj;
        Type clazz;

        switch (type.GetTypeId())
        {
            case 7:
                this.SetValue(((ObjectCarrier)type).GetPayload());
                break;
            case 25:
                sourceObj = ((ObjectValue)type).GetValue();
                targetObj = this.GetValue();
                if (targetObj != null && sourceObj != null)
                {
                    clazz = targetObj.GetType();
                    if (!clazz.IsPrimitive && !clazz.IsEnum && clazz == sourceObj.GetType() && isPrimitiveClass(clazz))
                    {
                        // Reflection writes into targetObj, the boxed value this holder already
                        // stores, so the stored object itself changes and SetValue is not called.
                        foreach (FieldInfo field in clazz.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            field.SetValue(targetObj, field.GetValue(sourceObj));
                        }
                        break;
                    }
                }
                this.SetValue(sourceObj);
                break;
            default:
                this.SetValue(type.GetValue5());
                break;
        }
        return this;
    }

    /// <summary>
    /// Clone the given object.
    /// </summary>
    public override PropertyValue Clone()
    {
        // The new holder gets its own copy of the stored value; its data type is carried over too.
        ObjectValue objectType = new ObjectValue(RuntimeHelpers.GetObjectValue(this.value));
        objectType.SetDataType(GetDataType());
        return objectType;
    }
}
