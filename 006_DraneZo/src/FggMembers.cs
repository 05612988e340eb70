/*
 * Registers seven read-write members for ParameterSet2, each named by a string from the string
 * table. Two of those names are also used by the other PropertyBindingBase subclasses.
 * FieldKindRegistry.BaseType is reported as the parent type, and the component type is cached once
 * by the static constructor.
 */
using System;

internal sealed class FggMembers : PropertyBindingBase
{
    private static readonly Type componentType;

    static FggMembers()
    {
        componentType = typeof(ParameterSet2);
    }

    public override void DefineMembers()
    {
        Set(StringDecoder2.GetString(1580919485), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1581229856), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580378071), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922191), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922179), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type ComponentType
    {
        get { return componentType; }
    }

    protected override Type ParentType
    {
        get { return FieldKindRegistry.BaseType; }
    }
}
