/*
 * Reads and writes a named value on a target object through abstract accessors, catching and
 * logging failures instead of throwing. GetValue prefers a value from GetOverride and otherwise
 * reads through ReadValue. SetValue converts the incoming Value2 to the binding's value type
 * before calling WriteValue. CreateBinding wraps the binding, the target and the name in an eqy.
 */
using System;

internal abstract class ValueBinding
{
    private readonly System.Type valueType;
    public abstract bool CanWrite();
    protected abstract object ReadValue(object target, string name);
    protected abstract void WriteValue(object target, string name, object value);
    public System.Type GetValueType()
    {
        return valueType;
    }
    public virtual bool ShouldSerialize()
    {
        return true;
    }
    public object GetValue(ExecutionContext context, object target, string name)
    {
        Value2 overrideValue = GetOverride();
        if (overrideValue != null) {
            return overrideValue;
        }

        object value;
        // LookupValue always returns null, so ReadValue is tried whenever there is no override; if
        // ReadValue throws, the message is logged and null is returned.
        if ((value = LookupValue(target, name)) == null)
        {
            try
            {
                value = ReadValue(target, name);
            }
            catch (System.Exception exception)
            {
                Diagnostics2.dxgk(exception.Message);
            }
        }

        return value;
    }
    protected virtual Value2 GetOverride()
    {
        return null;
    }
    private object LookupValue(object target, string name)
    {
        return null;
    }
    public void SetValue(ExecutionContext context, object target, string name, Value2 value)
    {
        object converted;
        // When the value type is Value2, the value is taken as is. Otherwise wlv.fsyw tries first,
        // and if it fails, the raw value from the Value2 is converted with the invariant culture
        // only when its type differs.
        if (valueType == typeof(Value2))
        {
            converted = value;
        }
        else if (!wlv.fsyw(valueType, context.aleq().biyc().bjce(), value, out converted))
        {
            converted = value.__nbad25f458777881a9093bb20();
            if (converted != null &&
                converted.GetType() != valueType)
            {
                converted = ConvertValue(context, converted);
            }
        }

        // Write failures are logged and not rethrown, so a caller sees no difference between a
        // failed write and a successful one.
        try
        {
            WriteValue(target, name, converted);
        }
        catch (System.Exception exception)
        {
            Diagnostics2.dxgk(exception.Message);
        }
    }
    protected virtual object ConvertValue(ExecutionContext context, object value)
    {
        return context.alef().__n5b830ae4569c5727e238a5c3(value, valueType, System.Globalization.CultureInfo.InvariantCulture);
    }
    public virtual FlaggedValue CreateBinding(ExecutionContext context, object target, string name, bool flag)
    {
        return new eqy(context, this, target, name, flag);
    }
}
