/*
 * Registers three read-write members for DataRecord, named by strings from the string table.
 * FieldKindRegistry.BaseType is reported as the parent type, and the component type is cached once
 * statically.
 */
using System;

internal sealed class DoyMembers : PropertyBindingBase
{
    private static readonly Type componentType;

    static DoyMembers()
    {
        componentType = typeof(DataRecord);
    }

    public override void DefineMembers()
    {
        Set(StringDecoder2.GetString(1580698809), AccessFlags.ReadWrite);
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
