/*
 * Binds the type uub: the static constructor stores it before first use, RegisterMembers registers
 * two member names through ecpn, and GetTargetType returns the stored type.
 */
using System;

internal sealed partial class EntryTagMap : BindingBase
{
    static EntryTagMap()
    {
        entryType = typeof(uub);
    }

    public override void RegisterMembers()
    {
        ecpn(StringTable.aavq(243639394), ComponentKind.Member);
        ecpn(StringTable.aavq(244007587), ComponentKind.Member);
    }

    /// <summary>
    /// Gets the type of the representing this object.
    /// </summary>
    public override System.Type GetTargetType()
    {
        return entryType;
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }
}
