/*
 * Binds the type qza: the static constructor stores it before first use, RegisterMembers registers
 * three member names through ecpn, and GetTargetType returns the stored type.
 */
using System;

internal sealed partial class HeaderTagMap : BindingBase
{
    static HeaderTagMap()
    {
        headerType = typeof(qza);
    }

    public override void RegisterMembers()
    {
        // The last two keys match those registered by EntryTagMap.
        ecpn(StringTable.aavq(244007668), ComponentKind.Member);
        ecpn(StringTable.aavq(243639394), ComponentKind.Member);
        ecpn(StringTable.aavq(244007587), ComponentKind.Member);
    }

    /// <summary>
    /// Gets the type of the representing this object.
    /// </summary>
    public override System.Type GetTargetType()
    {
        return headerType;
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }
}
