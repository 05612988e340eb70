/*
 * Attribute pairing a Type with an object value. Both can be set after construction, and nothing
 * checks that the value is of that type.
 */
using System;

/// <summary>
/// Attribute carrying a value together with its type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class TypedValueAttribute : System.Attribute
{
    private Type tempType;
    private Object tempValue;

    public TypedValueAttribute(Type valueType, Object value)
    {
        ValueType = valueType;
        Value = value;
    }

    public Type ValueType
    {
        get { return tempType; }
        set { tempType = value; }
    }

    public Object Value
    {
        get { return tempValue; }
        set { tempValue = value; }
    }
}
