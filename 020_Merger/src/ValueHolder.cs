/*
 * Holds a boxed value-type value or null and identifies itself to the ValueBase family as kind 8;
 * construction and SetValue reject any reference-type object with ArgumentException. Assign copies
 * another ValueBase into this one, choosing how by the other's Kind, and Clone makes a new holder
 * over the same target reference with the same value type.
 */
using System;
using System.Reflection;
#pragma warning disable 1591

internal sealed class ValueHolder : ValueBase
{
    private object target;

    public ValueHolder(object value)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        target = value;
    }
    //
    // Returns:
    //     Returns The target object.
    public object GetValue()
    {
        return target;
    }
    //
    // Parameters:
    //   value:
    //     The target object.
    public void SetValue(object value)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        target = value;
    }

    public override object Value
    {
        get
        {
            return GetValue();
        }
        set
        {
            SetValue(value);
        }
    }
    //
    // Returns:
    //     The param type.
    public override int Kind
    {
        get
        {
            return 8;
        }
    }
    //
    // Parameters:
    //   other:
    //     The other parameter.
    //
    // Returns:
    //     Returns this instance.
    public override ValueBase Assign(ValueBase other)
    {
        SetValueType(other.GetValueType());
        switch (other.Kind)
        {
            case 8:
                {
                    // With a non-null struct held and an assignable non-null source, every
                    // instance field is copied by reflection into the held box, so holding
                    // Point(1,2) and assigning Point(3,4) updates that box to (3,4); otherwise the
                    // value is replaced outright, so an int 5 becomes 7, or a struct of an
                    // unrelated type takes the place of the held one.
                    if (GetValue() != null)
                    {
                        ValueHolder controlParameter = (ValueHolder)other;
                        object param = controlParameter.GetValue();
                        Type targetObjectType = GetValue().GetType();
                        if (param != null && !targetObjectType.IsPrimitive && !targetObjectType.IsEnum && targetObjectType.IsAssignableFrom(param.GetType()))
                        {
                            FieldInfo[] fields = targetObjectType.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.SetField);
                            foreach (FieldInfo field in fields)
                            {
                                field.SetValue(GetValue(), field.GetValue(param));
                            }
                        }
                        else
                        {
                            SetValue(param);
                        }
                    }
                    else
                    {
                        SetValue(((ValueHolder)other).GetValue());
                    }
                    break;
                }
            // Kind 14 reads Content from an ObjectValue; every other kind goes through the Value
            // property.
            case 14:
                SetValue(((ObjectValue)other).Content);
                break;
            default:
                SetValue(other.Value);
                break;
        }
        return this;
    }
    //
    // Returns:
    //     A copy of this object.
    public override ValueBase Clone()
    {
        ValueHolder controlParameter = new ValueHolder(target);
        controlParameter.SetValueType(GetValueType());

        return controlParameter;
    }
}
#pragma warning restore 1591
