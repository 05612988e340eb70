/*
 * Registers RangeCell with the script layer as four string columns and dispatches its members by
 * name. The members are a numeric value, a caption, a format, and the value as an
 * invariant-culture string, each with a getter and a setter. Getters return directly, while
 * setters fall through to the base dispatch afterwards. Any other name throws ScriptException, so
 * unknown names never reach the base class.
 */
using System;
using System.Globalization;

internal sealed class RangeCellDefinition : ClassDescriptor
{
    private static readonly Type modelType;

    static RangeCellDefinition()
    {
        modelType = typeof(RangeCell);
    }
    public RangeCellDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881566189), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881143530), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
    protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        var box = (RangeCell)target.Unwrap();
        if (name == StringTable.GetString(-881565981))
        {
            // Only the two value getters check for a null target.
            if (box == null)
            {
                return CreateNull();
            }
            // The decimal value is passed on as a double, so very precise decimals may lose
            // digits.
            return FromNumber((double)box.GetValue().Value);
        }
        else if (name == StringTable.GetString(-881565961))
        {
            // Casting a double to decimal throws OverflowException for NaN, infinity, or
            // magnitudes beyond decimal's range.
            box.SetValue((decimal)arguments[0].ToNumber());
        }
        else if (name == StringTable.GetString(-881565989))
        {
            return FromString(box.GetCaption());
        }
        else if (name == StringTable.GetString(-881566039))
        {
            box.SetCaption(arguments[0].ToString());
        }
        else if (name == StringTable.GetString(-881566041))
        {
            return FromString(box.GetFormat());
        }
        else if (name == StringTable.GetString(-881566071))
        {
            box.SetFormat(arguments[0].ToString());
        }
        else if (name == StringTable.GetString(-880989996))
        {
            if (box == null)
            {
                return CreateNull();
            }
            return FromString(box.GetValue().Value.ToString(CultureInfo.InvariantCulture));
        }
        else if (name == StringTable.GetString(-880990044))
        {
            // Parsed with NumberStyles.Any in the invariant culture, so "1,234.5" sets 1234.5.
            box.SetValue(decimal.Parse(arguments[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture));
        }
        else
        {
            throw new ScriptException(StringTable.GetString(-881566053));
        }
        return base.DispatchCall(name, target, arguments);
    }
}
