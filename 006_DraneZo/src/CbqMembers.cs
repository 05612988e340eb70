/*
 * Registers four read-write members for ItemDescriptor, each named by a string from the string
 * table. ParentType reports FieldKindRegistry.BaseType as the parent, and ComponentType returns
 * the type cached once by the static constructor.
 */
using System;

internal sealed class CbqMembers : PropertyBindingBase
{
    private static readonly Type componentType;

    static CbqMembers()
    {
        componentType = typeof(ItemDescriptor);
    }

    public override void DefineMembers()
    {
        Set(StringDecoder2.GetString(1580698809), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580670036), AccessFlags.ReadWrite);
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
