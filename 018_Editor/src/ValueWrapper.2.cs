/*
 * Turns an arbitrary value and an optional declared type into a typed wrapper object. Wrap picks
 * the wrapper class from a numeric code that TypeUtilities computes for the type, then stores the
 * value through SetValue2, while subclasses supply storage, merging and cloning through the
 * abstract members. The base class keeps only the code given to its constructor and an optionally
 * recorded type.
 */
using System;

/// <summary>
/// The base class of the typed value wrappers.
/// </summary>
internal abstract class ValueWrapper
{
    private readonly int typeCode;
    private Type valueType;

    public abstract object GetValue5();

    public abstract void SetValue2(object value);

    public abstract ValueWrapper Merge(ValueWrapper other);

    public abstract ValueWrapper Clone();

    protected ValueWrapper(int typeCode)
    {
        this.typeCode = typeCode;
    }

    /// <summary>
    /// Wraps the value into the wrapper that matches the specified type.
    /// </summary>
    public static ValueWrapper Wrap(object value, Type type)
    {
        // An existing wrapper is returned as is, so wrapping twice yields the same instance and
        // the type argument is ignored.
        ValueWrapper wrapper = value as ValueWrapper;
        if (wrapper != null)
        {
            return wrapper;
        }

        // With no type, the value's runtime type is used, and when both are null the result is an
        // empty ObjectValue.
        if (type == null)
        {
            if (value != null)
            {
                type = value.GetType();
            }
            else
            {
                return new ObjectValue();
            }
        }

        // By-ref or pointer types are unwrapped first, so the code is computed for the underlying
        // type.
        type = TypeUtilities.UnwrapByRefOrPointer(type);
        int code = TypeUtilities.GetTypeCode(type);
        switch (code)
        {
            case 2:
                wrapper = new StringValueOption();
                break;
            case 20:
                wrapper = new DoubleValue();
                break;
            case 19:
                wrapper = new FloatValue();
                break;
            case 0:
                wrapper = new BooleanValue();
                break;
            case 12:
                wrapper = new CharValue();
                break;
            case 9:
                wrapper = new ULongValue();
                break;
            case 23:
                wrapper = new UnsignedValue();
                break;
            case 17:
                wrapper = new UShortValue();
                break;
            case 26:
                wrapper = new LongValue();
                break;
            case 1:
                wrapper = new IntValue();
                break;
            case 25:
                wrapper = new ShortValue();
                break;
            case 10:
                wrapper = new ByteValue();
                break;
            case 3:
                wrapper = new SByteValue();
                break;
            case 15:
                wrapper = new PointerValue();
                break;
            case 7:
                wrapper = new NativeUnsignedValue();
                break;
            case 8:
                wrapper = new ObjectValue();
                // The runtime type is recorded only when it differs from TypeUtilities.ObjectType.
                if (value != null && value.GetType() != TypeUtilities.ObjectType)
                {
                    wrapper.SetValueType(value.GetType());
                }

                break;
            case 16:
                wrapper = new ArrayItem();
                break;
            case 13:
                Enum enumValue;
                // This branch returns early without calling SetValue2; a null value becomes the
                // default instance of the type, which for an enum is its zero value.
                if (value == null)
                {
                    enumValue = (Enum)Activator.CreateInstance(type);
                }
                else
                {
                    enumValue = (Enum)Enum.ToObject(type, value);
                }

                wrapper = new EnumPropertyValue(enumValue);
                return wrapper;
            case 22:
                ObjectValue objectValue = new ObjectValue();
                objectValue.SetValueType(type);
                wrapper = objectValue;
                break;
            case 24:
                if (value == null)
                {
                    value = Activator.CreateInstance(type);
                }
                else if (value.GetType() != type)
                {
                    // If Convert.ChangeType throws, the exception is dropped and the unconverted
                    // value is wrapped.
                    try
                    {
                        value = Convert.ChangeType(value, type);
                    }
                    catch
                    {
                    }
                }

                wrapper = new ValueHolder2(value);
                return wrapper;
            default:
                wrapper = new ObjectValue();
                break;
        }

        // SetValue2 is skipped for null, so each wrapper keeps the value its constructor gave it.
        if (value != null)
        {
            wrapper.SetValue2(value);
        }

        return wrapper;
    }

    public int GetTypeCode()
    {
        return typeCode;
    }

    /// <summary>
    /// This is null until SetValueType is called, and Wrap sets it only in cases 8 and 22.
    /// </summary>
    public Type GetValueType()
    {
        return valueType;
    }

    public void SetValueType(Type type)
    {
        valueType = type;
    }
}
