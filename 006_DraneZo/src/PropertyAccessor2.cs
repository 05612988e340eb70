/*
 * Serves as the base for accessors that read and write a named member of a target object for
 * script code. GetValue prefers a subclass override and otherwise reads through ReadValue.
 * SetValue converts the incoming script value toward valueType before calling WriteValue.
 * Exceptions from either hook are rethrown through ThrowHelper2.ThrowNotSupported with their
 * message.
 */
using System;
using System.Globalization;

internal abstract class PropertyAccessor2
{
    private readonly Type valueType;

    public abstract bool IsWritable();

    protected abstract object ReadValue(object target, string name);

    protected abstract void WriteValue(object target, string name, object value);

    public Type GetValueType()
    {
        return this.valueType;
    }

    public virtual bool IsEnabled()
    {
        return true;
    }

    public object GetValue(Context6 context, object target, string name)
    {
        ScriptValue2 overrideValue = TryGetOverride();
        if (overrideValue != null)
        {
            return overrideValue;
        }

        // GetCachedValue returns null, so ReadValue runs on every call that has no override.
        object obj = GetCachedValue(target, name);
        if (obj is null)
        {
            try
            {
                obj = ReadValue(target, name);
            }
            catch (Exception exception)
            {
                ThrowHelper2.ThrowNotSupported(exception.Message);
            }
        }

        return obj;
    }

    protected virtual ScriptValue2 TryGetOverride()
    {
        return null;
    }

    private object GetCachedValue(object target, string name)
    {
        return null;
    }

    public void SetValue(Context6 context, object target, string name, ScriptValue2 value)
    {
        object obj;

        // Accessors typed as ScriptValue2 receive the raw value. Otherwise TryReadValue tries the
        // type resolver first; only if that fails is the underlying object taken and converted
        // when its runtime type differs.
        if (valueType == typeof(ScriptValue2))
        {
            obj = value;
        }
        else if (!TypeExtensions.TryReadValue(this.valueType, context.GetEngine().GetOptions().GetTypeResolver(), value, out obj))
        {
            obj = value.GetValueObject();
            // A null underlying object skips conversion and is written as null.
            if (obj != null)
            {
                var type = obj.GetType();

                if (type != this.valueType)
                {
                    obj = ConvertValue(context, obj);
                }
            }
        }

        try
        {
            WriteValue(target, name, obj);
        }
        catch (Exception exception)
        {
            ThrowHelper2.ThrowNotSupported(exception.Message);
        }
    }

    protected virtual object ConvertValue(Context6 context, object value)
    {
        // Converts through the context's formatter with the invariant culture, so the result does
        // not depend on the thread's culture.
        return context.GetFormatter().Format(value, this.valueType, CultureInfo.InvariantCulture);
    }

    public virtual ValueDescriptor CreateBinding(Context6 context, object target, string name, bool flag)
    {
        return new DeferredMemberBinding(context, this, target, name, flag);
    }
}
