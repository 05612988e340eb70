/*
 * Binds a record type for scripting. The static constructor caches it in djha, and RegisterEntries
 * registers seven property entries named from the string table. GetItemType returns the cached
 * type, and GetParentType returns the shared ScriptObjectBinder.dpps.
 */
using System;
sealed partial class ImageRecordMapping : BindingBase
{
    static ImageRecordMapping()
    {
        // Set once by the runtime before any member reads djha.
        djha = typeof(RecordTypeTwo);
    }

    public override void RegisterEntries()
    {

        // Registration order follows these calls; two of the names also appear in the other record
        // mappings.
        ecpn(StringTable.aavq(244022484),ComponentKind.Property);
        ecpn(StringTable.aavq(243310920),ComponentKind.Property);
        ecpn(StringTable.aavq(243481908),ComponentKind.Property);
        ecpn(StringTable.aavq(244022503),ComponentKind.Property);
        ecpn(StringTable.aavq(243639394),ComponentKind.Property);
        ecpn(StringTable.aavq(244007587),ComponentKind.Property);
        ecpn(StringTable.aavq(244022410),ComponentKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetItemType()
    {
        return djha;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetParentType()
    {
        return ScriptObjectBinder.dpps;
    }
}
