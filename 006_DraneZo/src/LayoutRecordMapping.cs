/*
 * Binds a record type for scripting. The static constructor caches it in diyq, and RegisterEntries
 * registers five property entries named from the string table. Item type and parent type come from
 * the cached type and ScriptObjectBinder.dpps.
 */
using System;
sealed partial class LayoutRecordMapping : BindingBase
{
    static LayoutRecordMapping()
    {
        // Runs once, before the type is first used.
        diyq = typeof(RecordTypeOne);
    }

    public override void RegisterEntries()
    {

        ecpn(StringTable.aavq(244044165),ComponentKind.Property);
        ecpn(StringTable.aavq(243296014),ComponentKind.Property);
        ecpn(StringTable.aavq(243479911),ComponentKind.Property);
        ecpn(StringTable.aavq(243639394),ComponentKind.Property);
        ecpn(StringTable.aavq(244007587),ComponentKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetItemType()
    {
        return diyq;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetParentType()
    {
        return ScriptObjectBinder.dpps;
    }
}
