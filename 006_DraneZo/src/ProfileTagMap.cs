/*
 * Binds the type orx: the static constructor stores it before first use, RegisterMembers registers
 * four member names through ecpn, and GetTargetType returns the stored type.
 */
using System;

internal sealed partial class ProfileTagMap : BindingBase
{
    static ProfileTagMap()
    {
        profileType = typeof(orx);
    }

    public override void RegisterMembers()
    {
        ecpn(StringTable.aavq(244022442), ComponentKind.Member);
        ecpn(StringTable.aavq(244045326), ComponentKind.Member);
        // These two keys are also registered by EntryTagMap and HeaderTagMap.
        ecpn(StringTable.aavq(243639394), ComponentKind.Member);
        ecpn(StringTable.aavq(244007587), ComponentKind.Member);
    }

    /// <summary>
    /// Gets the type of the representing this object.
    /// </summary>
    public override System.Type GetTargetType()
    {
        return profileType;
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }
}
