/*
 * Exposes one read-write member of QwgRecord to scripts and handles two named calls on the
 * record's edom field; every other name goes to the base class.
 */
using System;

internal sealed partial class QwgPropertyHandler : FunctionBase
{
    static QwgPropertyHandler()
    {
        bubv = typeof(QwgRecord);
    }

    public override void RegisterMembers()
    {
        anfa(StringTable.xlq(-320842598), AccessLevel.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return bubv;
    }

    protected override ScriptValue CallMember(string name, ScriptValue target, ScriptValue[] args)
    {
        // The target must resolve to a QwgRecord, or the cast throws.
        QwgRecord record = (QwgRecord)target.ResolvedValue();
        if (name == StringTable.xlq(-320842582))
            return dawp(record.edom);
        // The setter needs at least one argument, and after storing it still falls through to
        // base.CallMember.
        if (name == StringTable.xlq(-320842682))
            record.edom = args[0].ToString();
        return base.CallMember(name, target, args);
    }
}
