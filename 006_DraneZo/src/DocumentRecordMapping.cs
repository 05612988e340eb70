/*
 * Binds a record type for scripting. The static constructor caches the type in dkwn, and
 * RegisterEntries registers eight property entries whose names come from the string table.
 * GetItemType and GetParentType report the cached type and the shared ScriptObjectBinder.dpps
 * parent type.
 */
using System;
sealed partial class DocumentRecordMapping : BindingBase
{
    static DocumentRecordMapping()
    {
        // Runs once, before first use, so GetItemType never sees an unset dkwn.
        dkwn = typeof(DocumentRecordType);
    }

    public override void RegisterEntries()
    {

        // Each ecpn call registers one named property; the last two names are also registered by
        // the other record mappings.
        ecpn(StringTable.aavq(244010870),ComponentKind.Property);
        ecpn(StringTable.aavq(243572824),ComponentKind.Property);
        ecpn(StringTable.aavq(244044165),ComponentKind.Property);
        ecpn(StringTable.aavq(243478770),ComponentKind.Property);
        ecpn(StringTable.aavq(243480106),ComponentKind.Property);
        ecpn(StringTable.aavq(244010753),ComponentKind.Property);
        ecpn(StringTable.aavq(243639394),ComponentKind.Property);
        ecpn(StringTable.aavq(244007587),ComponentKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetItemType()
    {
        return dkwn;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetParentType()
    {
        return ScriptObjectBinder.dpps;
    }
}
