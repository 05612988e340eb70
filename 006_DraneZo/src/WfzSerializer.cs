/*
 * Registers no members for WfzRecord. When it writes attributes, it adds one named attribute for
 * the record's fhca value, if that value is set, before running the base writer.
 */
using System;

internal sealed partial class WfzSerializer : HostBindingBase
{
    static WfzSerializer()
    {
        bsgz = typeof(WfzRecord);
    }

    public override void RegisterMembers()
    {
    }

    public override System.Type GetTargetType()
    {
        return bsgz;
    }

    protected override System.Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }

    protected override void WriteAttributes(ScriptValue value)
    {
        WfzRecord record = (WfzRecord)value.ResolvedValue();
        if (record == null)
            return;
        // The value is converted using its runtime type, not its declared type. A null record or a
        // null fhca adds nothing here.
        if (record.fhca() != null)
            anfb(value, StringTable.xlq(-320501482), dawo(record.fhca(), record.fhca().GetType()));
        base.WriteAttributes(value);
    }
}
