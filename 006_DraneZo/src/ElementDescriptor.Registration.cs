/*
 * Describes the type tn to script code: the static constructor stores it in TargetType, which
 * GetDescribedType returns, and RegisterDefaults passes five StringTable.bsud names to dlsq, each
 * with both Readable and Writable flags.
 */
using System;

internal sealed partial class ElementDescriptor : BindingBase
{
    static ElementDescriptor()
    {
        TargetType = typeof(tn);
    }

    public override void RegisterDefaults()
    {
        dlsq(StringTable.bsud(408112760), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408241880), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408226723), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408660007), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408112026), PropertyFlags.Readable | PropertyFlags.Writable);
    }

    public override Type GetDescribedType()
    {
        return TargetType;
    }

    protected override Type GetBaseType()
    {
        // The base type is taken from ObjectType2.bqaa.
        return ObjectType2.bqaa;
    }
}
