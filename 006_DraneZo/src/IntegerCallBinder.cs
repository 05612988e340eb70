/*
 * Binds script calls onto a NumericValue. Four read-write properties are registered, and
 * InvokeMember dispatches on the member name. Each name gets or sets the value, label or format,
 * or reads or writes the value as invariant-culture text. Getters return their result directly,
 * while setters update the target and then fall through to the base InvokeMember. Any unrecognised
 * name throws EvaluationException.
 */
using System;
using System.Globalization;

internal sealed class IntegerCallBinder : BaseObjectBinder
{
    private static readonly Type targetType;

    static IntegerCallBinder()
    {
        targetType = typeof(NumericValue);
    }

    public override void RegisterMappings()
    {
        BindProperty(StringTable.Lookup(-1426150259), Arity.ReadWrite);
        BindProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        BindProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        BindProperty(StringTable.Lookup(-1427161195), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }

    protected override CallResult InvokeMember(string name, CallResult target, CallResult[] args)
    {
        // The target is cast without a check, so a target of any other type throws
        // InvalidCastException.
        var proxy = (NumericValue) target.GetTarget();
        if (name == StringTable.Lookup(-1426150211))
        {
            if (proxy.GetValue().HasValue)
            {
                return CreateNumber(proxy.GetValue().Value);
            }
            return CreateNull();
        }
        else if (name == StringTable.Lookup(-1426150231))
        {
            // The number is cast to int, which truncates toward zero: 3.7 becomes 3 and -2.9
            // becomes -2.
            proxy.SetValue(new int?((int) args[0].ToNumber()));
        }
        else if (name == StringTable.Lookup(-1426150203))
        {
            return CreateString(proxy.GetLabel());
        }
        else if (name == StringTable.Lookup(-1426150197))
        {
            proxy.SetLabel(args[0].ToString());
        }
        else if (name == StringTable.Lookup(-1426150151))
        {
            return CreateString(proxy.GetFormat());
        }
        else if (name == StringTable.Lookup(-1426150165))
        {
            proxy.SetFormat(args[0].ToString());
        }
        else if (name == StringTable.Lookup(-1427644914))
        {
            // An unset value returns null instead of text. A set value such as 1234 becomes
            // "1234", with no group separator because the invariant culture is used.
            if (proxy.GetValue().HasValue)
            {
                int val = proxy.GetValue().Value;
                return CreateString(val.ToString(CultureInfo.InvariantCulture));
            }
            return CreateNull();
        }
        else if (name == StringTable.Lookup(-1427644866))
        {
            // NumberStyles.Any accepts surrounding whitespace, a sign, thousands separators, a
            // decimal point and an exponent. So "1,234" parses to 1234 and "1.0" parses to 1,
            // while a nonzero fraction or a value outside the int range throws.
            proxy.SetValue(new int?(int.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture)));
        }
        else
        {
            throw new EvaluationException(StringTable.Lookup(-1426150139));
        }
        // Only the setter branches reach this line, so a setter returns whatever the base
        // InvokeMember returns.
        return base.InvokeMember(name, target, args);
    }
}
