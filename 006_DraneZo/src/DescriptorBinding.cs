/*
 * Binds the type jtj for scripting: the static constructor caches it for ReflectedType,
 * RegisterMembers declares five read-write members by their StringTable names, and the binder type
 * is taken from ScriptObjectBinder.dpps.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class DescriptorBinding : BindingBase
{
    static DescriptorBinding()
    {
        descriptorType = typeof(jtj);
    }

    public override void RegisterMembers()
    {
        this.ecpn(StringTable.aavq(243310989), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243481908), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243695466), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243639394), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244007587), ComponentKind.ReadWrite);
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }

    public override Type ReflectedType()
    {
        return descriptorType;
    }
}
