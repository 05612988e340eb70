/*
 * Binds a record type for scripting. The static constructor caches it in djhb, and RegisterEntries
 * registers five property entries named from the string table. GetItemType returns that cached
 * type, and GetParentType returns the shared ScriptObjectBinder.dpps.
 */
using System;
sealed partial class TextRecordMapping : BindingBase
{
    static TextRecordMapping()
    {
        // Runs once, before first use of the class.
        djhb = typeof(TextRecordType);
    }

    public override void RegisterEntries()
    {
        ecpn(StringTable.aavq(244010369),ComponentKind.Property);
        ecpn(StringTable.aavq(244044165),ComponentKind.Property);
        ecpn(StringTable.aavq(244052372),ComponentKind.Property);
        ecpn(StringTable.aavq(243639394),ComponentKind.Property);
        ecpn(StringTable.aavq(244007587),ComponentKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetItemType()
    {
        return djhb;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetParentType()
    {
        return ScriptObjectBinder.dpps;
    }
}
