/*
 * Script binding for ScriptRecord that registers five read-write properties by string-table name
 * and reports ScriptObjectBinder.BoundType as its base proxy type.
 */
using System;

internal sealed partial class RecordProxy : BindingBase
{
    static RecordProxy()
    {
        wrappedType = typeof(ScriptRecord);
    }

    public override void RegisterMembers()
    {
        RegisterProperty(StringTable.GetString(244010185), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244020864), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244020886), ComponentKind.ReadWrite);
        // These two entries are also registered by the element, file, key entry, member, table and
        // function proxies.
        RegisterProperty(StringTable.GetString(243639394), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244007587), ComponentKind.ReadWrite);
    }

    public override Type ProxiedType()
    {
        return wrappedType;
    }

    protected override Type BaseProxyType()
    {
        return ScriptObjectBinder.BoundType;
    }
}
