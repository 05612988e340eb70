/*
 * Script binding for ScriptElement that registers three read-write properties by string-table name
 * and reports ScriptObjectBinder.BoundType as its base proxy type.
 */
using System;

internal sealed partial class ElementProxy : BindingBase
{
    static ElementProxy()
    {
        wrappedType = typeof(ScriptElement);
    }

    public override void RegisterMembers()
    {
        RegisterProperty(StringTable.GetString(243585567), ComponentKind.ReadWrite);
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
