/*
 * Script binding for ScriptTable that registers two read-write properties by string-table name and
 * reports ScriptObjectBinder.BoundType as its base proxy type.
 */
using System;
using System.Text;
using WrappedType = BindingBase;

internal sealed partial class TableProxy : WrappedType
{
    static TableProxy()
    {
        wrappedType = typeof(ScriptTable);
    }

    public override void RegisterMembers()
    {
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
