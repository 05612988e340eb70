/*
 * Reads and writes TitledItem2 from script by mapping two read keys and two write keys onto the
 * item's single text value. Every other key passes to base.Create.
 */
using System;

internal sealed partial class FormOperatorSet : PropertyBindingBase
{
    static FormOperatorSet()
    {
        targetType = typeof(TitledItem2);
    }

    public override void RegisterProperties()
    {
        Set(StringDecoder2.GetString(1579561168), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580922863), (AccessFlags)3);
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
        var item = (TitledItem2)value.GetValue();
        // Both keys read the same text, so the two names are aliases for one property.
        if (key == StringDecoder2.GetString(1579561184) || key == StringDecoder2.GetString(1581204329))
        {
            return ResolveByName(item.GetText());
        }

        if (key == StringDecoder2.GetString(1579561100) || key == StringDecoder2.GetString(1581204345))
        {
            // The parameter is stored through ToString, so a numeric argument becomes its text.
            // The setter returns the empty operand rather than calling base.
            item.SetText(parameters[0].ToString());
            return GetEmptyValue();
        }

        return base.Create(key, value, parameters);
    }
}
