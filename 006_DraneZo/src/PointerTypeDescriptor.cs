/*
 * Describes FormFieldWrapper values to the registry. The static constructor fixes the component
 * type, and one method declares two names, one with read and write access and one read-only.
 * Create dispatches a name to read, set or convert the wrapped field, and returns GetEmptyValue
 * after a set or for an unknown name.
 */
using System;

internal sealed partial class PointerTypeDescriptor : RegistryComponent
{
    static PointerTypeDescriptor()
    {
        fdrq = typeof(FormFieldWrapper);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type ComponentType()
    {
        return fdrq;
    }

    public override void __n01659ff4595ee959611e22a0()
    {
        Set(StringDecoder2.GetString(1580704460), AccessFlags.Read | AccessFlags.Write);
        Set(StringDecoder2.GetString(1580434782), AccessFlags.Read);
    }

    protected override Operand Create(string name, Operand target, Operand[] arguments)
    {
        FormFieldWrapper field = (FormFieldWrapper)target.GetValue();
        if (name == StringDecoder2.GetString(1581204329))
        {
            return ResolveByName(field.GetValue());
        }
        if (name == StringDecoder2.GetString(1581204345))
        {
            // Needs at least one argument; arguments[0] is converted with ToString before being
            // stored.
            field.SetValue(arguments[0].ToString());
        }
        else if (name == StringDecoder2.GetString(1581204233))
        {
            return ConvertValue(field.GetField(), field.GetField().GetType());
        }
        return GetEmptyValue();
    }
}
