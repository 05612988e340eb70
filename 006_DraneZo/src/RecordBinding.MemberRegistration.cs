/*
 * Binds the type uzl for scripts with four read-write members, three of whose names are also
 * registered by the other bindings, and returns ScriptObjectBinder.dpps as its binder type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class RecordBinding : BindingBase
{
    static RecordBinding()
    {
        recordType = typeof(uzl);
    }

    public override void RegisterMembers()
    {
        this.ecpn(StringTable.aavq(244020115), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243481908), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243639394), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244007587), ComponentKind.ReadWrite);
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }

    public override Type ReflectedType()
    {
        return recordType;
    }
}
