/*
 * Describes plain objects to script code: the static constructor stores typeof(object),
 * RegisterDefaults passes one read-only name to dlsq, and EvaluateMember casts the target to wvw,
 * answers one name with a dtbc-wrapped result, and throws ScriptException for every other name.
 */
using System;

internal sealed partial class ObjectPropertyDescriptor : ResourceMetadataBase
{
    static ObjectPropertyDescriptor()
    {
        ObjectType = typeof(object);
    }

    public override void RegisterDefaults()
    {
        dlsq(StringTable.bsud(408730888), PropertyFlags.Readable);
    }

    public override Type GetDescribedType()
    {
        return ObjectType;
    }

    protected override Value EvaluateMember(string name, Value target, Value[] args)
    {
        wvw instance = (wvw)target.__nc316b9dca16a16665d58fe67();
        if (name == StringTable.bsud(407833152))
        {
            return dtbc(instance.__n09e90c67c540d8169add37e4());
        }
        throw new ScriptException(StringTable.bsud(407836472));
    }
}
