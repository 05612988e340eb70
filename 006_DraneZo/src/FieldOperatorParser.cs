/*
 * Reads and writes CountSetting values from script. Create matches the key against fixed encoded
 * names and gets or sets the setting's limit, title or label. Reading an unset limit returns the
 * null operand. Setters apply the change and then defer to base.Create, and any unknown key throws
 * ScriptException.
 */
using System;
using System.Globalization;

internal sealed partial class FieldOperatorParser : FieldCollector2
{
    static FieldOperatorParser()
    {
        targetType = typeof(CountSetting);
    }

    public override void RegisterProperties()
    {
        Set(StringDecoder2.GetString(1579561168), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580704460), (AccessFlags)3);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type ComponentType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ParentType()
    {
        return FieldKindRegistry.BaseType;
    }

    protected override Operand Create(string key, Operand value, Operand[] parameters)
    {
        // The operand's value is cast to CountSetting up front, so every key assumes that type.
        var setting = (CountSetting)value.GetValue();
        if (key == StringDecoder2.GetString(1579561184))
        {
            if (setting.GetLimit().HasValue)
            {
                // This getter exposes the nullable limit as a number; the other limit getter below
                // returns it as invariant-culture text.
                return ResolveDouble(setting.GetLimit().Value);
            }

            return GetNullValue();
        }

        if (key == StringDecoder2.GetString(1579561100))
        {
            // The script's double is cast to int, so any fraction is truncated toward zero: 3.9
            // stores 3.
            setting.SetLimit((int)parameters[0].AsDouble());
            return base.Create(key, value, parameters);
        }

        if (key == StringDecoder2.GetString(1579561112))
        {
            return ResolveByName(setting.GetTitle());
        }

        if (key == StringDecoder2.GetString(1579561134))
        {
            setting.SetTitle(parameters[0].ToString());
            return base.Create(key, value, parameters);
        }

        if (key == StringDecoder2.GetString(1579561148))
        {
            return ResolveByName(setting.GetLabel());
        }

        if (key == StringDecoder2.GetString(1579561806))
        {
            setting.SetLabel(parameters[0].ToString());
            return base.Create(key, value, parameters);
        }

        if (key == StringDecoder2.GetString(1581204329))
        {
            if (setting.GetLimit().HasValue)
            {
                var limit = setting.GetLimit().Value;
                return ResolveByName(limit.ToString(CultureInfo.InvariantCulture));
            }

            return GetNullValue();
        }

        if (key == StringDecoder2.GetString(1581204345))
        {
            // The text form parses with NumberStyles.Any and the invariant culture, so "1,000"
            // becomes 1000 and a non-numeric string throws FormatException.
            setting.SetLimit(int.Parse(
                parameters[0].ToString(),
                NumberStyles.Any,
                CultureInfo.InvariantCulture));
            return base.Create(key, value, parameters);
        }

        // Reached only when none of the keys above matched.
        throw new ScriptException(StringDecoder2.GetString(1579561816));
    }
}
