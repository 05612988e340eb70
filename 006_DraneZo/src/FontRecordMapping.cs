/*
 * Binds a record type for scripting. The static constructor caches the type in djpn, and
 * RegisterEntries registers five property entries named from the string table. The item type is
 * the cached type, and the parent type is the shared ScriptObjectBinder.dpps.
 */
using System;
sealed partial class FontRecordMapping : BindingBase
{
    static FontRecordMapping()
    {
        // Runs once, before first use of the class.
        djpn = typeof(FontRecordType);
    }

    public override void RegisterEntries()
    {

        ecpn(StringTable.aavq(244010185),ComponentKind.Property);
        ecpn(StringTable.aavq(243296014),ComponentKind.Property);
        ecpn(StringTable.aavq(244010739),ComponentKind.Property);
        ecpn(StringTable.aavq(243639394),ComponentKind.Property);
        ecpn(StringTable.aavq(244007587),ComponentKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetItemType()
    {
        return djpn;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetParentType()
    {
        return ScriptObjectBinder.dpps;
    }
}
